/*
 * Ownership record that ties a catalog color to one owned car by storing both Ids.
 * GetConstColorModel looks the catalog entry back up in DataManager and returns null when the Id
 * is absent.
 */
using Assets.Sources.Core.Infrastructure;
using System.Linq;

/// <summary>
/// 已经拥有的颜色
/// </summary>
public class HaveColorModel : BaseModel
{
    public HaveColorModel()
    {
    }
    public HaveColorModel(ConstColorModel constColorModel, HaveCarModel haveCarModel)
    {
        ConstColorModelId = constColorModel.Id;
        HaveCarModelId = haveCarModel.Id;
    }

    public int ConstColorModelId { get; set; }

    public int HaveCarModelId { get; set; }
    public ConstColorModel GetConstColorModel()
    {
        return Singleton<DataManager>.Instance.constColorModel.DataList.SingleOrDefault(m => m.Id == ConstColorModelId);
    }
}
