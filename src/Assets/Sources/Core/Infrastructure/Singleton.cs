namespace Assets.Sources.Core.Infrastructure
{
    /// <summary>
    /// 普通类单例: 第一次取 Instance 时 new 一个, 之后一直用这一个.
    /// </summary>
    public class Singleton<T> where T : class, new()
    {
        private static T _instance;

        /// <summary>
        /// 构造时就登记, 构造函数里再取 Instance (比如首次运行的数据初始化) 得到的也是自己
        /// </summary>
        protected Singleton()
        {
            _instance = this as T;
        }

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
