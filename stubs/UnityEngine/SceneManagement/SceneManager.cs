// Stand-in for Unity's engine: UnityEngine.SceneManagement (Scene, SceneManager). Scenes are layout files in EngineLoop.ScenesFolder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Only Single exists in this stub, while Unity's LoadSceneMode also has Additive.
    /// </summary>
    public enum LoadSceneMode { Single }

    public struct Scene : IEquatable<Scene>
    {
        readonly string m_Name;
        readonly int m_BuildIndex;
        internal Scene(string name, int buildIndex) { m_Name = name; m_BuildIndex = buildIndex; }
        public string name => m_Name;
        public int buildIndex => m_BuildIndex;
        public bool Equals(Scene o) => m_Name == o.m_Name && m_BuildIndex == o.m_BuildIndex;
        public override bool Equals(object o) => o is Scene s && Equals(s);
        public override int GetHashCode() => (m_Name ?? "").GetHashCode() ^ m_BuildIndex;
    }

    public static class SceneManager
    {
        static Scene s_Active;
        static AsyncOperation s_PendingOp;
        static int s_PendingIndex = -1;
        static int s_AsyncFrames;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static Scene GetActiveScene() => s_Active;

        /// <summary>Scene names in build order, from BuildSettings.txt.</summary>
        static List<string> BuildList()
        {
            string f = Path.Combine(EngineLoop.ScenesFolder, "BuildSettings.txt");
            if (!File.Exists(f)) return new List<string>();
            return File.ReadAllLines(f).Select(l => { int h = l.IndexOf('#'); return (h >= 0 ? l.Substring(0, h) : l).Trim(); }).Where(l => l.Length > 0).ToList();
        }
        static int IndexOf(string sceneName)
        {
            var l = BuildList();
            int i = l.FindIndex(n => n == sceneName || Path.GetFileNameWithoutExtension(n) == sceneName);
            // This stub throws for a name missing from the build list, while Unity logs an error
            // and loads nothing.
            if (i < 0) throw new ArgumentException("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
            return i;
        }
        static void Check(int index)
        {
            if (index < 0 || index >= BuildList().Count)
                throw new ArgumentException("Cannot load scene: Invalid scene index " + index + ". Make sure the scene has been added to the build settings.");
        }

        // Unity loads the scene at the start of the next frame.
        public static void LoadScene(int sceneBuildIndex) { Check(sceneBuildIndex); s_PendingIndex = sceneBuildIndex; s_PendingOp = null; }

        /// <summary>Loads over a few frames: progress climbs to 0.9 and holds there while allowSceneActivation is false, then the scene swaps and progress is 1.</summary>
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode)
        {
            Check(sceneBuildIndex);
            s_PendingIndex = sceneBuildIndex;
            s_PendingOp = new AsyncOperation();
            s_AsyncFrames = 0;
            return s_PendingOp;
        }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) => LoadSceneAsync(IndexOf(sceneName), mode);

        internal static void ProcessPending()
        {
            if (s_PendingIndex < 0) return;
            var op = s_PendingOp;
            if (op != null)
            {
                s_AsyncFrames++;
                if (op.progress < 0.9f) { op.progress = Math.Min(0.9f, s_AsyncFrames * 0.15f); return; }
                if (!op.allowSceneActivation) return;
            }
            int index = s_PendingIndex;
            s_PendingIndex = -1; s_PendingOp = null;
            LoadNow(index);
            op?.Complete();
        }

        static void LoadNow(int index)
        {
            string name = BuildList()[index];
            foreach (var root in EngineLoop.Roots().ToArray())
                if (!root.m_DontDestroyOnLoad) root.DestroyNow();
            s_Active = new Scene(name, index);
            string file = Path.Combine(EngineLoop.ScenesFolder, name + ".txt");
            if (!File.Exists(file)) throw new FileNotFoundException("Scene layout missing", file);
            LayoutReader.Parse(File.ReadAllText(file), false);
            sceneLoaded?.Invoke(s_Active, LoadSceneMode.Single);
        }

        internal static void ResetState() { s_Active = default; s_PendingOp = null; s_PendingIndex = -1; }
    }
}
