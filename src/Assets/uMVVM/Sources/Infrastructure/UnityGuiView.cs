/*
 * Base for views driven by a view model, plus the IView surface that ViewManager uses. A view
 * initializes lazily, exactly once, and each context change moves the Binder's handlers from the
 * old view model to the new one. Reveal and Hide form a pair guarded by IsShown. They toggle the
 * GameObject and an optional CanvasGroup, call the overridable hooks, and notify the view model at
 * fixed points.
 */
using System.Collections.Generic;
using Assets.Project.Script.MonoEvent;
using Assets.uMVVM.Sources.Core.View;
using UnityEngine;

namespace uMVVM.Sources.Infrastructure
{
    /// <summary>
    /// ViewManager 不需要知道视图模型类型就能用的视图部分
    /// </summary>
    public interface IView
    {
        UILayer Layer { get; }
        bool IsShown { get; }
        void Reveal();
        void Hide();
    }

    /// <summary>
    /// 视图基类. 第一次设置 BindingContext 或第一次 Reveal 时初始化一次: 取自身物体上的 Mono*EventComponent 并 Init,
    /// 再调 OnInitialize (子类在这里 Binder.Add 和绑定按钮), 再调 InitWidgetAnim.
    /// 在这之前它什么都不做, 所以放在 CacheUIItem 下的列表项模板是安静的.
    /// </summary>
    public class UnityGuiView<T> : MonoBehaviour, IView where T : ViewModelBase
    {
        /// <summary>
        /// 所在的界面层, 在布局里设置
        /// </summary>
        public UILayer layer = UILayer.Main;

        /// <summary>
        /// Subclasses fill this in OnInitialize. It holds only closures, so it can bind any view
        /// model.
        /// </summary>
        protected readonly PropertyBinder<T> Binder = new PropertyBinder<T>();

        /// <summary>
        /// 每次揭示时从头播放的控件动画
        /// </summary>
        protected readonly List<ViewAnim> WidgetAnimList = new List<ViewAnim>();

        #region 事件组件
        protected MonoButtonEventComponent monoButtonEventComponent;
        protected MonoTextEventComponent monoTextEventComponent;
        protected MonoImageEventComponent monoImageEventComponent;
        protected MonoObjEventComponent monoObjEventComponent;
        protected MonoSliderEventComponent monoSliderEventComponent;
        protected MonoToggleEventComponent monoToggleEventComponent;
        protected MonoDropdownEventComponent monoDropdownEventComponent;
        #endregion

        private bool _isInitialized;
        private T _bindingContext;
        private CanvasGroup _canvasGroup;

        /// <summary>
        /// Tracks the last Reveal or Hide call rather than the GameObject's active state, so
        /// activating the object by other means leaves this false.
        /// </summary>
        public bool IsShown { get; private set; }

        UILayer IView.Layer
        {
            get { return layer; }
        }

        /// <summary>
        /// 换绑视图模型: 先确保初始化过, 再调 OnBindingContextChanged 把绑定从旧的移到新的
        /// </summary>
        public T BindingContext
        {
            get { return _bindingContext; }
            set
            {
                // Initializing before the equality check means OnInitialize has registered its
                // bindings before the first Bind; otherwise the first view model would be bound
                // with an empty Binder.
                Initialize();
                // Setting the same instance again neither rebinds nor notifies.
                if (ReferenceEquals(_bindingContext, value)) return;
                var oldValue = _bindingContext;
                _bindingContext = value;
                OnBindingContextChanged(oldValue, value);
            }
        }

        #region 初始化
        private void Initialize()
        {
            if (_isInitialized) return;
            // The flag is set before any setup work, so a BindingContext set or Reveal from inside
            // OnInitialize does not run initialization a second time.
            _isInitialized = true;
            // The CanvasGroup is optional; without it, only SetActive controls visibility.
            _canvasGroup = GetComponent<CanvasGroup>();
            monoButtonEventComponent = GetComponent<MonoButtonEventComponent>();
            monoTextEventComponent = GetComponent<MonoTextEventComponent>();
            monoImageEventComponent = GetComponent<MonoImageEventComponent>();
            monoObjEventComponent = GetComponent<MonoObjEventComponent>();
            monoSliderEventComponent = GetComponent<MonoSliderEventComponent>();
            monoToggleEventComponent = GetComponent<MonoToggleEventComponent>();
            monoDropdownEventComponent = GetComponent<MonoDropdownEventComponent>();
            if (monoButtonEventComponent != null) monoButtonEventComponent.Init();
            if (monoTextEventComponent != null) monoTextEventComponent.Init();
            if (monoImageEventComponent != null) monoImageEventComponent.Init();
            if (monoObjEventComponent != null) monoObjEventComponent.Init();
            if (monoSliderEventComponent != null) monoSliderEventComponent.Init();
            if (monoToggleEventComponent != null) monoToggleEventComponent.Init();
            if (monoDropdownEventComponent != null) monoDropdownEventComponent.Init();
            // OnInitialize runs before InitWidgetAnim, so subclasses can rely on their own setup
            // when they build animations.
            OnInitialize();
            InitWidgetAnim();
        }

        /// <summary>
        /// 初始化回调
        /// </summary>
        protected virtual void OnInitialize()
        {
        }

        /// <summary>
        /// 初始化控件动画: 子类创建动画, 要随揭示播放的放进 WidgetAnimList
        /// </summary>
        protected virtual void InitWidgetAnim()
        {
        }

        public virtual void OnBindingContextChanged(T oldValue, T newValue)
        {
            // Unbind and Bind both ignore null, which covers the first assignment and clearing the
            // context.
            Binder.Unbind(oldValue);
            Binder.Bind(newValue);
        }
        #endregion

        #region 显示隐藏
        /// <summary>
        /// 揭示: 激活并可交互, 视图模型 OnStartReveal, OnAppear, 控件动画从头播放, 视图模型 OnFinishReveal.
        /// 已经显示时什么也不做.
        /// </summary>
        public void Reveal()
        {
            Initialize();
            // Checked after Initialize, so even a view that is already shown has been initialized.
            if (IsShown) return;
            IsShown = true;
            // The object is activated before the view model and OnAppear run, so both can work
            // with active components.
            gameObject.SetActive(true);
            SetCanvasGroup(true);
            if (BindingContext != null) BindingContext.OnStartReveal();
            OnAppear();
            for (int i = 0; i < WidgetAnimList.Count; i++)
            {
                // Restart rewinds each tween to its start, so widgets slide in again on every
                // reveal.
                WidgetAnimList[i].Restart();
            }
            // Called right after the tweens are restarted, not when they finish.
            if (BindingContext != null) BindingContext.OnFinishReveal();
        }

        /// <summary>
        /// 隐藏: OnDisappear, 不可交互并关闭物体, OnHidden, 视图模型 OnFinishHide. 没有显示时什么也不做.
        /// </summary>
        public void Hide()
        {
            if (!IsShown) return;
            IsShown = false;
            OnDisappear();
            SetCanvasGroup(false);
            gameObject.SetActive(false);
            OnHidden();
            // The view model is notified last, after the view's own OnHidden hook.
            if (BindingContext != null) BindingContext.OnFinishHide();
        }

        private void SetCanvasGroup(bool shown)
        {
            if (_canvasGroup == null) return;
            _canvasGroup.alpha = shown ? 1 : 0;
            _canvasGroup.interactable = shown;
            _canvasGroup.blocksRaycasts = shown;
        }

        /// <summary>
        /// 出现 (已激活)
        /// </summary>
        public virtual void OnAppear()
        {
        }

        /// <summary>
        /// 即将消失 (还激活着)
        /// </summary>
        public virtual void OnDisappear()
        {
        }

        /// <summary>
        /// 已经隐藏
        /// </summary>
        public virtual void OnHidden()
        {
        }
        #endregion
    }
}
