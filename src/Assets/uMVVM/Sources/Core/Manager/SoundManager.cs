/*
 * Persistent audio hub built on three AudioSources that Awake adds to its own GameObject. Awake
 * reads the saved sound record from DataManager, which loads all data on first access, and applies
 * each channel's volume and mute. After that, the setters change only the live sources and write
 * nothing back. Background music loops and restarts only when the clip changes, while effects play
 * one-shot so they can overlap.
 */
using Assets.Sources.Core.Infrastructure;
using UnityEngine;

namespace Assets.uMVVM.Sources.Core.Manager
{
    /// <summary>
    /// 声音管理: 背景音乐, 音效, 游戏音效三路, 各有音量和静音. 跨场景常驻, 醒来时应用存档里的声音设置.
    /// 声音文件在 Resources/Sound 下, 按名字加载.
    /// </summary>
    public class SoundManager : SingletonGetMono<SoundManager>
    {
        private AudioSource _backgroundSound;
        private AudioSource _soundEffects;
        private AudioSource _gameSound;

        protected override void Awake()
        {
            base.Awake();
            // Kept across scene loads so background music does not stop on a scene change.
            DontDestroyOnLoad(gameObject);
            _backgroundSound = gameObject.AddComponent<AudioSource>();
            // Only the background source loops; the other two sources play single clips.
            _backgroundSound.loop = true;
            _soundEffects = gameObject.AddComponent<AudioSource>();
            _gameSound = gameObject.AddComponent<AudioSource>();

            SoundModel data = DataManager.Instance.soundModel.Data;
            SetVolumeBackgroundSound(data.BackgroundSoundVolume);
            SetMuteBackgroundSound(data.BackgroundSoundMute);
            SetVolumeSoundEffects(data.SoundEffectsVolume);
            SetMuteSoundEffects(data.SoundEffectsMute);
            SetVolumeGameSound(data.GameSoundVolume);
            SetMuteGameSound(data.GameSoundMute);
        }

        #region 播放
        /// <summary>
        /// 循环播放背景音乐; 正在放同一首时不从头开始
        /// </summary>
        public void PlayBackgroundSound(string soundName)
        {
            // For example, while "menu" is playing, a request for "menu" returns here, but a
            // request for "race" loads that clip and starts it from the beginning.
            if (_backgroundSound.isPlaying && _backgroundSound.clip != null && _backgroundSound.clip.name == soundName)
                return;
            _backgroundSound.clip = Resources.Load<AudioClip>("Sound/" + soundName);
            _backgroundSound.Play();
        }

        /// <summary>
        /// 播放一次音效, 可以和正在放的音效叠在一起
        /// </summary>
        public void PlaySoundEffects(string soundName)
        {
            // Loads the clip from Resources on every call.
            _soundEffects.PlayOneShot(Resources.Load<AudioClip>("Sound/" + soundName));
        }
        #endregion

        #region 音量与静音
        public void SetVolumeBackgroundSound(float volume)
        {
            // AudioSource volume runs from 0 to 1.
            _backgroundSound.volume = volume;
        }

        public void SetMuteBackgroundSound(bool mute)
        {
            _backgroundSound.mute = mute;
        }

        public void SetVolumeSoundEffects(float volume)
        {
            _soundEffects.volume = volume;
        }

        public void SetMuteSoundEffects(bool mute)
        {
            _soundEffects.mute = mute;
        }

        public void SetVolumeGameSound(float volume)
        {
            _gameSound.volume = volume;
        }

        public void SetMuteGameSound(bool mute)
        {
            _gameSound.mute = mute;
        }
        #endregion
    }
}
