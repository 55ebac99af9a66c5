using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 任务接口
/// </summary>
public interface ITask
{
    /// <summary>
    /// 事件类型/任务类型
    /// </summary>
    /// <returns></returns>
    IEventType GetTaskType();
    int TaskId{get;}

    /// <summary>
    /// 任务描述
    /// </summary>
    /// <value></value>
    string Description { get; }

    string TaskName{ get; }
    
    /// <summary>
    /// Progress is compared against TaskValue, the target count.
    /// </summary>
    int NowValue { set; get;}//当前事件进度
     int TaskValue { get; } //tigg事件如 x 完成

    //获取任务进度是 0.0 to 1 .0 -->0% to 100%
    float GetCompleteness();

    List<IReward> GetRewardsAseet();

    void ReacheITask();


    /// <summary>
    /// Receives a game event and updates progress when its type matches GetTaskType.
    /// </summary>
    void CompareIEvent(IEvent aTaskEvent);

    /// <summary>
    /// Kept apart from ReacheITask, so reaching a task and collecting its reward are separate
    /// steps.
    /// </summary>
    void ReceiveTaskReward();
}
