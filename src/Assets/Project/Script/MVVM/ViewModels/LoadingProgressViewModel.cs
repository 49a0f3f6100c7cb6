/*
 * Runs the loading screen: once the reveal finishes, it starts an async scene load on the
 * GlobalStart instance and moves a bound progress bar and percentage text toward completion, frame
 * by frame. With no NextLoadScene set it loads build index 0. Otherwise it loads the named scene
 * and shows an interstitial ad before switching. The scene is held back until the bar reaches 1,
 * so the bar never jumps ahead of what it shows.
 */
using System.Collections;
using Assets.Sources.Core.Infrastructure;
using uMVVM.Sources.Infrastructure;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.Project.Script.MVVM.ViewModels
{
    public class LoadingProgressViewModel : ViewModelBase
    {
        #region BindableProperty
        public BindableProperty<float> Progress = new BindableProperty<float>();
        public BindableProperty<string> Tip = new BindableProperty<string>();
        #endregion

        private string nextSceneName;

        public override void OnFinishReveal()
        {
            base.OnFinishReveal();
            // The base reveal runs first, then loading starts, so the bar is already visible when
            // it begins to move.
            InitLoadScene();
        }

        void InitLoadScene()
        {
            // StartCoroutine is called on GlobalStart's instance, which hosts the routine and
            // keeps it running each frame.
            SingletonGetMono<GlobalStart>.Instance.StartCoroutine(AsynLoadScene());
        }
        IEnumerator AsynLoadScene()

        {

            bool loadGameMap;
            AsyncOperation operaSync;

            if (string.IsNullOrEmpty(SingletonGetMono<GlobalStart>.Instance.NextLoadScene))
            {
                loadGameMap = false;
                operaSync = SceneManager.LoadSceneAsync(0, LoadSceneMode.Single);

            }
            else
            {
                loadGameMap = true;
                operaSync = SceneManager.LoadSceneAsync( SingletonGetMono<GlobalStart>.Instance.NextLoadScene, LoadSceneMode.Single);

            }
            // With activation off, Unity holds the operation's progress at 0.9 until activation is
            // allowed, which is why the loop treats 0.9 as the end of real loading.
            operaSync.allowSceneActivation = false;
            Progress.Value = 0;
            while (true)
            {
                yield return new WaitForEndOfFrame();
                // At 0.9 or above the bar stops following the operation and climbs 0.05 per frame
                // to 1. For example, 0.9 becomes 0.95 and then 1.0.
                if (Progress.Value>=0.9f)
                {
                    if (Progress.Value<1f)
                    {
                        Progress.Value += 0.05f;
                    }
                }
                else if (Progress.Value< operaSync.progress)
                {
                    Progress.Value += 0.05f;
                }

                // Float steps of 0.05 can overshoot 1 slightly, so the value is clamped before
                // formatting, and the text shows "100%" rather than "105%".
                Tip.Value= $"{Mathf.Clamp01(Progress.Value) * 100:F0}%";
                if (Progress.Value>=1)
                {
                    if (loadGameMap)
                    {
                        // For a named scene, activation waits for the ad callback, and the scene
                        // stays held until that callback runs.
                        ManagerAds.Instance.ShowInterstitial(()=>
                        {
                            operaSync.allowSceneActivation = true;
                        });
                    }
                    else
                    {
                        operaSync.allowSceneActivation = true;
                    }
                    
                    
                    // The routine ends as soon as activation is requested or deferred, so the bar
                    // is never pushed past its last step.
                    yield break;
                }
            }

        }

    }
}
