// Stand-in for Unity's engine: physics parts (Rigidbody, Collider, BoxCollider, WheelCollider). No simulation runs: bodies keep the values set on them.

namespace UnityEngine
{
    public sealed class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool freezeRotation;
    }

    public class Collider : Component
    {
    }
    public sealed class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
    }

    public sealed class WheelCollider : Collider
    {
        public float radius = 0.5f;
    }
}
