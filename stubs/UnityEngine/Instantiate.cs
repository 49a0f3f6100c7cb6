// Stand-in for Unity's engine: Object.Instantiate's cloning (copy of serialized fields, references inside the clone re-pointed to the copies).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Instantiator
    {
        static readonly MethodInfo s_MemberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        public static Object Clone(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                // This is a shallow copy, so arrays and other reference fields stay shared with
                // the original, whereas Unity copies the serialized data.
                var copy = (Object)s_MemberwiseClone.Invoke(original, null);
                copy.NewInstanceID();
                copy.name = original.name + "(Clone)";
                return copy;
            }

            var map = new Dictionary<Object, Object>();
            GameObject root;
            GameObject.s_Dormant++;
            try { root = CopyTree(srcGo, map); }
            finally { GameObject.s_Dormant--; }
            foreach (var pair in map)
                if (pair.Key is Component c) CopyFields(c, pair.Value, c.GetType(), map, 0);
            root.name = srcGo.name + "(Clone)";

            var st = srcGo.transform; var rt = root.transform;
            if (parent is not null) { rt.m_Parent = parent; parent.m_Children.Add(rt); }
            if (position.HasValue) { rt.position = position.Value; rt.rotation = rotation.Value; }
            else if (parent is null || worldPositionStays) { rt.position = st.position; rt.rotation = st.rotation; }
            if (parent is not null && worldPositionStays)
            {
                Vector3 ls = st.lossyScale, ps = parent.lossyScale;
                rt.m_LocalScale = new Vector3(Transform.DivideUnlessZero(ls.x, ps.x), Transform.DivideUnlessZero(ls.y, ps.y), Transform.DivideUnlessZero(ls.z, ps.z));
            }
            if (parent is null || parent.gameObject.m_Live) root.MakeLive();
            return original is GameObject ? root : map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            var dst = new GameObject(src.name) { tag = src.tag, layer = src.layer, isStatic = src.isStatic };
            dst.m_ActiveSelf = src.m_ActiveSelf;
            map[src] = dst;
            foreach (var c in src.m_Components)
            {
                if (c.m_Destroyed) continue;
                if (c is Transform)
                {
                    if (c is RectTransform && !(dst.transform is RectTransform)) dst.transform.UpgradeToRect();
                    map[c] = dst.transform;
                    continue;
                }
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                dst.Attach(copy);
                map[c] = copy;
            }
            foreach (var ch in src.transform.m_Children)
            {
                if (ch.gameObject.m_Destroyed) continue;
                var cd = CopyTree(ch.gameObject, map);
                cd.transform.m_Parent = dst.transform;
                dst.transform.m_Children.Add(cd.transform);
            }
            return dst;
        }

        internal static bool IsSerialized(FieldInfo f) =>
            !f.IsStatic && !f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false));

        /// <summary>Copies the serialized fields of `type` and its bases (up to UnityEngine.Object) from src to dst.</summary>
        static void CopyFields(object src, object dst, Type type, Dictionary<Object, Object> map, int depth)
        {
            for (var t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!IsSerialized(f)) continue;
                    // The clone gets an empty event, so listeners set on the original are lost,
                    // whereas Unity copies an event's persistent listeners.
                    if (IsUnityEvent(f.FieldType))
                    {
                        if (f.GetValue(dst) == null) f.SetValue(dst, Activator.CreateInstance(f.FieldType, true));
                        continue;
                    }
                    if (TryCopy(f.GetValue(src), f.FieldType, map, depth, out var v)) f.SetValue(dst, v);
                }
        }

        static bool IsUnityEvent(Type t)
        {
            for (; t != null; t = t.BaseType) if (t.Name == "UnityEventBase") return true;
            return false;
        }

        static bool TryCopy(object v, Type declared, Dictionary<Object, Object> map, int depth, out object result)
        {
            result = v;
            if (v == null) return !typeof(Delegate).IsAssignableFrom(declared);
            if (v is Object o) { if (map.TryGetValue(o, out var m)) result = m; return true; }
            var t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal)) return true;
            if (v is Delegate || depth > 10) return false;
            if (t.IsValueType)
            {
                if (t.Namespace == "UnityEngine" || !t.IsDefined(typeof(SerializableAttribute), false)) return true;
                object box = v;
                CopyFields(v, box, t, map, depth + 1);
                result = box;
                return true;
            }
            if (t.IsArray)
            {
                var a = (Array)v; var et = t.GetElementType();
                var na = Array.CreateInstance(et, a.Length);
                for (int i = 0; i < a.Length; i++) { if (!TryCopy(a.GetValue(i), et, map, depth + 1, out var e)) return false; na.SetValue(e, i); }
                result = na;
                return true;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var et = t.GetGenericArguments()[0];
                var nl = (IList)Activator.CreateInstance(t);
                foreach (var item in (IList)v) { if (!TryCopy(item, et, map, depth + 1, out var e)) return false; nl.Add(e); }
                result = nl;
                return true;
            }
            if (!t.IsDefined(typeof(SerializableAttribute), false) || (t.Namespace ?? "").StartsWith("System")) return false;
            object copy;
            try { copy = Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { copy = RuntimeHelpers.GetUninitializedObject(t); }
            CopyFields(v, copy, t, map, depth + 1);
            result = copy;
            return true;
        }
    }
}
