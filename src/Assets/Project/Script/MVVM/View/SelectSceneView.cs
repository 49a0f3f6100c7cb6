/*
 * Mirrors the screen viewmodel's SceneItemList as scene item views placed under obj_Scenes. When
 * the binding context changes, the four list events move from the old viewmodel to the new one. A
 * new list value destroys every item and rebuilds it from the cached SceneItemView template. An
 * update refreshes the item with the same scene id and clears selection on all others. The back
 * button goes back to mode selection.
 */
using Assets.Project.Script.MVVM.ViewModels;
using Assets.Sources.Core.Infrastructure;
using System.Collections.Generic;
using UnityEngine;
using uMVVM.Sources.Infrastructure;

namespace Assets.Project.Script.MVVM.View
{
    public class SelectSceneView : UnityGuiView<SelectSceneViewModel>
    {
        /// <summary>
        /// Holds the live item views, index-aligned with the last list value they were built from.
        /// </summary>
        readonly List<SceneItemView> SceneItemViewList = new List<SceneItemView>();

        public override void OnBindingContextChanged(SelectSceneViewModel oldValue, SelectSceneViewModel newValue)
        {
            base.OnBindingContextChanged(oldValue, newValue);
            if (oldValue != null)
            {
                oldValue.SceneItemList.OnValueChanged -= OnSceneItemListPropertyValueChanged;
                oldValue.SceneItemList.OnAdd -= SceneItemList_OnAdd;
                oldValue.SceneItemList.OnRemove -= SceneItemList_OnRemove;
                oldValue.SceneItemList.OnUpdate -= SceneItemList_OnUpdate;
            }
            if (newValue != null)
            {
                newValue.SceneItemList.OnValueChanged += OnSceneItemListPropertyValueChanged;
                newValue.SceneItemList.OnAdd += SceneItemList_OnAdd;
                newValue.SceneItemList.OnRemove += SceneItemList_OnRemove;
                newValue.SceneItemList.OnUpdate += SceneItemList_OnUpdate;

            }
        }

        /// <summary>
        /// Matches on constSceneModelId, so an update for an id with no item view only deselects
        /// every item.
        /// </summary>
        private void SceneItemList_OnUpdate(SelectSceneViewModel.SceneItem instance)
        {
            for (int i = 0; i < SceneItemViewList.Count; i++)
            {
                if (SceneItemViewList[i].BindingContext.constSceneModelId == instance.ConstSceneModel.Id)
                {
                    SceneItemViewList[i].BindingContext.InitializationFromData(instance.ConstSceneModel, instance.LockState, instance.SelectState, instance.BestScore);
                }
                else
                {
                    SceneItemViewList[i].BindingContext.SetSelectState(false);
                }
            }
        }

        private void SceneItemList_OnRemove(SelectSceneViewModel.SceneItem instance)
        {

        }

        private void SceneItemList_OnAdd(SelectSceneViewModel.SceneItem instance)
        {

        }
        /// <summary>
        /// oldvalue is not read. The rebuild starts from nothing each time, so n entries produce n
        /// fresh clones when the template is found.
        /// </summary>
        private void OnSceneItemListPropertyValueChanged(List<SelectSceneViewModel.SceneItem> oldvalue, List<SelectSceneViewModel.SceneItem> newvalue)
        {
            for (int i = 0; i < SceneItemViewList.Count; i++)
            {
                UnityEngine.Object.Destroy(SceneItemViewList[i].gameObject);
            }
            SceneItemViewList.Clear();
            var parent = monoObjEventComponent.GetObjString("obj_Scenes");
            // The old items are already gone at this point, so a missing template leaves the
            // method to log and return with an empty list.
            GameObject parts = GameObject.Find(string.Format("GlobalStart/UI/CacheUIItem/{0}", "SceneItemView"));
            if (parts == null)
            {
                Debug.LogError("没有找到场景预制体！");
                return;
            }
            for (int i = 0; i < newvalue.Count; i++)
            {
                GameObject part = GameObject.Instantiate<GameObject>(parts);
                SceneItemView view = part.GetComponent<SceneItemView>();
                SceneItemViewList.Add(view);
                // The new item viewmodel's parent is this screen's viewmodel, and its data is set
                // before Reveal is called.
                view.BindingContext = new SceneItemViewModel
                {
                    ParentViewModel = BindingContext
                };
                view.BindingContext.InitializationFromData(newvalue[i].ConstSceneModel, newvalue[i].LockState, newvalue[i].SelectState, newvalue[i].BestScore);
                view.Reveal();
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
            // Leaves the mode selection view as the only one shown in its layer.
            Singleton<global::Assets.uMVVM.Sources.Core.View.ViewManager>.Instance.OnlyShowOneViewByLayer<SelectModeView, SelectModeViewModel>();
        }
    }
}
