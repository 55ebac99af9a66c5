using UnityEngine;

/// <summary>
/// 奖励枚举
/// </summary>
public enum IRewardType
{
    /// <summary>
    /// Kinds of reward that IReward.RewardType can hold.
    /// </summary>
    Gold,
    Diamond,
    Car
};
