
/// <summary>
/// Holds graphics and control settings. A new instance starts at low graphics with touch-screen
/// control, and bloom, high-quality lights and flares all switched on.
/// </summary>
public class OptionModel
{
    public OptionModel()
    {
        GraphicsLevelEnum = GraphicsLevelEnum.Low;
        ControllerTypeEnum = ControllerTypeEnum.TouchScreen;
        Bloom = true;
        HQLights = true;
        Flares = true;
    }
    public bool Bloom { get; set; }

    public ControllerTypeEnum ControllerTypeEnum { get; set; }

    public bool Flares { get; set; }

    public GraphicsLevelEnum GraphicsLevelEnum { get; set; }

    public bool HQLights { get; set; }
}
