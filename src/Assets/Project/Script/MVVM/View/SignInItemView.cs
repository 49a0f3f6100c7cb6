/*
 * One day's reward in the sign-in list. Binder drives the button's active state, the reward count,
 * the label and the signed-in mark from SignInItemViewModel. Pressing btn_SignIn calls ClickSignIn
 * on the view model.
 */
using Assets.Project.Script.MVVM.ViewModels;
using uMVVM.Sources.Infrastructure;
namespace Assets.Project.Script.MVVM.View
{
    public class SignInItemView : UnityGuiView<SignInItemViewModel>
    {

        public SignInItemView()
        {
        }
        protected override void OnInitialize()
        {
            base.OnInitialize();

            Binder.Add<bool>("CanClick", OnCanClickPropertyVlaueChanged);
            Binder.Add<int>("Count", OnCountPropertyVlaueChanged);
            Binder.Add<string>("Name", OnNamePropertyVlaueChanged);
            Binder.Add<bool>("IsSignIn", OnIsSignInPropertyVlaueChanged);

            monoButtonEventComponent.BindEvent("btn_SignIn", OnClickSignIn);
        }

        private void OnNamePropertyVlaueChanged(string oldvalue, string newvalue)
        {
            monoTextEventComponent.SetTextString("txt_Name", newvalue);
        }

        private void OnClickSignIn()
        {
            BindingContext.ClickSignIn();
        }

        private void OnCountPropertyVlaueChanged(int oldvalue, int newvalue)
        {
            // The count is prefixed with X, so 100 shows as "X 100".
            monoTextEventComponent.SetTextString("txt_Count", $"X {newvalue}");
        }

        private void OnIsSignInPropertyVlaueChanged(bool oldvalue, bool newvalue)
        {
            monoImageEventComponent.SetImageState("img_IsSignIn", newvalue);
        }

        /// <summary>
        /// Whether btn_SignIn is active follows CanClick directly, so the view model controls when
        /// the sign-in click is available.
        /// </summary>
        private void OnCanClickPropertyVlaueChanged(bool oldvalue, bool newvalue)
        {
            monoButtonEventComponent.SetButtonActive("btn_SignIn", newvalue);
        }

    }
}
