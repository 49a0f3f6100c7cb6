/*
 * Keeps the top bar's money display in step with the user data, and grants coins for watching a
 * rewarded video ad.
 */
using Assets.Sources.Core.Infrastructure;
using Assets.uMVVM.Sources.Core.View;
using uMVVM.Sources.Infrastructure;

namespace Assets.Project.Script.MVVM.ViewModels
{
    public class TopBarViewModel : ViewModelBase
    {
        public readonly BindableProperty<int> Money = new BindableProperty<int>();

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Subscribes before the first SetMoney call so that later change events raised by
            // userModel also refresh Money.
            DataManager.Instance.userModel.OnDataChangeEvent += OnDataChangeEvent;
            SetMoney();		
        }

        private void OnDataChangeEvent(UserModel userModel)
        {
            SetMoney();
        }

        private void SetMoney()
        {
            Money.Value = DataManager.Instance.userModel.Data.Money;
        }

        public void GetFreeCoin()
        {
            // The 5000 coins are added, saved and announced only inside the callback passed to
            // ShowRewardBasedVideo.
            ManagerAds.Instance.ShowRewardBasedVideo(() =>
            {
                DataManager.Instance.userModel.Data.Money += 5000;
                DataManager.Instance.userModel.SaveData();
                Singleton<ViewManager>.Instance.ShowTipMessage("Free Get Money 5000!");
            });
        }

    }
}
