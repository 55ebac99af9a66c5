/*
 * Queues kill messages and shows them one at a time by fading a CanvasGroup in and back out.
 * AddTip keeps, per killer, the time of the last kill and a streak that grows while kills come
 * within 10 seconds of each other. The streak, capped at 9, picks a prefix line from
 * GameDefine.Kill_CONFIG. Update starts the next queued message when the fade is idle. OnEnable
 * clears all state, kills every DOTween tween and rebuilds the fade.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TipManager : MonoBehaviour
{
    private static TipManager _instance;
    [SerializeField]
    private CanvasGroup tipsOringnal;
    private Tweener tweener;

    private List<string> messageList = new List<string>();

    private Dictionary<Ball, float> playersTimes = new Dictionary<Ball, float>();
    private Dictionary<Ball, int> continuousCount = new Dictionary<Ball, int>();

    public static TipManager Instance
    {
        get
        {
            return _instance;
        }
    }

    /// <summary>
    /// Unity still calls this as the Awake message; the returned value is ignored.
    /// </summary>
    private TipManager Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        return _instance;
    }

    void DoFinish()
    {
        tipsOringnal.DOPlayBackwards();
    }

    private void OnEnable()
    {
        DOTween.KillAll();
        messageList.Clear();
        playersTimes.Clear();
        continuousCount.Clear();
        // SetAutoKill(false) keeps the tween alive so it can be replayed for each message, and
        // Pause stops it running on creation.
        tweener = tipsOringnal.DOFade(1, 1f).Pause().SetAutoKill(false).SetEase(Ease.InOutCirc).OnComplete(DoFinish);
    }

    internal void AddTip(Ball killer, Ball victim)
    {
        string message = string.Empty;

        Ball ball = null;

        // Only the killer's own entry acts. For example, a last kill at 5s and a current time of
        // 12s is within 10s, so the streak goes up by one; past 10s it resets to 1.
        foreach (var item in new List<Ball>(playersTimes.Keys))
        {
            if (item == killer)
                ball = item;
            if (ball != null && Time.time - playersTimes[item] <= 10f)
            {
                continuousCount[ball]++;
                break;
            }
            else if (ball != null && Time.time - playersTimes[item] > 10f)
            {
                continuousCount[ball] = 1;
                break;
            }
        }
        if (ball == null)
        {
            continuousCount.Add(killer, 1);
            // A new killer starts with a streak of 1; the -1 time is a placeholder overwritten on
            // the next line.
            playersTimes.Add(killer, -1f);
        }
        playersTimes[killer] = Time.time;

        var count = continuousCount[killer];
        if (count > 9)
            count = 9;
        // A streak of 3 uses Kill_CONFIG[2]. A single kill uses index 0, and only when GameDeadNum
        // is 1.
        if (count > 1)
            message = killer.Name + GameDefine.Kill_CONFIG[count-1].TipCN;
        else if (GameMain.Instance.GameDeadNum == 1)
            message = killer.Name + GameDefine.Kill_CONFIG[0].TipCN;

        if (message != string.Empty)
            message += "\n";
        message = message + killer.Name +"击败了" +victim.Name ;
        AdMessageList(message);
       
    }


    private void AdMessageList(string message)
    {
        Debug.Log(message);
        messageList.Add(message);
        Debug.Log(messageList.Count);
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // The next message waits until the fade tween is not playing.
        if (messageList.Count == 0 || tweener.IsPlaying())
            return;
        Tween();
    }

    private void Tween()
    {
        tipsOringnal.GetComponentInChildren<Text>().text = messageList[0];
        messageList.RemoveAt(0);
        tipsOringnal.DOPlayForward();
    }
}
