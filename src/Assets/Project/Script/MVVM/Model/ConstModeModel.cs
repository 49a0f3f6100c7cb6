/*
 * Configuration row for a game mode, with a lookup that finds the player's ownership record for
 * this mode.
 */
using Assets.Sources.Core.Infrastructure;
using System.Linq;

/// <summary>
/// 模式配置表, Id 1001-1004 对应各自的排行榜
/// </summary>
public class ConstModeModel : BaseModel
{
    public string Name { get; set; }
    public int Price { get; set; }
    public string UIPrefabFullPath { get; set; }
    public ModeEnum EnumName { get; set; }

    /// <summary>
    /// 玩家拥有的这个模式, 没有购买时为 null
    /// </summary>
    public HaveModeModel GetSelHaveModeModel()
    {
        // SingleOrDefault returns null when the mode is not owned, and throws if two ownership
        // records point at the same mode.
        return Singleton<DataManager>.Instance.haveModeModel.DataList.SingleOrDefault(m => m.ConstModeModelId == Id);
    }
}
