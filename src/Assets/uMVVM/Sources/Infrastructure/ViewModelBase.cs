using System.Collections.Generic;

namespace uMVVM.Sources.Infrastructure
{
    /// <summary>
    /// 视图模型基类. 视图开始揭示时才初始化 (这时视图已经绑定好, 初始化里赋的值会显示到界面上).
    /// </summary>
    public class ViewModelBase
    {
        private bool _isInitialized;

        /// <summary>
        /// 父视图模型, 列表项靠它找到所在的界面
        /// </summary>
        public ViewModelBase ParentViewModel { get; set; }

        #region 生命周期
        /// <summary>
        /// 第一次揭示前调用一次
        /// </summary>
        protected virtual void OnInitialize()
        {
        }

        /// <summary>
        /// 视图开始揭示, 第一次时先初始化
        /// </summary>
        public virtual void OnStartReveal()
        {
            if (!_isInitialized)
            {
                _isInitialized = true;
                OnInitialize();
            }
        }

        /// <summary>
        /// 揭示完成
        /// </summary>
        public virtual void OnFinishReveal()
        {
        }

        /// <summary>
        /// 隐藏完成
        /// </summary>
        public virtual void OnFinishHide()
        {
        }
        #endregion

        /// <summary>
        /// 沿父链向上, 由近到远给出类型为 T 的祖先
        /// </summary>
        public IEnumerable<T> Ancestors<T>() where T : ViewModelBase
        {
            for (var parent = ParentViewModel; parent != null; parent = parent.ParentViewModel)
            {
                var ancestor = parent as T;
                if (ancestor != null)
                {
                    yield return ancestor;
                }
            }
        }
    }
}
