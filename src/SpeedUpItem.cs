/// <summary>
/// 加速道具
/// </summary>
class SpeedUpItem : AItem
{
    internal override void ItemEffect(Ball player)
    {
        player.SpeedUp();
    }

    /// <summary>
    /// Empty, so destroying this item has no further effect.
    /// </summary>
    internal override void OnDestroyed()
    {
    }
}
