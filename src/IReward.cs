/*
 * Rewards expose a read-only name, value, type and description; the only setter is InitRewardData,
 * which takes all four at once.
 */
using UnityEngine;

/// <summary>
/// 奖励
/// </summary>
public interface IReward
{
    string RewardName
    {
        get;
    }


    int Value
    {
        get;
    }


    IRewardType RewardType
    {
        get;
    }

    string Description { get; }

    void InitRewardData(string aRewardName, int aValue, IRewardType rewardType, string aDescription);

    void ReachedReward();

}
