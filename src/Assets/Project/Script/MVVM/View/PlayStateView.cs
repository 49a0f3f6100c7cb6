/*
 * Drives the in-game HUD. Each view-model property bound in OnInitialize is written into a named
 * text, slider or image, and each boolean show state plays its widget's move animation forward
 * when true and backward when false. InitWidgetAnim attaches those move animations and builds one
 * paused, reusable score pop-up tween, and the handlers use these fields, so they rely on
 * InitWidgetAnim having run. A score gain takes two steps: CurrSide sets where the pop-up travels,
 * then GetScore writes the text, shows the pop-up and replays the tween, which hides it again when
 * it completes. The pause button and the countdown hand control to other views and components.
 */
using System;
using Assets.Project.Script.MVVM.ViewModels;
using Assets.uMVVM.Sources.Core.View;
using DG.Tweening;
using uMVVM.Sources.Infrastructure;
using UnityEngine;

namespace Assets.Project.Script.MVVM.View
{
    public class PlayStateView : UnityGuiView<PlayStateViewModel>
    {
        /// <summary>
        /// 左右侧 分数 动画
        /// </summary>
        private Tweener _sideAnim;

        /// <summary>
        /// Root of the score pop-up. The tween's completion callback deactivates it, and each
        /// GetScore reactivates it.
        /// </summary>
        private Transform _sideObj;

        /// <summary>
        /// The pop-up's resting height, from which every pop rises.
        /// </summary>
        private float _sideStartY;

        #region FeilxSetter

        /// <summary>
        /// Move animations added at runtime in InitWidgetAnim. A true show state plays one forward
        /// and a false show state plays it backward.
        /// </summary>
        private ViewAnim BombSliderAnim;

        /// <summary>
        /// 连击
        /// </summary>
        private ViewAnim ComboAnim;

        private ViewAnim HightSpeedAnim;
        private ViewAnim OppositeDirectionAnim;

        /// <summary>
        /// 剩余时间
        /// </summary>
        private ViewAnim TimeLeftAnim;

        #endregion

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Each key names the view-model property whose changes reach the paired handler as old
            // and new values.
            Binder.Add<float>("BombSlider", OnBombSliderPropertyValueChanged);

            Binder.Add<int>("Combo", OnComboPropertyValueChanged);
            Binder.Add<float>("Distance", OnDistancePropertyValueChanged);
            Binder.Add<float>("HightSpeed", OnHightSpeedPropertyValueChanged);



            Binder.Add<float>("TimeLeft", OnTimeLeftPropertyValueChanged);

            Binder.Add<float>("OppositeDirection", OnOppositeDirectionPropertyValueChanged);
            Binder.Add<float>("Score", OnScorePropertyValueChanged);
            Binder.Add<float>("Speed", OnSpeedPropertyValueChanged);

            #region FriendDoSet
            Binder.Add<ModeEnum>("CurrModeEnum", this.OnCurrModeEnumPropertyValueChanged);
            Binder.Add<bool>("HightSpeedShowState", this.OnHightSpeedShowStatePropertyValueChanged);
            Binder.Add<bool>("OppositeDirectionShowState", this.OnOppositeDirectionShowStatePropertyValueChanged);
            Binder.Add<bool>("ComboShowState", this.OnComboShowStatePropertyValueChanged);
            Binder.Add<bool>("TimeLeftShowState", this.OnTimeLeftShowStatePropertyValueChanged);
            Binder.Add<bool>("BombSliderShowState", this.OnBombSliderShowStatePropertyValueChanged);
            // CurrSide and GetScore change independently. When GetScore replays the tween, the
            // pop-up follows whatever side was set last.
            Binder.Add<Side>("CurrSide", this.OnCurrSidePropertyValueChanged);
            Binder.Add<int>("GetScore", this.OnGetScorePropertyValueChanged);

            #endregion


            #region Bind普通按钮事件
            monoButtonEventComponent.BindEvent("btn_Pause", OnClickPause);
            #endregion

        }

        /// <summary>
        /// Moves the pop-up to x = -75, 75 or 0 for left, right or any other side, and rises 10
        /// units from its resting y over 0.3 s. For example, with y = 20 the pop-up goes from (-75,
        /// 20) to (-75, 30), however high the last pop left it.
        /// </summary>
        private void OnCurrSidePropertyValueChanged(Side oldvalue, Side newvalue)
        {
            switch (newvalue)
            {
                case Side.Left:
                    _sideAnim.ChangeValues(new Vector3(-75f, _sideStartY, 0),
                        new Vector3(-75, _sideStartY+10, 0), 0.3f);

                    break;
                case Side.Right:
                    _sideAnim.ChangeValues(new Vector3(75f, _sideStartY, 0),
                        new Vector3(75, _sideStartY + 10, 0), 0.3f);

                    break;
                // Any side other than Left or Right, including a cast value outside the enum,
                // centres the pop-up at x = 0.
                default:
                    _sideAnim.ChangeValues(new Vector3(0f, _sideStartY, 0),
                        new Vector3(0, _sideStartY + 10, 0), 0.3f);


                    break;
            }
        }

        private void OnGetScorePropertyValueChanged(int oldvalue, int newvalue)
        {
            // For example, a value of 25 shows as "+ 25". The pop-up is activated before Restart
            // because the last completion left it inactive.
            monoTextEventComponent.SetTextString("txt_SideScore", $"+ {newvalue}");
            _sideObj.gameObject.SetActive(true);
            // Restart(true) rewinds and replays the tween from its start, delay included. A gain
            // that arrives during a running pop therefore starts the pop over rather than queueing
            // behind it.
            _sideAnim.Restart(true);
        }

        /// <summary>
        /// This and the other show-state handlers follow the same pattern: true plays the widget's
        /// move animation forward, and false plays it backward.
        /// </summary>
        private void OnBombSliderShowStatePropertyValueChanged(bool oldvalue, bool newvalue)
        {
            if (newvalue)
            {
                BombSliderAnim.PlayForward();
            }
            else
            {
                BombSliderAnim.PlayBackwards();
            }
        }
        private void OnTimeLeftShowStatePropertyValueChanged(bool oldvalue, bool newvalue)
        {
            if (newvalue)
            {
                TimeLeftAnim.PlayForward();
            }
            else
            {
                TimeLeftAnim.PlayBackwards();
            }
        }
        private void OnComboShowStatePropertyValueChanged(bool oldvalue, bool newvalue)
        {
            if (newvalue)
            {
                ComboAnim.PlayForward();
            }
            else
            {
                ComboAnim.PlayBackwards();
            }
        }
        private void OnOppositeDirectionShowStatePropertyValueChanged(bool oldvalue, bool newvalue)
        {
            if (newvalue)
            {
                OppositeDirectionAnim.PlayForward();
            }
            else
            {
                OppositeDirectionAnim.PlayBackwards();
            }
        }

        protected override void InitWidgetAnim()
        {
            base.InitWidgetAnim();

            // Each badge gets a new LocalRelativelyMoveAnim component on its own object. High
            // speed gets a +600 x offset, the other badges get -600, and the bomb slider gets -800
            // with its own last argument.
            var HightSpeed = monoImageEventComponent.GetImageTransform("img_HightSpeed");
            HightSpeedAnim = HightSpeed.gameObject.AddComponent<LocalRelativelyMoveAnim>();
            this.HightSpeedAnim.InitAnim(new Vector3(600, 0f, 0),0.5f,0.3f);

            var OppositeDirection = monoImageEventComponent.GetImageTransform("img_OppositeDirection");
            OppositeDirectionAnim = OppositeDirection.gameObject.AddComponent<LocalRelativelyMoveAnim>();
            this.OppositeDirectionAnim.InitAnim(new Vector3(-600, 0f, 0), 0.5f, 0.3f);


            var Combo = monoImageEventComponent.GetImageTransform("img_Combo");
            ComboAnim = Combo.gameObject.AddComponent<LocalRelativelyMoveAnim>();
            this.ComboAnim.InitAnim(new Vector3(-600, 0f, 0), 0.5f, 0.3f);

            var TimeLeft = monoImageEventComponent.GetImageTransform("img_TimeLeft");
            TimeLeftAnim = TimeLeft.gameObject.AddComponent<LocalRelativelyMoveAnim>();
            this.TimeLeftAnim.InitAnim(new Vector3(-600, 0f, 0), 0.5f, 0.3f);

            var BombSlider = monoSliderEventComponent.GetSliderTransform("sdr_BombSlider");
            BombSliderAnim = BombSlider.gameObject.AddComponent<LocalRelativelyMoveAnim>();
            this.BombSliderAnim.InitAnim(new Vector3(-800, 0f, 0), 0.5f,0.1f);

            _sideObj = monoObjEventComponent.GetObjString("obj_SideScore");
            // The y value is read before the tween is built, while the object still sits at its
            // layout position.
            _sideStartY = _sideObj.localPosition.y;
            // The tween starts paused with a zero relative move, so it goes nowhere until CurrSide
            // supplies start and end points. SetAutoKill(false) lets it survive completion and be
            // restarted. SetUpdate(true) lets it run independently of Time.timeScale.
            _sideAnim = _sideObj.DOLocalMove(Vector3.zero, 0.3f)
                .Pause().SetAutoKill(false).SetUpdate(true).SetRelative(true).SetEase(Ease.Linear).OnComplete(
                    () =>
                    {
                        // Because the pop-up hides on completion, it stays visible only while the
                        // tween runs.
                        _sideObj.gameObject.SetActive(false);
                    });
        }

        private void OnHightSpeedShowStatePropertyValueChanged(bool oldvalue, bool newvalue)
        {
            if (newvalue)
            {
                HightSpeedAnim.PlayForward();
            }
            else
            {
                HightSpeedAnim.PlayBackwards();
            }
        }


        private void OnClickPause()
        {
            // PauseView is opened from the callback passed to ShowInterstitial. It appears only
            // once that call invokes the callback, not directly on click.
            ManagerAds.Instance.ShowInterstitial(() =>
            {
                ViewManager.Instance.OpenView<PauseView, PauseViewModel>();
            });
        }

        public void StartCountDownAnim(Action onComplete = null)
        {
            var anim = monoObjEventComponent.GetObjString("obj_CountDown");
            // If the countdown root is missing, the error is logged and onComplete is never
            // called, so a caller waiting on it does not continue.
            if (anim == null)
            {
                Debug.LogError("动画根节点没有找到!");
                return;
            }

            // Any existing CountDownAnim is destroyed and a new one is added. Each call then runs
            // the countdown on a fresh component instead of reusing the previous run's state.
            var countDownAnim = anim.gameObject.GetComponent<CountDownAnim>();
            if (countDownAnim != null)
            {
                UnityEngine.Object.Destroy(countDownAnim);
            }
            countDownAnim = anim.gameObject.AddComponent<CountDownAnim>();
            countDownAnim.gameObject.SetActive(true);
            countDownAnim.StartCountDownAnim(onComplete);
        }

        private void OnCurrModeEnumPropertyValueChanged(ModeEnum oldvalue, ModeEnum newvalue)
        {
            // OneWay and TwoWay change nothing here, Time shows the time-left image, and Bomb
            // shows the bomb slider. This handler never hides either widget when the mode changes
            // again.
            switch (newvalue)
            {
                case ModeEnum.OneWay:
                    break;
                case ModeEnum.TwoWay:
                    break;
                case ModeEnum.Time:
                    this.monoImageEventComponent.SetImageState("img_TimeLeft", true);
                    break;
                case ModeEnum.Bomb:
                    this.monoSliderEventComponent.SetSliderState("sdr_BombSlider", true);
                    break;
                default:
                    Debug.LogError("模式选择错误");
                    break;
            }
        }

        #region FeliSetter

        private void OnSpeedPropertyValueChanged(float oldvalue, float newvalue)
        {
            // F0 rounds to a whole number, so 87.6 shows as "88 KM/H".
            monoTextEventComponent.SetTextString("txt_Speed", $"{newvalue:F0} KM/H");
        }

        private void OnScorePropertyValueChanged(float oldvalue, float newvalue)
        {
            // Two decimals are shown, so 3.5 shows as "3.50".
            monoTextEventComponent.SetTextString("txt_Score", $"{newvalue:F2}");
        }

        private void OnOppositeDirectionPropertyValueChanged(float oldvalue, float newvalue)
        {
            monoTextEventComponent.SetTextString("txt_OppositeDirection", $"{newvalue:F1}");
        }

        private void OnTimeLeftPropertyValueChanged(float oldvalue, float newvalue)
        {
            // One decimal is shown, so 9.96 shows as "10.0". The opposite-direction and high-speed
            // texts use the same format.
            monoTextEventComponent.SetTextString("txt_TimeLeft", $"{newvalue:F1}");
        }

        private void OnHightSpeedPropertyValueChanged(float oldvalue, float newvalue)
        {
            monoTextEventComponent.SetTextString("txt_HightSpeed", $"{newvalue:F1}");
        }

        private void OnDistancePropertyValueChanged(float oldvalue, float newvalue)
        {
            // Two decimals plus a unit are shown, so 1.2 shows as "1.20 KM".
            monoTextEventComponent.SetTextString("txt_Distance", $"{newvalue:F2} KM");
        }

        private void OnComboPropertyValueChanged(int oldvalue, int newvalue)
        {
            monoTextEventComponent.SetTextString("txt_Combo", $"{newvalue}");
        }

        private void OnBombSliderPropertyValueChanged(float oldvalue, float newvalue)
        {
            // The float goes to the slider unscaled, so the view model must supply it in the
            // slider's own range.
            monoSliderEventComponent.SetSliderValue("sdr_BombSlider", newvalue);
        }

        #endregion
    }
}
