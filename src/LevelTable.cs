/*
 * Parses one comma-separated level row, "id,level,name,expFloor,expLimit", into a LevelConfig
 * exposed through Level, with _ID taken from the first column. int.Parse throws when a numeric
 * column is missing or not a number.
 */
using UnityEngine;

class LevelTable : ATableBase
{
    private LevelConfig levelConfig;

    public LevelTable(string config)
    {
        levelConfig = new LevelConfig();
        string[] data = config.Split(',');
        _ID = int.Parse(data[0]);
        levelConfig.Level = int.Parse(data[1]);
        levelConfig.Name = data[2];
        levelConfig.ExpFloor = int.Parse(data[3]);
        levelConfig.ExpLimit = int.Parse(data[4]);
    }

    internal LevelConfig Level
    {
        get
        {
            return levelConfig;
        }
    }

    public class LevelConfig
    {
        public int Level;
        public string Name;
        public int ExpFloor;
        public int ExpLimit;
    }
}
