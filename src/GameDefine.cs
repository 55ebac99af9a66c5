/// <summary>
/// 游戏常量
/// </summary>
public static class GameDefine
{
    /// <summary>
    /// 击杀奖励与提示
    /// </summary>
    public class KillConfig
    {
        public int Exp;
        public string TipCN;
    }

    /// <summary>
    /// Entry 0 is first blood; entry n is a streak of n + 1 kills.
    /// </summary>
    public static readonly KillConfig[] Kill_CONFIG =
    {
        new KillConfig { Exp = 10, TipCN = "拿下第一滴血" },
        new KillConfig { Exp = 20, TipCN = "双杀" },
        new KillConfig { Exp = 30, TipCN = "三连杀" },
        new KillConfig { Exp = 40, TipCN = "四连杀" },
        new KillConfig { Exp = 50, TipCN = "五连杀" },
        new KillConfig { Exp = 60, TipCN = "六连杀" },
        new KillConfig { Exp = 70, TipCN = "七连杀" },
        new KillConfig { Exp = 80, TipCN = "八连杀" },
        new KillConfig { Exp = 90, TipCN = "九连杀" },
        new KillConfig { Exp = 100, TipCN = "十连杀" },
    };

    /// <summary>
    /// 是否显示敌人指示
    /// </summary>
    public static bool showPoint;

    /// <summary>
    /// 一局的秒数
    /// </summary>
    public const float PlayerTime = 120;

    /// <summary>
    /// 每升一级需要的跟随者数
    /// </summary>
    public const int LevelFollowers = 5;
}
