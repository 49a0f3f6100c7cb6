/*
 * Holds every game table in one singleton. Config tables load from Resources, while player tables
 * and single records load from save files; all of this happens in field initializers, so the first
 * DataManager.Instance read pays for the whole load. The two sel* properties walk from the user
 * record to the chosen mode's ownership record and then to its selected scene, returning null at
 * the first missing link. The constructor then detects a first run by an unset install time and
 * seeds the save.
 */
using System;
using Assets.Project.Script.UtilScript;

namespace Assets.Sources.Core.Infrastructure
{
    /// <summary>
    /// 游戏数据: 配置表来自 Resources/Data, 玩家数据来自 Application.persistentDataPath.
    /// 第一次取 DataManager.Instance 时全部读入, 之后各表自己 SaveData 写回.
    /// </summary>
    public class DataManager : Singleton<DataManager>
    {
        #region 配置表
        /// <summary>
        /// Each table's constructor reads its own Resources/Data file; a missing file logs an error
        /// and leaves an empty list.
        /// </summary>
        public ConstModelTable<ConstCarModel> constCarModel = new ConstModelTable<ConstCarModel>();
        public ConstModelTable<ConstColorModel> constColorModel = new ConstModelTable<ConstColorModel>();
        public ConstModelTable<ConstWheelModel> constWheelModel = new ConstModelTable<ConstWheelModel>();
        public ConstModelTable<ConstAppliqueModel> constAppliqueModel = new ConstModelTable<ConstAppliqueModel>();
        public ConstModelTable<ConstModeModel> constModeModel = new ConstModelTable<ConstModeModel>();
        public ConstModelTable<ConstSceneModel> constSceneModel = new ConstModelTable<ConstSceneModel>();
        public ConstModelTable<ConstSignInModel> constSignInModel = new ConstModelTable<ConstSignInModel>();
        public ConstModelTable<ConstLuckySpinModel> constLuckySpinModel = new ConstModelTable<ConstLuckySpinModel>();
        #endregion

        #region 玩家拥有的记录
        public HaveModelTable<HaveCarModel> haveCarModel = new HaveModelTable<HaveCarModel>();
        public HaveModelTable<HaveColorModel> haveColorModel = new HaveModelTable<HaveColorModel>();
        public HaveModelTable<HaveWheelModel> haveWheelModel = new HaveModelTable<HaveWheelModel>();
        public HaveModelTable<HaveAppliqueModel> haveAppliqueModel = new HaveModelTable<HaveAppliqueModel>();
        public HaveModelTable<HaveModeModel> haveModeModel = new HaveModelTable<HaveModeModel>();
        public HaveModelTable<HaveSceneModel> haveSceneModel = new HaveModelTable<HaveSceneModel>();
        public HaveModelTable<HaveSignInModel> haveSignInModel = new HaveModelTable<HaveSignInModel>();
        #endregion

        #region 单条记录
        public ModelRecord<UserModel> userModel = new ModelRecord<UserModel>();
        public ModelRecord<SoundModel> soundModel = new ModelRecord<SoundModel>();
        public ModelRecord<OptionModel> optionsModel = new ModelRecord<OptionModel>();
        public ModelRecord<GameModel> gameModel = new ModelRecord<GameModel>();
        #endregion

        #region 当前选择
        /// <summary>
        /// 当前选择的模式的拥有记录, 没有购买时为 null
        /// </summary>
        public HaveModeModel selHaveModeModel
        {
            get
            {
                ConstModeModel selConstModeModel = userModel.Data.GetSelConstModeModel();
                // Stops at null instead of calling through, so a missing or unbought mode yields
                // null.
                return selConstModeModel == null ? null : selConstModeModel.GetSelHaveModeModel();
            }
        }

        /// <summary>
        /// 当前模式下选择的场景
        /// </summary>
        public HaveSceneModel selHaveSceneModel
        {
            get
            {
                HaveModeModel tmp = selHaveModeModel;
                return tmp == null ? null : tmp.GetSelectHaveSceneModel();
            }
        }
        #endregion

        public DataManager()
        {
            // A saved install time means a save already exists, so seeding is skipped; the default
            // DateTime appears only before the first save.
            if (gameModel.Data.FirstInstallTime != default(DateTime))
                return;

            //首次运行: GeneralLogic 通过 DataManager.Instance 找到自己 (Singleton 构造时已登记)
            gameModel.Data.FirstInstallTime = DateTime.Now;
            gameModel.SaveData();

            //解锁并选择第一辆车
            ConstCarModel firstCar = constCarModel.DataList[0];
            // C# runs this class's field initializers before the Singleton base constructor, and
            // that constructor stores the instance before this body runs. Code reached from here
            // therefore sees fully loaded tables through DataManager.Instance.
            GeneralLogic.Instance.UnLockCar(firstCar, true);
            userModel.Data.SelConstCarId = firstCar.Id;
            // Saving also raises userModel's OnDataChangeEvent for any subscriber that is already
            // attached.
            userModel.SaveData();
        }
    }
}
