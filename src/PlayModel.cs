/// <summary>
/// 玩法模式
/// </summary>
public enum PlayModel
{
    /// <summary>
    /// 经典模式：排名和击杀
    /// </summary>
    Classic,
    /// <summary>
    /// 拾荒模式：占全部跟随者的比例
    /// </summary>
    Solo,
}
