/*
 * Result panel for the end of a round. Init clears GameDefine.showPoint, stores the restart
 * callback and wires the restart button, then picks a coin reward: by final rank in Classic mode
 * or by the collected ratio in Solo mode. The same amount is shown as both gold and experience,
 * handed to both GoldMgr animations and added to the saved gold and experience totals. Clicking
 * the background or restarting stops both animations, and UIGameEndExit unhooks the button and
 * drops the callback.
 */
using Common.Music;
using UnityEngine;
using UnityEngine.UI;

internal class UI_GameEnd : AUIBase
{
    [SerializeField] private Button ReStart;
    [SerializeField] private Button BG;


    private GameEvent goNext;

    [SerializeField]
    private Text GoldText;
    [SerializeField]
    private Text ExpText;
    [SerializeField]
    private Text RankText;//本局排名
    [SerializeField]
    private Text killText;

    [SerializeField]
    private Text ProcessText;//当前占比
    [SerializeField] private Transform Gold;

    [SerializeField] private Transform Exp;

    [SerializeField] private Transform Rank;//竞技场排名

    [SerializeField] private Transform Kill;//杀敌数

    [SerializeField] private Transform Solo;//散人豆

    [SerializeField]
    private Text BounsText;
    // 经验
    [SerializeField]
    private Image levelFill;
    [SerializeField] private GoldMgr GOLDTween;
    [SerializeField] private GoldMgr EXPTween;
    private int goldNum;
    [SerializeField]
     private Image ProcessImg;
    // Use this for initialization


    private void Start()
    {
        // A background click only stops the two reward animations.
        BG.onClick.AddListener(Stop);
    }

    public void Init(GameEvent gameEvent)
    {
        GameDefine.showPoint = false;
        goNext = gameEvent;
        // This listener is removed in UIGameEndExit; calling Init twice without that exit adds the
        // restart handler twice.
        ReStart.onClick.AddListener(ReStartButtonClick);
 

       
        // BounsText shows the saved gold from before this round's reward is added at the end of
        // Init.
        BounsText.text = GameSave.Instance.GoldCount.ToString();

        switch(GameSave.Instance.GameModel)
        {
            case PlayModel.Classic://经典模式
                // Rank 1 gives 10, rank 2 gives 5, rank 3 gives 3, and any other rank gives 1.
                switch (GameMain.Instance.tempRank)//根据排名给到对应的奖励
                {
                    case 1:
                        goldNum = 10;
                        break;
                    case 2:
                        goldNum = 5;
                        break;
                    case 3:
                        goldNum = 3;
                        break;
                    default:
                        goldNum = 1;
                        break;
                }
                Kill.gameObject.SetActive(true);
                Rank.gameObject.SetActive(true);
                Solo.gameObject.SetActive(false);

                RankText.text = ""+GameMain.Instance.tempRank;
                killText.text = "" + GameMain.Instance.playerKillCount;
                break;
            case PlayModel.Solo://拾荒模式
                Kill.gameObject.SetActive(false);
                Rank.gameObject.SetActive(false);
                Solo.gameObject.SetActive(true);

                ProcessImg.fillAmount = GameMain.Instance.ratio;
                // The percentage is ceil(ratio × 10000) hundredths; for example 0.12341 gives 1235
                // hundredths, shown as about 12.35.
                ProcessText.text = Mathf.CeilToInt(GameMain.Instance.ratio * 10000) * 0.01f + "%";

                // Each 0.1 band of ratio gives 2 more coins, e.g. 0.25 falls in (0.2, 0.3] and
                // gives 6. A ratio of 0 gives none.
                goldNum = 0;
                if (GameMain.Instance.ratio > 0 && GameMain.Instance.ratio <= 0.1)
                {
                    goldNum = 2;
                }
                else if (GameMain.Instance.ratio > 0.1 && GameMain.Instance.ratio <= 0.2)
                {
                    goldNum = 4;
                }
                else if (GameMain.Instance.ratio > 0.2 && GameMain.Instance.ratio <= 0.3)
                {
                    goldNum = 6;
                }
                else if (GameMain.Instance.ratio > 0.3 && GameMain.Instance.ratio <= 0.4)
                {
                    goldNum = 8;
                }
                else if (GameMain.Instance.ratio > 0.4 && GameMain.Instance.ratio <= 0.5)
                {
                    goldNum = 10;
                }
                else if (GameMain.Instance.ratio > 0.5 && GameMain.Instance.ratio <= 0.6)
                {
                    goldNum = 12;
                }
                else if (GameMain.Instance.ratio > 0.6 && GameMain.Instance.ratio <= 0.7)
                {
                    goldNum = 14;
                }
                else if (GameMain.Instance.ratio > 0.7 && GameMain.Instance.ratio <= 0.8)
                {
                    goldNum = 16;
                }
                else if (GameMain.Instance.ratio > 0.8 && GameMain.Instance.ratio <= 0.9)
                {
                    goldNum = 18;
                }
                else if (GameMain.Instance.ratio > 0.9 && GameMain.Instance.ratio <= 1)
                {
                    // A ratio above 1 matches no band and keeps 0.
                    goldNum = 20;
                }
                break;

        }
        // Gold and experience both get goldNum; a mode that is neither Classic nor Solo has no
        // case, so goldNum keeps its value from the previous Init, which is 0 at first.
        GoldText.text = "+" + goldNum;
        ExpText.text = "+" + goldNum;
        GOLDTween.CreatGold(goldNum);
        EXPTween.CreatGold(goldNum);
        // The saved totals are raised here in Init itself.
        GameSave.Instance.GoldCount += goldNum;
        GameSave.Instance.Exp += goldNum;
     }


    private void OnChangeEXP(LevelTable.LevelConfig levelConfig)
    {
        // The fill is saved experience over the level's limit; for example 30 of 120 gives 0.25.
        levelFill.fillAmount = (float)GameSave.Instance.Exp / levelConfig.ExpLimit;
    }

    /// <summary>
    /// 界面离开
    /// </summary>
    public void UIGameEndExit()
    {
        ReStart.onClick.RemoveAllListeners();
        goNext = null;
        NameManager.Instance.DeletAll();
    }

    private void ReStartButtonClick()
    {
        // Once UIGameEndExit has cleared goNext, the click does nothing, not even stop the
        // animations.
        if (goNext != null)
        {
            // The animations are stopped before the callback runs.
            Stop();
            goNext();
        }
    }

    void Stop()
    {
        EXPTween.Stop();
        GOLDTween.Stop();
    }

    private void RePortCallBack(bool result)
    {
    }

    private void VideoCallBack(bool result)
    {
        Debug.Log("UI_GameEnd VideoCallBack" + result);
        if (result)
        {
          
            // Only the label shows double; goldNum and the saved totals stay as Init set them.
            ExpText.text = "+" + goldNum*2+"经验";
        }
    }

    private void VideoCancelBack()
    {
        Debug.Log("UI_GameEnd VideoCancelBack");
    }
}
