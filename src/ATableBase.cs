/// <summary>
/// One row of a table. The row's constructor sets _ID from its first field.
/// </summary>
public abstract class ATableBase
{
    public int _ID;
}
