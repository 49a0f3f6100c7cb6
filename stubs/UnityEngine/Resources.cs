// Stand-in for Unity's engine: Resources (layouts under Assets/Resources become prefab assets, .json/.txt become TextAssets, art is a named placeholder) and TextAsset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly string m_Text;
        public TextAsset(string text) { m_Text = text ?? ""; }
        public string text => m_Text;
        public override string ToString() => m_Text;
    }

    public static class Resources
    {
        static readonly Dictionary<(string, Type), Object> s_Cache = new Dictionary<(string, Type), Object>();
        internal static string Root => Path.Combine(AppContext.BaseDirectory, "Assets", "Resources");
        internal static void ClearCache() => s_Cache.Clear();

        /// <summary>The text of Resources/path+ext, or null.</summary>
        internal static string ReadText(string path, params string[] extensions)
        {
            foreach (var ext in extensions)
            {
                string f = Path.Combine(Root, path.Replace('/', Path.DirectorySeparatorChar) + ext);
                if (File.Exists(f)) return File.ReadAllText(f);
            }
            return null;
        }

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object Load(string path, Type systemTypeInstance)
        {
            var type = systemTypeInstance ?? typeof(Object);
            if (s_Cache.TryGetValue((path, type), out var hit) && hit) return hit;
            var asset = Make(path, type);
            if (asset != null) s_Cache[(path, type)] = asset;
            return asset;
        }

        static Object Make(string path, Type type)
        {
            if (type == typeof(TextAsset))
            {
                string text = ReadText(path, ".json", ".txt", ".bytes", ".csv", ".xml");
                return text == null ? null : new TextAsset(text) { name = Path.GetFileName(path) };
            }
            if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject root = null;
                if (s_Cache.TryGetValue((path, typeof(GameObject)), out var prefab) && prefab) root = (GameObject)prefab;
                else
                {
                    string layout = ReadText(path, ".txt");
                    if (layout != null) root = LayoutReader.Parse(layout, true).FirstOrDefault();
                    if (root != null) s_Cache[(path, typeof(GameObject))] = root;
                }
                if (root != null)
                {
                    if (type == typeof(Object) || type == typeof(GameObject)) return root;
                    return root.GetComponent(type);
                }
                if (type == typeof(Object))
                {
                    string text = ReadText(path, ".json", ".bytes");
                    return text == null ? null : new TextAsset(text) { name = Path.GetFileName(path) };
                }
                return null;
            }
            // art (textures, sprites, sounds, materials, meshes ...): a blank placeholder named after its file, as Unity names an asset
            if (type.IsAbstract) return null;
            // This placeholder is made whether or not a file exists at the path, unlike Unity,
            // whose Resources.Load returns null when no asset is found.
            var art = (Object)Activator.CreateInstance(type, true);
            art.name = Path.GetFileName(path);
            return art;
        }
    }
}
