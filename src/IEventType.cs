/*
 * Event kinds that tasks report through ITask.GetTaskType.
 */
using UnityEngine.UI;

/// <summary>
/// No member has an explicit value, so UnlockXVehicles is 0 and each later member is one higher;
/// inserting or reordering members shifts the numbers of all members after that point.
/// </summary>
public enum IEventType
{
    UnlockXVehicles,
    RaiseXHPToLevelN,
    RaiseVelOfXCarsToN,
    RaiseAccOfXCarsToN,
    RaiseXAllAttributeToLevelN,
    IdleTime_Single,
    IdleTime_AddUp,
    TimeOfSingleBeingPursued,
    TimeOfAddUpBeingPursued,
    Time_Escape,
    PlayTime_Single,
    PlayTime_AddUp,
    CompleteTaskTimes_AddUp,
    LoginForConsecutiveDays,
    LoggedInForDays,
    DistanceTraveledSingle,
    DistanceTraveledAddUp,
    DistanceOfFlyingTraveledSingle,
    DistanceOfFlyingTraveledAddUp,
    NomberOfDestroyPoliceCar_Single,
    NomberOfDestroyPoliceCar_AddUp,
    LeapDoesNotLoseHp,
    NumberOfHitBuildingDeadTimes,
    DeadTimesInTheWater,
    DeadTimesInTheAir,
    DeadTimesAddUp,
}
