using UnityEngine;


public interface IController
{

    /// <summary>
    /// 获取控制器前后平移
    /// </summary>
    /// <returns></returns>
    float GetMoveVertical();

    /// <summary>
    /// 获取控制器左右平移
    /// </summary>
    float GetMoveHorizontal();

    /// <summary>
    /// 获得油门的强度
    /// </summary>
    /// <returns></returns>
    float GetMoveThrottle();

    /// <summary>
    /// The three rotation axes are read separately from the movement axes above.
    /// </summary>
    float GetRotateX();

    float GetRotateY();

    float GetRotateZ();

    /// <summary>
    /// OnReset and OnStart mark the controller's lifecycle points alongside the game flow.
    /// </summary>
    void OnReset();

    void OnStart();
}

public interface IController<T,Y>
{
    /// <summary>
    /// Returns a float strength for the given executor and order.
    /// </summary>
    float GetOrder(T executor, Y order);

    void ResetController();
}
