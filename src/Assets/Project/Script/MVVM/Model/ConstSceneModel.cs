/*
 * Configuration row for a scene: display name, price, free flag, UI prefab path and the SceneEnum
 * value it maps to.
 */
using Assets.Sources.Core.Infrastructure;

/// <summary>
/// 场景配置表, 免费场景在购买模式时直接赠送
/// </summary>
public class ConstSceneModel : BaseModel
{
    public string Name { get; set; }
    public int Price { get; set; }
    public bool Free { get; set; }
    public string UIPrefabFullPath { get; set; }
    public SceneEnum EnumName { get; set; }
}
