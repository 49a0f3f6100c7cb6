/*
 * Lists sign-in entries from the SignInViewModel as cloned item views under obj_SignIns and offers
 * close, share and rate buttons. Item views are rebuilt when SignInItemList gets a new value and
 * are refreshed in place on an update. Hiding or showing this view hides or reveals each item with
 * it. Share and rate go straight to ManagerAds, and close asks the view manager to hide this view.
 */
using Assets.Project.Script.MVVM.ViewModels;
using Assets.Sources.Core.Infrastructure;
using System.Collections.Generic;
using UnityEngine;
using uMVVM.Sources.Infrastructure;

namespace Assets.Project.Script.MVVM.View
{
    public class SignInView : UnityGuiView<SignInViewModel>
    {
        /// <summary>
        /// Filled only by OnSignInItemListPropertyValueChanged. OnHidden and OnAppear walk it to
        /// keep the items' visibility matched to the panel.
        /// </summary>
        readonly List<SignInItemView> SignInItemViewList = new List<SignInItemView>();
        protected override void OnInitialize()
        {
            base.OnInitialize();
            monoButtonEventComponent.BindEvent("btn_Close", OnClickClose);
            monoButtonEventComponent.BindEvent("btn_Share", OnClickShare);
            monoButtonEventComponent.BindEvent("btn_Rate", OnClickRate);
        }

        public override void OnHidden()
        {
            base.OnHidden();
            for (int i = 0; i < SignInItemViewList.Count; i++)
            {
                SignInItemViewList[i].Hide();
            }
        }

        public override void OnAppear()
        {
            base.OnAppear();
            for (int i = 0; i < SignInItemViewList.Count; i++)
            {
                SignInItemViewList[i].Reveal();
            }
        }
        public override void OnBindingContextChanged(SignInViewModel oldValue, SignInViewModel newValue)
        {
            base.OnBindingContextChanged(oldValue, newValue);
            // On the old list each event is set to null, which drops every subscriber of that
            // list, not only this view's handlers.
            if (oldValue != null)
            {
                oldValue.SignInItemList.OnValueChanged = null;
                oldValue.SignInItemList.OnAdd = null;
                oldValue.SignInItemList.OnRemove = null;
                oldValue.SignInItemList.OnUpdate = null;
            }
            if (newValue != null)
            {
                newValue.SignInItemList.OnValueChanged += OnSignInItemListPropertyValueChanged;
                newValue.SignInItemList.OnAdd += SignInItemList_OnAdd;
                newValue.SignInItemList.OnRemove += SignInItemList_OnRemove;
                newValue.SignInItemList.OnUpdate += SignInItemList_OnUpdate;
            }
        }

        private void OnClickRate()
        {
            ManagerAds.Instance.Rate();
        }

        private void OnClickShare()
        {
            ManagerAds.Instance.Share();
        }

        private void OnClickClose()
        {
            Singleton<global::Assets.uMVVM.Sources.Core.View.ViewManager>.Instance.HideView<SignInView>();
        }

        /// <summary>
        /// Unlike the mode and scene screens, items that do not match are left as they are. Only
        /// the item whose constSignInModelId equals the entry's id is re-initialized with its
        /// sign-in flag, clickability and last sign-in time.
        /// </summary>
        private void SignInItemList_OnUpdate(SignInViewModel.SignInItem instance)
        {
            for (int i = 0; i < SignInItemViewList.Count; i++)
            {
                if (SignInItemViewList[i].BindingContext.constSignInModelId == instance.ConstSignInModel.Id)
                {
                    SignInItemViewList[i].BindingContext.InitializationFromData(instance.ConstSignInModel, instance.IsSignIn, instance.CanClick, instance.LastSignInTime);
                }
            }
        }

        private void SignInItemList_OnRemove(SignInViewModel.SignInItem instance)
        {

        }

        private void SignInItemList_OnAdd(SignInViewModel.SignInItem instance)
        {

        }
        private void OnSignInItemListPropertyValueChanged(List<SignInViewModel.SignInItem> oldvalue, List<SignInViewModel.SignInItem> newvalue)
        {
            // Old clones are destroyed and forgotten before the template lookup, so a missing
            // template leaves no items at all.
            for (int i = 0; i < SignInItemViewList.Count; i++)
            {
                UnityEngine.Object.Destroy(SignInItemViewList[i].gameObject);
            }
            SignInItemViewList.Clear();
            var parent = monoObjEventComponent.GetObjString("obj_SignIns");
            GameObject parts = GameObject.Find(string.Format("GlobalStart/UI/CacheUIItem/{0}", "SignInItemView"));
            if (parts == null)
            {
                Debug.LogError("没有找到场景预制体！");
                return;
            }
            for (int i = 0; i < newvalue.Count; i++)
            {
                GameObject part = GameObject.Instantiate<GameObject>(parts);
                SignInItemView view = part.GetComponent<SignInItemView>();
                SignInItemViewList.Add(view);
                // Each item's viewmodel is given this view's viewmodel as parent, then filled and
                // revealed before being moved under obj_SignIns with its local transform kept.
                view.BindingContext = new SignInItemViewModel
                {
                    ParentViewModel = BindingContext
                };
                view.BindingContext.InitializationFromData(newvalue[i].ConstSignInModel, newvalue[i].IsSignIn, newvalue[i].CanClick, newvalue[i].LastSignInTime);
                view.Reveal();
                part.transform.SetParent(parent, false);
            }
        }
    }
}
