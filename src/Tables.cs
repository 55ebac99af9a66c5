/// <summary>
/// 配置表
/// </summary>
public enum Tables
{
    ball,
    Level,
}
