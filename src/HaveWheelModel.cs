/*
 * Owned wheel record that ties a catalog wheel to one owned car by both Ids. GetConstWheelModel
 * resolves the catalog entry in DataManager and yields null when no entry matches.
 */
using Assets.Sources.Core.Infrastructure;
using System.Linq;

/// <summary>
/// 已经拥有的轮胎
/// </summary>
public class HaveWheelModel : BaseModel
{
    public HaveWheelModel()
    {
    }

    public HaveWheelModel(ConstWheelModel constWheelModel, HaveCarModel haveCarModel)
    {
        ConstWheelModelId = constWheelModel.Id;
        HaveCarModelId = haveCarModel.Id;
    }

    public int ConstWheelModelId { get; set; }

    public int HaveCarModelId { get; set; }

    public ConstWheelModel GetConstWheelModel()
    {
        return Singleton<DataManager>.Instance.constWheelModel.DataList.SingleOrDefault(m => m.Id == ConstWheelModelId);
    }
}
