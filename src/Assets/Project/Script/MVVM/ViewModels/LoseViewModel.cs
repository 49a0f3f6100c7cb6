/*
 * Builds the game-over results when the view is revealed. It reads the run's totals from the
 * HR_PlayerHandler in the scene and turns four of them into money using per-stat multipliers from
 * HR_HighwayRacerProperties. The sum is credited to the saved player money, and the score is saved
 * as the new best for the selected mode and scene when it beats them. When the reveal finishes,
 * the rate-me view opens, but only the first time across saves.
 */
using Assets.Project.Script.MVVM.View;
using Assets.Sources.Core.Infrastructure;
using Assets.uMVVM.Sources.Core.View;
using uMVVM.Sources.Infrastructure;
using UnityEngine;



namespace Assets.Project.Script.MVVM.ViewModels
{
    public class LoseViewModel : ViewModelBase
    {
        #region BindableProperty
        public BindableProperty<float> BestScore = new BindableProperty<float>();
        public BindableProperty<float> TotalDistance = new BindableProperty<float>();
        public BindableProperty<int> TotalDistanceMoney = new BindableProperty<int>();
        public BindableProperty<int> TotalMoney = new BindableProperty<int>();
        public BindableProperty<int> TotalNearMiss = new BindableProperty<int>();
        public BindableProperty<int> TotalNearMissMoney = new BindableProperty<int>();
        public BindableProperty<float> TotalOppositeDirection = new BindableProperty<float>();
        public BindableProperty<int> TotalOppositeDirectionMoney = new BindableProperty<int>();
        public BindableProperty<float> TotalOverspeed = new BindableProperty<float>();
        public BindableProperty<int> TotalOverspeedMoney = new BindableProperty<int>();
        public BindableProperty<float> TotalScore = new BindableProperty<float>();
        #endregion
        /// <summary>
        /// Found anew on every OnStartReveal, and read only by InitData right after.
        /// </summary>
        HR_PlayerHandler hrPlayerHandler;

        #region GetSet
        /// <summary>
        /// Multipliers applied to each run stat in InitData, read live from the properties
        /// singleton on each access.
        /// </summary>
        public int totalDistanceMoneyMP => HR_HighwayRacerProperties.Instance._totalDistanceMoneyMP;
        public int totalNearMissMoneyMP => HR_HighwayRacerProperties.Instance._totalNearMissMoneyMP;
        public int totalOverspeedMoneyMP => HR_HighwayRacerProperties.Instance._totalOverspeedMoneyMP;
        public int totalOppositeDirectionMP => HR_HighwayRacerProperties.Instance._totalOppositeDirectionMP;
        #endregion

        public override void OnStartReveal()
        {
            base.OnStartReveal();
            // InitData dereferences this directly, so a HR_PlayerHandler must exist in the loaded
            // scene before the view is revealed.
            hrPlayerHandler = Object.FindObjectOfType<HR_PlayerHandler>();
            InitData();
        }

        private void InitData()
        {
            TotalScore.Value = hrPlayerHandler.score;
            TotalDistance.Value = hrPlayerHandler.distance;
            TotalNearMiss.Value = hrPlayerHandler.nearMisses;
            TotalOverspeed.Value = hrPlayerHandler.highSpeedTotal;
            TotalOppositeDirection.Value =  hrPlayerHandler.opposideDirectionTotal;
            // Each payout is floored after multiplying. For example, distance 12.7 at a multiplier
            // of 10 gives FloorToInt(127.0) = 127, and 3 near misses at 50 give 150.
            TotalDistanceMoney.Value = Mathf.FloorToInt(TotalDistance.Value * totalDistanceMoneyMP);
            TotalNearMissMoney.Value = Mathf.FloorToInt(TotalNearMiss.Value * totalNearMissMoneyMP);
            TotalOverspeedMoney.Value = Mathf.FloorToInt(TotalOverspeed.Value * totalOverspeedMoneyMP);
            TotalOppositeDirectionMoney.Value = Mathf.FloorToInt(TotalOppositeDirection.Value * totalOppositeDirectionMP);
            TotalMoney.Value = TotalDistanceMoney.Value + TotalNearMissMoney.Value + TotalOverspeedMoney.Value +
                               TotalOppositeDirectionMoney.Value;
            // Money is credited and saved each time OnStartReveal runs.
            DataManager.Instance.userModel.Data.Money += TotalMoney.Value;
            DataManager.Instance.userModel.SaveData();

            // The best score is replaced only when the run is strictly higher, and a tie leaves
            // the stored best and its save untouched.
            if (DataManager.Instance.selHaveModeModel.BestScore < TotalScore.Value)
            {
                DataManager.Instance.selHaveModeModel.BestScore = TotalScore.Value;
                DataManager.Instance.haveModeModel.SaveData();
            }
            if (DataManager.Instance.selHaveSceneModel.BestScore < TotalScore.Value)
            {
                DataManager.Instance.selHaveSceneModel.BestScore = TotalScore.Value;
                DataManager.Instance.haveSceneModel.SaveData();
            }

            // Read after the possible update, so the view shows the scene best including this run.
            BestScore.Value= DataManager.Instance.selHaveSceneModel.BestScore;
        }

        public override void OnFinishReveal()
        {
            base.OnFinishReveal();
            // The flag is set and saved before the view opens, so the prompt appears at most once
            // even if the game is restarted.
            if (!DataManager.Instance.gameModel.Data.PopRateMe)
            {
                DataManager.Instance.gameModel.Data.PopRateMe = true;
                DataManager.Instance.gameModel.SaveData();
                ViewManager.Instance.OpenView<RateMeView, RateMeViewModel>();
            }
        }

        public void ShowLeaderboard()
        {
            // The leaderboard id is the scene id reached through the user's selected mode and its
            // selected scene.
            SomeCode.ShowLeaderboardsUI(LeaderboardsTypeEnum.Scene,DataManager.Instance.userModel.Data.GetSelConstModeModel().GetSelHaveModeModel().GetSelectHaveSceneModel().ConstSceneModelId);
        }
    }
}
