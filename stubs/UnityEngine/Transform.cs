// Stand-in for Unity's Transform: a parent chain with local position/rotation/scale and plain TRS math.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition = new Vector3(0, 0, 0);
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get { return _parent; }
            set
            {
                if (value == this) return;
                Vector3 p = position, s = lossyScale; Quaternion r = rotation;
                _parent?.children.Remove(this);
                _parent = value;
                value?.children.Add(this);
                position = p; rotation = r;
                Vector3 ps = value != null ? value.lossyScale : new Vector3(1, 1, 1);
                localScale = new Vector3(Div(s.x, ps.x), Div(s.y, ps.y), Div(s.z, ps.z));
            }
        }
        static float Div(float a, float b) { return b == 0 ? a : a / b; }
        public Transform root { get { var t = this; while (t._parent != null) t = t._parent; return t; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
        public bool IsChildOf(Transform parent) { for (var t = this; t != null; t = t._parent) if (t == parent) return true; return false; }
        public void DetachChildren() { foreach (var c in children.ToArray()) c.parent = null; }
        public Transform Find(string name)
        {
            Transform t = this;
            foreach (var part in name.Split('/'))
            {
                Transform next = null;
                foreach (var c in t.children) if (c.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }
        public Transform FindChild(string name) { return Find(name); }

        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
            set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return _parent == null ? localRotation : Mul(_parent.rotation, localRotation); }
            set { localRotation = _parent == null ? value : Mul(Inv(_parent.rotation), value); }
        }
        public Vector3 lossyScale
        {
            // Multiplies scales axis by axis and ignores rotation; Unity's lossyScale is derived
            // from the world matrix, so results differ under rotated, non-uniformly scaled
            // parents.
            get
            {
                if (_parent == null) return localScale;
                Vector3 p = _parent.lossyScale;
                return new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
            }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        public Vector3 forward { get { return Rot(rotation, new Vector3(0, 0, 1)); } }
        public Vector3 right { get { return Rot(rotation, new Vector3(1, 0, 0)); } }
        public Vector3 up { get { return Rot(rotation, new Vector3(0, 1, 0)); } }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = Rot(localRotation, new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z)) + localPosition;
            return _parent == null ? v : _parent.TransformPoint(v);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = (_parent == null ? p : _parent.InverseTransformPoint(p)) - localPosition;
            v = Rot(Inv(localRotation), v);
            return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
        }
        public Vector3 TransformDirection(Vector3 d) { return Rot(rotation, d); }
        public Vector3 InverseTransformDirection(Vector3 d) { return Rot(Inv(rotation), d); }

        public void Translate(Vector3 t) { Translate(t, Space.Self); }
        public void Translate(Vector3 t, Space relativeTo) { position = position + (relativeTo == Space.Self ? TransformDirection(t) : t); }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }
        public void Translate(float x, float y, float z, Space relativeTo) { Translate(new Vector3(x, y, z), relativeTo); }
        public void Rotate(Vector3 euler) { Rotate(euler, Space.Self); }
        public void Rotate(Vector3 euler, Space relativeTo)
        {
            Quaternion q = Quaternion.Euler(euler);
            if (relativeTo == Space.Self) localRotation = Mul(localRotation, q);
            else rotation = Mul(q, rotation);
        }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z), Space.Self); }
        public void Rotate(float x, float y, float z, Space relativeTo) { Rotate(new Vector3(x, y, z), relativeTo); }
        public void Rotate(Vector3 axis, float angle) { Rotate(axis, angle, Space.Self); }
        public void Rotate(Vector3 axis, float angle, Space relativeTo)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            if (relativeTo == Space.Self) localRotation = Mul(localRotation, q);
            else rotation = Mul(q, rotation);
        }
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + Rot(q, position - point);
            rotation = Mul(q, rotation);
        }
        public void LookAt(Transform target) { LookAt(target.position, new Vector3(0, 1, 0)); }
        public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, new Vector3(0, 1, 0)); }
        /// <summary>
        /// worldUp is ignored and roll is always zero: only yaw and pitch are built from the
        /// direction, while Unity aligns the up vector with worldUp.
        /// </summary>
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 f = worldPosition - position;
            float yaw = (float)(Math.Atan2(f.x, f.z) * 180 / Math.PI);
            float pitch = (float)(-Math.Atan2(f.y, Math.Sqrt(f.x * f.x + f.z * f.z)) * 180 / Math.PI);
            rotation = Quaternion.Euler(new Vector3(pitch, yaw, 0));
        }

        internal static Quaternion Mul(Quaternion a, Quaternion b)
        {
            return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }
        internal static Quaternion Inv(Quaternion q)
        {
            float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
            if (n == 0) n = 1;
            return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
        }
        internal static Vector3 Rot(Quaternion q, Vector3 v)
        {
            Quaternion r = Mul(Mul(q, new Quaternion(v.x, v.y, v.z, 0)), Inv(q));
            return new Vector3(r.x, r.y, r.z);
        }
    }
}
