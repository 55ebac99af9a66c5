/*
 * Gives each ball a display name. The player's name is read from its save on every call. Each AI
 * ball draws one random name that no other named ball holds, and keeps it in a map until DeletAll
 * empties that map.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 球的名字：玩家用存档名，AI从名单中取一个不重复的
/// </summary>
public class NameManager
{
    private static NameManager _instance;
    public static NameManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new NameManager();
            }
            return _instance;
        }
    }

    private string[] names =
    {
        "小虎", "阿福", "大白", "豆豆", "乐乐", "毛毛", "胖胖", "球球", "糖糖", "旺财",
        "小鱼", "阿狸", "布丁", "团子", "花花", "天天", "星星", "果果", "多多", "跳跳"
    };

    private Dictionary<Ball, string> ballNames = new Dictionary<Ball, string>();

    /// <summary>
    /// An AI ball keeps its name until DeletAll.
    /// </summary>
    internal string GetName(Ball ball)
    {
        // The player is checked first and never stored, so a changed save name shows at once.
        if (ball == GameMain.Instance.Player)
        {
            return GameSave.Instance.SaveName;
        }
        if (!ballNames.ContainsKey(ball))
        {
            // Builds the names still free by copying the list and removing each name already in
            // the map. Random.Range with ints excludes free.Count, so the pick is always an index
            // within the list.
            List<string> free = new List<string>(names);
            foreach (string used in ballNames.Values)
            {
                free.Remove(used);
            }
            ballNames.Add(ball, free[Random.Range(0, free.Count)]);
        }
        return ballNames[ball];
    }

    internal void DeletAll()
    {
        ballNames.Clear();
    }
}
