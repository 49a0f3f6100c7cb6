/*
 * Main menu screen with button handlers only and no property bindings. Play and Multiplayer first
 * set the game mode on CoverViewModel. Each then opens TopBarView and asks the ViewManager
 * singleton to make its target view, SelectCarView or RoomView, the only one shown on its layer.
 * Exit, rate, share, leaderboard, achievements, the developer page and the privacy policy all go
 * through ManagerAds, while More Game opens its own view.
 */
using Assets.Project.Script.MVVM.ViewModels;
using Assets.Sources.Core.Infrastructure;
using uMVVM.Sources.Infrastructure;

namespace Assets.Project.Script.MVVM.View
{
    public class CoverView : UnityGuiView<CoverViewModel>
    {

        public CoverView()
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            monoButtonEventComponent.BindEvent("btn_Play", OnClickPlay);
            monoButtonEventComponent.BindEvent("btn_Share", OnClickShare);
            monoButtonEventComponent.BindEvent("btn_Rate", OnClickRate);
            monoButtonEventComponent.BindEvent("btn_Exit", OnClickExit);
            monoButtonEventComponent.BindEvent("btn_Developer", OnClickDeveloper);
            monoButtonEventComponent.BindEvent("btn_MoreGame", OnClickMoreGame);
            monoButtonEventComponent.BindEvent("btn_Achievement", OnClickAchievement);
            monoButtonEventComponent.BindEvent("btn_Leaderboard", OnClickLeaderboard);
            monoButtonEventComponent.BindEvent("btn_PrivacyPolicy", OnClickPrivacyPolicy);
            monoButtonEventComponent.BindEvent("btn_Multiplayer", OnClickMultiplayer);
        }

        /// <summary>
        /// Same order as OnClickPlay: the mode is set on the view model before any view opens, but
        /// RoomView becomes the view shown on its layer.
        /// </summary>
        private void OnClickMultiplayer()
        {
            BindingContext.SetMultiplayerMode();
            Singleton<Assets.uMVVM.Sources.Core.View.ViewManager>.Instance.OpenView<TopBarView, TopBarViewModel>();

            Singleton<Assets.uMVVM.Sources.Core.View.ViewManager>.Instance.OnlyShowOneViewByLayer<RoomView, RoomViewModel>();
        }

        private void OnClickPrivacyPolicy()
        {
            ManagerAds.Instance.OpenPrivacyPolicy();
        }

        private void OnClickLeaderboard()
        {
            ManagerAds.Instance.ShowLeaderboardsUI();
        }

        private void OnClickAchievement()
        {
            ManagerAds.Instance.ShowAchievementsUI();
        }

        private void OnClickMoreGame()
        {
            Singleton<Assets.uMVVM.Sources.Core.View.ViewManager>.Instance.OpenView<MoreGameView, MoreGameViewModel>();
        }

        private void OnClickDeveloper()
        {
            ManagerAds.Instance.OpenGameDev();
        }

        /// <summary>
        /// ExitView is opened from the callback handed to ShowInterstitial. The exit dialog
        /// therefore appears only when ManagerAds invokes that callback, not at click time.
        /// </summary>
        private void OnClickExit()
        {
            ManagerAds.Instance.ShowInterstitial(
            () =>
            {
                Singleton<Assets.uMVVM.Sources.Core.View.ViewManager>.Instance.OpenView<ExitView, ExitViewModel>();
            });
        }

        private void OnClickRate()
        {
            ManagerAds.Instance.Rate();
        }

        private void OnClickShare()
        {
            ManagerAds.Instance.Share();
        }

        /// <summary>
        /// The mode is set first, then the top bar opens, and then the layer view is requested. The
        /// inner braces declare nothing and only group the first two calls.
        /// </summary>
        private void OnClickPlay()
        {
            {
                BindingContext.SetStandAloneMode();
                Singleton<Assets.uMVVM.Sources.Core.View.ViewManager>.Instance.OpenView<TopBarView,TopBarViewModel>();
            }

            Singleton<Assets.uMVVM.Sources.Core.View.ViewManager>.Instance.OnlyShowOneViewByLayer<SelectCarView,SelectCarViewModel>();
        }
    }
}
