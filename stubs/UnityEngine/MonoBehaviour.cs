// Stand-in for Unity's engine: Component, Behaviour, MonoBehaviour (messages found by reflection, coroutines).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;
        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject?.m_Transform;
        public override string name { get => m_GameObject is not null ? m_GameObject.name : base.name; set { if (m_GameObject is not null) m_GameObject.name = value; else base.name = value; } }

        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
        public T[] GetComponents<T>() => m_GameObject.GetComponents<T>();
        public T[] GetComponentsInChildren<T>() => m_GameObject.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => m_GameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => m_GameObject.GetComponentInParent<T>();
        public T[] GetComponentsInParent<T>() => m_GameObject.GetComponentsInParent<T>();

        internal override void DestroyNow()
        {
            if (m_Destroyed || m_Dying) return;
            m_Dying = true;
            if (this is MonoBehaviour mb)
            {
                mb.StopAllCoroutines();
                mb.CallDisable();
                if (mb.m_Awoken) { mb.m_Awoken = false; mb.Send("OnDestroy"); }
            }
            m_Destroyed = true;
            m_GameObject?.m_Components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        [SerializeField] internal bool m_Enabled = true;
        public bool enabled
        {
            get => m_Enabled;
            set { if (m_Enabled == value) return; m_Enabled = value; EnabledChanged(); }
        }
        public bool isActiveAndEnabled => m_Enabled && m_GameObject is not null && m_GameObject.activeInHierarchy;
        internal virtual void EnabledChanged() { }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken, m_EnableCalled, m_Started;
        internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();

        #region Messages
        static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();
        internal static MethodInfo FindMessage(Type type, string name)
        {
            if (s_Methods.TryGetValue((type, name), out var m)) return m;
            // Only parameterless, non-generic instance methods are found, so Send never calls a
            // message that takes an argument, such as OnCollisionEnter(Collision), whereas Unity
            // calls those.
            for (var t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == 0 && !x.IsGenericMethodDefinition);
            return s_Methods[(type, name)] = m;
        }
        internal bool HasMessage(string name) => FindMessage(GetType(), name) != null;
        /// <summary>Runs a message such as "Update" if the script has it; exceptions are logged as Unity does. An IEnumerator result starts a coroutine.</summary>
        internal void Send(string name)
        {
            var m = FindMessage(GetType(), name);
            if (m == null) return;
            try
            {
                var r = m.Invoke(this, null);
                // In this stub, any message that returns an IEnumerator starts a coroutine, Update
                // included, whereas Unity allows this only for Start and certain event messages
                // and reports an error when Update is a coroutine.
                if (r is IEnumerator e) StartCoroutine(e);
            }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException ?? ex, this); }
        }
        internal void AwakeAndEnable()
        {
            if (!m_Awoken) { m_Awoken = true; EngineLoop.RegisterBehaviour(this); Send("Awake"); }
            if (m_Enabled && !m_EnableCalled && !m_Destroyed && m_GameObject.activeInHierarchy) { m_EnableCalled = true; Send("OnEnable"); }
        }
        internal void CallDisable()
        {
            if (!m_EnableCalled) return;
            m_EnableCalled = false;
            Send("OnDisable");
        }
        internal override void EnabledChanged()
        {
            if (m_Destroyed || m_GameObject is null || !m_GameObject.m_Live || !m_GameObject.activeInHierarchy) return;
            if (m_Enabled) AwakeAndEnable(); else CallDisable();
        }
        #endregion

        #region Coroutines
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (m_GameObject is null || !m_GameObject.activeInHierarchy || m_Destroyed)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine);
            m_Coroutines.Add(co);
            EngineLoop.AddCoroutine(co);
            co.Advance();
            return co;
        }
        public void StopCoroutine(IEnumerator routine) { foreach (var c in m_Coroutines.ToArray()) if (c.m_Routine == routine) c.Stop(); }
        public void StopAllCoroutines() { foreach (var c in m_Coroutines.ToArray()) c.Stop(); }
        #endregion
    }
}
