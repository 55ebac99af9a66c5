using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 球的跟随者容器
/// </summary>
public class FollowerTarget : IContainer
{
    private Ball ball;

    /// <summary>
    /// Each follower and its place relative to the ball.
    /// </summary>
    internal Dictionary<IContent, Vector3> FollowerDic = new Dictionary<IContent, Vector3>();

    public FollowerTarget(Ball ball)
    {
        this.ball = ball;
    }

    /// <summary>
    /// The place is random within a disc whose area grows by about one animal per follower.
    /// </summary>
    public bool AddContent(IContent content)
    {
        Vector2 place = Random.insideUnitCircle * AnimalsManager.Instance.GetSize().x * Mathf.Sqrt(FollowerDic.Count + 1);
        FollowerDic.Add(content, new Vector3(place.x, 0, place.y));
        content.Container = this;
        return true;
    }

    public bool RemoveContent(IContent content)
    {
        content.Container = null;
        return FollowerDic.Remove(content);
    }

    public IContent[] GetContent()
    {
        return FollowerDic.Keys.ToArray();
    }

    public Vector3 GetWorldPostation()
    {
        return ball.transform.position;
    }
}
