/*
 * Shows one item view for each entry in the screen viewmodel's ModeItemList and keeps those views
 * in step with the list. Rebinding the context moves the four list subscriptions from the old
 * viewmodel to the new one. Replacing the list value destroys every item view and rebuilds them
 * from a template object in the scene. An update re-initializes the matching item and deselects
 * the rest. The back button returns to the car selection screen.
 */
using Assets.Project.Script.MVVM.ViewModels;
using Assets.Sources.Core.Infrastructure;
using System.Collections.Generic;
using UnityEngine;
using uMVVM.Sources.Infrastructure;

namespace Assets.Project.Script.MVVM.View
{
    public class SelectModeView : UnityGuiView<SelectModeViewModel>
    {
        /// <summary>
        /// Item views in the same order as the entries they were built from; the whole list is
        /// rebuilt whenever the list value is replaced.
        /// </summary>
        readonly List<ModeItemView> modeItemViewList = new List<ModeItemView>();

        public override void OnBindingContextChanged(SelectModeViewModel oldValue, SelectModeViewModel newValue)
        {
            base.OnBindingContextChanged(oldValue, newValue);
            // Detaching from the old list first keeps a replaced viewmodel from still driving this
            // view's items.
            if (oldValue != null)
            {
                oldValue.ModeItemList.OnValueChanged -= OnModeItemListPropertyValueChanged;
                oldValue.ModeItemList.OnAdd -= ModeItemList_OnAdd;
                oldValue.ModeItemList.OnRemove -= ModeItemList_OnRemove;
                oldValue.ModeItemList.OnUpdate -= ModeItemList_OnUpdate;
            }
            if (newValue != null)
            {
                newValue.ModeItemList.OnValueChanged += OnModeItemListPropertyValueChanged;
                newValue.ModeItemList.OnAdd += ModeItemList_OnAdd;
                newValue.ModeItemList.OnRemove += ModeItemList_OnRemove;
                newValue.ModeItemList.OnUpdate += ModeItemList_OnUpdate;

            }
        }

        /// <summary>
        /// Treats an update as a selection. With items 1, 2 and 3, an update for id 2
        /// re-initializes item 2 from the instance's data and sets items 1 and 3 to unselected.
        /// </summary>
        private void ModeItemList_OnUpdate(SelectModeViewModel.ModeItem instance)
        {
            for (int i = 0; i < modeItemViewList.Count; i++)
            {
                if (modeItemViewList[i].BindingContext.constModeModelId == instance.ConstModeModel.Id)
                {
                    modeItemViewList[i].BindingContext.InitializationFromData(instance.ConstModeModel, instance.LockState, instance.SelectState, instance.BestScore);
                }
                else
                {
                    modeItemViewList[i].BindingContext.SetSelectState(false);
                }
            }
        }

        private void ModeItemList_OnRemove(SelectModeViewModel.ModeItem instance)
        {

        }

        private void ModeItemList_OnAdd(SelectModeViewModel.ModeItem instance)
        {

        }
        private void OnModeItemListPropertyValueChanged(List<SelectModeViewModel.ModeItem> oldvalue, List<SelectModeViewModel.ModeItem> newvalue)
        {
            for (int i = 0; i < modeItemViewList.Count; i++)
            {
                // Unity defers Destroy to the end of the frame, but the list is cleared at once,
                // so later updates only see the new items.
                UnityEngine.Object.Destroy(modeItemViewList[i].gameObject);
            }
            modeItemViewList.Clear();
            var parent = monoObjEventComponent.GetObjString("obj_Modes");
            // The template is looked up by its scene path on each rebuild. If it is absent, an
            // error is logged and the list stays empty.
            GameObject parts = GameObject.Find(string.Format("GlobalStart/UI/CacheUIItem/{0}", "ModeItemView"));
            if (parts == null)
            {
                Debug.LogError("没有找到车轮预制体！");
                return;
            }
            for (int i = 0; i < newvalue.Count; i++)
            {
                GameObject part = GameObject.Instantiate<GameObject>(parts);
                ModeItemView view = part.GetComponent<ModeItemView>();
                modeItemViewList.Add(view);
                // Each item viewmodel is parented to this screen's viewmodel before it is filled
                // with the entry's data and revealed.
                view.BindingContext = new ModeItemViewModel
                {
                    ParentViewModel = BindingContext
                };
                view.BindingContext.InitializationFromData(newvalue[i].ConstModeModel, newvalue[i].LockState, newvalue[i].SelectState, newvalue[i].BestScore);
                view.Reveal();
                // Passing false keeps the clone's local position, rotation and scale instead of
                // preserving its world placement under the new parent.
                part.transform.SetParent(parent, false);
            }
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            monoButtonEventComponent.BindEvent("btn_Back", OnClickBack);
        }

        void OnClickBack()
        {
            Singleton<global::Assets.uMVVM.Sources.Core.View.ViewManager>.Instance.OnlyShowOneViewByLayer<SelectCarView, SelectCarViewModel>();
        }
    }
}
