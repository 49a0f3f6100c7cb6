/*
 * Runs the top bar: it shows the Money value from TopBarViewModel in txt_Money and binds the bar's
 * buttons. Options, sound, sign-in and lucky spin each pass their view and viewmodel pair to the
 * view manager's NegateView. Free coin goes to the viewmodel, and accept from inbox goes to
 * ManagerAds.
 */
using Assets.Project.Script.MVVM.ViewModels;
using Assets.Sources.Core.Infrastructure;
using uMVVM.Sources.Infrastructure;

namespace Assets.Project.Script.MVVM.View
{
    public class TopBarView : UnityGuiView<TopBarViewModel>
    {
        public TopBarView()
        {

        }
        #region 重写uGUI初始化回调方法
        /// <summary>
        /// 初始化回调
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Money is bound by property name, and every change rewrites txt_Money with the new
            // integer as text.
            Binder.Add<int>("Money", OnMoneyPropertyValueChanged);

            monoButtonEventComponent.BindEvent("btn_Options", OnClickOptions);
            monoButtonEventComponent.BindEvent("btn_About", OnClickAbout);
            monoButtonEventComponent.BindEvent("btn_Sound", OnClickSound);
            monoButtonEventComponent.BindEvent("btn_SignIn", OnClickSignIn);
            monoButtonEventComponent.BindEvent("btn_LuckySpin", OnClickLuckySpin);
            monoButtonEventComponent.BindEvent("btn_FreeCoin", OnClickFreeCoin);
            monoButtonEventComponent.BindEvent("btn_AcceptFromInbox", OnClickAcceptFromInbox);
        }

        public void OnClickAcceptFromInbox()
        {
            ManagerAds.Instance.AcceptFromInbox();
        }

        private void OnClickFreeCoin()
        {
            // Free coins are requested through the viewmodel, not through ManagerAds or the view
            // manager.
            BindingContext.GetFreeCoin();
        }

        private void OnClickLuckySpin()
        {
            Singleton<global::Assets.uMVVM.Sources.Core.View.ViewManager>.Instance.NegateView<LuckySpinView, LuckySpinViewModel>();
        }

        private void OnClickSignIn()
        {
            Singleton<global::Assets.uMVVM.Sources.Core.View.ViewManager>.Instance.NegateView<SignInView, SignInViewModel>();
        }

        void OnClickSound()
        {
            Singleton<global::Assets.uMVVM.Sources.Core.View.ViewManager>.Instance.NegateView<SoundView, SoundViewModel>();
        }

        void OnClickAbout()
        {
        }

        void OnClickOptions()
        {
            Singleton<global::Assets.uMVVM.Sources.Core.View.ViewManager>.Instance.NegateView<OptionView, OptionViewModel>();
        }

        private void OnMoneyPropertyValueChanged(int oldvalue, int newvalue)
        {
            monoTextEventComponent.SetTextString("txt_Money", newvalue.ToString());
        }
        #endregion
    }
}
