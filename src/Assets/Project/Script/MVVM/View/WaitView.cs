/*
 * View for WaitViewModel with no bindings or buttons of its own; it only runs the base
 * initialization.
 */
using Assets.Project.Script.MVVM.ViewModels;
using uMVVM.Sources.Infrastructure;

namespace Assets.Project.Script.MVVM.View
{
    public class WaitView : UnityGuiView<WaitViewModel>
    {
        public WaitView()
        {

        }
        /// <summary>
        /// 初始化回调
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();
        }
    }
}
