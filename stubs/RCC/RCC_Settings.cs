// Stand-in for the car-controller asset's shared settings.
public class RCC_Settings
{
    public enum MobileController { TouchScreen, Gyro, SteeringWheel, Joystick }

    private static RCC_Settings instance;
    /// <summary>
    /// Made with new here, unlike the asset's settings object loaded from Resources.
    /// </summary>
    public static RCC_Settings Instance { get { return instance ?? (instance = new RCC_Settings()); } }

    public MobileController mobileController = MobileController.TouchScreen;
    public float gyroSensitivity = 2.5f;
}
