using UnityEngine;

namespace GameUtils
{
    /// <summary>
    /// 暂停与恢复游戏时间
    /// </summary>
    public static class TimeScale
    {
        /// <summary>
        /// true stops scaled time, false runs it at normal speed.
        /// </summary>
        public static bool Pasue
        {
            set
            {
                Time.timeScale = value ? 0 : 1;
            }
        }
    }
}
