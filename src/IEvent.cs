/// <summary>
/// 游戏事件, passed to ITask.CompareIEvent. Nothing raises one yet.
/// </summary>
public interface IEvent
{
}
