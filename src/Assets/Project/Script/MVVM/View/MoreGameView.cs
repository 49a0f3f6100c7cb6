/*
 * Closes itself through the view manager and forwards every other button to the ManagerAds
 * singleton: the two game buttons call PromotionGame with 1 or 2, and the developer button calls
 * OpenGameDev.
 */
using Assets.Project.Script.MVVM.ViewModels;
using Assets.Sources.Core.Infrastructure;
using uMVVM.Sources.Infrastructure;
using Assets.uMVVM.Sources.Core.View;

namespace Assets.Project.Script.MVVM.View
{
    public class MoreGameView : UnityGuiView<MoreGameViewModel>
    {
        protected override void OnInitialize()
        {
            base.OnInitialize();
            monoButtonEventComponent.BindEvent("btn_Close", OnClickClose);
            monoButtonEventComponent.BindEvent("btn_Game1", OnClickGame1);
            monoButtonEventComponent.BindEvent("btn_Game2", OnClickGame2);
            monoButtonEventComponent.BindEvent("btn_Developer", OnClickDeveloper);
        }

        void OnClickDeveloper()
        {
            ManagerAds.Instance.OpenGameDev();
        }
        
        void OnClickClose()
        {
            Singleton<ViewManager>.Instance.HideView<MoreGameView>();
        }

        void OnClickGame2()
        {
            // The number passed matches the button: btn_Game2 sends 2 and btn_Game1 sends 1.
            ManagerAds.Instance.PromotionGame(2);
        }

        void OnClickGame1()
        {
            ManagerAds.Instance.PromotionGame(1);
        }

    }
}
