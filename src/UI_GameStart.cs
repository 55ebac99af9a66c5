/*
 * Drives the start screen's panels, buttons and status labels. OnEnable builds paused tweens that
 * are not auto-killed and slide the top and bottom panels in. Each navigation button plays them
 * backwards and acts in a one-shot OnStepComplete callback once the slide-out ends. Start wires
 * the buttons and subscribes to GameSave so the level, experience bar, gold and sound icon follow
 * saved state. Update sways a hand sprite and eases the settings canvas group's alpha each frame.
 */
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

class UI_GameStart : AUIBase
{
    [SerializeField] private RectTransform up;
    [SerializeField] private RectTransform down;
    private Tweener tweenerUp;
    private Tweener tweenerDown;
    private Tweener tweenerSound;
    private Tweener tweenerRank;
    private Tweener tweenerAD;
    private Tweener tweenerReset;
    private Tweener tweenerBG;
    private Tweener tweenerAlpha;

    [SerializeField] private Button nextButton;
    [SerializeField] private Button settingButton;
    [SerializeField] private Image Expimage;
    [SerializeField] private Button openReport;
    [SerializeField] private Button Sound;
    [SerializeField] private Button AD;
    [SerializeField] private Button recover;
    [SerializeField] private Text Expinfo;
    [SerializeField] private Text Goldinfo;
    [SerializeField] private Image grade;
    [SerializeField] private CanvasGroup canvasGroup;
    [SerializeField] private Transform hand;
    [SerializeField] private Text startText;

    [SerializeField] private Button modelBtn;
    [SerializeField] private Button gameModelBtn;
    private bool isUpdatingTask = false;
    private float taskChangeTime = 0f;

    private bool openSetting = false;
    private void OnEnable()
    {
        // The last enable's tweens are killed, so they do not pile up on the same targets.
        up.DOKill();
        down.DOKill();
        canvasGroup.DOKill();
        tweenerUp = up.DOAnchorPos3D(new Vector3(0, -480, 0), 0.7f);
        tweenerDown = down.DOAnchorPos3D(new Vector3(0, 480, 0), 0.7f);
        tweenerAlpha = canvasGroup.DOFade(1, 0.4f);
        // Without auto-kill off, a finished tween would be destroyed and the later DOPlayBackwards
        // calls would have nothing to rewind.
        tweenerUp.SetAutoKill(false);
        tweenerDown.SetAutoKill(false);
        tweenerAlpha.SetAutoKill(false);
        tweenerAlpha.Pause();
        tweenerUp.Pause();
        tweenerDown.Pause();
        // Plays every tween targeting up, here tweenerUp, moving it to y -480 over 0.7 seconds;
        // alpha stays paused because Update drives it.
        up.DOPlayForward();
        down.DOPlayForward();
        openSetting = false;
        // Resyncs the sound icon in case GameMusic changed while this screen was hidden.
        OnUpdateButtonImage(GameSave.Instance.GameMusic);
    }


    public void SetLv(LevelTable.LevelConfig levelTable)
    {
        if (levelTable == null) levelTable = new LevelTable.LevelConfig();

        int s = GameSave.Instance.Exp;
        Debug.Log(levelTable.Level + "" + s);
        // Level is one-based, so level 1 uses levelImage[0].
        grade.sprite = LevelImageConfig.Instance.levelImage[levelTable.Level - 1];
        // For example, exp 30 with a limit of 100 shows "30 /100" and fills the bar to 0.3.
        Expinfo.text = s + " /" + levelTable.ExpLimit;
        SetExpItem(s, levelTable.ExpLimit);
    }


    public void SetGold(int GoldNum)
    {
        Goldinfo.text = GoldNum.ToString();
    }
    void Start()
    {
        nextButton.onClick.AddListener(OnGoNextButtonClick);
        settingButton.onClick.AddListener(ShowSettingBtn);
        Sound.GetComponent<Button>().onClick.AddListener(Music);
        modelBtn.onClick.AddListener(OpenModel);
        gameModelBtn.onClick.AddListener(OpenGameModel);
        //设置经验条
        InitEXP();
        InitGold();
        SoundManager.Instance.Init();
        InternationalizationFit();
        // Start runs once per object, so these subscriptions are not repeated across later
        // enables.
        GameSave.Instance.OnMusicChange += OnUpdateButtonImage;


    }
    public void Init(GameEvent gonextstate)
    {
        this.onGoNext = gonextstate;
        // Clearing the flag lets the next button's slide-out call GoNext again.
        isUpdatingTask = false;
        taskChangeTime = 0f;
    }

    void OnGoNextButtonClick()
    {
        // Fires when backward play reaches the start. It clears itself so later forward plays do
        // not retrigger it, and pauses both tweens to hold the panels off screen.
        tweenerUp.OnStepComplete(() =>
        {
            if (!isUpdatingTask)
            {
                GoNext();
            }
            tweenerUp.OnStepComplete(null);
            tweenerUp.Pause();
            tweenerDown.Pause();
        });

        up.DOPlayBackwards();
        down.DOPlayBackwards();
    }

    internal void Exit()
    {


    }
    void OnSettingButtonClick()
    {
        ShowSettingBtn();
    }
    void Music()
    {
        GameSave.Instance.GameMusic = !GameSave.Instance.GameMusic; 
        //音乐和声音开关必须由调用GameSave来通信，避免自身点击调用出错，声音是个全局控制
    }
    void OnUpdateButtonImage(bool isMusic)
    {
        // Child 0 is shown when music is on and child 1 when it is off. targetGraphic follows the
        // visible child so the button's tint transitions apply to it.
        Sound.transform.GetChild(0).gameObject.SetActive(isMusic);
        Sound.transform.GetChild(1).gameObject.SetActive(!isMusic);
        if (isMusic)
        {
            Sound.targetGraphic = Sound.transform.GetChild(0).GetComponent<Image>();
        }
        else
        {

            Sound.targetGraphic = Sound.transform.GetChild(1).GetComponent<Image>();
        }
    }
    void InternationalizationFit()
    {


    }
    void HandMove()
    {
        // x swings by up to 20% of screen width and y bobs by 3% of height at twice the rate,
        // tracing a figure-eight.
        float x = Screen.width * 0.2f * Mathf.Sin(Time.time * 1.5f);
        float y = Screen.height * 0.03f * Mathf.Sin(Time.time * 3f);
        hand.localPosition = (new Vector3(x, y, 0));
    }
    // Update is called once per frame
    void Update()
    {
        HandMove();
        if (openSetting)
        {
            float startAlpha = canvasGroup.alpha;
            // Each frame closes 6*deltaTime of the remaining gap; at 60 fps that is 0.1, so alpha
            // goes 0, 0.1, 0.19, 0.27 and approaches the target without reaching it exactly.
            canvasGroup.alpha = Mathf.Lerp(startAlpha, 1, 6 * Time.deltaTime);
        }
        else
        {
            float startAlpha = canvasGroup.alpha;
            canvasGroup.alpha = Mathf.Lerp(startAlpha, 0, 6 * Time.deltaTime);
        }
    }

    public void InitGold()
    {
        Goldinfo.text = GameSave.Instance.GoldCount.ToString();
        // Assigned rather than added, so it replaces any gold callback GameSave already held.
        GameSave.Instance.SetGoldCount = SetGold;
    }
    public void InitEXP()
    {
        Debug.Log(GameSave.Instance.GetLevel().Level);
        SetLv(GameSave.Instance.GetLevel());
        GameSave.Instance.OnExpChange += SetLv;
    }

    public void SetExpItem(int exp1, int exp2)
    {
        // The fill is the fraction of the limit reached, e.g. 45 of 60 gives 0.75.
        Expimage.fillAmount = (1f * exp1) / (1f * exp2);
    }
    void SoundConlse()
    {
        GameSave.Instance.GameMusic = !GameSave.Instance.GameMusic;
    }
    void ShowSettingBtn()
    {
        // Only flips the flag; Update fades the settings group toward the new state.
        if (!openSetting)
        {
            openSetting = true;
        }
        else
        {
            openSetting = false;
        }
    }

    void OpenModel()
    {

        // Same slide-out pattern as the next button, but here the player is hidden and this screen
        // is swapped for UI_ChangeModel.
        tweenerUp.OnStepComplete(() =>
        {
            GameMain.Instance.Player.gameObject.SetActive(false);
            UIManager.Instance.CloseUI("UI_GameStart");
            UIManager.Instance.GetUI("UI_ChangeModel", true);
            tweenerUp.Pause();
            tweenerDown.Pause();
            tweenerUp.OnStepComplete(null);
        });
        up.DOPlayBackwards();
        down.DOPlayBackwards();
    }
    void OpenGameModel()
    {
        // Identical to OpenModel except that it opens UI_GameModel.
        tweenerUp.OnStepComplete(() =>
        {
            GameMain.Instance.Player.gameObject.SetActive(false);
            UIManager.Instance.CloseUI("UI_GameStart");
            UIManager.Instance.GetUI("UI_GameModel", true);
            tweenerUp.Pause();
            tweenerDown.Pause();
            tweenerUp.OnStepComplete(null);
        });
        up.DOPlayBackwards();
        down.DOPlayBackwards();
    }

}
