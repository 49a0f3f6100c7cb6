// Stand-in for Unity's engine: the player loop (not a Unity name). The host program and the tests drive frames through it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal enum Phase { None, Update, EndOfFrame }

        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> s_PendingStart = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<(Object obj, float due)> s_Destroys = new List<(Object, float)>();
        static float s_FixedAccumulator;
        internal static Phase s_Phase;

        /// <summary>Folder holding the scene layouts `&lt;SceneName&gt;.txt` and `BuildSettings.txt` (scene names in build order).</summary>
        public static string ScenesFolder { get; set; } = Path.Combine(AppContext.BaseDirectory, "Scenes");
        /// <summary>Raised once a frame after the coroutines; per-frame work of stand-ins (tweens, ads, play service).</summary>
        public static event Action Tick;
        /// <summary>Raised by Reset: stand-ins that keep state across frames (tweens, ads) drop what the old run left.</summary>
        internal static event Action Resetting;
        public static int FrameCount { get; private set; }

        #region Registry
        internal static void Register(GameObject go) => s_Objects.Add(go);
        internal static void Unregister(GameObject go) => s_Objects.Remove(go);
        /// <summary>The scene's objects, in creation order (a snapshot).</summary>
        internal static GameObject[] LiveObjects() => s_Objects.Where(g => !g.m_Destroyed).ToArray();
        internal static IEnumerable<GameObject> Roots() => LiveObjects().Where(g => g.transform.m_Parent is null);
        internal static void RegisterBehaviour(MonoBehaviour mb)
        {
            if (s_Behaviours.Contains(mb)) return;
            s_Behaviours.Add(mb);
            if (!mb.m_Started) s_PendingStart.Add(mb);
        }
        internal static void AddCoroutine(Coroutine co) => s_Coroutines.Add(co);
        internal static void QueueDestroy(Object obj, float delay) => s_Destroys.Add((obj, delay <= 0 ? float.NegativeInfinity : Time.time + delay));
        #endregion

        /// <summary>Destroys every live object (OnDisable/OnDestroy run) and resets time, audio pause, scenes, the asset cache and the Tick subscribers.</summary>
        public static void Reset()
        {
            foreach (var go in Roots().ToArray()) go.DestroyNow();
            foreach (var go in LiveObjects()) go.DestroyNow();
            s_Objects.Clear(); s_Behaviours.Clear(); s_PendingStart.Clear(); s_Coroutines.Clear(); s_Destroys.Clear();
            s_FixedAccumulator = 0; s_Phase = Phase.None; FrameCount = 0; GameObject.s_Dormant = 0;
            Time.ResetClock();
            AudioListener.pause = false;
            Application.ResetState();
            Resources.ClearCache();
            SceneManager.ResetState();
            Resetting?.Invoke();
            Tick = null;
        }

        /// <summary>Loads scene 0 and runs one frame so that Awake/OnEnable/Start happen.</summary>
        public static void LoadFirstScene()
        {
            SceneManager.LoadScene(0);
            Step(0.02f);
        }

        /// <summary>Runs frames of `frame` seconds until `seconds` have passed.</summary>
        public static void Run(float seconds, float frame = 0.02f)
        {
            int n = Math.Max(1, (int)Math.Round(seconds / frame));
            for (int i = 0; i < n; i++) Step(frame);
        }

        /// <summary>One frame of `seconds` (unscaled) length.</summary>
        public static void Step(float seconds)
        {
            FrameCount++;
            Time.BeginFrame(seconds);
            SceneManager.ProcessPending();
            StartPass();

            s_FixedAccumulator += Time.deltaTime;
            float fdt = Time.fixedDeltaTime;
            while (fdt > 0 && s_FixedAccumulator >= fdt - 1e-6f)
            {
                s_FixedAccumulator -= fdt;
                Time.BeginFixed();
                Broadcast("FixedUpdate");
                Time.EndFixed();
            }

            StartPass();
            s_Phase = Phase.Update;
            Broadcast("Update");
            RunCoroutines(Phase.Update);
            s_Phase = Phase.None;
            if (Tick != null)
                foreach (Action tick in Tick.GetInvocationList())
                {
                    // As in Unity, a throwing callback is logged and the frame goes on.
                    try { tick(); } catch (Exception e) { Debug.LogException(e); }
                }
            Broadcast("LateUpdate");
            s_Phase = Phase.EndOfFrame;
            RunCoroutines(Phase.EndOfFrame);
            s_Phase = Phase.None;
            ProcessDestroys();
            s_Behaviours.RemoveAll(b => b.m_Destroyed);
            s_Coroutines.RemoveAll(c => c.m_Done);
        }

        static void StartPass()
        {
            for (int round = 0; round < 100 && s_PendingStart.Count > 0; round++)
            {
                bool any = false;
                foreach (var mb in s_PendingStart.ToArray())
                {
                    if (mb.m_Destroyed) { s_PendingStart.Remove(mb); continue; }
                    if (!mb.m_EnableCalled) continue;
                    s_PendingStart.Remove(mb);
                    mb.m_Started = true;
                    any = true;
                    mb.Send("Start");
                }
                if (!any) break;
            }
        }

        static void Broadcast(string message)
        {
            foreach (var mb in s_Behaviours.ToArray())
                if (mb.m_Started && mb.m_EnableCalled && !mb.m_Destroyed && mb.HasMessage(message)) mb.Send(message);
        }

        static void RunCoroutines(Phase phase)
        {
            foreach (var co in s_Coroutines.ToArray())
            {
                if (co.m_Done) continue;
                var owner = co.m_Owner;
                if (owner.m_Destroyed || owner.gameObject is null || !owner.gameObject.activeInHierarchy) { co.Stop(); continue; }
                if (co.Ready(phase)) co.Advance();
            }
        }

        static void ProcessDestroys()
        {
            for (int round = 0; round < 100; round++)
            {
                var due = s_Destroys.Where(d => d.due <= Time.time + 1e-5f).ToList();
                if (due.Count == 0) break;
                s_Destroys.RemoveAll(d => due.Contains(d));
                foreach (var d in due) d.obj.DestroyNow();
            }
        }
    }
}
