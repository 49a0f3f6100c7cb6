/*
 * Builds the daily sign-in reward list and handles claiming a reward. Each configured sign-in
 * entry is marked signed when an owned HaveSignInModel exists for it. An unsigned entry becomes
 * clickable once enough whole days have passed since the game's first install. ClickConstSignIn
 * records the claim with the current time, adds the entry's RewardCount to the user's money, saves
 * both and refreshes the item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Sources.Core.DataBinding;
using Assets.Sources.Core.Infrastructure;
using Assets.uMVVM.Sources.Core.View;
using UnityEngine;
using uMVVM.Sources.Infrastructure;

namespace Assets.Project.Script.MVVM.ViewModels
{
    public class SignInViewModel : ViewModelBase
    {
        public ObservableList<SignInItem> SignInItemList = new ObservableList<SignInItem>();

        protected override void OnInitialize()
        {
            base.OnInitialize();

            InitSignInItemData();
        }

        private void InitSignInItemData()
        {
            List<SignInItem> tmp = new List<SignInItem>();
            List<ConstSignInModel> totalConstSignIn = DataManager.Instance.constSignInModel.DataList;
            DateTime installTime = DataManager.Instance.gameModel.Data.FirstInstallTime;
            // Elapsed time since first install; only its whole Days part is used below.
            TimeSpan canSigInTime = DateTime.Now - installTime;
            for (int i = 0; i < totalConstSignIn.Count; i++)
            {
                // Null when the entry was never claimed. SingleOrDefault throws if one entry has
                // two claim records.
                HaveSignInModel tmpHaveSignInModel = DataManager.Instance.haveSignInModel.DataList.SingleOrDefault(m => m.ConstSignInModelId == totalConstSignIn[i].Id);

                SignInItem tmpSignInItem = new SignInItem
                {
                    ConstSignInModel = totalConstSignIn[i],
                    IsSignIn = tmpHaveSignInModel != null
                };

                if (tmpSignInItem.IsSignIn)
                {
                    tmpSignInItem.CanClick = false;
                }
                else
                {
                    // The install day counts as day 1. After 30 hours Days is 1, so entries with
                    // OnDay up to 2 are clickable, and an entry with OnDay 3 waits until Days
                    // reaches 2.
                    tmpSignInItem.CanClick = (canSigInTime.Days + 1) >= totalConstSignIn[i].OnDay;
                }

                // Every item gets the same install time here, not a claim time of its own.
                tmpSignInItem.LastSignInTime = installTime;

                tmp.Add(tmpSignInItem);
            }

            SignInItemList.Value = tmp;

        }


        /// <summary>
        /// Claims the reward for the entry with this configuration id. The method reads neither
        /// CanClick nor IsSignIn, so callers should offer it only for clickable entries.
        /// </summary>
        public void ClickConstSignIn(int id)
        {
            //先找到这个签到配置选项
            SignInItem selSignInItem = SignInItemList.Value.SingleOrDefault(m => m.ConstSignInModel.Id == id);

            if (selSignInItem == null)
            {
                Debug.LogError("单击签到数据读取失败");
                return;
            }

            //创建持有签到模型
            HaveSignInModel newHaveSignInModel = new HaveSignInModel
            {
                ConstSignInModelId = id,
                SignInTime = DateTime.Now
            };

            // The claim record is saved before the money, so the entry shows as signed the next
            // time InitSignInItemData runs.
            DataManager.Instance.haveSignInModel.Insert(newHaveSignInModel);
            DataManager.Instance.haveSignInModel.SaveData();

            //增加金币
            DataManager.Instance.userModel.Data.Money += selSignInItem.ConstSignInModel.RewardCount;
            DataManager.Instance.userModel.SaveData();

            selSignInItem.IsSignIn = true;
            selSignInItem.CanClick = false;
            // Pushes this one item's changed flags to bound views.
            SignInItemList.OnUpdate(selSignInItem);

            Singleton<ViewManager>.Instance.ShowTipMessage($"SigIn Success , Reward Money : {selSignInItem.ConstSignInModel.RewardCount} .");
        }

        public class SignInItem
        {

            public ConstSignInModel ConstSignInModel { get; set; }

            public bool CanClick { get; set; }

            public bool IsSignIn { get; set; }

            public DateTime LastSignInTime { get; set; }

        }
    }
}
