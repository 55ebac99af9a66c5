using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 球：收集动物、吃掉小球。玩家由屏幕点击控制，其余由AI控制
/// </summary>
public class Ball : AEntity
{
    /// <summary>
    /// 前进速度
    /// </summary>
    [SerializeField]
    private float speed = 10;
    /// <summary>
    /// 每秒转向角度
    /// </summary>
    [SerializeField]
    private float rotateSpeed = 120;
    /// <summary>
    /// 加速倍数与时长
    /// </summary>
    [SerializeField]
    private float speedUpScale = 1.5f;
    [SerializeField]
    private float speedUpTime = 5;
    /// <summary>
    /// AI观察范围
    /// </summary>
    [SerializeField]
    private float watchDistance = 30;
    /// <summary>
    /// 被吃时的特效
    /// </summary>
    [SerializeField]
    private VFXEntity crashVFX;
    /// <summary>
    /// 球体渲染，需与Ball在同一物体上才能收到可见性消息
    /// </summary>
    [SerializeField]
    private MeshRenderer body;

    private IController controller;
    private Vector3 baseScale;
    private int level;
    private float speedUpEnd;

    internal AreaPerson AreaInfo;
    internal FollowerTarget FollowerTarget { get; private set; }

    /// <summary>
    /// 1 plus one per GameDefine.LevelFollowers followers, e.g. 12 followers at 5 a level give 3.
    /// </summary>
    internal int Level { get { return 1 + FollowerTarget.FollowerDic.Count / GameDefine.LevelFollowers; } }

    internal string Name { get { return NameManager.Instance.GetName(this); } }

    private void Awake()
    {
        FollowerTarget = new FollowerTarget(this);
        baseScale = transform.localScale;
        controller = FindObjectOfType<ScreenClick>();
    }

    internal override void Init()
    {
        level = 1;
        transform.localScale = baseScale;
        speedUpEnd = 0;
    }

    internal override void OnDestroyed()
    {
    }

    internal GameObject GetBody()
    {
        return body.gameObject;
    }

    /// <summary>
    /// Frees the followers, drops the indicator, shows the crash effect and goes back to the pool;
    /// the player is then reborn.
    /// </summary>
    internal void Crash()
    {
        foreach (IContent content in FollowerTarget.GetContent())
        {
            FollowerTarget.RemoveContent(content);
        }
        if (this != GameMain.Instance.Player)
        {
            MonsterIndicator.Instance.Dispose(this);
        }
        EffectManager.Instance.Creat(crashVFX, transform.position, transform.eulerAngles);
        DestroyEntity();
        GameMain.Instance.balls.Remove(this);
        if (this == GameMain.Instance.Player)
        {
            GameMain.Instance.GameReborn();
        }
    }

    /// <summary>
    /// 加速一段时间
    /// </summary>
    internal void SpeedUp()
    {
        speedUpEnd = Time.time + speedUpTime;
    }

    private void Update()
    {
        if (!GameMain.Instance.IsGameing)
            return;
        if (Level != level)
        {
            ChangeLevel();
        }
        float throttle = 1;
        float rotate;
        if (this == GameMain.Instance.Player)
        {
            throttle = controller.GetMoveThrottle();
            rotate = controller.GetRotateY();
        }
        else
        {
            rotate = AIRotate();
        }
        transform.Rotate(0, rotate * rotateSpeed * Time.deltaTime, 0);
        float nowSpeed = Time.time < speedUpEnd ? speed * speedUpScale : speed;
        transform.position += transform.forward * (nowSpeed * throttle * Time.deltaTime);
    }

    /// <summary>
    /// Scales the ball to its level; the player's level-up is shown.
    /// </summary>
    private void ChangeLevel()
    {
        float grade = ApplicationMain.Instance.RadiusGradeScale;
        if (Level > level && this == GameMain.Instance.Player)
        {
            UpLevelManager.Instance.UpLevel();
            UI_GamePlay.instance.AddScore(grade * (Level - level), transform.position);
        }
        level = Level;
        transform.localScale = baseScale + Vector3.one * (grade * (level - 1));
    }

    /// <summary>
    /// Turns toward the best point that Analyzed sees, or away from it when it is a danger, at up to
    /// full turn once the gap reaches 10 degrees.
    /// </summary>
    private float AIRotate()
    {
        List<AnalyzePoint> points = Analyzed.Instance().Watched(this, watchDistance);
        if (points.Count == 0)
            return 0;
        Vector3 direction = points[0].Target.position - transform.position;
        direction.y = 0;
        if (points[0].State == AnalyzePoint.AnalyzedState.runAway)
            direction = -direction;
        return Mathf.Clamp(Vector3.SignedAngle(transform.forward, direction, Vector3.up) / 10, -1, 1);
    }

    /// <summary>
    /// A free animal joins; a ball more than one level below is eaten.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        Animals animals = other.GetComponent<Animals>();
        if (animals != null && !animals.IsEnabled)
        {
            FollowerTarget.AddContent(animals);
        }
        Ball ball = other.GetComponent<Ball>();
        if (ball != null && Level - ball.Level > 1)
        {
            Eat(ball);
        }
    }

    /// <summary>
    /// The death count goes up before the tip, so the round's first kill reads as first blood, and
    /// the tip comes before the crash, while the victim is still who it was.
    /// </summary>
    private void Eat(Ball ball)
    {
        GameMain.Instance.GameDeadNum++;
        TipManager.Instance.AddTip(this, ball);
        ball.Crash();
        if (this == GameMain.Instance.Player)
        {
            GameMain.Instance.playerKillCount++;
            UI_GamePlay.instance.Killtip(GameMain.Instance.playerKillCount);
        }
    }

    /// <summary>
    /// An AI ball gets a pointer while off screen.
    /// </summary>
    private void OnBecameInvisible()
    {
        if (this != GameMain.Instance.Player)
        {
            MonsterIndicator.Instance.OnScreen(true, this);
        }
    }

    private void OnBecameVisible()
    {
        if (this != GameMain.Instance.Player)
        {
            MonsterIndicator.Instance.OnScreen(false, this);
        }
    }
}
