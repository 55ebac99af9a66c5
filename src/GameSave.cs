using System;
using System.Globalization;
using Game;

/// <summary>
/// 玩家存档: name, gold, exp, sound switches, play mode and best Solo share. Each change is
/// written at once through SaveDataManager.
/// </summary>
class GameSave : ISaveData
{
    private static GameSave instance;

    public static GameSave Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameSave();
            }
            return instance;
        }
    }

    /// <summary>
    /// The level table's rows in file order, set by AssetsManager.
    /// </summary>
    public LevelTable.LevelConfig[] levelConfigs;

    public GameEvent<int> SetGoldCount;
    public GameEvent<LevelTable.LevelConfig> OnExpChange;
    public GameEvent<bool> OnMusicChange;
    public GameEvent<bool> OnVoiceChange;

    private string saveName = "玩家";
    private int goldCount = 0;
    private int exp = 0;
    private bool gameMusic = true;
    private bool gameVoice = true;
    private PlayModel gameModel = PlayModel.Classic;
    private float bestSoloProcess = 0;

    public string SaveName
    {
        get { return saveName; }
        set
        {
            saveName = value;
            Save();
        }
    }

    public int GoldCount
    {
        get { return goldCount; }
        set
        {
            goldCount = value;
            Save();
            if (SetGoldCount != null)
            {
                SetGoldCount(goldCount);
            }
        }
    }

    public int Exp
    {
        get { return exp; }
        set
        {
            exp = value;
            Save();
            if (OnExpChange != null)
            {
                OnExpChange(GetLevel());
            }
        }
    }

    public bool GameMusic
    {
        get { return gameMusic; }
        set
        {
            gameMusic = value;
            Save();
            if (OnMusicChange != null)
            {
                OnMusicChange(gameMusic);
            }
        }
    }

    public bool GameVoice
    {
        get { return gameVoice; }
        set
        {
            gameVoice = value;
            Save();
            if (OnVoiceChange != null)
            {
                OnVoiceChange(gameVoice);
            }
        }
    }

    public PlayModel GameModel
    {
        get { return gameModel; }
        set
        {
            gameModel = value;
            Save();
        }
    }

    /// <summary>
    /// 拾荒模式最高占比, 0 to 1.
    /// </summary>
    public float BestSoloProcess
    {
        get { return bestSoloProcess; }
        set
        {
            bestSoloProcess = value;
            Save();
        }
    }

    /// <summary>
    /// The first level whose range ExpFloor..ExpLimit (both included) holds Exp; past the last
    /// range it stays at the last level.
    /// </summary>
    public LevelTable.LevelConfig GetLevel()
    {
        foreach (LevelTable.LevelConfig config in levelConfigs)
        {
            if (exp >= config.ExpFloor && exp <= config.ExpLimit)
            {
                return config;
            }
        }
        return levelConfigs[levelConfigs.Length - 1];
    }

    /// <summary>
    /// "gold,exp,music,voice,model,bestSolo,name". The name comes last, so LoadSave keeps any comma
    /// in it.
    /// </summary>
    public string WriteSave()
    {
        return string.Join(",", goldCount, exp, gameMusic, gameVoice, gameModel,
            bestSoloProcess.ToString(CultureInfo.InvariantCulture), saveName);
    }

    public void LoadSave(string Data)
    {
        string[] data = Data.Split(new char[] { ',' }, 7);
        goldCount = int.Parse(data[0]);
        exp = int.Parse(data[1]);
        gameMusic = bool.Parse(data[2]);
        gameVoice = bool.Parse(data[3]);
        gameModel = (PlayModel)Enum.Parse(typeof(PlayModel), data[4]);
        bestSoloProcess = float.Parse(data[5], CultureInfo.InvariantCulture);
        saveName = data[6];
    }

    /// <summary>
    /// Back to a new player's values, saved at once.
    /// </summary>
    public void RemoveSave()
    {
        LoadSave(new GameSave().WriteSave());
        Save();
    }

    private void Save()
    {
        SaveDataManager.Instance.Save(ISaveType.None);
    }
}
