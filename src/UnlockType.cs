/// <summary>
/// How a car or colour is unlocked: None is free, Gold is bought.
/// </summary>
public enum UnlockType
{
    None,
    Gold,
}
