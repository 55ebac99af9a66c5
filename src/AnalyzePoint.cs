using UnityEngine;

/// <summary>
/// AI分析点：目标、评分与行动
/// </summary>
public class AnalyzePoint
{
    public enum AnalyzedState
    {
        /// <summary>
        /// 靠近
        /// </summary>
        Advance,
        /// <summary>
        /// 逃离
        /// </summary>
        runAway
    }

    /// <summary>
    /// 目标（跟随者或球）
    /// </summary>
    internal Transform Target;
    internal float Level;
    internal AnalyzedState State;

    internal AnalyzePoint(AEntity target)
    {
        Target = target.transform;
    }
}
