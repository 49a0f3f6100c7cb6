/*
 * Connects three sound channels, background, game and effects, to the SoundViewModel in both
 * directions, each with a volume slider and a mute toggle. Binder entries push viewmodel property
 * changes into the sliders and toggles. The UI event handlers send user changes back through the
 * viewmodel's setters. Each toggle means not muted, so every mute value is inverted both on the
 * way in and on the way out. The close button hides this view.
 */
using Assets.Project.Script.MVVM.ViewModels;
using Assets.Sources.Core.Infrastructure;
using uMVVM.Sources.Infrastructure;

namespace Assets.Project.Script.MVVM.View
{
    public class SoundView : UnityGuiView<SoundViewModel>
    {
        public SoundView()
        {

        }

        #region 重写uGUI初始化回调方法
        /// <summary>
        /// 初始化回调
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();

            // The names passed to Binder.Add are viewmodel property names. Each handler receives
            // the old and new value and uses only the new one.
            Binder.Add<bool>("BackgroundSoundMute", OnBackgroundSoundMutePropertyValueChanged);
            Binder.Add<float>("BackgroundSoundVolume", OnBackgroundSoundVolumePropertyValueChanged);
            Binder.Add<bool>("GameSoundMute", OnGameSoundMutePropertyValueChanged);
            Binder.Add<float>("GameSoundVolume", OnGameSoundVolumePropertyValueChanged);
            Binder.Add<bool>("SoundEffectsMute", OnSoundEffectsMutePropertyValueChanged);
            Binder.Add<float>("SoundEffectsVolume", OnSoundEffectsVolumePropertyValueChanged);

            monoButtonEventComponent.BindEvent("btn_Close", OnClickClose);
            monoSliderEventComponent.BindEvent("sdr_BackgroundSoundVolume", OnBackgroundSoundVolumeChange);
            // Toggle names carry a Not prefix: a checked toggle means the sound is on.
            monoToggleEventComponent.BindEvent("tog_NotBackgroundSoundMute", OnNotBackgroundSoundMuteChange);
            monoSliderEventComponent.BindEvent("sdr_SoundEffectsVolume", OnSoundEffectsVolumeChange);
            monoToggleEventComponent.BindEvent("tog_NotSoundEffectsMute", OnNotSoundEffectsMuteChange);
            monoSliderEventComponent.BindEvent("sdr_GameSoundVolume", OnGameSoundVolumeChange);
            monoToggleEventComponent.BindEvent("tog_NotGameSoundMute", OnNotGameSoundMuteChange);
        }

        private void OnNotSoundEffectsMuteChange(bool obj)
        {
            // Example: unchecking tog_NotSoundEffectsMute passes false, which sets
            // SoundEffectsMute to true.
            BindingContext.SetSoundEffectsMute(!obj);
        }

        private void OnNotGameSoundMuteChange(bool obj)
        {
            BindingContext.SetGameSoundMute(!obj);
        }

        private void OnGameSoundVolumeChange(float obj)
        {
            BindingContext.SetGameSoundVolume(obj);
        }

        private void OnNotBackgroundSoundMuteChange(bool obj)
        {
            BindingContext.SetBackgroundSoundMute(!obj);
        }

        private void OnBackgroundSoundVolumeChange(float obj)
        {
            BindingContext.SetBackgroundSoundVolume(obj);
        }

        private void OnSoundEffectsVolumeChange(float obj)
        {
            BindingContext.SetSoundEffectsVolume(obj);
        }

        void OnClickClose()
        {
            Singleton<global::Assets.uMVVM.Sources.Core.View.ViewManager>.Instance.HideView<SoundView>();
        }

        private void OnSoundEffectsVolumePropertyValueChanged(float oldvalue, float newvalue)
        {
            // The value is passed unchanged, so the viewmodel volume and the slider share one
            // scale.
            monoSliderEventComponent.SetSliderValue("sdr_SoundEffectsVolume", newvalue);
        }

        private void OnSoundEffectsMutePropertyValueChanged(bool oldvalue, bool newvalue)
        {
            // Inverse of the toggle handler: SoundEffectsMute becoming true unchecks
            // tog_NotSoundEffectsMute.
            monoToggleEventComponent.SetToggleValue("tog_NotSoundEffectsMute", !newvalue);
        }

        private void OnBackgroundSoundVolumePropertyValueChanged(float oldvalue, float newvalue)
        {
            monoSliderEventComponent.SetSliderValue("sdr_BackgroundSoundVolume", newvalue);
        }

        private void OnBackgroundSoundMutePropertyValueChanged(bool oldvalue, bool newvalue)
        {
            monoToggleEventComponent.SetToggleValue("tog_NotBackgroundSoundMute", !newvalue);
        }

        private void OnGameSoundVolumePropertyValueChanged(float oldvalue, float newvalue)
        {
            monoSliderEventComponent.SetSliderValue("sdr_GameSoundVolume", newvalue);
        }

        private void OnGameSoundMutePropertyValueChanged(bool oldvalue, bool newvalue)
        {
            monoToggleEventComponent.SetToggleValue("tog_NotGameSoundMute", !newvalue);
        }
        #endregion
    }
}
