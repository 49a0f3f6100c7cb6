// Stand-in for Unity's engine: rendering parts (Renderer, MeshRenderer, MeshFilter, Material, textures, Sprite, Camera, FlareLayer, Light, GL, Gizmos, QualitySettings). Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        readonly Dictionary<string, object> m_Props = new Dictionary<string, object>();
        public void SetColor(string name, Color value) => m_Props[name] = value;
        public void SetTexture(string name, Texture value) => m_Props[name] = value;
    }

    public class Texture : Object
    {
    }
    public sealed class Texture2D : Texture
    {
    }

    public sealed class Sprite : Object
    {
    }

    public class Renderer : Component
    {
        /// <summary>Stand-in only: the object's size in its own space, from which <see cref="bounds"/> is worked out (there is no mesh).</summary>
        public Vector3 size = Vector3.one;
        [SerializeField] Material[] m_Materials = new Material[0];
        public Bounds bounds { get { var s = Vector3.Scale(size, transform.lossyScale); return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z))); } }
        public Material[] sharedMaterials => (Material[])m_Materials.Clone();
    }
    public class MeshRenderer : Renderer { }

    public sealed class MeshFilter : Component
    {
    }
    public sealed class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f, farClipPlane = 1000f;
        public float aspect => (float)Screen.width / Screen.height;

        Matrix4x4? m_Projection;
        public Matrix4x4 projectionMatrix { get => m_Projection ?? Matrix4x4.Perspective(fieldOfView, aspect, nearClipPlane, farClipPlane); set => m_Projection = value; }
        public void ResetProjectionMatrix() => m_Projection = null;
        public void ResetWorldToCameraMatrix() { } // no world-to-camera matrix is kept: it always follows the transform
    }
    public sealed class FlareLayer : Behaviour { }
    public sealed class Light : Behaviour { }

    public static class GL
    {
        public static bool invertCulling { get; set; }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
        public static void DrawCube(Vector3 center, Vector3 size) { }
    }

    public static class QualitySettings
    {
        public static int pixelLightCount { get; set; } = 2;
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { } // nothing is drawn
    }
}
