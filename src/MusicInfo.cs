namespace Common.Music
{
    /// <summary>
    /// Holds no members; it only gives the Common.Music namespace, used by UI_GameEnd, a class name.
    /// </summary>
    internal class MusicInfo
    {
    }
}
