/*
 * Owned scene record, linked by Id both to its catalog scene and to the owned mode it belongs to,
 * and holding its own best score. GetConstSceneModel returns null if the catalog Id is missing.
 */
using Assets.Sources.Core.Infrastructure;
using System.Linq;

/// <summary>
/// 已经拥有的场景
/// </summary>
public class HaveSceneModel: BaseModel
{
    public HaveSceneModel()
    {
    }
    public HaveSceneModel(ConstSceneModel constSceneModel, HaveModeModel haveModeModel)
    {
        ConstSceneModelId = constSceneModel.Id;
        HaveModeModelId = haveModeModel.Id;
    }

    public int ConstSceneModelId { get; set; }

    public int HaveModeModelId { get; set; }

    public float BestScore { get; set; }

    public ConstSceneModel GetConstSceneModel()
    {
        return Singleton<DataManager>.Instance.constSceneModel.DataList.SingleOrDefault(m => m.Id == ConstSceneModelId);
    }
}
