namespace Assets.Sources.Core.Infrastructure
{
    /// <summary>
    /// 普通类单例: 第一次取 Instance 时 new 一个, 之后一直用这一个.
    /// </summary>
    public class Singleton<T> where T : class, new()
    {
        private static T _instance;

        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new T();
                }
                return _instance;
            }
        }
    }
}
