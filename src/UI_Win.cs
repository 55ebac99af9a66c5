/*
 * Panel for a cleared level. Init sets onClose to clear the pause flag and then run the given
 * callback, takes the lobby and restart callbacks from GameMain, pauses through TimeScale and
 * fills the level labels. Restart and return close the panel only when their callback exists,
 * while continue always closes it. Each close goes through Close, which fires onClose once.
 */
using DG.Tweening;
using GameUtils;
using System;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;
using Random = UnityEngine.Random;

internal class UI_Win : AUIBase
{
    private GameEvent GoLobby;
    private GameEvent GoRestart;

    private Text title;
  
    private Button restarBtn;
    private Button returnBtn;
    private Button continueBtn;


    private Button rateBtn;
    private Text rateText;

  

    [SerializeField] private Text Tip;//时间tip
    [SerializeField] private Text First;//第一关
    [SerializeField] private Text Last;//下一关
    private int i;
    private void Awake()
    {
        // Children named Title, RestartBtn, ReturnBtn, ContinueBtn and RateBtn/Text must exist, or
        // Awake throws.
        title = transform.Find("Title").GetComponent<Text>();
        restarBtn = transform.Find("RestartBtn").GetComponent<Button>();
        returnBtn = transform.Find("ReturnBtn").GetComponent<Button>();
        continueBtn = transform.Find("ContinueBtn").GetComponent<Button>();
        rateBtn = transform.Find("RateBtn").GetComponent<Button>();
        rateText = transform.Find("RateBtn/Text").GetComponent<Text>();

        restarBtn.onClick.AddListener(RestartClick);
        returnBtn.onClick.AddListener(GoMianClick);
        continueBtn.onClick.AddListener(ContinueClick);
        rateBtn.onClick.AddListener(StarRate);
    }

    private void Start()
    {
        InitByLanguage();
    }

    private void Update()
    {

    }

    private void OnEnable()
    {

    }

    public void Init(GameEvent gameEvent)
    {
        // Assigning rather than adding drops any earlier onClose, and ResetPause is placed before
        // gameEvent so it runs first.
        onClose = new GameEvent(ResetPause);
        onClose += gameEvent;
        GoLobby = GameMain.Instance.GoLobby;
        GoRestart = GameMain.Instance.GameRestart;
        TimeScale.Pasue = true;
        //设置时间
        Tip.text = "时间+" + 90+"s";

        First.text = "Lv" + GameMain.Instance.level ;
        // For example, level 3 shows Lv3 and Lv4.
        Last.text = "Lv" + (GameMain.Instance.level + 1);
        
    }
    /// <summary>
    /// 国际化顺应性
    /// </summary>
    private void InitByLanguage()
    {
        title.text = "恭喜过关";
        rateText.text = "评价我们";
    }

    private void RestartClick()
    {
        Debug.Log("重新开始");
        if (GoRestart != null)
        {
            // The callback runs before Close, so ResetPause and the Init callback follow it.
            GoRestart();
            Close();
        }
    }

    private void GoMianClick()
    {
        Debug.Log("返回主界面");
        if (GoLobby != null)
        {
            GoLobby();
            Close();
        }
    }

    private void ContinueClick()
    {
        Close();
    }

    private void StarRate()
    {
      
    }

    private void ResetPause()
    {
        Debug.Log("dddd");
        TimeScale.Pasue = false;
    }
}
