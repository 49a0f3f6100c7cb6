/*
 * Fills the game-over screen from its view model and routes its buttons. Each bound score property
 * has its own handler that writes the new value into the text element of the same name. Float
 * totals get two decimals and int totals print as whole numbers, and no handler uses the old
 * value. The leaderboard goes through the view model; achievements, rating and sharing go to the
 * ManagerAds singleton; replay and main menu go to the GlobalStart singleton. All bindings and
 * button events are set up in OnInitialize after the base class has run.
 */
using Assets.Project.Script.MVVM.ViewModels;
using Assets.Sources.Core.Infrastructure;
using uMVVM.Sources.Infrastructure;

namespace Assets.Project.Script.MVVM.View
{
    public class LoseView : UnityGuiView<LoseViewModel>
    {
         

        protected override void OnInitialize()
        {
            base.OnInitialize();

            
            // Property keys come from nameof on the view model, so renaming a property there
            // carries over to these keys.
            Binder.Add<float>(nameof(BindingContext.TotalDistance), OnTotalDistancePropertyValueChanged);
            Binder.Add<int>(nameof(BindingContext.TotalDistanceMoney), OnTotalDistanceMoneyPropertyValueChanged);
            Binder.Add<int>(nameof(BindingContext.TotalMoney), OnTotalMoneyPropertyValueChanged);
            Binder.Add<int>(nameof(BindingContext.TotalNearMiss), OnTotalNearMissPropertyValueChanged);
            
            Binder.Add<int>(nameof(BindingContext.TotalNearMissMoney), OnTotalNearMissMoneyPropertyValueChanged);

            Binder.Add<float>(nameof(BindingContext.TotalOppositeDirection), OnTotalOppositeDirectionPropertyValueChanged);
            
            
            Binder.Add<int>(nameof(BindingContext.TotalOppositeDirectionMoney), OnTotalOppositeDirectionMoneyPropertyValueChanged);
            
            Binder.Add<float>(nameof(BindingContext.TotalOverspeed), OnTotalOverspeedPropertyValueChanged);
      

            Binder.Add<int>(nameof(BindingContext.TotalOverspeedMoney), OnTotalOverspeedMoneyPropertyValueChanged);
            
            Binder.Add<float>(nameof(BindingContext.TotalScore), OnTotalScorePropertyValueChanged);
            
            Binder.Add<float>(nameof(BindingContext.BestScore), OnBestScorePropertyValueChanged);


            // Each string names a button element in this view, and a click on it calls the paired
            // handler.
            monoButtonEventComponent.BindEvent("btn_MainMenu", OnClickMainMenu);
            monoButtonEventComponent.BindEvent("btn_PlayAgain", OnClickPlayAgain);
            monoButtonEventComponent.BindEvent("btn_Share", OnClickShare);
            monoButtonEventComponent.BindEvent("btn_Rate", OnClickRate);
            monoButtonEventComponent.BindEvent("btn_Achievement", OnClickAchievement);
            monoButtonEventComponent.BindEvent("btn_Leaderboard", OnClickLeaderboard);
            
        }

        private void OnClickLeaderboard()
        {
            // Only the leaderboard goes through the view model; the other social buttons call
            // ManagerAds directly.
            BindingContext.ShowLeaderboard();
        }

        private void OnClickAchievement()
        {
            ManagerAds.Instance.ShowAchievementsUI();
        }

        private void OnBestScorePropertyValueChanged(float oldvalue, float newvalue)
        {

            // "F2" fixes two decimals, so 1234.5 becomes "1234.50" and 3 becomes "3.00"; the
            // decimal separator follows the current culture.
            monoTextEventComponent.SetTextString("txt_BestScore", newvalue.ToString("F2"));
        }

        private void OnClickRate()
        {
            ManagerAds.Instance.Rate();
        }

        private void OnClickShare()
        {
            ManagerAds.Instance.Share();
        }

        private void OnClickPlayAgain()
        {
            // Starts a new run by loading the map again through the GlobalStart singleton, without
            // going through the view manager.
            SingletonGetMono<GlobalStart>.Instance.LoadMap();
        }

        private void OnClickMainMenu()
        {
            SingletonGetMono<GlobalStart>.Instance.GotoMainScene();

        }

        private void OnTotalScorePropertyValueChanged(float oldvalue, float newvalue)
        {

            monoTextEventComponent.SetTextString("txt_TotalScore", newvalue.ToString("F2"));
        }

        private void OnTotalOverspeedMoneyPropertyValueChanged(int oldvalue, int newvalue)
        {

            // Money totals are ints and print as whole numbers, so 250 shows as "250".
            monoTextEventComponent.SetTextString("txt_TotalOverspeedMoney", newvalue.ToString());
        }

        private void OnTotalOverspeedPropertyValueChanged(float oldvalue, float newvalue)
        {

            monoTextEventComponent.SetTextString("txt_TotalOverspeed", newvalue.ToString("F2"));
        }

        private void OnTotalOppositeDirectionMoneyPropertyValueChanged(int oldvalue, int newvalue)
        {

            monoTextEventComponent.SetTextString("txt_TotalOppositeDirectionMoney", newvalue.ToString());
        }

        private void OnTotalOppositeDirectionPropertyValueChanged(float oldvalue, float newvalue)
        {

            monoTextEventComponent.SetTextString("txt_TotalOppositeDirection", newvalue.ToString("F2"));
        }

        private void OnTotalNearMissMoneyPropertyValueChanged(int oldvalue, int newvalue)
        {

            monoTextEventComponent.SetTextString("txt_TotalNearMissMoney", newvalue.ToString());
        }

        private void OnTotalNearMissPropertyValueChanged(int oldvalue, int newvalue)
        {

            // The near-miss count is an int, so it shows without decimals, unlike the float totals
            // above.
            monoTextEventComponent.SetTextString("txt_TotalNearMiss", newvalue.ToString());
        }

        private void OnTotalMoneyPropertyValueChanged(int oldvalue, int newvalue)
        {

            monoTextEventComponent.SetTextString("txt_TotalMoney", newvalue.ToString());
        }

        private void OnTotalDistanceMoneyPropertyValueChanged(int oldvalue, int newvalue)
        {

            monoTextEventComponent.SetTextString("txt_TotalDistanceMoney", newvalue.ToString());
        }

        private void OnTotalDistancePropertyValueChanged(float oldvalue, float newvalue)
        {
            monoTextEventComponent.SetTextString("txt_TotalDistance", newvalue.ToString("F2"));
        }
    }
}
