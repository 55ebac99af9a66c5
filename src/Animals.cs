using UnityEngine;

/// <summary>
/// 动物：空闲时可被球收集，之后跟随它；模型由ModelSkinManager换
/// </summary>
class Animals : ModelSkin, IContent
{
    /// <summary>
    /// 跟随速度
    /// </summary>
    [SerializeField]
    private float followSpeed = 20;

    public IContainer Container { get; set; }

    /// <summary>
    /// 是否正在跟随球
    /// </summary>
    internal bool IsEnabled { get { return Container != null; } }

    internal override void Init()
    {
        Container = null;
    }

    /// <summary>
    /// A follower leaves its ball when it goes back to the pool.
    /// </summary>
    internal override void OnDestroyed()
    {
        if (Container != null)
        {
            Container.RemoveContent(this);
        }
    }

    /// <summary>
    /// 淹死：不再属于场景
    /// </summary>
    internal void Drown()
    {
        GameMain.Instance.sceneManager.followerList.Remove(this);
        DestroyEntity();
    }

    private void Update()
    {
        if (Container != null)
        {
            Vector3 place = Container.GetWorldPostation() + ((FollowerTarget)Container).FollowerDic[this];
            transform.position = Vector3.MoveTowards(transform.position, place, followSpeed * Time.deltaTime);
        }
    }
}
