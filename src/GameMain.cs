/*
 * Runs the game's screens and rounds. GameInit loads the assets, builds the lobby scene and a
 * player ball, then shows the start screen. GameStart loads a match, resets the counters, spawns
 * the AI balls and starts the round. Update counts down the time and calls GameOver when it runs
 * out. GameRestart and GoLobby both go through LeaveRound, which pools every ball and makes a new
 * player. The balls list is shared with Ball.Crash, which removes eaten balls, and with
 * GameReborn, which adds the reborn player back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 游戏流程：加载、大厅、匹配、对局、结算
/// </summary>
public class GameMain : MonoBehaviour, IGame
{
    /// <summary>
    /// Set in Awake, before Start runs GameInit; balls and the UI read it every frame.
    /// </summary>
    public static GameMain Instance;
    [SerializeField]
    internal SceneManager sceneManager;
    /// <summary>
    /// 出生点，玩家在此出生与重生
    /// </summary>
    [SerializeField]
    private Vector3 bornPosition;
    /// <summary>
    /// AI球在出生点周围的随机范围
    /// </summary>
    [SerializeField]
    private float aiRange = 40;
    /// <summary>
    /// 主相机相对玩家的位置
    /// </summary>
    [SerializeField]
    private Vector3 cameraOffset = new Vector3(0, 30, -20);

    internal Ball Player;
    /// <summary>
    /// Reset to 0 when a match starts; GameOver sets it to 1 plus the number of balls with more
    /// followers than the player.
    /// </summary>
    internal int tempRank;
    internal int playerKillCount;
    /// <summary>
    /// Reset to 0 for each match; GameOver stores it as the best Solo share when it is larger.
    /// </summary>
    internal float ratio;
    internal int level;
    internal int GameDeadNum;
    /// <summary>
    /// 对局中，球才移动
    /// </summary>
    internal bool IsGameing;
    /// <summary>
    /// 场上的球，被吃的球由Ball.Crash移出
    /// </summary>
    internal List<Ball> balls = new List<Ball>();
    /// <summary>
    /// Called last in GameOver, if one is set; SetGameOverCallBack replaces any earlier one.
    /// </summary>
    private Action gameOverCallBack;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        GameInit();
    }

    public void GameInit()
    {
        SoundManager.Instance.IsPlay = true;
        Ui_GameInit ui = (Ui_GameInit)UIManager.Instance.GetUI("Ui_GameInit", true);
        ui.Init(false);
        AssetsManager.Instance.LoadAssets(ui.ChangeSlider, () =>
        {
            UIManager.Instance.CloseUI("Ui_GameInit");
            sceneManager.NewScene(true);
            // The lobby already holds a player ball; GameStart reuses this Player instead of
            // making one.
            Player = CreatPlayer();
            ((UI_GameStart)UIManager.Instance.GetUI("UI_GameStart", true)).Init(GameStart);
        });
    }

    public void GameStart()
    {
        UIManager.Instance.CloseUI("UI_GameStart");
        Ui_GameInit ui = (Ui_GameInit)UIManager.Instance.GetUI("Ui_GameInit", true);
        ui.Init(true);
        AssetsManager.Instance.LoadMatch(ui.ChangeSlider, () =>
        {
            UIManager.Instance.CloseUI("Ui_GameInit");
            // The counters are reset only after the match assets have loaded.
            tempRank = 0;
            playerKillCount = 0;
            GameDeadNum = 0;
            ratio = 0;
            sceneManager.NewScene(true);
            sceneManager.StartScene();
            Player.gameObject.SetActive(true);
            // The list starts fresh with the player first.
            balls = new List<Ball> { Player };
            int[] ids = TableManager<Tables, TableManagerConfig>.Instance.GetTableIDs(Tables.ball);
            // Starts at 1 because id 0 belongs to the player (see CreatPlayer); with 4 ids the AI
            // balls are named "1", "2" and "3".
            for (int i = 1; i < ids.Length; i++)
            {
                Ball ai = PlayerManager.Instance.Creat(ids[i], RandomPosition(), Vector3.up * UnityEngine.Random.Range(0, 360));
                ai.name = i.ToString();
                balls.Add(ai);
            }
            // The camera is placed before the viewport test below, so that test uses this round's
            // view.
            Camera.main.transform.position = Player.transform.position + cameraOffset;
            foreach (Ball ball in balls)
            {
                // 开局就在屏幕外的球不会收到OnBecameInvisible
                Vector3 view = Camera.main.WorldToViewportPoint(ball.transform.position);
                // z < 0 means the ball is behind the camera; x or y outside 0..1 means it is off
                // screen.
                if (ball != Player && (view.z < 0 || view.x < 0 || view.x > 1 || view.y < 0 || view.y > 1))
                    MonsterIndicator.Instance.OnScreen(true, ball);
            }
            // Runs after every ball, the player included, is in the list.
            Analyzed.Instance().InitAIBall(balls);
            ItemManager.Instance.IsCanCreat = true;
            foreach (EntitySpawner spawner in sceneManager.GetComponentsInChildren<EntitySpawner>())
            {
                // 上一局的道具已在对局结束时回收
                spawner.Disconnect();
                // The integer Random.Range excludes its maximum, so the type falls in
                // 0..ItemTypeCount-1.
                spawner.Show(UnityEngine.Random.Range(0, ItemManager.Instance.ItemTypeCount));
            }
            UpLevelManager.Instance.Init();
            // Set last, so neither this Update nor Ball.Update runs on a half-built round.
            IsGameing = true;
            ((UI_GamePlay)UIManager.Instance.GetUI("UI_GamePlay", true)).Init(GoLobby, GameRestart);
        });
    }

    void Update()
    {
        if (!IsGameing)
            return;
        UI_GamePlay ui = UI_GamePlay.instance;
        float timeCount = ui.TimeCountText(Time.deltaTime);
        ui.ShowScore(Player.FollowerTarget.FollowerDic.Count);
        ui.ShowSoloResult();
        level = Player.Level;
        Camera.main.transform.position = Player.transform.position + cameraOffset;
        // A time of zero or less ends the round on this frame.
        if (timeCount <= 0)
        {
            GameOver();
        }
    }

    /// <summary>
    /// 对局结束：排名、最高纪录、结算界面
    /// </summary>
    private void GameOver()
    {
        // EndRound runs first, so balls stop moving before the result is worked out.
        EndRound();
        UI_GamePlay.instance.UIRoundingExit();
        tempRank = 1;
        // The player never counts itself, and ties do not lower the rank: if the player has 8
        // followers and the others have 10, 8 and 3, the rank is 2.
        foreach (Ball ball in balls)
        {
            if (ball.FollowerTarget.FollowerDic.Count > Player.FollowerTarget.FollowerDic.Count)
                tempRank++;
        }
        // The best share is only raised, and only in Solo.
        if (GameSave.Instance.GameModel == PlayModel.Solo && ratio > GameSave.Instance.BestSoloProcess)
        {
            GameSave.Instance.BestSoloProcess = ratio;
        }
        UIManager.Instance.CloseUI("UI_GamePlay");
        ((UI_GameEnd)UIManager.Instance.GetUI("UI_GameEnd", true)).Init(GameRestart);
        if (gameOverCallBack != null)
        {
            gameOverCallBack();
        }
    }

    private void EndRound()
    {
        IsGameing = false;
        ItemManager.Instance.IsCanCreat = false;
        UpLevelManager.Instance.Over();
    }

    /// <summary>
    /// 重新开始：从结算界面，或对局中从暂停界面
    /// </summary>
    public void GameRestart()
    {
        // The end screen is open only after GameOver; a restart from pause skips this.
        if (UIManager.Instance.IsOpend("UI_GameEnd"))
        {
            ((UI_GameEnd)UIManager.Instance.GetUI("UI_GameEnd")).UIGameEndExit();
            UIManager.Instance.CloseUI("UI_GameEnd");
        }
        // LeaveRound pools the old balls and makes the new player before GameStart runs.
        LeaveRound();
        GameStart();
    }

    /// <summary>
    /// 回到大厅
    /// </summary>
    public void GoLobby()
    {
        LeaveRound();
        ((UI_GameStart)UIManager.Instance.GetUI("UI_GameStart", true)).Init(GameStart);
    }

    /// <summary>
    /// 结束对局，清空场上的球，换一个新的玩家球
    /// </summary>
    private void LeaveRound()
    {
        EndRound();
        UIManager.Instance.CloseUI("UI_GamePlay");
        // Every ball goes back to the pool, the player included, and each runs OnDestroyed.
        PlayerManager.Instance.DestoryAll();
        Player = CreatPlayer();
    }

    private Ball CreatPlayer()
    {
        // The first ball-table id is always the player's.
        int id = TableManager<Tables, TableManagerConfig>.Instance.GetTableIDs(Tables.ball)[0];
        return PlayerManager.Instance.Creat(id, bornPosition, Vector3.zero);
    }

    /// <summary>
    /// 玩家被吃后在出生点周围随机重生，对局继续
    /// </summary>
    public void GameReborn()
    {
        // A player eaten after the round has ended is not reborn.
        if (!IsGameing)
            return;
        Player = CreatPlayer();
        // This overrides the birth point that Creat set.
        Player.transform.position = RandomPosition();
        // Ball.Crash took the player out of balls, so the new one is added back.
        balls.Add(Player);
    }

    /// <summary>
    /// 出生点周围aiRange内的随机点
    /// </summary>
    private Vector3 RandomPosition()
    {
        // The range is a square, not a circle: with aiRange 40, the x and z offsets each fall in
        // -40..40.
        return bornPosition + new Vector3(UnityEngine.Random.Range(-aiRange, aiRange), 0, UnityEngine.Random.Range(-aiRange, aiRange));
    }

    public void SetGameOverCallBack(Action callBack)
    {
        gameOverCallBack = callBack;
    }
}
