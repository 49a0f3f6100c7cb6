/*
 * Backs one entry in the sign-in list. InitializationFromData copies the entry's id, name and
 * reward count, whether it is already signed in, whether it can be clicked, and the given last
 * sign-in time and day number. ClickSignIn forwards the entry's id to the nearest SignInViewModel
 * ancestor.
 */
using System;
using System.Collections;
using System.Linq;
using uMVVM.Sources.Infrastructure;
using UnityEngine;

namespace Assets.Project.Script.MVVM.ViewModels
{
    public class SignInItemViewModel : ViewModelBase
    {
        #region BindableProperty
        public BindableProperty<bool> CanClick = new BindableProperty<bool>();
        public BindableProperty<int> Count = new BindableProperty<int>();
        public BindableProperty<string> CountDown = new BindableProperty<string>();
        public BindableProperty<bool> IsSignIn = new BindableProperty<bool>();
        public BindableProperty<string> Name = new BindableProperty<string>();
        #endregion

        #region GetSet
        /// <summary>
        /// The id forwarded to SignInViewModel.ClickConstSignIn, and set only by
        /// InitializationFromData.
        /// </summary>
        public int constSignInModelId { get; private set; }
        #endregion
        [SerializeField]DateTime _lastSignInTime;
        [SerializeField]int _onDay;

        IEnumerator coroutine;

        protected override void OnInitialize()
        {
            base.OnInitialize();
        }

        public void InitializationFromData(ConstSignInModel constSignInModel, bool isSignIn, bool canClick,DateTime lastSignInTime)
        {
            constSignInModelId = constSignInModel.Id;
            Name.Value = constSignInModel.Name;
            // CanClick is the gate for ClickSignIn. IsSignIn only drives the display and is not
            // checked on click.
            CanClick.Value = canClick;
            IsSignIn.Value = isSignIn;
            Count.Value=constSignInModel.RewardCount;
            _lastSignInTime = lastSignInTime;
            _onDay = constSignInModel.OnDay;
        }

        public void ClickSignIn()
        {
            SignInViewModel viewModelBase = this.Ancestors<SignInViewModel>().FirstOrDefault();
            // The click is forwarded only when an ancestor exists and CanClick is true, and
            // otherwise nothing happens.
            if (viewModelBase!=null && CanClick.Value)
            {
                viewModelBase.ClickConstSignIn(constSignInModelId);
            }
        }
    }
}
