/*
 * Mirrors a loading view model on screen: each change of Progress moves the slider "sdr_Progress",
 * and each change of Tip writes the new string into the text "txt_Tip".
 */
using Assets.Project.Script.MVVM.ViewModels;
using uMVVM.Sources.Infrastructure;

namespace Assets.Project.Script.MVVM.View
{
    public class LoadingProgressView : UnityGuiView<LoadingProgressViewModel>
    {
        protected override void OnInitialize()
        {
            base.OnInitialize();
            Binder.Add<float>(nameof(BindingContext.Progress), OnProgressPropertyValueChanged);
            Binder.Add<string>(nameof(BindingContext.Tip), OnTipPropertyValueChanged);
        }

        private void OnTipPropertyValueChanged(string oldvalue, string newvalue)
        {
            monoTextEventComponent.SetTextString("txt_Tip", newvalue);
        }

        private void OnProgressPropertyValueChanged(float oldvalue, float newvalue)
        {
            // The new value goes to the slider unchanged, with no scaling or clamping here.
            monoSliderEventComponent.SetSliderValue("sdr_Progress", newvalue);
        }
    }
}
