/*
 * Drives the game through its screens as a player would: loading, lobby, matchmaking, a timed
 * round, the end screen and restart. It also checks end-of-round pay in classic and solo modes.
 * Tests click buttons by scene path and step frames through `GameRun`, then read the labels and
 * images the UI shows.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FlowTests
{
    const string C = "Main/Canvas/";

    static Image Img(string path) => GameObject.Find(C + path).GetComponent<Image>();

    /// <summary>Ends the running round on the next frame.</summary>
    static void EndRound()
    {
        // A time left smaller than one frame (1/30 s) runs out on the very next step.
        UI_GamePlay.instance.timeCount = 0.01f;
        Engine.Step(GameRun.Frame);
        Assert.True(UIManager.Instance.IsOpend("UI_GameEnd"));
    }

    [Fact]
    public void MainRunsLoadingLobbyMatchRoundEndAndRestart()
    {
        GameRun.Fresh();
        // A fixed seed keeps the match the same on every run.
        UnityEngine.Random.InitState(3);
        GameRun.Tables();
        GameSave.Instance.GoldCount = 7;
        GameSave.Instance.Exp = 60;
        Object.Instantiate(Resources.Load<GameObject>("Main")).name = "Main";
        GameRun.Run(0.5f);
        Assert.Equal("加载中", GameRun.Text(C + "Ui_GameInit/Loading/CN"));
        GameRun.Run(2.5f);
        Assert.False(UIManager.Instance.IsOpend("Ui_GameInit"));
        // Exp 60 falls in level 2, whose band ends at 150, hence "/150" and the Level2 image.
        Assert.Equal("60 /150", GameRun.Text(C + "UI_GameStart/Up/Exp"));
        Assert.Equal("7", GameRun.Text(C + "UI_GameStart/Up/Gold"));
        Assert.Equal("Level2", Img("UI_GameStart/Up/Level").sprite.name);

        GameRun.Click(C + "UI_GameStart/Down/Start");
        GameRun.Run(1);
        Assert.False(UIManager.Instance.IsOpend("UI_GameStart"));
        Assert.Equal("匹配中", GameRun.Text(C + "Ui_GameInit/Loading/CN"));
        GameRun.Run(2);
        Assert.True(GameMain.Instance.IsGameing);
        Assert.Equal(8, GameMain.Instance.balls.Count);
        Assert.Equal("01:59", GameRun.Text(C + "UI_GamePlay/Time"));
        Assert.Equal("击杀数 : 0", GameRun.Text(C + "UI_GamePlay/GameInfo/Kill"));
        GameRun.Run(60);
        Assert.Equal("00:59", GameRun.Text(C + "UI_GamePlay/Time"));

        // Running half of `GameDefine.PlayerTime` more lets the round's clock reach zero.
        GameRun.Run(GameDefine.PlayerTime / 2);
        Assert.False(GameMain.Instance.IsGameing);
        Assert.False(UIManager.Instance.IsOpend("UI_GamePlay"));
        Assert.True(UIManager.Instance.IsOpend("UI_GameEnd"));

        GameRun.Click(C + "UI_GameEnd/Restart");
        Assert.False(UIManager.Instance.IsOpend("UI_GameEnd"));
        GameRun.Run(3);
        Assert.True(GameMain.Instance.IsGameing);
        Assert.Equal(8, GameMain.Instance.balls.Count);
        Assert.Equal("01:59", GameRun.Text(C + "UI_GamePlay/Time"));
    }

    [Fact]
    public void ClassicEndPaysByRankShowsKillsAndBackgroundSnapsToSave()
    {
        GameRun.Round();
        var balls = GameMain.Instance.balls;
        // Two bots get one follower each while the player has none, so the player ranks third.
        balls[1].FollowerTarget.AddContent(AnimalsManager.Instance.Creat(Vector3.zero, Vector3.zero));
        balls[2].FollowerTarget.AddContent(AnimalsManager.Instance.Creat(Vector3.zero, Vector3.zero));
        GameMain.Instance.playerKillCount = 2;
        GameSave.Instance.GoldCount = 100;
        GameSave.Instance.Exp = 20;
        EndRound();
        Assert.Equal("3", GameRun.Text(C + "UI_GameEnd/Rank"));
        Assert.Equal("2", GameRun.Text(C + "UI_GameEnd/Kill"));
        Assert.Null(GameObject.Find(C + "UI_GameEnd/Solo"));
        Assert.Equal("+3", GameRun.Text(C + "UI_GameEnd/Gold"));
        Assert.Equal("+3", GameRun.Text(C + "UI_GameEnd/Exp"));
        Assert.Equal(103, GameSave.Instance.GoldCount);
        Assert.Equal(23, GameSave.Instance.Exp);
        // The gold total starts at the old 100 and counts up. Clicking the background snaps it
        // straight to the saved 103.
        GameRun.Run(0.1f);
        Assert.Equal("100", GameRun.Text(C + "UI_GameEnd/GoldAnm/Total"));
        GameRun.Click(C + "UI_GameEnd/BG");
        Assert.Equal("103", GameRun.Text(C + "UI_GameEnd/GoldAnm/Total"));
        // The bar shows Exp 23 against level 1's limit of 50.
        Assert.Equal(23f / 50, Img("UI_GameEnd/ExpAnm/Bar").fillAmount, 4);
    }

    [Fact]
    public void SoloEndShowsShareAndPaysTwoPerStartedTenthCountingUp()
    {
        GameRun.Lobby();
        GameSave.Instance.GameModel = PlayModel.Solo;
        GameSave.Instance.GoldCount = 100;
        GameRun.Click(C + "UI_GameStart/Down/Start");
        GameRun.Run(3);
        var list = GameMain.Instance.sceneManager.followerList;
        // Seven followers remain and the player takes one, so the share is 1/7, shown as 14.29%.
        list.RemoveRange(7, list.Count - 7);
        GameMain.Instance.Player.FollowerTarget.AddContent(list[0]);
        EndRound();
        Assert.Equal("14.29%", GameRun.Text(C + "UI_GameEnd/Solo"));
        Assert.Null(GameObject.Find(C + "UI_GameEnd/Rank"));
        // 14.29% has started the second tenth, so at two gold per started tenth the pay is 4.
        Assert.Equal("+4", GameRun.Text(C + "UI_GameEnd/Gold"));
        Assert.Equal(104, GameSave.Instance.GoldCount);
        Assert.Equal(4, GameSave.Instance.Exp);
        Assert.Equal(1f / 7, GameSave.Instance.BestSoloProcess);
        Assert.Equal("100", GameRun.Text(C + "UI_GameEnd/GoldAnm/Total"));
        GameRun.Run(0.8f);
        // Part way through counting up, the total lies between the old and new amounts.
        Assert.InRange(int.Parse(GameRun.Text(C + "UI_GameEnd/GoldAnm/Total")), 101, 103);
        GameRun.Run(1.5f);
        Assert.Equal("104", GameRun.Text(C + "UI_GameEnd/GoldAnm/Total"));
        Assert.Equal(4f / 50, Img("UI_GameEnd/ExpAnm/Bar").fillAmount, 4);
        // A round with no share pays nothing, not the last round's amount.
        GameRun.Click(C + "UI_GameEnd/Restart");
        GameRun.Run(3);
        EndRound();
        Assert.Equal("+0", GameRun.Text(C + "UI_GameEnd/Gold"));
        Assert.Equal(104, GameSave.Instance.GoldCount);
    }

    [Fact]
    public void EndScreenAtTopLevelKeepsTheLastImage()
    {
        GameRun.Round();
        // Close to the top of the last level band, the round's experience must not move the image
        // beyond Level7.
        GameSave.Instance.Exp = 99990;
        EndRound();
        GameRun.Run(2);
        Assert.Equal(100000, GameSave.Instance.Exp);
        Assert.Equal("Level7", Img("UI_GameEnd/ExpAnm/Level").sprite.name);
    }
}
