/// <summary>
/// 游戏模式, 顺序与房间下拉框选项一致
/// </summary>
public enum ModeEnum
{
    OneWay,
    TwoWay,
    Time,
    Bomb
}

/// <summary>
/// 场景(地图), 顺序与房间下拉框选项一致
/// </summary>
public enum SceneEnum
{
    Spring,
    Winter
}

/// <summary>
/// 房间人数, 下拉框序号直接转换为此枚举, 所以从 0 开始
/// </summary>
public enum RoomPeopleNum
{
    One,
    Two,
    Three,
    Four
}

/// <summary>
/// 操控方式
/// </summary>
public enum ControllerTypeEnum
{
    TouchScreen,
    Gyro,
    SteeringWheel,
    Joystick
}

/// <summary>
/// 画质等级
/// </summary>
public enum GraphicsLevelEnum
{
    Low,
    Medium,
    High
}

/// <summary>
/// 排行榜类型
/// </summary>
public enum LeaderboardsTypeEnum
{
    Mode,
    Scene
}

/// <summary>
/// 网络消息编码
/// </summary>
public enum NetCodeEnum
{
    UpdateRoomInfo,
    ClientReady,
    Homeowner,
    ReadyComplete,
    SelCarInfo,
    Transform
}

/// <summary>
/// 幸运转盘奖品类型
/// </summary>
public enum GoodsTypeEnum
{
    Car,
    Money
}
