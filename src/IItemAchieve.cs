/*
 * Two parameterless effect methods: one speeds up, one recovers hit points.
 */
using UnityEngine;

public interface IItemAchieve
{
    void SpeedUp();

    void RecoveryHp();
}
