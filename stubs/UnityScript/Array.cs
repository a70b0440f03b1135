// Stands in for UnityScript.Lang.Array, the growable list of objects of Unity's UnityScript library.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityScript.Lang
{
    public class Array : IEnumerable
    {
        internal readonly List<object> items = new List<object>();

        public int length
        {
            get { return items.Count; }
            set { if (value < items.Count) items.RemoveRange(value, items.Count - value); else while (items.Count < value) items.Add(null); }
        }

        // A write past the end grows the array, as in UnityScript.
        public object this[int index]
        {
            get { return items[index]; }
            set { if (index >= items.Count) length = index + 1; items[index] = value; }
        }

        public void Add(object value) { items.Add(value); }
        public int Push(object value) { items.Add(value); return items.Count; }
        public object Shift() { if (items.Count == 0) return null; object o = items[0]; items.RemoveAt(0); return o; }
        public void Clear() { items.Clear(); }
        public void RemoveAt(int index) { items.RemoveAt(index); }
        public string join(string separator) { return string.Join(separator, items.Select(o => Convert.ToString(o, CultureInfo.InvariantCulture))); }

        public System.Array ToBuiltin(Type type)
        {
            System.Array a = System.Array.CreateInstance(type, items.Count);
            for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i);
            return a;
        }

        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }

        public static implicit operator Array(System.Array values)
        {
            Array a = new Array();
            foreach (object o in values) a.items.Add(o);
            return a;
        }
    }
}
