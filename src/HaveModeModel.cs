/*
 * Owned game-mode record. It keeps the catalog mode Id, a best score that is 0 until set, and the
 * Id of the owned scene selected for this mode. GetSelectHaveSceneModel resolves that Id in
 * DataManager's haveSceneModel list.
 */
using Assets.Sources.Core.Infrastructure;
using System.Linq;

/// <summary>
/// 已经拥有的模式
/// </summary>
public class HaveModeModel : BaseModel
{
    public HaveModeModel()
    {
    }

    public HaveModeModel(ConstModeModel constModeModel)
    {
        ConstModeModelId = constModeModel.Id;
    }

    public int ConstModeModelId { get; set; }

    public float BestScore { get; set; }

    public int SelectHaveSceneModelId { get; set; }
    public HaveSceneModel GetSelectHaveSceneModel()
    {
        return Singleton<DataManager>.Instance.haveSceneModel.DataList.SingleOrDefault(m => m.Id == SelectHaveSceneModelId);
    }
    public ConstModeModel GetConstModeModel()
    {
        return Singleton<DataManager>.Instance.constModeModel.DataList.SingleOrDefault(m => m.Id == ConstModeModelId);
    }
}
