/*
 * Backs one entry in the scene list, holding its name, price, image path, lock, selection and best
 * score. InitializationFromData fills it. EnableScene forwards the click to the nearest
 * SelectSceneViewModel ancestor, to buy the scene if it is locked or enable it otherwise.
 * ShowLeaderboard opens the scene leaderboard for this entry's id.
 */
using System.Linq;
using uMVVM.Sources.Infrastructure;

namespace Assets.Project.Script.MVVM.ViewModels
{
    public class SceneItemViewModel : ViewModelBase
    {
        #region BindableProperty
        public BindableProperty<float> BestScore = new BindableProperty<float>();
        public BindableProperty<string> ImageScene = new BindableProperty<string>();
        public BindableProperty<bool> LockState = new BindableProperty<bool>();
        public BindableProperty<string> Name = new BindableProperty<string>();
        public BindableProperty<int> Price = new BindableProperty<int>();
        public BindableProperty<bool> SelectState = new BindableProperty<bool>();
        #endregion
        #region GetSet
        /// <summary>
        /// This is the id sent to the parent and to the leaderboard, so InitializationFromData must
        /// run before either.
        /// </summary>
        public int constSceneModelId { get; private set; }
        #endregion


        protected override void OnInitialize()
        {
            base.OnInitialize();
        }

        /// <summary>
        /// Changes only the selection highlight. Lock state and the other values keep what
        /// initialisation set.
        /// </summary>
        public void SetSelectState(bool selectState)
        {
            SelectState.Value = selectState;
        }

        public void InitializationFromData(ConstSceneModel constSceneModel, bool lockState, bool selectState,float bestScore)
        {
            constSceneModelId = constSceneModel.Id;
            Name.Value = constSceneModel.Name;
            Price.Value = constSceneModel.Price;
            ImageScene.Value= constSceneModel.UIPrefabFullPath;
            LockState.Value = lockState;
            SelectState.Value = selectState;
            BestScore.Value = bestScore;
        }

        public void EnableScene()
        {
            // Without a SelectSceneViewModel ancestor, the click is ignored.
            SelectSceneViewModel viewModelBase = this.Ancestors<SelectSceneViewModel>().FirstOrDefault();
            if (viewModelBase!=null)
            {
                // Locked entries go to purchase, and unlocked ones become the active scene.
                if (LockState.Value)
                {
                    viewModelBase.BuyScene(constSceneModelId);
                }
                else
                {
                    viewModelBase.EnableScene(constSceneModelId);
                }
            }
        }

        public void ShowLeaderboard()
        {
            SomeCode.ShowLeaderboardsUI(LeaderboardsTypeEnum.Scene, constSceneModelId);
        }
    }
}
