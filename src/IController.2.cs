public interface IController<T,Y>
{
    /// <summary>
    /// Returns a float strength for the given executor and order.
    /// </summary>
    float GetOrder(T executor, Y order);

    void ResetController();
}
