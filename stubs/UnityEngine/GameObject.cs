// Stand-in for Unity's engine: GameObject (components, active state, Find) and the activation/destroy messages it drives.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool m_Live;               // part of the running scene (not an asset, not under construction)
        internal bool m_DontDestroyOnLoad;
        internal Transform m_Transform;
        /// <summary>While above zero, new GameObjects are made dormant (assets, objects under construction).</summary>
        internal static int s_Dormant;

        public GameObject(string name) : this(name, Type.EmptyTypes) { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            m_Transform = new Transform();
            Attach(m_Transform);
            if (s_Dormant == 0) { m_Live = true; EngineLoop.Register(this); }
            if (components != null) foreach (var t in components) AddComponent(t);
        }

        public Transform transform => m_Transform;
        public GameObject gameObject => this;
        public bool activeSelf => m_ActiveSelf;
        public bool activeInHierarchy => m_ActiveSelf && (m_Transform.m_Parent is null || m_Transform.m_Parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Any string is accepted here, whereas Unity throws for a tag not defined in the tag
        /// manager.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// Any int is kept here, whereas Unity accepts only layers 0 to 31.
        /// </summary>
        public int layer { get; set; }
        public bool isStatic { get; set; }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            bool before = activeInHierarchy;
            m_ActiveSelf = value;
            if (!m_Live || m_Destroyed || before == activeInHierarchy) return;
            if (value) ActivateTree(); else DeactivateTree();
        }

        #region Components
        internal void Attach(Component c) { c.m_GameObject = this; m_Components.Add(c); }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(m_Transform is RectTransform)) m_Transform.UpgradeToRect();
                return m_Transform;
            }
            if (type.IsAbstract) { Debug.LogError("Cannot add component of abstract type " + type.Name); return null; }
            // RequireComponent and DisallowMultipleComponent are not honoured here, whereas Unity
            // adds the required components and refuses a second copy.
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (m_Live && activeInHierarchy && c is MonoBehaviour mb) mb.AwakeAndEnable();
            return c;
        }

        public T GetComponent<T>() { var c = GetComponent(typeof(T)); return c == null ? default : (T)(object)c; }
        public Component GetComponent(Type type)
        {
            foreach (var c in m_Components) if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
            return null;
        }
        public T[] GetComponents<T>() => GetComponents(typeof(T)).Cast<T>().ToArray();
        public Component[] GetComponents(Type type) => m_Components.Where(c => type.IsInstanceOfType(c) && !c.m_Destroyed).ToArray();

        /// <summary>This object and every descendant, depth first.</summary>
        internal IEnumerable<GameObject> Tree()
        {
            yield return this;
            foreach (var ch in m_Transform.m_Children.ToArray())
                foreach (var g in ch.gameObject.Tree()) yield return g;
        }
        internal IEnumerable<Component> ComponentsInChildren(Type type, bool includeInactive) =>
            Tree().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.GetComponents(type));
        internal IEnumerable<Component> ComponentsInParent(Type type, bool includeInactive)
        {
            for (var t = m_Transform; t is not null; t = t.m_Parent)
                if (includeInactive || t.gameObject.activeInHierarchy)
                    foreach (var c in t.gameObject.GetComponents(type)) yield return c;
        }
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => ComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();
        public T GetComponentInParent<T>() { var c = ComponentsInParent(typeof(T), false).FirstOrDefault(); return c == null ? default : (T)(object)c; }
        public T[] GetComponentsInParent<T>() => ComponentsInParent(typeof(T), false).Cast<T>().ToArray();
        #endregion

        #region Activation and destruction
        /// <summary>Called when this (live) object has just become active in the hierarchy: Awake/OnEnable down the tree.</summary>
        internal void ActivateTree()
        {
            foreach (var c in m_Components.ToArray())
            {
                if (m_Destroyed || !activeInHierarchy) return;
                if (c is MonoBehaviour mb && !mb.m_Destroyed) mb.AwakeAndEnable();
            }
            foreach (var ch in m_Transform.m_Children.ToArray())
                if (ch.gameObject.m_ActiveSelf && activeInHierarchy) ch.gameObject.ActivateTree();
        }
        /// <summary>Called when this (live) object has just left the active hierarchy: OnDisable, coroutines stop.</summary>
        internal void DeactivateTree()
        {
            foreach (var c in m_Components.ToArray())
                if (c is MonoBehaviour mb) { mb.StopAllCoroutines(); mb.CallDisable(); }
            foreach (var ch in m_Transform.m_Children.ToArray())
                if (ch.gameObject.m_ActiveSelf) ch.gameObject.DeactivateTree();
        }
        /// <summary>Makes a dormant tree (built by the layout reader or Instantiate) part of the scene and wakes it.</summary>
        internal void MakeLive()
        {
            foreach (var g in Tree()) if (!g.m_Live) { g.m_Live = true; EngineLoop.Register(g); }
            if (activeInHierarchy) ActivateTree();
        }
        internal override void DestroyNow()
        {
            if (m_Destroyed || m_Dying) return;
            var all = Tree().ToList();
            foreach (var g in all) g.m_Dying = true;
            DestroyMessages(m_Live && activeInHierarchy);
            var p = m_Transform.m_Parent;
            if (p is not null) { p.m_Children.Remove(m_Transform); m_Transform.m_Parent = null; }
            foreach (var g in all)
            {
                g.m_Destroyed = true;
                foreach (var c in g.m_Components) c.m_Destroyed = true;
                EngineLoop.Unregister(g);
            }
        }
        /// <summary>OnDisable (if it was active) and OnDestroy (if it was awoken) down the tree; the objects still count as alive meanwhile, as in Unity.</summary>
        void DestroyMessages(bool active)
        {
            foreach (var c in m_Components.ToArray())
                if (c is MonoBehaviour mb && !mb.m_Destroyed)
                {
                    mb.StopAllCoroutines();
                    if (active) mb.CallDisable();
                    if (mb.m_Awoken) { mb.m_Awoken = false; mb.Send("OnDestroy"); }
                }
            foreach (var ch in m_Transform.m_Children.ToArray()) ch.gameObject.DestroyMessages(active && ch.gameObject.m_ActiveSelf);
        }
        #endregion

        #region Find
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (name.IndexOf('/') < 0)
                return EngineLoop.LiveObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
            bool fromRoot = name[0] == '/';
            string path = name.TrimStart('/');
            int i = path.IndexOf('/');
            string first = i < 0 ? path : path.Substring(0, i), rest = i < 0 ? null : path.Substring(i + 1);
            foreach (var g in EngineLoop.LiveObjects().OrderBy(g => g.transform.parent == null ? 0 : 1))
            {
                if (g.name != first || (fromRoot && g.transform.parent != null)) continue;
                var t = rest == null ? g.transform : g.transform.Find(rest);
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }
        #endregion
    }
}
