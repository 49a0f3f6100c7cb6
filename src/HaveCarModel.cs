/*
 * Persisted record of a car the player owns. It stores the ConstCarModel Id, the current stat
 * values and upgrade levels, the bought and enabled extras, and the Ids of the selected owned
 * color, wheel and applique. The Get methods resolve these Ids against the matching lists in the
 * DataManager singleton.
 */
using Assets.Sources.Core.Infrastructure;
using System.Linq;

/// <summary>
/// 已经拥有的汽车
/// </summary>
public class HaveCarModel : BaseModel
{


    /// <summary>
    /// A new car starts at the catalog car's minimum speed, handling and brake, with every level at
    /// 0 and nothing bought. Nos and Turbo start enabled and Siren disabled. The selected color,
    /// wheel and applique Ids stay at 0.
    /// </summary>
    public HaveCarModel(ConstCarModel constCarModel)
    {
        ConstCarModelId = constCarModel.Id;
        NowSpeed = constCarModel.MinSpeed;
        NowHandling = constCarModel.MinHandling;
        NowBrake = constCarModel.MinBrake;
        UseNos = true;
        UseTurbo = true;
    }
    public HaveCarModel()
    {

    }
    public bool BuyedNos { get; set; }

    public bool BuyedSiren { get; set; }

    public bool BuyedTurbo { get; set; }

    public int ConstCarModelId { get; set; }

    public float NowBrake { get; set; }

    public int NowBrakeLevel { get; set; }

    public float NowHandling { get; set; }

    public int NowHandlingLevel { get; set; }

    public float NowSpeed { get; set; }

    public int NowSpeedLevel { get; set; }

    public bool UseNos { get; set; }

    public bool UseSiren { get; set; }

    public bool UseTurbo { get; set; }

    //选中的颜色ID
    public int SelectHaveColorModelId { get; set; }

    //选中的车轮ID
    public int SelectHaveWheelModelId { get; set; }

    //选中的车贴ID
    public int SelectHaveAppliqueModelId { get; set; }

    /// <summary>
    /// SingleOrDefault scans the whole list. It returns null when no entry has the Id and throws
    /// InvalidOperationException when more than one does, so Ids must be unique within each list.
    /// </summary>
    public HaveColorModel GetSelectHaveColorModel()
    {
        return Singleton<DataManager>.Instance.haveColorModel.DataList.SingleOrDefault(m => m.Id == SelectHaveColorModelId);
    }

    public HaveWheelModel GetSelectHaveWheelModel()
    {
        return Singleton<DataManager>.Instance.haveWheelModel.DataList.SingleOrDefault(m => m.Id == SelectHaveWheelModelId);
    }
    public HaveAppliqueModel GetSelectHaveAppliqueModel()
    {
        return Singleton<DataManager>.Instance.haveAppliqueModel.DataList.SingleOrDefault(m => m.Id == SelectHaveAppliqueModelId);
    }

    public ConstCarModel GetConstCarModel()
    {
        return Singleton<DataManager>.Instance.constCarModel.DataList.SingleOrDefault(m => m.Id == ConstCarModelId);
    }
}
