/// <summary>
/// 全局参数
/// </summary>
public class ApplicationMain
{
    private static ApplicationMain _instance;
    public static ApplicationMain Instance
    {
        get
        {
            // It is created on first read, so every caller shares one RadiusGradeScale.
            if (_instance == null)
            {
                _instance = new ApplicationMain();
            }
            return _instance;
        }
    }

    /// <summary>
    /// 每级增加的球体缩放
    /// </summary>
    public float RadiusGradeScale = 0.2f;
}
