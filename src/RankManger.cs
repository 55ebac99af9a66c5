/*
 * Rebuilds the leaderboard text every frame from a copy of GameMain's ball list. The copy is
 * sorted by each ball's follower count, largest first, and the rows are numbered from 1 and joined
 * by newlines.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 排行榜：场上的球按跟随者数排列，每帧刷新
/// </summary>
public class RankManger : MonoBehaviour
{
    private static RankManger _instance;
    public static RankManger Instance { get { return _instance; } }
    /// <summary>
    /// 排行文本，一行一个球
    /// </summary>
    [SerializeField]
    private Text rankText;

    private void Awake()
    {
        _instance = this;
    }

    private void Update()
    {
        Creat();
    }

    /// <summary>
    /// Rows read "rank  name  followers", e.g. "1  小虎  12".
    /// </summary>
    internal void Creat()
    {
        List<Ball> balls = new List<Ball>(GameMain.Instance.balls);
        // Comparing b to a gives descending order. List.Sort is not stable, so balls with equal
        // counts may swap places from one frame to the next.
        balls.Sort((a, b) => b.FollowerTarget.FollowerDic.Count.CompareTo(a.FollowerTarget.FollowerDic.Count));
        List<string> rows = new List<string>();
        for (int i = 0; i < balls.Count; i++)
        {
            rows.Add((i + 1) + "  " + balls[i].Name + "  " + balls[i].FollowerTarget.FollowerDic.Count);
        }
        rankText.text = string.Join("\n", rows);
    }
}
