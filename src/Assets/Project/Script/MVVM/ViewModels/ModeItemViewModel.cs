/*
 * Backs one entry in the mode list, holding its name, price, image path, lock, selection and best
 * score. Its values are filled by InitializationFromData. EnableMode passes the click to the
 * nearest SelectModeViewModel ancestor: a locked entry asks to buy the mode, and an unlocked one
 * asks to enable it. ShowLeaderboard opens the mode leaderboard for this entry's id.
 */
using System.Linq;
using uMVVM.Sources.Infrastructure;

namespace Assets.Project.Script.MVVM.ViewModels
{
    public class ModeItemViewModel : ViewModelBase
    {
        #region BindableProperty

        public BindableProperty<float> BestScore = new BindableProperty<float>();
        public BindableProperty<string> ImageMode = new BindableProperty<string>();
        public BindableProperty<bool> LockState = new BindableProperty<bool>();
        public BindableProperty<string> Name = new BindableProperty<string>();
        public BindableProperty<int> Price = new BindableProperty<int>();
        public BindableProperty<bool> SelectState = new BindableProperty<bool>();

        #endregion

        #region GetSet

        /// <summary>
        /// This is the id sent to the parent on clicks and to the leaderboard, so it must be set by
        /// InitializationFromData first.
        /// </summary>
        public int constModeModelId { get; private set; }

        #endregion


        protected override void OnInitialize()
        {
            base.OnInitialize();
        }

        /// <summary>
        /// Only the highlight changes here. Lock state and the other values stay as initialised.
        /// </summary>
        public void SetSelectState(bool selectState)
        {
            SelectState.Value = selectState;
        }

        public void InitializationFromData(
            ConstModeModel constModeModel,
            bool lockState,
            bool selectState,
            float bestScore)
        {
            constModeModelId = constModeModel.Id;
            Name.Value = constModeModel.Name;
            Price.Value = constModeModel.Price;
            ImageMode.Value = constModeModel.UIPrefabFullPath;
            LockState.Value = lockState;
            SelectState.Value = selectState;
            BestScore.Value = bestScore;
        }

        public void EnableMode()
        {
            // The nearest ancestor of that type is used, and with none, the click does nothing.
            SelectModeViewModel viewModelBase = this.Ancestors<SelectModeViewModel>().FirstOrDefault();
            if (viewModelBase != null)
            {
                // The decision uses the bound lock state, so it follows whatever
                // InitializationFromData last set.
                if (LockState.Value)
                {
                    viewModelBase.BuyMode(constModeModelId);
                }
                else
                {
                    viewModelBase.EnableMode(constModeModelId);
                }
            }
        }

        public void ShowLeaderboard()
        {
            SomeCode.ShowLeaderboardsUI(LeaderboardsTypeEnum.Mode, constModeModelId);
        }
    }
}
