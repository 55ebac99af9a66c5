using UnityEngine;

/// <summary>
/// 实体基类：由创建它的EntityManager池化
/// </summary>
public abstract class AEntity : MonoBehaviour
{
    /// <summary>
    /// 创建它的管理器，DestroyEntity把它交还到这里
    /// </summary>
    internal EntityManager manager;

    /// <summary>
    /// 每次从池中取出并激活后调用
    /// </summary>
    internal abstract void Init();

    /// <summary>
    /// 回收进池之前调用
    /// </summary>
    internal abstract void OnDestroyed();

    internal void DestroyEntity()
    {
        manager.Destory(this);
    }
}
