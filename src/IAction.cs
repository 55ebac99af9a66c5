/// <summary>
/// An action applies its effect to whatever IActionTarget it is given.
/// </summary>
public interface IAction
{
    void DoAction(IActionTarget target);
}
