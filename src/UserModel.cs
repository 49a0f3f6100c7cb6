/*
 * Player state with a starting balance of 5000 coins and the selected catalog car and mode Ids.
 * The two getters resolve those Ids through DataManager lists.
 */
using Assets.Sources.Core.Infrastructure;
using System.Linq;

/// <summary>
/// 玩家的状态
/// </summary>
public class UserModel
{
    public UserModel()
    {
        SelConstCarId = -1;
        Money = 5000;
    }

    /// <summary>
    /// 金币数量
    /// </summary>
    public int Money { get; set; }

    /// <summary>
    /// 当前选择的汽车
    /// </summary>
    public int SelConstCarId { get; set; }

    /// <summary>
    /// 当前选择的模式
    /// </summary>
    public int SelConstModeId { get; set; }

    public ConstModeModel GetSelConstModeModel()
    {
        return Singleton<DataManager>.Instance.constModeModel.DataList.SingleOrDefault(m => m.Id == SelConstModeId);
    }

    /// <summary>
    /// SelConstCarId starts at -1, so this returns null until a car is chosen, unless a catalog car
    /// actually has Id -1.
    /// </summary>
    public ConstCarModel GetSelConstCarModel()
    {
        return Singleton<DataManager>.Instance.constCarModel.DataList.SingleOrDefault(m => m.Id == SelConstCarId);
    }
}
