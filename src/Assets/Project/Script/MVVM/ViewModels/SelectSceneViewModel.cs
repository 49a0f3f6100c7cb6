/*
 * Builds the scene selection list for the player's selected mode and handles buying and choosing
 * scenes. Scene ownership is kept per owned mode, because each HaveSceneModel carries a
 * HaveModeModelId. Every lookup therefore first resolves the selected mode's owned record through
 * userModel, then filters by both scene id and that record's Id. BuyScene charges the price,
 * records ownership under the selected mode, makes it that mode's selected scene and hands off to
 * EnableScene. EnableScene saves the selection again, flags the list item and asks GlobalStart to
 * load the map.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Sources.Core.DataBinding;
using Assets.Sources.Core.Infrastructure;
using UnityEngine;
using uMVVM.Sources.Infrastructure;

namespace Assets.Project.Script.MVVM.ViewModels
{
    public class SelectSceneViewModel : ViewModelBase
    {
        /// <summary>
        /// Bound list the view renders. Value is replaced as a whole on initialize, and single
        /// items are pushed with Update.
        /// </summary>
        public ObservableList<SceneItem> SceneItemList = new ObservableList<SceneItem>();

        /// <summary>
        /// Holds the SceneItem objects built in InitSceneItemData so BuyScene can edit one by scene
        /// id.
        /// </summary>
        private List<SceneItem> TmpSceneItem;

        protected override void OnInitialize()
        {
            base.OnInitialize();

            InitSceneItemData();
        }

        private void InitSceneItemData()
        {
            // The selected mode's owned record. Its Id scopes which scene records count, and its
            // SelectHaveSceneModelId marks the selected scene.
            HaveModeModel selHaveModeModel = DataManager.Instance.userModel.Data.GetSelConstModeModel().GetSelHaveModeModel();

            TmpSceneItem = new List<SceneItem>();

            for (int i = 0; i < DataManager.Instance.constSceneModel.DataList.Count; i++)
            {
                SceneItem tSceneItem = new SceneItem();
                tSceneItem.ConstSceneModel = DataManager.Instance.constSceneModel.DataList[i];
                // A scene bought under a different mode does not match here, so the same scene can
                // be locked in one mode and unlocked in another.
                HaveSceneModel tHaveSceneModel = DataManager.Instance.haveSceneModel.DataList.SingleOrDefault(m => m.ConstSceneModelId == tSceneItem.ConstSceneModel.Id && m.HaveModeModelId == selHaveModeModel.Id);
                if (tHaveSceneModel != null)
                {
                    //解锁了场景
                    tSceneItem.LockState = false;

                    //是否已经选择了此场景
                    if (tHaveSceneModel.Id == selHaveModeModel.SelectHaveSceneModelId)
                    {
                        // Selection compares the owned scene record's Id, not the configuration
                        // id, with the mode's SelectHaveSceneModelId.
                        tSceneItem.SelectState = true;
                    }
                    else
                    {
                        tSceneItem.SelectState = false;
                    }

                    //这个场景的历史最高分
                    tSceneItem.BestScore = tHaveSceneModel.BestScore;
                }
                else
                {
                    //没有场景数据那么一定是没有解锁场景
                    tSceneItem.LockState = true;
                    // Locked scenes keep BestScore at its default of 0.
                    tSceneItem.SelectState = false;

                }

                TmpSceneItem.Add(tSceneItem);
            }

            SceneItemList.Value = TmpSceneItem;
        }

        /// <summary>
        /// Display state for one scene row: unlocked and selected flags, best score and its
        /// configuration.
        /// </summary>
        public class SceneItem
        {

            public bool SelectState { get; set; }

            public bool LockState { get; set; }

            public float BestScore { get; set; }

            public ConstSceneModel ConstSceneModel { get; set; }

        }

        /// <summary>
        /// Buys a scene for the selected mode. It proceeds only if the id is configured, not
        /// already owned in this mode and Money is at least Price; otherwise it only logs an error.
        /// </summary>
        public void BuyScene(int constSceneModelId)
        {

            HaveModeModel selHaveModeModel = DataManager.Instance.userModel.Data.GetSelConstModeModel().GetSelHaveModeModel();
            HaveSceneModel selHaveSceneModel = DataManager.Instance.haveSceneModel.DataList.SingleOrDefault(m => m.ConstSceneModelId == constSceneModelId && m.HaveModeModelId == selHaveModeModel.Id);
            ConstSceneModel selConstSceneModel = DataManager.Instance.constSceneModel.DataList.SingleOrDefault(m => m.Id == constSceneModelId);
            if (selConstSceneModel != null && selHaveSceneModel == null)//没有该场景就购买它
            {
                //有足够的金币购买场景
                if ((DataManager.Instance.userModel.Data.Money - selConstSceneModel.Price) >= 0)
                {

                    // Money is deducted and saved first; with Money 500 and Price 200 the player
                    // keeps 300.
                    DataManager.Instance.userModel.Data.Money = (DataManager.Instance.userModel.Data.Money - selConstSceneModel.Price);
                    DataManager.Instance.userModel.SaveData();

                    // The new record is tied to both the scene configuration and the selected
                    // owned mode.
                    selHaveSceneModel = new HaveSceneModel(selConstSceneModel, selHaveModeModel);
                    DataManager.Instance.haveSceneModel.Insert(selHaveSceneModel);
                    DataManager.Instance.haveSceneModel.SaveData();

                    //设置为当前选择的场景
                    selHaveModeModel.SelectHaveSceneModelId = selHaveSceneModel.Id;
                    // The selection is stored on the owned mode record, so haveModeModel is what
                    // gets saved here.
                    DataManager.Instance.haveModeModel.SaveData();

                    Debug.LogError("场景购买成功");


                    //场景购买成功之后需要修改场景
                    var tmpSceneItem = TmpSceneItem.SingleOrDefault(m => m.ConstSceneModel.Id == selConstSceneModel.Id);
                    tmpSceneItem.LockState = false;
                    tmpSceneItem.SelectState = true;

                    SceneItemList.Update(tmpSceneItem);

                    // EnableScene repeats the selection against the new record and then triggers
                    // the map load.
                    EnableScene(constSceneModelId);

                }
                else
                {
                    Debug.LogError("金币不足，场景购买失败！");
                }
            }
            else
            {
                Debug.LogError("不能购买场景！");
            }



        }

        /// <summary>
        /// Makes an owned scene the selected mode's current scene, saves it and asks GlobalStart to
        /// load the map. A scene not owned in this mode only logs an error.
        /// </summary>
        public void EnableScene(int constSceneModelId)
        {

            HaveModeModel selHaveModeModel = DataManager.Instance.userModel.Data.GetSelConstModeModel().GetSelHaveModeModel();
            HaveSceneModel selHaveSceneModel = DataManager.Instance.haveSceneModel.DataList.SingleOrDefault(m => m.ConstSceneModelId == constSceneModelId && m.HaveModeModelId == selHaveModeModel.Id);
            //购买有这个场景，继续
            if (selHaveSceneModel != null)
            {
                selHaveModeModel.SelectHaveSceneModelId = selHaveSceneModel.Id;
                DataManager.Instance.haveModeModel.SaveData();

                // A missing list item skips the UI update, but the selection and the map load
                // still happen.
                var tmpSceneItem = SceneItemList.SingleOrDefault(m => m.ConstSceneModel.Id == selHaveSceneModel.ConstSceneModelId);
                if (tmpSceneItem != null)
                {
                    tmpSceneItem.SelectState = true;
                    SceneItemList.Update(tmpSceneItem);
                }


                //GlobalStart中请求真正改变场景
                SingletonGetMono<GlobalStart>.Instance.LoadMap();
            }
            else
            {
                Debug.LogError("没有购买当前场景！");
            }

        }
    }
}
