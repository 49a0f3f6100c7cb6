/*
 * Shows the scene leaderboard for the user's selected scene, reached through the selected mode and
 * its owned mode.
 */
using uMVVM.Sources.Infrastructure;
using Assets.Sources.Core.Infrastructure;

namespace Assets.Project.Script.MVVM.ViewModels
{
    public class PauseViewModel : ViewModelBase
    {
        public void ShowLeaderboard()
        {
            SomeCode.ShowLeaderboardsUI(LeaderboardsTypeEnum.Scene, DataManager.Instance.userModel.Data.GetSelConstModeModel().GetSelHaveModeModel().GetSelectHaveSceneModel().ConstSceneModelId);
        }
    }
}
