/*
 * Ranks what a ball could chase or flee from. Watched splits the other balls within a distance
 * into prey and threats by level, and gathers every follower whose IsEnabled is false as food.
 * Analyze then scores each one as level gap divided by distance and returns a single list, highest
 * score first. InitAIBall must run before Watched, since Watched reads the ball list it stores.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class Analyzed
{
    private GameMain main;
    private float RadiusGradeScale = ApplicationMain.Instance.RadiusGradeScale;
    private static Analyzed _instance = null;
    private List<Ball> AllBall = new List<Ball>();
    private Analyzed()
    {
    }
    /// <summary>
    /// Creates the single instance on the first call and returns that same object on every later
    /// call.
    /// </summary>
    public static Analyzed Instance()
    {
        if (_instance == null)
        {
            _instance = new Analyzed();
        }
        return _instance;
    }
    /// <summary>
    /// Stores a reference to the caller's list, not a copy, so later changes to that list are seen
    /// by Watched.
    /// </summary>
    internal void InitAIBall(List<Ball> aiBalls)
    {
        AllBall = aiBalls;
    }
    internal List<AnalyzePoint> Watched(Ball ball, float distance)
    {
        List<Animals> canEatFood = new List<Animals>();
        List<Ball> dangerBall = new List<Ball>();
        List<Ball> canEatBall = new List<Ball>();
        foreach (Ball b in AllBall)
        {
            // Skips the querying ball so it is never scored against itself.
            if (ball == b)
                continue;
            if ((b.transform.position - ball.transform.position).magnitude > distance)
                continue;
            // With the querying ball at level 5, a level 3 ball (gap 2) is prey and a level 5 or
            // higher ball (gap 0 or less) is a threat. A level 4 ball (gap exactly 1) goes into
            // neither list.
            if (ball.Level - b.Level > 1)
                canEatBall.Add(b);
            else if (ball.Level - b.Level < 1)
                dangerBall.Add(b);
        }
        // Food is not limited by the distance argument: every follower with IsEnabled false is
        // included, however far away.
        for (int i = 0; i < GameMain.Instance.sceneManager.followerList.Count; i++)
        {
            if (!GameMain.Instance.sceneManager.followerList[i].IsEnabled)
                canEatFood.Add(GameMain.Instance.sceneManager.followerList[i]);
        }
        return Analyze(ball,canEatFood, dangerBall, canEatBall);
    }
    public class AnalyzePointComparer : IComparer<AnalyzePoint>
    {
        /// <summary>
        /// Orders by score ascending; Analyze reverses the sorted result.
        /// </summary>
        public int Compare(AnalyzePoint x, AnalyzePoint y)
        {
            return x.Level.CompareTo(y.Level);
        }
    }
    private List<AnalyzePoint> Analyze(Ball ball, List<Animals> canEatFood, List<Ball> dangerBall, List<Ball> canEatBall)
    {
        float magnitude = 0;
        float level = 0;
        float level_my = ball.Level;
        List<AnalyzePoint> foodAnalyze = new List<AnalyzePoint>();
        List<AnalyzePoint> canEatBallAnalyze = new List<AnalyzePoint>();
        List<AnalyzePoint> dangerBallAnalyze = new List<AnalyzePoint>();
        foreach (Animals food in canEatFood)
        {
            AnalyzePoint point = new AnalyzePoint(food);
            magnitude = Mathf.Abs((food.transform.position - ball.transform.position).magnitude);
            // Food is scored as if it had level 1, so a level 4 ball 2 units from food scores 3 /
            // 2 = 1.5.
            level = Mathf.Abs(level_my - 1);
            float analyzedLevel = level / (magnitude);
            point.Level = analyzedLevel;
            point.State = AnalyzePoint.AnalyzedState.Advance;
            foodAnalyze.Add(point);
        }
        foreach (Ball b in canEatBall)
        {
            AnalyzePoint point = new AnalyzePoint(b);
            level = Mathf.Abs(level_my - b.Level);
            magnitude = Mathf.Abs((b.transform.position - ball.transform.position).magnitude);
            float analyzedLevel = level / (magnitude);
            point.Level = analyzedLevel;
            point.State = AnalyzePoint.AnalyzedState.Advance;
            canEatBallAnalyze.Add(point);
        }
        foreach (Ball b in dangerBall)
        {
            AnalyzePoint point = new AnalyzePoint(b);
            level = Mathf.Abs(level_my - b.Level);
            magnitude = Mathf.Abs((b.transform.position - ball.transform.position).magnitude);
            float analyzedLevel = level / (magnitude);
            point.Level = analyzedLevel;
            // Threats get the same gap-over-distance score, so a close, much larger ball ranks
            // high but is marked runAway instead of Advance.
            point.State = AnalyzePoint.AnalyzedState.runAway;
            dangerBallAnalyze.Add(point);
        }

        List<AnalyzePoint> sortlist = new List<AnalyzePoint>();
        foreach (AnalyzePoint a in dangerBallAnalyze)
        {
            sortlist.Add(a);
        }
        foreach (AnalyzePoint a in canEatBallAnalyze)
        {
            sortlist.Add(a);
        }
        foreach (AnalyzePoint a in foodAnalyze)
        {
            sortlist.Add(a);
        }
        // Sorting ascending and then reversing leaves the highest score first, whatever kind of
        // target it is.
        sortlist.Sort(new AnalyzePointComparer());
        sortlist.Reverse();

        return sortlist;
    }
}
