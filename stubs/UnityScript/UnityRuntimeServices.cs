// Stands in for UnityScript.Lang.UnityRuntimeServices, the late-bound helpers compiled UnityScript calls:
// for-in loops (GetEnumerator, Update writing the loop variable back into a list) and calls on untyped values (Invoke).
using System;
using System.Collections;
using System.Linq;
using System.Reflection;

namespace UnityScript.Lang
{
    public static class UnityRuntimeServices
    {
        class ListEnumerator : IEnumerator
        {
            internal IList list; internal int index = -1;
            public object Current { get { return list[index]; } }
            public bool MoveNext() { return ++index < list.Count; }
            public void Reset() { index = -1; }
        }

        public static IEnumerator GetEnumerator(object obj)
        {
            if (obj is Array) obj = ((Array)obj).items;
            if (obj is IList) return new ListEnumerator { list = (IList)obj };
            if (obj is IEnumerator) return (IEnumerator)obj;
            if (obj is IEnumerable) return ((IEnumerable)obj).GetEnumerator();
            if (obj == null) return new object[0].GetEnumerator();
            return (IEnumerator)Invoke(obj, "GetEnumerator", new object[0], null);
        }

        public static void Update(IEnumerator e, object newValue)
        {
            ListEnumerator l = e as ListEnumerator;
            if (l != null && !Equals(l.list[l.index], newValue)) l.list[l.index] = newValue;
        }

        // Calls the public method `name` on target (a static one when target is a Type) whose parameters take args,
        // first by exact count, then filling defaults or a params array.
        public static object Invoke(object target, string name, object[] args, Type scriptBaseType)
        {
            Type type = target as Type;
            bool isStatic = type != null;
            if (!isStatic) type = target.GetType();
            BindingFlags flags = BindingFlags.Public | (isStatic ? BindingFlags.Static | BindingFlags.FlattenHierarchy : BindingFlags.Instance);
            // Calls the first method that binds, in the order reflection lists them; UnityScript's
            // late binding instead ranks all overloads and calls the best fit.
            foreach (bool loose in new[] { false, true })
                foreach (MethodInfo m in type.GetMethods(flags).Where(m => m.Name == name && !m.IsGenericMethodDefinition))
                {
                    object[] call = Bind(m.GetParameters(), args, loose);
                    if (call != null) return m.Invoke(isStatic ? null : target, BindingFlags.DoNotWrapExceptions, null, call, null);
                }
            throw new MissingMethodException(type.FullName, name);
        }

        static object[] Bind(ParameterInfo[] ps, object[] args, bool loose)
        {
            if (ps.Any(p => p.ParameterType.IsByRef || p.ParameterType.IsByRefLike || p.ParameterType.IsPointer)) return null;
            object[] call = new object[ps.Length];
            for (int i = 0; i < ps.Length; i++)
            {
                Type t = ps[i].ParameterType;
                if (loose && i == ps.Length - 1 && t.IsArray && ps[i].IsDefined(typeof(ParamArrayAttribute)) && !(args.Length == ps.Length && Fits(args[i], t)))
                {
                    System.Array rest = System.Array.CreateInstance(t.GetElementType(), Math.Max(0, args.Length - i));
                    for (int j = 0; j < rest.Length; j++) { if (!Fits(args[i + j], t.GetElementType())) return null; rest.SetValue(args[i + j], j); }
                    call[i] = rest;
                    return call;
                }
                if (i < args.Length) { if (!Fits(args[i], t)) return null; call[i] = args[i]; }
                else if (loose && ps[i].HasDefaultValue) call[i] = Type.Missing;
                else return null;
            }
            return args.Length <= ps.Length ? call : null;
        }

        /// <summary>
        /// Only an argument already of the parameter's type fits, so an int does not bind to a
        /// float parameter, unlike UnityScript's late binding, which applies numeric promotions.
        /// </summary>
        static bool Fits(object a, Type t) { return a == null ? !t.IsValueType || Nullable.GetUnderlyingType(t) != null : t.IsInstanceOfType(a); }
    }
}
