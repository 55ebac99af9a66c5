using UnityEngine;

/// <summary>
/// 虚拟摇杆 on the play screen. Steering is done by ScreenClick, so the stick holds no state.
/// </summary>
public class Joystick : MonoBehaviour
{
    /// <summary>
    /// Called when a round ends; there is no held stick to let go.
    /// </summary>
    internal void Exit()
    {
    }
}
