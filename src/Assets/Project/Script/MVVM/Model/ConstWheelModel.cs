using Assets.Sources.Core.Infrastructure;

/// <summary>
/// 轮胎配置表
/// </summary>
public class ConstWheelModel : BaseModel
{
    public string Name { get; set; }
    public int Price { get; set; }
    public bool Free { get; set; }
    /// <summary>
    /// 界面图片路径
    /// </summary>
    public string UIPrefabFullPath { get; set; }
    /// <summary>
    /// 轮胎预设体全路径
    /// </summary>
    public string ModelPrefabFullPath { get; set; }
}
