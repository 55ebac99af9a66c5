/// <summary>
/// 玩家地区信息
/// </summary>
public class AreaPerson
{
    public int id;
    public AreaCountry country;
    public string name;

    /// <summary>
    /// The three values are stored as given, with no checks.
    /// </summary>
    public AreaPerson(int id, AreaCountry country, string name)
    {
        this.id = id;
        this.country = country;
        this.name = name;
    }
}
