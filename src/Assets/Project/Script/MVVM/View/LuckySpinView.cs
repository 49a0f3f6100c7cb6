/*
 * Drives the lucky-spin wheel. It builds one item view and one divider line per segment from the
 * view model's item list and spins a pointer image with a reusable tween. A spin begins with
 * StartTheLottery on the view model. When TargetRotationAngle changes, the binding retargets the
 * paused pointer tween and plays it, and the tween's completion calls CompleteTheLottery. The list
 * callbacks are hooked on a newly attached binding context and cleared on the one it replaces.
 */
using System.Collections.Generic;
using Assets.Project.Script.MVVM.ViewModels;
using Assets.Sources.Core.Infrastructure;
using DG.Tweening;
using uMVVM.Sources.Infrastructure;
using UnityEngine;
using Assets.uMVVM.Sources.Core.View;

namespace Assets.Project.Script.MVVM.View
{
    public class LuckySpinView : UnityGuiView<LuckySpinViewModel>
    {
        /// <summary>
        /// Built in InitWidgetAnim and kept alive with SetAutoKill(false), so each spin can reuse
        /// it by changing only its end value.
        /// </summary>
        Tweener pointTween;
        /// <summary>
        /// Item views and divider lines made for the current list; on each list replacement both
        /// lists are emptied and their objects destroyed.
        /// </summary>
        readonly List<LuckySpinItemView> LuckySpinItemViewList = new List<LuckySpinItemView>();
        readonly List<GameObject> LuckySpinLineList = new List<GameObject>();

        public LuckySpinView()
        {

        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            Binder.Add<float>(nameof(BindingContext.TargetRotationAngle), OnTargetRotationAnglePropertyVlaueChanged);

    
            monoButtonEventComponent.BindEvent("btn_Close", OnClickClose);
            monoButtonEventComponent.BindEvent("btn_LuckySpins", OnClickLuckySpins);
            monoButtonEventComponent.BindEvent("btn_Share", OnClickShare);
            monoButtonEventComponent.BindEvent("btn_Rate", OnClickRate);

        }

        private void OnTargetRotationAnglePropertyVlaueChanged(float oldvalue, float newvalue)
        {
            // Relies on pointTween already having been built by InitWidgetAnim. Only the z
            // component is set, so the pointer turns in the plane of the UI.
            pointTween.ChangeEndValue(new Vector3(0, 0, newvalue));
            pointTween.Play();
        }

        void OnClickLuckySpins()
        {
            BindingContext.StartTheLottery();
        }

        void OnClickRate()
        {
            ManagerAds.Instance.Rate();
        }

        void OnClickShare()
        {
            ManagerAds.Instance.Share();
        }

        protected override void InitWidgetAnim()
        {
            base.InitWidgetAnim();

            Transform pointTransform = monoImageEventComponent.GetImageTransform("img_Point");
            // The pointer tween runs for 8 seconds with OutSine easing, so it slows toward the
            // end. It starts paused, ignores Time.timeScale through SetUpdate(true), waits 0.1
            // seconds before moving, and is not auto-killed, so it survives completion.
            pointTween = pointTransform.DOLocalRotate(Vector3.zero, 8f, RotateMode.Fast).SetAutoKill(false).Pause().SetEase(Ease.OutSine).SetUpdate(true).SetDelay(0.1f).OnComplete(() =>
            {
                BindingContext.CompleteTheLottery();
            });
        }



        public override void OnBindingContextChanged(LuckySpinViewModel oldValue, LuckySpinViewModel newValue)
        {
            base.OnBindingContextChanged(oldValue, newValue);

            if (oldValue != null)
            {
                // Assigning null removes every handler on these callbacks, not only those this
                // view added, so the old view model stops notifying this view.
                oldValue.LuckySpinItemList.OnValueChanged = null;
                oldValue.LuckySpinItemList.OnAdd = null;
                oldValue.LuckySpinItemList.OnRemove = null;
                oldValue.LuckySpinItemList.OnUpdate = null;
            }

            if (newValue != null)
            {
                newValue.LuckySpinItemList.OnValueChanged += OnLuckySpinItemListPropertyValueChanged;
                newValue.LuckySpinItemList.OnAdd += LuckySpinItemList_OnAdd;
                newValue.LuckySpinItemList.OnRemove += LuckySpinItemList_OnRemove;
                newValue.LuckySpinItemList.OnUpdate += LuckySpinItemList_OnUpdate;
            }
        }

        private void OnClickClose()
        {
            Singleton<ViewManager>.Instance.HideView<LuckySpinView>();
        }

        private void LuckySpinItemList_OnUpdate(LuckySpinViewModel.LuckySpinItem instance)
        {
            Transform obj_CenterPoint = monoObjEventComponent.GetObjString("obj_CenterPoint");
            Transform obj_Lottery = monoButtonEventComponent.GetButtonTransform("btn_LuckySpins");
            for (int i = 0; i < LuckySpinItemViewList.Count; i++)
            {
                // Compares model ids and re-initializes every item view whose id equals the
                // updated item's, using its new angle range, so all items sharing an id are
                // refreshed.
                if (LuckySpinItemViewList[i].BindingContext.constLuckySpinModelId == instance.ConstLuckySpinModel.Id)
                {
                    LuckySpinItemViewList[i].BindingContext.InitializationFromData(instance.ConstLuckySpinModel, instance.MinAngle, instance.MaxAngle, obj_Lottery, obj_CenterPoint);
                }
            }
        }

        private void LuckySpinItemList_OnRemove(LuckySpinViewModel.LuckySpinItem instance)
        {
        }

        private void LuckySpinItemList_OnAdd(LuckySpinViewModel.LuckySpinItem instance)
        {

        }

        private void OnLuckySpinItemListPropertyValueChanged(List<LuckySpinViewModel.LuckySpinItem> oldvalue, List<LuckySpinViewModel.LuckySpinItem> newvalue)
        {
            // A new list replaces every item; the old items and divider lines are destroyed before
            // the new ones are built.
            for (int i = 0; i < LuckySpinItemViewList.Count; i++)
            {
                Destroy(LuckySpinItemViewList[i].gameObject);
            }
            LuckySpinItemViewList.Clear();
            for (int i = 0; i < LuckySpinLineList.Count; i++)
            {
                Destroy(LuckySpinLineList[i]);
            }
            LuckySpinLineList.Clear();
            Transform obj_CenterPoint = monoObjEventComponent.GetObjString("obj_CenterPoint");
            Transform obj_Lottery = monoButtonEventComponent.GetButtonTransform("btn_LuckySpins");

            Transform obj_Line = monoObjEventComponent.GetObjString("obj_Line");
            Transform img_Point = monoImageEventComponent.GetImageTransform("img_Point");

            // The template is looked up by scene path built from the item view's type name, giving
            // GlobalStart/UI/CacheUIItem/LuckySpinItemView; GameObject.Find returns active objects
            // only.
            GameObject itemTemplate = UnityEngine.GameObject.Find($"GlobalStart/UI/CacheUIItem/{typeof(LuckySpinItemView).Name}");
            if (itemTemplate == null)
            {
                Debug.LogError("没有找到场景预制体！");
                // The old items and lines are already destroyed at this point, so a missing
                // template leaves the wheel empty.
                return;
            }
            for (int i = 0; i < newvalue.Count; i++)
            {
                var instance = Instantiate(itemTemplate, obj_Lottery, false);
                var itemView = instance.GetComponent<LuckySpinItemView>();
                
               
                LuckySpinItemViewList.Add(itemView);

                // Each item gets a fresh view model linked back to this wheel's view model, then
                // its model, angle range and the two reference transforms.
                itemView.BindingContext = new LuckySpinItemViewModel() { ParentViewModel = this.BindingContext };
                itemView.BindingContext.InitializationFromData(newvalue[i].ConstLuckySpinModel, newvalue[i].MinAngle, newvalue[i].MaxAngle, obj_Lottery, obj_CenterPoint);
                itemView.Reveal();

                var line = Instantiate(obj_Line.gameObject, obj_Lottery, false);
                // The line is rotated by the negative MaxAngle, so a segment ending at 60 degrees
                // gets a line at z = -60, which turns it 60 degrees clockwise as seen on screen.
                line.transform.localEulerAngles = new Vector3(0,0, -newvalue[i].MaxAngle);
                line.SetActive(true);
                LuckySpinLineList.Add(line);
                // Moving the pointer to the end of its sibling order after each line keeps it
                // drawn after any siblings added before it.
                img_Point.SetAsLastSibling();

            }
        }
    }
}
