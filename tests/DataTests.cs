/*
 * Checks the game's data layer and one AI query away from the screen flow. The tests cover table
 * rows, unlock counters in PlayerPrefs, the save's gold and experience callbacks and level bands,
 * persistence across a restart, entity pool reuse, and how `Analyzed.Watched` labels nearby
 * targets. Every test begins in `GameRun.Fresh`, directly or through `Lobby` or `Round`, so
 * engine, singletons and save folder are new. Tests that need level data call `GameRun.Tables`,
 * which copies the Level rows into `GameSave.levelConfigs` and registers the save under
 * "PlayerInfo".
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class DataTests
{
    static TableManager<Tables, TableManagerConfig> Tm => TableManager<Tables, TableManagerConfig>.Instance;

    [Fact]
    public void TablesReadRowsInFileOrderAndRejectNonNumbers()
    {
        GameRun.Fresh();
        GameRun.Tables();
        Assert.Equal(Enumerable.Range(1, 8), Tm.GetTableIDs(Tables.ball));
        Assert.Equal(Enumerable.Range(1, 7), GameSave.Instance.levelConfigs.Select(c => c.Level));
        var gold = ((LevelTable)Tm.GetTableItem(Tables.Level, 3)).Level;
        // Level 3's band is 151 to 300, so level 2 ends at 150, which matches the Exp thresholds
        // tested below.
        Assert.Equal(("黄金", 151, 300), (gold.Name, gold.ExpFloor, gold.ExpLimit));
        // The "a" sits in a numeric column, and the row parser must throw rather than read it as
        // zero.
        Assert.Throws<FormatException>(() => new LevelTable("x,1,a,0,10"));
    }

    [Fact]
    public void UnlockProgressIsKeptPerCarAndColourKey()
    {
        GameRun.Fresh();
        var car = new ACar("Gold|2|100", 3);
        int seen = -1;
        // The callback reads `SaveUnlock` while the first step is still being counted, so it sees
        // 0 rather than 1.
        car.OnUnlockOnce = () => seen = car.SaveUnlock;
        car.UnlockingOnce();
        Assert.Equal(0, seen);
        Assert.False(car.IsGet());
        // The middle field "2" is the number of steps needed: the second call unlocks.
        car.UnlockingOnce();
        Assert.True(car.IsGet());
        var colour = new AColor(3, 2, "Gold|1|5");
        Assert.False(colour.IsGet());
        colour.UnlockingOnce();
        // The car's counter is keyed "Unlock3" (2 steps so far) and the colour's counter
        // "Unlock3:2" (1 step), so they never share progress.
        Assert.Equal((2, 1), (PlayerPrefs.GetInt("Unlock3"), PlayerPrefs.GetInt("Unlock3:2")));
        Assert.True(new ACar("None|5", 4).IsGet());
        Assert.True(new AColor(4, 0, "None|5").IsGet());
    }

    [Fact]
    public void GameSaveLevelsByExpRangeAndCallsBack()
    {
        GameRun.Fresh();
        GameRun.Tables();
        int gold = -1, level = -1;
        GameSave.Instance.SetGoldCount = g => gold = g;
        GameSave.Instance.OnExpChange = c => level = c.Level;
        GameSave.Instance.GoldCount = 12;
        // 50 is still level 1, and 51 crosses into level 2.
        GameSave.Instance.Exp = 50;
        Assert.Equal((12, 1), (gold, level));
        GameSave.Instance.Exp = 51;
        Assert.Equal(2, level);
        GameSave.Instance.Exp = 100000;
        Assert.Equal(7, level);
        Assert.Equal(GameSave.Instance.WriteSave(), PlayerPrefs.GetString("PlayerInfo"));
    }

    [Fact]
    public void SaveAndUnlocksSurviveRestartAndRemoveSaveResets()
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString());
        GameRun.Lobby(dir);
        var s = GameSave.Instance;
        (s.GoldCount, s.Exp, s.SaveName, s.GameMusic, s.GameVoice, s.GameModel, s.BestSoloProcess) =
            (142, 160, "A,B", false, false, PlayModel.Solo, 0.4567f);
        new AColor(2, 1, "Gold|5|1").UnlockingOnce();
        OpenSkins();
        GameRun.Click("Main/Canvas/UI_ChangeModel/Skin2/Gold"); // 100 gold
        string saved = s.WriteSave();

        // Reusing the same folder simulates a restart that keeps the save files.
        GameRun.Lobby(dir);
        s = GameSave.Instance;
        Assert.Equal(saved, s.WriteSave());
        Assert.Equal((42, 160, "A,B", false, false), (s.GoldCount, s.Exp, s.SaveName, s.GameMusic, s.GameVoice));
        Assert.Equal((PlayModel.Solo, 0.4567f), (s.GameModel, s.BestSoloProcess));
        Assert.Equal(1, new AColor(2, 1, "Gold|5|1").currentCount);
        OpenSkins();
        Assert.True(GameObject.Find("Main/Canvas/UI_ChangeModel/Skin2").GetComponent<SkinInfo>().isUnlock);
        // Skin2 was bought, so its gold button is gone, while the unbought Skin3 keeps its own.
        Assert.Null(GameObject.Find("Main/Canvas/UI_ChangeModel/Skin2/Gold"));
        Assert.NotNull(GameObject.Find("Main/Canvas/UI_ChangeModel/Skin3/Gold"));

        s.RemoveSave();
        GameRun.Fresh(dir);
        GameRun.Tables();
        s = GameSave.Instance;
        Assert.Equal((0, 0, "玩家", true, true), (s.GoldCount, s.Exp, s.SaveName, s.GameMusic, s.GameVoice));
        Assert.Equal((PlayModel.Classic, 0f), (s.GameModel, s.BestSoloProcess));
    }

    static void OpenSkins()
    {
        GameRun.Click("Main/Canvas/UI_GameStart/Down/Model");
        GameRun.Run(1);
    }

    [Fact]
    public void EntityPoolReusesDestroyedEntities()
    {
        GameRun.Lobby();
        Ball player = GameMain.Instance.Player;
        var pool = PlayerManager.Instance.Managers[1];
        // Destroying returns every entity to the pool inactive, so the next `Creat` hands back the
        // same Ball. The `Creat` after that finds the pool empty and builds a new Ball.
        PlayerManager.Instance.DestoryAll();
        Assert.Empty(pool.inUse);
        Assert.False(player.gameObject.activeSelf);
        Ball again = PlayerManager.Instance.Creat(1, new Vector3(5, 0, 7), Vector3.zero);
        Assert.Same(player, again);
        Assert.True(again.gameObject.activeSelf);
        Assert.Equal(new Vector3(5, 0, 7), again.transform.position);
        Assert.NotSame(again, PlayerManager.Instance.Creat(1, Vector3.zero, Vector3.zero));
        Assert.Equal(2, pool.inUse.Count);
    }

    [Fact]
    public void WatchedFleesChasesOrSkipsByLevelGapAndSight()
    {
        GameRun.Round();
        var balls = GameMain.Instance.balls;
        for (int i = 0; i < balls.Count; i++)
            balls[i].transform.position = new Vector3(1000 + 100 * i, 0, 0);
        void Place(Ball b, int followers, float x)
        {
            for (int i = 0; i < followers; i++)
                b.FollowerTarget.AddContent(AnimalsManager.Instance.Creat(Vector3.zero, Vector3.zero));
            b.transform.position = new Vector3(x, 0, 0);
        }
        Ball me = balls[1], big = balls[2], prey = balls[3], same = balls[4], gap1 = balls[5];
        Place(me, 10, 0);     // level 3
        Place(big, 15, 2);    // level 4: flee
        Place(prey, 0, 8);    // level 1: chase
        Place(same, 10, 20);  // level 3: flee
        Place(gap1, 5, 1);    // level 2: ignored
        // x = 31 is just past the sight radius of 30.
        balls[6].transform.position = new Vector3(31, 0, 0); // out of sight
        var list = GameMain.Instance.sceneManager.followerList;
        list.Clear();
        Animals food = AnimalsManager.Instance.Creat(new Vector3(0, 0, 16), Vector3.zero);
        list.Add(food);
        list.Add(me.FollowerTarget.GetContent()[0] as Animals); // follows: not food
        // Taken together, the assertions mean a ball of equal or higher level is fled, one two
        // levels lower is chased, and one a single level lower is left out.
        var states = Analyzed.Instance().Watched(me, 30).ToDictionary(p => p.Target, p => p.State);
        Assert.Equal(4, states.Count); // not gap1, the ball out of sight or the follower
        Assert.Equal(AnalyzePoint.AnalyzedState.runAway, states[big.transform]);
        Assert.Equal(AnalyzePoint.AnalyzedState.runAway, states[same.transform]);
        Assert.Equal(AnalyzePoint.AnalyzedState.Advance, states[prey.transform]);
        Assert.Equal(AnalyzePoint.AnalyzedState.Advance, states[food.transform]);
    }
}
