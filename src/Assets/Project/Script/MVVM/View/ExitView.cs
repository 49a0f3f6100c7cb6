/*
 * Exit confirmation dialog. Yes quits the application, while No and Close both just hide this
 * ExitView through the ViewManager. The two game buttons pass their index, 1 or 2, to
 * ManagerAds.PromotionGame. No view-model properties are bound.
 */
using Assets.Sources.Core.Infrastructure;
using uMVVM.Sources.Infrastructure;
using UnityEngine;
using Assets.Project.Script.MVVM.ViewModels;
namespace Assets.Project.Script.MVVM.View
{
    public class ExitView : UnityGuiView<ExitViewModel>
    {
        public ExitView()
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            monoButtonEventComponent.BindEvent("btn_Close", OnClickClose);
            monoButtonEventComponent.BindEvent("btn_Game1", OnClickGame1);
            monoButtonEventComponent.BindEvent("btn_Game2", OnClickGame2);
            monoButtonEventComponent.BindEvent("btn_Yes", OnClickYes);
            monoButtonEventComponent.BindEvent("btn_No", OnClickNo);
        }

        private void OnClickNo()
        {
            Singleton<Assets.uMVVM.Sources.Core.View.ViewManager>.Instance.HideView<ExitView>();
        }

        /// <summary>
        /// Application.Quit is ignored when running inside the Unity Editor, so this button has no
        /// visible effect there.
        /// </summary>
        private void OnClickYes()
        {
            Application.Quit();
        }

        private void OnClickClose()
        {
            Singleton<Assets.uMVVM.Sources.Core.View.ViewManager>.Instance.HideView<ExitView>();
        }

        private void OnClickGame2()
        {
            ManagerAds.Instance.PromotionGame(2);
        }

        private void OnClickGame1()
        {
            ManagerAds.Instance.PromotionGame(1);
        }
    }
}
