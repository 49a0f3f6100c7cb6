namespace Assets.uMVVM.Sources.Core.View
{
    /// <summary>
    /// 界面层, 对应 GlobalStart/UI 下的同名节点, 后面的层盖在前面的层上
    /// </summary>
    public enum UILayer
    {
        Bottom,
        Main,
        Top,
        Pop,
        Tip
    }
}
