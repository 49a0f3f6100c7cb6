using UnityEngine;

namespace Assets.Sources.Core.Infrastructure
{
    /// <summary>
    /// MonoBehaviour 单例: 取 Instance 时先用活着的实例, 没有就在场景里找, 再没有就新建一个同名物体挂上它.
    /// 场景里的实例在 Awake 时登记自己, 后醒来的顶替先前的 (重进场景时新场景的启动脚本成为实例).
    /// </summary>
    public class SingletonGetMono<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T _instance;

        public static T Instance
        {
            get
            {
                if (!IsAlive(_instance))
                {
                    _instance = FindObjectOfType<T>();
                    if (!IsAlive(_instance))
                    {
                        _instance = new GameObject(typeof(T).Name).AddComponent<T>();
                    }
                }
                return _instance;
            }
        }

        protected virtual void Awake()
        {
            _instance = this as T;
        }

        /// <summary>
        /// 被销毁的对象在 Unity 里等于 null
        /// </summary>
        private static bool IsAlive(Object obj)
        {
            return obj;
        }
    }
}
