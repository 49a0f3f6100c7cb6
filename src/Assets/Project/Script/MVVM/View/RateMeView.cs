/*
 * Shows a rate prompt with two buttons: Yes calls ManagerAds.Instance.Rate and then hides the
 * view, and No only hides it.
 */
using Assets.Project.Script.MVVM.ViewModels;
using Assets.uMVVM.Sources.Core.View;
using uMVVM.Sources.Infrastructure;

namespace Assets.Project.Script.MVVM.View
{
    public class RateMeView:UnityGuiView<RateMeViewModel>
    {
        protected override void OnInitialize()
        {
            base.OnInitialize();

            monoButtonEventComponent.BindEvent("btn_Yes", OnClickYes);
            monoButtonEventComponent.BindEvent("btn_No", OnClickNo);
        }

        private void OnClickNo()
        {
            ViewManager.Instance.HideView<RateMeView>();
        }
        private void OnClickYes()
        {
            // Rate is called before hiding, so the view closes only after the rating request is
            // issued.
            ManagerAds.Instance.Rate();        
            ViewManager.Instance.HideView<RateMeView>();
        }
    }
}
