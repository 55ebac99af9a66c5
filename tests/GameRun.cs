using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game as the host does: each test starts from a reset engine, fresh singletons and an
/// empty save folder, then loads Main and steps frames.
/// </summary>
static class GameRun
{
    public const float Frame = 1f / 30f;

    /// <summary>
    /// Engine.Reset destroys the scene; the game's plain singletons (tables, save, names) are
    /// dropped too, as a new start of the program would.
    /// </summary>
    public static void Fresh(string saveDir = null)
    {
        Engine.Reset();
        Assembly game = typeof(GameMain).Assembly;
        foreach (Type t in game.GetTypes().Append(typeof(TableManager<Tables, TableManagerConfig>)))
        {
            if (!t.IsClass || t.ContainsGenericParameters || typeof(UnityEngine.Object).IsAssignableFrom(t))
                continue;
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public))
            {
                if (f.FieldType == t && !f.IsInitOnly && !f.IsLiteral)
                    f.SetValue(null, null);
            }
        }
        saveDir ??= Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString());
        Directory.CreateDirectory(saveDir);
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", saveDir);
    }

    /// <summary>
    /// Loads the tables and the save as the game's loading does.
    /// </summary>
    public static void Tables()
    {
        GameSave.Instance.levelConfigs = TableManager<Tables, TableManagerConfig>.Instance.GetTableIDs(global::Tables.Level)
            .Select(id => ((LevelTable)TableManager<Tables, TableManagerConfig>.Instance.GetTableItem(global::Tables.Level, id)).Level).ToArray();
        Game.SaveDataManager.Instance.AddSave(ISaveType.None, "PlayerInfo", GameSave.Instance);
    }

    /// <summary>
    /// Fresh start, Main instantiated, run until the start screen shows.
    /// </summary>
    public static void Lobby(string saveDir = null)
    {
        Fresh(saveDir);
        UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Main")).name = "Main";
        Run(3);
        Assert.True(UIManager.Instance.IsOpend("UI_GameStart"));
    }

    /// <summary>
    /// From the start screen through matchmaking into a running round.
    /// </summary>
    public static void Round(string saveDir = null)
    {
        Lobby(saveDir);
        Click("Main/Canvas/UI_GameStart/Down/Start");
        Run(3);
        Assert.True(GameMain.Instance.IsGameing);
    }

    public static void Run(float seconds)
    {
        for (float t = 0; t < seconds; t += Frame)
            Engine.Step(Frame);
    }

    public static void Click(string path)
    {
        GameObject.Find(path).GetComponent<Button>().onClick.Invoke();
        Engine.Step(Frame);
    }

    public static string Text(string path)
    {
        return GameObject.Find(path).GetComponent<Text>().text;
    }
}
