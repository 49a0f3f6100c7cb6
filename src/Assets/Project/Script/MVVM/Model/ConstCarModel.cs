/*
 * Describes one car row of the configuration table: its price and prefab path; for speed, brake
 * and handling a minimum, a maximum, a level cap and an upgrade price; and prices to enable
 * extras. GetSelHaveCarModel links the row to the player's ownership record through the car id.
 */
using Assets.Sources.Core.Infrastructure;
using System.Linq;

/// <summary>
/// 汽车配置表(Resources/Data/ConstCarModel.json)
/// </summary>
public class ConstCarModel : BaseModel
{
    public string Name { get; set; }
    public int Price { get; set; }
    /// <summary>
    /// 汽车预设体全路径
    /// </summary>
    public string PrefabFullPath { get; set; }

    public float MinSpeed { get; set; }
    public float MaxSpeed { get; set; }
    public int MaxSpeedLevel { get; set; }
    public int UpgradeSpeedPrice { get; set; }

    public float MinBrake { get; set; }
    public float MaxBrake { get; set; }
    public int MaxBrakeLevel { get; set; }
    public int UpgradeBrakePrice { get; set; }

    public float MinHandling { get; set; }
    public float MaxHandling { get; set; }
    public int MaxHandlingLevel { get; set; }
    public int UpgradeHandlingPrice { get; set; }

    public int EnableNosPrice { get; set; }
    public int EnableSirenPrice { get; set; }
    public int EnableTurboPrice { get; set; }

    /// <summary>
    /// 玩家拥有的这辆车, 没有解锁时为 null
    /// </summary>
    public HaveCarModel GetSelHaveCarModel()
    {
        // The result is null while the car is locked; SingleOrDefault throws if two ownership
        // records name this car.
        return Singleton<DataManager>.Instance.haveCarModel.DataList.SingleOrDefault(m => m.ConstCarModelId == Id);
    }
}
