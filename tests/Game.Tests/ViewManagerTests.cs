/*
 * Tests that drive the game through GameFixture helpers, simulated button clicks and
 * EngineLoop.Run time steps, then check which views ViewManager.Instance.GetView reports as open.
 * The tests cover navigating from the cover to the car selection, toggling the sound panel, the
 * delayed typing of tip messages, and applying saved sound settings when menu music starts.
 */
using System.Linq;
using Assets.Project.Script.MVVM.View;
using Assets.Sources.Core.Infrastructure;
using Assets.uMVVM.Sources.Core.Manager;
using Assets.uMVVM.Sources.Core.View;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class ViewManagerTests
    {
        [Fact]
        public void Play_ReplacesTheCoverOnItsLayerAndOpensTheTopBar()
        {
            GameFixture.Fresh();
            GameFixture.StartMenu();
            // Checking the cover before the click shows that the later null result means Play
            // closed it.
            Assert.NotNull(ViewManager.Instance.GetView<CoverView>());

            GameFixture.Click("btn_Play");

            // The cover is gone while SelectCarView is open, so they share a layer; BGView stays
            // open alongside them.
            Assert.Null(ViewManager.Instance.GetView<CoverView>());
            Assert.NotNull(ViewManager.Instance.GetView<SelectCarView>());
            Assert.NotNull(ViewManager.Instance.GetView<TopBarView>());
            Assert.NotNull(ViewManager.Instance.GetView<BGView>());
        }

        [Fact]
        public void TopBarSoundButton_TogglesTheSoundView_AndItsCloseButtonHidesIt()
        {
            GameFixture.CarScreen();
            GameFixture.Click("btn_Sound");
            Assert.NotNull(ViewManager.Instance.GetView<SoundView>());
            // A second click on the same button closes the panel, so btn_Sound acts as a toggle.
            GameFixture.Click("btn_Sound");
            Assert.Null(ViewManager.Instance.GetView<SoundView>());

            GameFixture.Click("btn_Sound");
            // The reference is kept because GetView returns null once closed, and the object's
            // active flag can only be read through it.
            var view = ViewManager.Instance.GetView<SoundView>();
            GameFixture.Click("btn_Close");
            Assert.Null(ViewManager.Instance.GetView<SoundView>());
            Assert.False(view.gameObject.activeSelf);
        }

        [Fact]
        public void TipMessage_IsTypedOutAfterItsDelay()
        {
            GameFixture.Fresh();
            GameFixture.StartMenu();

            ViewManager.Instance.ShowTipMessage("Color purchase success");
            var text = GameFixture.Find("txt_Info").GetComponent<Text>();
            // Empty right after the call shows typing waits for a delay.
            Assert.Equal("", text.text);
            EngineLoop.Run(0.35f);
            // At 0.35s only a prefix has been typed.
            Assert.StartsWith("Color", text.text);
            Assert.NotEqual("Color purchase success", text.text);
            EngineLoop.Run(0.5f);
            Assert.Equal("Color purchase success", text.text);

            // A message that comes while the last one is still typed replaces it.
            ViewManager.Instance.ShowTipMessage("First");
            EngineLoop.Run(0.3f);
            ViewManager.Instance.ShowTipMessage("Second");
            Assert.Equal("", text.text);   // the old one is not left to be typed over
            EngineLoop.Run(1f);
            Assert.Equal("Second", text.text);
        }

        [Fact]
        public void SavedSoundSettings_AreAppliedWhenTheMenuMusicStarts()
        {
            GameFixture.Fresh();
            var saved = DataManager.Instance.soundModel;
            saved.Data.BackgroundSoundVolume = 0.25f;
            saved.Data.SoundEffectsMute = true;
            saved.SaveData();
            // ResetStatics runs between saving and starting the menu, so the checked values must
            // come through the saved data.
            GameFixture.ResetStatics();

            GameFixture.StartMenu();

            var sources = Object.FindObjectOfType<SoundManager>().GetComponents<AudioSource>();
            // Exactly one looping source is expected, and it is taken as the music.
            var music = sources.Single(s => s.loop);
            Assert.Equal("MenuBackgroundSound", music.clip.name);
            Assert.True(music.isPlaying);
            Assert.Equal(0.25f, music.volume);
            Assert.False(music.mute);
            // Effects mute affects one source, not the music.
            Assert.Equal(1, sources.Count(s => s.mute));
        }
    }
}
