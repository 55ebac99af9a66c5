/// <summary>
/// Maps each Tables value to a text resource path and a row parser: ball rows come from
/// "Text/CarsFile" as HoleTable, and Level rows from "Text/LevelFiles" as LevelTable. GetAllTable
/// lists both. Any other value gets an empty path and a null table.
/// </summary>
public class TableManagerConfig : ITableManagerConfig<Tables>
{
    public string GetPath(Tables table)
    {
        switch(table)
        {
            case Tables.ball:
                return "Text/CarsFile";
            case Tables.Level:
                return "Text/LevelFiles";
        }
        return string.Empty;
    }

    public Tables[] GetAllTable()
    {
        Tables[] tables = { Tables.ball,Tables.Level };
        return tables;
    }

    public ATableBase LoadConfig(Tables table, string config)
    {
        switch(table)
        {
            case Tables.ball:
                return new HoleTable(config);
            case Tables.Level:
                return new LevelTable(config);
        }
        return null;
    }
}
