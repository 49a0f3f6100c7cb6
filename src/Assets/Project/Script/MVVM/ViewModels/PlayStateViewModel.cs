/*
 * Feeds the in-game HUD by polling the scene's HR_PlayerHandler from a coroutine and copying its
 * score, speed, distance, bonus counters and mode-specific values into bindable properties. The
 * coroutine object is created once in OnInitialize. It is started on the global runner when the
 * view finishes revealing and stopped when the view finishes hiding, and near-miss events are
 * subscribed and unsubscribed at those same two points. Each pass copies the values, waits a
 * frame, then derives the show flags from them.
 */
using UnityEngine;
using uMVVM.Sources.Infrastructure;

namespace Assets.Project.Script.MVVM.ViewModels
{
    public class PlayStateViewModel : ViewModelBase
    {
        public BindableProperty<float> Score = new BindableProperty<float>();
        public BindableProperty<float> Speed = new BindableProperty<float>();
        public BindableProperty<float> Distance = new BindableProperty<float>();
        public BindableProperty<float> HightSpeed = new BindableProperty<float>();
        public BindableProperty<bool> HightSpeedShowState = new BindableProperty<bool>();
        public BindableProperty<float> OppositeDirection = new BindableProperty<float>();
        public BindableProperty<bool> OppositeDirectionShowState = new BindableProperty<bool>();
        public BindableProperty<int> Combo = new BindableProperty<int>();
        public BindableProperty<bool> ComboShowState = new BindableProperty<bool>();
        public BindableProperty<ModeEnum> CurrModeEnum = new BindableProperty<ModeEnum>();
        public BindableProperty<float> BombSlider = new BindableProperty<float>();
        public BindableProperty<bool> BombSliderShowState = new BindableProperty<bool>();
        public BindableProperty<int> GetScore = new BindableProperty<int>();
        public BindableProperty<Side> CurrSide = new BindableProperty<Side>();
        public BindableProperty<float> TimeLeft = new BindableProperty<float>();
        public BindableProperty<bool> TimeLeftShowState = new BindableProperty<bool>();

        /// <summary>
        /// Cached player handler; it is cleared on hide so the next reveal looks it up again.
        /// </summary>
        private HR_PlayerHandler hrPlayerHandler;

        /// <summary>
        /// One enumerator is reused across reveals, so restarting it resumes its loop from where it
        /// was stopped rather than from the top.
        /// </summary>
        private System.Collections.IEnumerator UpdateInfoCoroutine;

        protected override void OnInitialize()
        {
            base.OnInitialize();
            UpdateInfoCoroutine = UpdateInfo();
        }

        public override void OnFinishReveal()
        {
            base.OnFinishReveal();
            // Counters are zeroed before polling starts, so the HUD does not show values from an
            // earlier run before the first poll. In Bomb mode the slider starts at 1, which keeps
            // it hidden below; in Time mode TimeLeft starts at 0, which hides the timer.
            CurrModeEnum.Value = GameSceneStart.Instance.SelModeEnum;
            Score.Value = 0;
            Speed.Value = 0;
            Distance.Value = 0;
            HightSpeed.Value = 0;
            OppositeDirection.Value = 0;
            Combo.Value = 0;
            if (GameSceneStart.Instance.SelModeEnum == ModeEnum.Bomb)
            {
                BombSlider.Value = 1;
            }
            else if (GameSceneStart.Instance.SelModeEnum == ModeEnum.Time)
            {
                TimeLeft.Value = 0;
            }
            HR_PlayerHandler.OnNearMiss += HrPlayerHandlerOnOnNearMiss;

            GlobalStart.Instance.StartCoroutine(UpdateInfoCoroutine);
        }

        /// <summary>
        /// Records which side the latest near miss happened on and how many points it gave, for the
        /// view to react to.
        /// </summary>
        private void HrPlayerHandlerOnOnNearMiss(HR_PlayerHandler player, int score, Side side)
        {
            CurrSide.Value = side;
            GetScore.Value = score;
        }

        public override void OnFinishHide()
        {
            base.OnFinishHide();
            HR_PlayerHandler.OnNearMiss -= HrPlayerHandlerOnOnNearMiss;
            hrPlayerHandler = null;
            GlobalStart.Instance.StopCoroutine(UpdateInfoCoroutine);
        }

        private System.Collections.IEnumerator UpdateInfo()
        {
            while (true)
            {
                // Until a player handler exists in the scene, the search runs every half second
                // instead of every frame.
                if (hrPlayerHandler == null)
                {
                    hrPlayerHandler = UnityEngine.GameObject.FindObjectOfType<HR_PlayerHandler>();
                    if (hrPlayerHandler == null)
                    {
                        yield return new UnityEngine.WaitForSeconds(0.5f);
                        continue;
                    }
                }

                Score.Value = hrPlayerHandler.score;
                Speed.Value = hrPlayerHandler.speed;
                Distance.Value = hrPlayerHandler.distance;
                HightSpeed.Value = hrPlayerHandler.highSpeedCurrent;
                OppositeDirection.Value = hrPlayerHandler.opposideDirectionCurrent;
                Combo.Value = hrPlayerHandler.combo;
                if (GameSceneStart.Instance.SelModeEnum == ModeEnum.Bomb)
                {
                    // Health is divided by 100 for the slider, so for example 75 becomes 0.75.
                    BombSlider.Value = hrPlayerHandler.bombHealth / 100f;
                }
                else if (GameSceneStart.Instance.SelModeEnum == ModeEnum.Time)
                {
                    TimeLeft.Value = hrPlayerHandler.timeLeft;
                }

                yield return new WaitForEndOfFrame();
                if (HightSpeed.Value > 0)
                {
                    HightSpeedShowState.Value = true;
                }
                else
                {
                    HightSpeedShowState.Value = false;
                }

                if (OppositeDirection.Value > 0)
                {
                    OppositeDirectionShowState.Value = true;
                }
                else
                {
                    OppositeDirectionShowState.Value = false;
                }

                if (Combo.Value > 0)
                {
                    ComboShowState.Value = true;
                }
                else
                {
                    ComboShowState.Value = false;
                }

                // TimeLeft stays 0 outside Time mode, so its flag is false there.
                if (TimeLeft.Value > 0)
                {
                    TimeLeftShowState.Value = true;
                }
                else
                {
                    TimeLeftShowState.Value = false;
                }

                if (GameSceneStart.Instance.SelModeEnum == ModeEnum.Bomb)
                {
                    // The bar appears once the slider drops below 0.99: health 100 gives 1.0 and
                    // stays hidden, while health 98 gives 0.98 and shows.
                    if (BombSlider.Value < 0.99f)
                    {
                        BombSliderShowState.Value = true;
                    }
                    else
                    {
                        BombSliderShowState.Value = false;
                    }
                }

                // Together with the earlier wait, each loop pass spans about three frames.
                yield return new WaitForEndOfFrame();
                yield return new WaitForEndOfFrame();
            }
        }
    }
}
