/*
 * HUD shown during a round. Awake registers the static instance, wires the pause button and copies
 * ten kill entries from GameDefine. Init shows either the Classic elements (rank list, personal
 * info) or the Solo progress block, resets the countdown to GameDefine.PlayerTime, and stores the
 * lobby and restart callbacks, which the pause button later passes to UI_Pause. Each frame Update
 * fades the tips graphics while timeTips is positive. Callers drive the clock through
 * TimeCountText and spawn floating score labels through AddScore, which reuses pooled label
 * copies.
 */
using DG.Tweening;
using GameUtils;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

internal class UI_GamePlay : AUIBase
{
    public static UI_GamePlay instance;
    private GameEvent GoLobby;
    private GameEvent GoRestart;

    //时间
    [SerializeField] private GameObject time;

    //分数文本
    [SerializeField] private Text scores;

    //飘动分数
    [SerializeField] private Transform addScore;
    /// <summary>
    /// Pool of floating labels: it starts with the scene's addScore and grows in AddScore, and an
    /// inactive entry is free for reuse.
    /// </summary>
    private List<Transform> flowScores = new List<Transform>();
    private float screFlowTime = 1.5f;//分数飘动时间

    /// <summary>
    /// Full fade span in seconds, used as the divisor in Update.
    /// </summary>
    private float killTime = 3;//tip显示时间
    //击杀显示
    [SerializeField] private GameObject tips;
    [SerializeField] private Text killer;

    private float timeTips;

    [System.Serializable]
    public class ConfigKill
    {
        public int exp;
        public string Tip;
    }

    [SerializeField]
    private ConfigKill[] configs;

    [SerializeField]
    private GameObject rankList;//排行列表

    [SerializeField] private GameObject gameInfo;//个人信息，经典模式专用

    [SerializeField] private GameObject soloResult;//拾荒模式专用

    [SerializeField] private Text soloCount;//拾荒模式当前分数

    [SerializeField] private Image soloBar;//拾荒模式进度条

    [SerializeField] private Text soloBestCount;//拾荒模式最高纪录

    private float runningTime = 0;

    Button pauseBtn;
    float callInterval;
    public float timeCount;
    private void Awake()
    {
        instance = this;
        // A child named PauseBtn with a Button must exist, or Awake throws.
        pauseBtn = transform.Find("PauseBtn").GetComponent<Button>();
        pauseBtn.onClick.AddListener(OnUIPause);
        flowScores.Add(addScore);
        // The serialized configs are replaced here, so GameDefine.Kill_CONFIG needs at least ten
        // entries, index 0 to 9.
        configs = new ConfigKill[10];
        for (int i = 0; i < 10; i++)
        {
            configs[i] = new ConfigKill();
            configs[i].exp = GameDefine.Kill_CONFIG[i].Exp;
            configs[i].Tip = GameDefine.Kill_CONFIG[i].TipCN;

        }
    }

    private void ClickAddTime()
    {
        Time.timeScale = 0;
    }

    private void AdClick(bool cuss)
    {

    }
    public void Init(GameEvent goLobby, GameEvent goRestart)
    {
        GameDefine.showPoint = true;
        switch (GameSave.Instance.GameModel)
        {
            case PlayModel.Classic://经典模式
                rankList.gameObject.SetActive(true);
                RankManger.Instance.Creat();
                break;
            case PlayModel.Solo:
                break;
            default:
                break;
        }


        // Every pooled label is hidden, which marks all of them free for AddScore.
        foreach (Transform trans in flowScores)
        {
            trans.gameObject.SetActive(false);
        }
        GoLobby = goLobby;
        GoRestart = goRestart;

        runningTime = 0;
        // timeCount is then counted down by TimeCountText.
        timeCount = GameDefine.PlayerTime;//战斗时长
        killer.text = "击杀数 : 0";

        ShowInfoByModel();

        // Runs in either mode and writes GameMain.ratio, which UI_GameEnd reads for the Solo
        // reward.
        ShowSoloResult();
    }

    private void ShowInfoByModel()
    {
        gameInfo.SetActive(GameSave.Instance.GameModel == PlayModel.Classic);
        rankList.SetActive(GameSave.Instance.GameModel == PlayModel.Classic);
        soloResult.SetActive(GameSave.Instance.GameModel != PlayModel.Classic);
    }

    public void UIRoundingExit()
    {
        // Needs a Joystick component on this same object.
        GetComponent<Joystick>().Exit();
    }

    private void Update()
    {
        if (timeTips > 0)
        {
            timeTips -= Time.deltaTime;
            foreach (Graphic graphic in tips.GetComponentsInChildren<Graphic>(true))
            {
                // Alpha follows sqrt(timeTips / killTime), e.g. 0.75 s left of 3 gives sqrt(0.25) = 0.5.
                graphic.color = Color.Lerp(new Color(graphic.color.r, graphic.color.g, graphic.color.b, 0), new Color(graphic.color.r, graphic.color.g, graphic.color.b, 1), Mathf.Pow(timeTips / killTime, 0.5f));
                // On the frame timeTips drops below zero the alpha is forced to 0, because
                // Mathf.Pow of a negative ratio to the power 0.5 gives NaN.
                if (timeTips <= 0)
                {
                    graphic.color = new Color(graphic.color.r, graphic.color.g, graphic.color.b, 0);
                }
            }
        }
    }

    /// <summary>
    /// 显示分数
    /// </summary>
    /// <param name="score"></param>
    public void ShowScore(int score)
    {
        scores.text = score.ToString();
    }

    /// <summary>
    /// 添加分数，显示在屏幕上
    /// </summary>
    /// <param name="score">改变分数</param>
    /// <param name="worldPoint">世界坐标点</param>
    public void AddScore(float score, Vector3 worldPoint)
    {
        Transform AddScore = null;
        // The first inactive label is reused, and a new copy is made and pooled only when all are
        // busy.
        foreach (Transform trans in flowScores)
        {
            if (!trans.gameObject.activeInHierarchy)
            {
                AddScore = trans;
                break;
            }
        }

        if (AddScore == null)
        {
            AddScore = Instantiate(addScore, transform);
            flowScores.Add(AddScore);
        }

        AddScore.gameObject.SetActive(true);
        AddScore.SetAsLastSibling();

        //需要适配的时候在这儿改
        Camera cam = GameObject.Find("UICamera").GetComponent<Camera>();
        Vector2 v2;
        // The world point goes to the screen through the main camera, then into this object's
        // local space through the camera named UICamera, which must exist in the scene.
        Vector2 pointPos = Camera.main.WorldToScreenPoint(worldPoint);
        RectTransform canvasRect = transform as RectTransform;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(canvasRect, pointPos, cam, out v2);

        RectTransform rectAddScore = AddScore as RectTransform;
        rectAddScore.anchoredPosition = new Vector2(v2.x, v2.y);
        Text text = AddScore.GetComponentInChildren<Text>();
        text.color = Color.white;
        // Three decimals are shown; for example 1.5 gives 1.500.
        text.text = "+" + score.ToString("0.000") + "米";
        // Random.Range with ints excludes the maximum, so the label drifts 80 to 99 units on both
        // axes; for example 90 moves (x,y) to (x+90,y+90).
        var endPos = v2 + (Vector2.up+ Vector2.right) * Random.Range(80, 100);
        var tweener = rectAddScore.DOAnchorPos(endPos, 1f);
        // Both tweens are built paused and started below through DOPlay on the text and on the
        // label transform.
        tweener.Pause();

        var tweenerFade = text.DOFade(0, 1.2f);
        tweenerFade.Pause();
        // When the fade completes, the label is hidden and so returns to the pool.
        tweenerFade.OnStepComplete(() =>
        {
            AddScore.gameObject.SetActive(false);
        });
        text.DOPlay();
        AddScore.DOPlay();
    }

    private void OnCompeleteAddScore()
    {

    }

    private void OnUIPause()
    {
        UI_Pause ui_Pause = (UI_Pause)UIManager.Instance.GetUI("UI_Pause", true);
        ui_Pause.Init(GoLobby, GoRestart);
    }

    public float TimeCountText(float deltaTime)
    {
        timeCount -= deltaTime;
        // h is whole minutes, e.g. 125.4 s gives 02:05.
        int h = (int)(timeCount / 60);

        // Both parts truncate toward zero, so a negative timeCount such as -5.5 s shows 00:-05.
        int s = (int)(timeCount - h * 60);

        time.GetComponentInChildren<Text>().text = string.Format("{0:D2}:{1:D2}", h, s);

        return timeCount;
    }

    public void Killtip(int killcount)
    {
        killer.text = "击杀数 : " + killcount.ToString();

    }

    public void ShowSoloResult()
    {
        // The ratio is the player's followers over all scene followers, with a float cast so the
        // fraction survives; for example 3 of 12 gives 0.25, shown as 25.00%. An empty scene list
        // gives Infinity or NaN.
        float ratio = (float)GameMain.Instance.Player.FollowerTarget.FollowerDic.Count / GameMain.Instance.sceneManager.followerList.Count;
        GameMain.Instance.ratio = ratio;
        soloCount.text = (ratio * 100).ToString("00.00") + "%";
        soloBar.fillAmount = ratio;
        // BestSoloProcess is stored as a fraction and scaled the same way.
        soloBestCount.text = "最高分 : " + (GameSave.Instance.BestSoloProcess * 100).ToString("00.00") + "%";
    }
}
