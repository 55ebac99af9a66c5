/// <summary>
///内容物接口 
/// </summary>
public interface IContent
{
    /// <summary>
    /// Back-reference to the container holding this content; it is settable, so it can be moved.
    /// </summary>
    IContainer Container
    {
        get;
        set;
    }
}
