/// <summary>
/// 国家列表
/// </summary>
public enum AreaCountry
{
    /// <summary>
    /// 中国
    /// </summary>
    china,
    /// <summary>
    /// 空
    /// </summary>
    None
}
