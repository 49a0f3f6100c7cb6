/*
 * Builds the mode selection list and handles buying and choosing a game mode. On initialize, each
 * configured mode in constModeModel is matched with the player's owned record in haveModeModel.
 * That match decides the item's locked, selected and best-score state, and the items are published
 * through ModeItemList. BuyMode charges the mode price, records ownership, grants every free scene
 * to the new mode and marks it as the user's selected mode. It then hands off to EnableMode, which
 * saves the selection again, flags the list item and shows SelectSceneView through ViewManager's
 * OnlyShowOneViewByLayer.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Project.Script.MVVM.View;
using Assets.Sources.Core.DataBinding;
using Assets.Sources.Core.Infrastructure;
using Assets.uMVVM.Sources.Core.View;
using UnityEngine;
using uMVVM.Sources.Infrastructure;

namespace Assets.Project.Script.MVVM.ViewModels
{
    public class SelectModeViewModel : ViewModelBase
    {
        /// <summary>
        /// Bound list the view renders. Assigning Value in InitModeItemData publishes the whole
        /// set, while Update pushes a single changed item.
        /// </summary>
        public ObservableList<ModeItem> ModeItemList = new ObservableList<ModeItem>();

        /// <summary>
        /// Working list holding the ModeItem objects built in InitModeItemData, so BuyMode can find
        /// and edit an item by mode id.
        /// </summary>
        private List<ModeItem> TmpModeItem;

        protected override void OnInitialize()
        {
            base.OnInitialize();

            InitModeItemData();
        }

        private void InitModeItemData()
        {
            TmpModeItem = new List<ModeItem>();

            // One item per configured mode, in configuration order. Owned records only decide
            // state, so an owned mode with no configuration entry is never shown.
            for (int i = 0; i < DataManager.Instance.constModeModel.DataList.Count; i++)
            {
                ModeItem tModeItem = new ModeItem();
                tModeItem.ConstModeModel = DataManager.Instance.constModeModel.DataList[i];

                // SingleOrDefault yields null when the player does not own the mode, and throws if
                // more than one owned record shares this mode id.
                HaveModeModel tHaveModeModel = DataManager.Instance.haveModeModel.DataList.SingleOrDefault(m => m.ConstModeModelId == tModeItem.ConstModeModel.Id);


                if (tHaveModeModel != null)
                {
                    //解锁了模式
                    tModeItem.LockState = false;

                    //是否已经选择了此模式
                    if (tModeItem.ConstModeModel.Id == DataManager.Instance.userModel.Data.SelConstModeId)
                    {
                        tModeItem.SelectState = true;
                    }
                    else
                    {
                        tModeItem.SelectState = false;
                    }

                    //这个模式的历史最高分
                    tModeItem.BestScore = tHaveModeModel.BestScore;
                }
                else
                {
                    //没有模式数据那么一定是没有解锁模式
                    tModeItem.LockState = true;
                    // Locked modes keep BestScore at its default of 0.
                    tModeItem.SelectState = false;

                }

                TmpModeItem.Add(tModeItem);
            }

            ModeItemList.Value = TmpModeItem;
        }

        /// <summary>
        /// Display state for one mode row: whether it is unlocked and selected, its best score and
        /// the configuration it came from.
        /// </summary>
        public class ModeItem
        {

            public bool SelectState { get; set; }

            public bool LockState { get; set; }

            public float BestScore { get; set; }

            public ConstModeModel ConstModeModel { get; set; }

        }


        /// <summary>
        /// Buys a mode by configuration id. Nothing changes unless the id is configured, not yet
        /// owned and affordable; each failure only logs an error.
        /// </summary>
        public void BuyMode(int constModeModelId)
        {

            HaveModeModel selHaveModeModel = DataManager.Instance.haveModeModel.DataList.SingleOrDefault(m => m.ConstModeModelId == constModeModelId);
            ConstModeModel selConstModeModel = DataManager.Instance.constModeModel.DataList.SingleOrDefault(m => m.Id == constModeModelId);


            if (selConstModeModel != null && selHaveModeModel == null)//没有这个模式且这个模式存在
            {
                //有足够的金币购买模式
                if ((DataManager.Instance.userModel.Data.Money - selConstModeModel.Price) >= 0)
                {

                    // The check above amounts to Money >= Price: with Money 300 and Price 300 the
                    // purchase goes through and leaves 0, while with 299 it is refused. The money
                    // is saved before ownership is written.
                    DataManager.Instance.userModel.Data.Money = (DataManager.Instance.userModel.Data.Money - selConstModeModel.Price);
                    DataManager.Instance.userModel.SaveData();

                    // The owned-mode record is inserted and saved before the free scenes are
                    // built, because each granted scene record reads selHaveModeModel.Id.
                    selHaveModeModel = new HaveModeModel(selConstModeModel);
                    DataManager.Instance.haveModeModel.Insert(selHaveModeModel);
                    DataManager.Instance.haveModeModel.SaveData();

                    //为这个模式插入所有免费场景
                    List<HaveSceneModel> tmp = DataManager.Instance.constSceneModel.DataList.Where(m => m.Free == true).Select(m => new HaveSceneModel
                        {
                            HaveModeModelId = selHaveModeModel.Id,
                            ConstSceneModelId = m.Id
                        }
                    ).ToList();
                    // Each free scene is inserted one by one and saved once afterwards, so the new
                    // mode starts with every scene marked Free already unlocked.
                    tmp.ForEach(m =>
                    {
                        DataManager.Instance.haveSceneModel.Insert(m);
                    });
                    DataManager.Instance.haveSceneModel.SaveData();

                    //设置为当前选择的模式
                    DataManager.Instance.userModel.Data.SelConstModeId = selConstModeModel.Id;
                    // SelConstModeId is set and saved here and set and saved again by EnableMode
                    // below.
                    DataManager.Instance.userModel.SaveData();
                    Debug.LogError("模式购买成功");


                    //模式购买成功之后需要修改模式列表项
                    var tmpModeItem = TmpModeItem.SingleOrDefault(m => m.ConstModeModel.Id == selConstModeModel.Id);
                    // The item is looked up in TmpModeItem by configuration id, and only this
                    // item's flags are changed here.
                    tmpModeItem.LockState = false;
                    tmpModeItem.SelectState = true;

                    ModeItemList.Update(tmpModeItem);

                    // EnableMode re-reads the new ownership record, re-saves the selection and
                    // opens the scene selection view.
                    EnableMode(constModeModelId);

                }
                else
                {
                    Debug.LogError("金币不足，模式购买失败！");
                }
            }
            else
            {
                Debug.LogError("不能购买模式！");
            }



        }

        /// <summary>
        /// Makes an owned mode the current one, persists it in userModel and opens the scene
        /// selection view. An id the player does not own only logs an error.
        /// </summary>
        public void EnableMode(int constModeModelId)
        {

            HaveModeModel selHaveModeModel = DataManager.Instance.haveModeModel.DataList.SingleOrDefault(m => m.ConstModeModelId == constModeModelId);

            //购买有这个模式，继续
            if (selHaveModeModel != null)
            {
                DataManager.Instance.userModel.Data.SelConstModeId = constModeModelId;
                DataManager.Instance.userModel.SaveData();

                // If the mode is not in the bound list, the selection is still saved and the view
                // still switches.
                var tmpModeItem = ModeItemList.SingleOrDefault(m => m.ConstModeModel.Id == selHaveModeModel.ConstModeModelId);
                if (tmpModeItem != null)
                {
                    tmpModeItem.SelectState = true;
                    ModeItemList.Update(tmpModeItem);
                }

                //进入选择场景界面
                Singleton<ViewManager>.Instance.OnlyShowOneViewByLayer<SelectSceneView, SelectSceneViewModel>();
            }
            else
            {
                Debug.LogError("没有购买当前模式！");
            }

        }



    }
}
