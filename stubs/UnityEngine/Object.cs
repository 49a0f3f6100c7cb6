// Stand-in for Unity's engine: UnityEngine.Object (identity and "== null" after destroy, Instantiate, Destroy, DontDestroyOnLoad, FindObjectOfType) and the attributes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int s_NextId;
        int m_InstanceID = ++s_NextId;
        internal void NewInstanceID() { m_InstanceID = ++s_NextId; m_Destroyed = false; m_DestroyQueued = false; }
        string m_Name = "";
        internal bool m_Destroyed;
        internal bool m_DestroyQueued;
        internal bool m_Dying;             // destroy messages running

        public virtual string name { get => m_Name; set => m_Name = value; }
        public override string ToString() => name + " (" + GetType().FullName + ")";
        public override int GetHashCode() => m_InstanceID;
        public override bool Equals(object other) => other is Object o ? this == o : other == null && !this;

        static bool Dead(Object o) => (object)o == null || o.m_Destroyed;
        public static implicit operator bool(Object exists) => !Dead(exists);
        public static bool operator ==(Object x, Object y)
        {
            bool a = Dead(x), b = Dead(y);
            if (a || b) return a && b;
            return ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) => !(x == y);

        #region Destroy
        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t)
        {
            if (Dead(obj) || obj.m_DestroyQueued) return;
            if (obj is Transform) { Debug.LogError("Destroying the transform component is not allowed."); return; }
            obj.m_DestroyQueued = t <= 0f;
            EngineLoop.QueueDestroy(obj, t);
        }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) return;
            if (go.transform.parent != null) { Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects."); return; }
            go.m_DontDestroyOnLoad = true;
        }
        /// <summary>Really destroys the object (messages, removal); after this "== null" holds.</summary>
        internal virtual void DestroyNow() { m_Destroyed = true; }
        #endregion

        #region Instantiate
        public static T Instantiate<T>(T original) where T : Object => (T)Instantiator.Clone(original, null, false, null, null);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Instantiator.Clone(original, parent, worldPositionStays, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Instantiator.Clone(original, null, false, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Instantiator.Clone(original, parent, false, position, rotation);
        #endregion

        #region Find
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type type) => FindAll(type).FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => FindAll(typeof(T)).Cast<T>().ToArray();

        static IEnumerable<Object> FindAll(Type type)
        {
            foreach (var go in EngineLoop.LiveObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) { yield return go; continue; }
                foreach (var c in go.m_Components.ToArray())
                    if (type.IsInstanceOfType(c) && c) yield return c;
            }
        }
        #endregion
    }

    #region Attributes
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    /// <summary>
    /// The header text is dropped in this stub, unlike Unity, where HeaderAttribute keeps it in its
    /// header field for the Inspector.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    /// <summary>
    /// The limits are dropped in this stub, unlike Unity, where RangeAttribute keeps them in its
    /// min and max fields and the Inspector shows a slider.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    /// <summary>
    /// The menu name is dropped in this stub, unlike Unity, where it sets the component's place in
    /// the Add Component menu.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    #endregion
}
