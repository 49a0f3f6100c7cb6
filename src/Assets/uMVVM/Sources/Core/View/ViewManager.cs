/*
 * Tracks at most one instance per view class in a dictionary. Opening reuses a live instance that
 * is currently shown; a hidden or missing instance is replaced by a fresh prefab copy under its
 * layer node with a new view model. The view is then moved to the end of its siblings and
 * revealed. Hiding goes through IView, and lookups treat hidden or destroyed views as absent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Project.Script.MVVM.View;
using Assets.Project.Script.MVVM.ViewModels;
using Assets.Sources.Core.Infrastructure;
using uMVVM.Sources.Infrastructure;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Assets.uMVVM.Sources.Core.View
{
    /// <summary>
    /// 界面管理: 界面打开时从 Resources/UI/界面名 实例化到 GlobalStart/UI/层 下面, 配一个新的视图模型;
    /// 显示着时一直复用 (GlobalStart 跨场景常驻, 界面也就跨场景保留), 隐藏后再打开时换成新的一份.
    /// </summary>
    public class ViewManager : Singleton<ViewManager>
    {
        /// <summary>
        /// 已经创建的界面, 按界面类型
        /// </summary>
        private readonly Dictionary<Type, MonoBehaviour> _views = new Dictionary<Type, MonoBehaviour>();

        #region 打开
        /// <summary>
        /// 打开界面并放到本层最前; 已经显示的只放到最前. 布局缺失时返回 null.
        /// </summary>
        public V OpenView<V, VM>() where V : UnityGuiView<VM> where VM : ViewModelBase, new()
        {
            // Returns null when the prefab or its V component is missing.
            return Show(GetOrCreateView<V, VM>());
        }

        /// <summary>
        /// 先隐藏 V 所在层的其他界面, 再打开 V
        /// </summary>
        public V OnlyShowOneViewByLayer<V, VM>() where V : UnityGuiView<VM> where VM : ViewModelBase, new()
        {
            var view = GetOrCreateView<V, VM>();
            if (view == null) return null;
            // Only shown views on the same layer are hidden. The list is a snapshot, so hide
            // callbacks can open or close views without disturbing this loop.
            foreach (var other in LiveViews().Where(v => v != view && v.IsShown && v.Layer == view.layer))
            {
                other.Hide();
            }
            return Show(view);
        }

        private static V Show<V>(V view) where V : MonoBehaviour, IView
        {
            if (view == null) return null;
            // The last sibling draws on top of the other views under the same layer node.
            view.transform.SetAsLastSibling();
            view.Reveal();
            return view;
        }

        /// <summary>
        /// 显示着就隐藏, 否则打开
        /// </summary>
        public void NegateView<V, VM>() where V : UnityGuiView<VM> where VM : ViewModelBase, new()
        {
            // Because GetView ignores hidden views, a hidden V is reopened, which builds a new
            // instance.
            if (GetView<V>() != null)
                HideView<V>();
            else
                OpenView<V, VM>();
        }

        /// <summary>
        /// 弹出提示消息
        /// </summary>
        public void ShowTipMessage(string message)
        {
            var view = OpenView<TipMessageView, TipMessageViewModel>();
            if (view != null) view.ShowTipInfo(message);
        }
        #endregion

        #region 隐藏
        public void HideView<V>() where V : MonoBehaviour
        {
            var view = GetView<V>() as IView;
            if (view != null) view.Hide();
        }

        public void HideAllView()
        {
            foreach (var view in LiveViews().Where(v => v.IsShown))
            {
                view.Hide();
            }
        }
        #endregion

        #region 查询
        /// <summary>
        /// 显示着的界面, 没有显示 (或从未打开, 或已被销毁) 时为 null
        /// </summary>
        public V GetView<V>() where V : MonoBehaviour
        {
            MonoBehaviour view;
            // The bool test on the Unity object is false for a destroyed view.
            if (_views.TryGetValue(typeof(V), out view) && view && ((IView)view).IsShown)
                return (V)view;
            return null;
        }

        /// <summary>
        /// 还活着的界面 (拷贝一份, 隐藏时回调里再开关界面也不影响遍历)
        /// </summary>
        private List<IView> LiveViews()
        {
            return _views.Values.Where(v => v).Cast<IView>().ToList();
        }

        private V GetOrCreateView<V, VM>() where V : UnityGuiView<VM> where VM : ViewModelBase, new()
        {
            MonoBehaviour existing;
            if (_views.TryGetValue(typeof(V), out existing) && existing)
            {
                if (((IView)existing).IsShown) return (V)existing;
                // 隐藏了的界面不再复用: 解绑旧的视图模型后销毁, 下面重新实例化
                ((V)existing).BindingContext = null;
                // Unity destroys the object at the end of the frame, so the old and new instances
                // briefly coexist.
                Object.Destroy(existing.gameObject);
            }

            string viewName = typeof(V).Name;
            var prefab = Resources.Load<GameObject>("UI/" + viewName);
            // The V component must sit on the prefab's root, because GetComponent is called on the
            // root GameObject.
            if (prefab == null || prefab.GetComponent<V>() == null)
            {
                Debug.LogError("界面布局不存在: UI/" + viewName);
                return null;
            }
            UILayer layer = prefab.GetComponent<V>().layer;
            var parent = GameObject.Find("GlobalStart/UI/" + layer);
            if (parent == null)
            {
                Debug.LogError("界面层不存在: GlobalStart/UI/" + layer);
            }
            // When the layer node is missing, the view is still created at the scene root after
            // the error is logged.
            var go = Object.Instantiate(prefab, parent != null ? parent.transform : null, false);
            go.name = viewName;
            var view = go.GetComponent<V>();
            // Setting the context first initializes the view and then binds the new view model;
            // the view is not revealed until Show runs.
            view.BindingContext = new VM();
            _views[typeof(V)] = view;
            return view;
        }
        #endregion
    }
}
