/*
 * Ownership record that ties one configured applique to one of the player's owned cars by storing
 * both Ids.
 */
using Assets.Sources.Core.Infrastructure;
using System.Linq;

/// <summary>
/// 已经拥有的车贴
/// </summary>
public class HaveAppliqueModel : BaseModel
{
    public HaveAppliqueModel()
    {
    }

    /// <summary>
    /// Copies haveCarModel.Id as it is at this moment, so the car must already be inserted into its
    /// table or the link stays 0.
    /// </summary>
    public HaveAppliqueModel(ConstAppliqueModel constAppliqueModel, HaveCarModel haveCarModel)
    {
        ConstAppliqueModelId = constAppliqueModel.Id;
        HaveCarModelId = haveCarModel.Id;
    }

    public int ConstAppliqueModelId { get; set; }

    public int HaveCarModelId { get; set; }

    public ConstAppliqueModel GetConstAppliqueModel()
    {
        // Looks up the applique's config row on every call, and returns null when no row has
        // ConstAppliqueModelId.
        return Singleton<DataManager>.Instance.constAppliqueModel.DataList.SingleOrDefault(m => m.Id == ConstAppliqueModelId);
    }
}
