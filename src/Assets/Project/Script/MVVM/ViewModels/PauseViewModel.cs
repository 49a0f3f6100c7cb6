using UnityEngine;
using uMVVM.Sources.Infrastructure;
using Assets.uMVVM.Sources.Core.View;
using Assets.Sources.Core.Infrastructure;
using Assets.Project.Script.MVVM.View;

namespace Assets.Project.Script.MVVM.ViewModels
{
    public class PauseViewModel : ViewModelBase
    {
        /// <summary>
        /// Opens the scene leaderboard for the scene currently selected under the selected mode in
        /// the user's saved data.
        /// </summary>
        public void ShowLeaderboard()
        {
            SomeCode.ShowLeaderboardsUI(LeaderboardsTypeEnum.Scene, DataManager.Instance.userModel.Data.GetSelConstModeModel().GetSelHaveModeModel().GetSelectHaveSceneModel().ConstSceneModelId);
        }
    }
}
