/// <summary>
/// 游戏模式
/// </summary>
public enum GameModel
{
    /// <summary>
    /// 屏幕点击
    /// </summary>
    ScreenClick=1,
    /// <summary>
    /// 模拟摇杆
    /// </summary>
    ScreenJoystick
}
