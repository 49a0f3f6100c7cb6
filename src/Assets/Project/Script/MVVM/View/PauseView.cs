/*
 * Runs the pause menu: showing the view pauses the game through GlobalStart, and the buttons
 * resume, restart the map, go to the main scene, open the options or sound view, or hand off to
 * ManagerAds or the view model. Handlers are wired once in OnInitialize by button name, while
 * pausing happens on every OnAppear, so each time the view is shown again the game is paused
 * again.
 */
using Assets.Project.Script.MVVM.ViewModels;
using uMVVM.Sources.Infrastructure;
using Assets.Sources.Core.Infrastructure;
using Assets.uMVVM.Sources.Core.View;

namespace Assets.Project.Script.MVVM.View
{
    public class PauseView : UnityGuiView<PauseViewModel>
    {
        protected override void OnInitialize()
        {
            base.OnInitialize();

            // The strings are the button names the component binds to, so a renamed button needs
            // its string changed here as well.
            this.monoButtonEventComponent.BindEvent("btn_Resume", this.OnClickResume);
            this.monoButtonEventComponent.BindEvent("btn_Restart", this.OnClickRestart);
            this.monoButtonEventComponent.BindEvent("btn_Options", this.OnClickOptions);
            this.monoButtonEventComponent.BindEvent("btn_MainMenu", this.OnClickMainMenu);
            this.monoButtonEventComponent.BindEvent("btn_Sound", this.OnClickSound);
            this.monoButtonEventComponent.BindEvent("btn_Achievement", this.OnClickAchievement);
            this.monoButtonEventComponent.BindEvent("btn_Leaderboard", this.OnClickLeaderboard);
            this.monoButtonEventComponent.BindEvent("btn_Share", this.OnClickShare);
            this.monoButtonEventComponent.BindEvent("btn_Rate", this.OnClickRate);
        }

        private void OnClickRate()
        {
            ManagerAds.Instance.Rate();
        }

        private void OnClickShare()
        {
            ManagerAds.Instance.Share();
        }

        private void OnClickLeaderboard()
        {
            // Unlike the rate, share and achievement buttons, the leaderboard request goes through
            // the bound view model instead of ManagerAds directly.
            this.BindingContext.ShowLeaderboard();

        }

        private void OnClickAchievement()
        {
            ManagerAds.Instance.ShowAchievementsUI();
        }

        private void OnClickSound()
        {
            Singleton<ViewManager>.Instance.OpenView<SoundView, SoundViewModel>();
        }

        public override void OnAppear()
        {
            base.OnAppear();
            SingletonGetMono<GlobalStart>.Instance.Pause();
        }

        private void OnClickMainMenu()
        {
            SingletonGetMono<GlobalStart>.Instance.GotoMainScene();
        }

        private void OnClickOptions()
        {
            Singleton<ViewManager>.Instance.OpenView<OptionView, OptionViewModel>();
        }

        private void OnClickRestart()
        {
            SingletonGetMono<GlobalStart>.Instance.LoadMap();
        }

        private void OnClickResume()
        {
            // The view is hidden first and the game resumed after; OnAppear pauses again the next
            // time this view is shown.
            Singleton<ViewManager>.Instance.HideView<PauseView>();
            SingletonGetMono<GlobalStart>.Instance.Resume();
        }
    }
}
