/*
 * Exposes three audio channels (background, game and sound effects), each as a mute flag and a
 * volume for binding. Whenever the view finishes revealing, the persisted soundModel values are
 * copied into the bindable properties, so the controls start from the saved state. Each setter
 * applies its change to SoundManager at once, then writes it into soundModel and saves, so the
 * setting survives a restart. The setters do not write back into the bindable properties.
 */
using Assets.Sources.Core.Infrastructure;
using Assets.uMVVM.Sources.Core.Manager;

using uMVVM.Sources.Infrastructure;

namespace Assets.Project.Script.MVVM.ViewModels
{
    public class SoundViewModel : ViewModelBase
    {
        /// <summary>
        /// Filled only in OnFinishReveal. Changes made through the setters reach soundModel, not
        /// this property.
        /// </summary>
        public BindableProperty<bool> BackgroundSoundMute = new BindableProperty<bool>();

        public BindableProperty<float> BackgroundSoundVolume = new BindableProperty<float>();

        public BindableProperty<bool> GameSoundMute = new BindableProperty<bool>();

        public BindableProperty<float> GameSoundVolume = new BindableProperty<float>();

        public BindableProperty<bool> SoundEffectsMute = new BindableProperty<bool>();

        public BindableProperty<float> SoundEffectsVolume = new BindableProperty<float>();

        /// <summary>
        /// Runs on every reveal, so the controls reload the saved values each time the view opens.
        /// </summary>
        public override void OnFinishReveal()
        {
            base.OnFinishReveal();

            BackgroundSoundVolume.Value = DataManager.Instance.soundModel.Data.BackgroundSoundVolume;
            BackgroundSoundMute.Value = DataManager.Instance.soundModel.Data.BackgroundSoundMute;
            SoundEffectsMute.Value = DataManager.Instance.soundModel.Data.SoundEffectsMute;
            SoundEffectsVolume.Value = DataManager.Instance.soundModel.Data.SoundEffectsVolume;

            GameSoundVolume.Value = DataManager.Instance.soundModel.Data.GameSoundVolume;
            GameSoundMute.Value = DataManager.Instance.soundModel.Data.GameSoundMute;
        }

        /// <summary>
        /// Every setter follows the same order: apply to the live SoundManager first, then store in
        /// soundModel and save, one save per change.
        /// </summary>
        public void SetBackgroundSoundVolume(float val)
        {
            SingletonGetMono<SoundManager>.Instance.SetVolumeBackgroundSound(val);
            DataManager.Instance.soundModel.Data.BackgroundSoundVolume = val;
            DataManager.Instance.soundModel.SaveData();

        }

        public void SetBackgroundSoundMute(bool flag)
        {
            SingletonGetMono<SoundManager>.Instance.SetMuteBackgroundSound(flag);
            DataManager.Instance.soundModel.Data.BackgroundSoundMute = flag;
            DataManager.Instance.soundModel.SaveData();
        }

        public void SetSoundEffectsVolume(float val)
        {
            SingletonGetMono<SoundManager>.Instance.SetVolumeSoundEffects(val);
            DataManager.Instance.soundModel.Data.SoundEffectsVolume = val;
            DataManager.Instance.soundModel.SaveData();
        }

        public void SetSoundEffectsMute(bool flag)
        {
            SingletonGetMono<SoundManager>.Instance.SetMuteSoundEffects(flag);
            DataManager.Instance.soundModel.Data.SoundEffectsMute = flag;
            DataManager.Instance.soundModel.SaveData();
        }

        public void SetGameSoundVolume(float val)
        {
            SingletonGetMono<SoundManager>.Instance.SetVolumeGameSound(val);
            DataManager.Instance.soundModel.Data.GameSoundVolume = val;
            DataManager.Instance.soundModel.SaveData();
        }

        public void SetGameSoundMute(bool flag)
        {
            SingletonGetMono<SoundManager>.Instance.SetMuteGameSound(flag);
            DataManager.Instance.soundModel.Data.GameSoundMute = flag;
            DataManager.Instance.soundModel.SaveData();
        }
    }
}
