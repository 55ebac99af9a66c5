using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 实体池：复用回收的副本，没有时复制资源
/// </summary>
class EntityManager : IEntityManager<AEntity>
{
    private AEntity asset;
    private List<AEntity> pool = new List<AEntity>();
    /// <summary>
    /// 正在使用的实体
    /// </summary>
    internal List<AEntity> inUse = new List<AEntity>();

    public EntityManager(AEntity asset)
    {
        this.asset = asset;
    }

    public AEntity Creat()
    {
        return Creat(null);
    }

    public AEntity Creat(Transform parent)
    {
        return Creat(parent, Vector3.zero, Vector3.zero);
    }

    /// <summary>
    /// Places the entity at a world position and rotation under parent, activates it, then runs
    /// Init.
    /// </summary>
    public AEntity Creat(Transform parent, Vector3 position, Vector3 angles)
    {
        AEntity entity;
        if (pool.Count > 0)
        {
            entity = pool[0];
            pool.RemoveAt(0);
            entity.transform.SetParent(parent);
        }
        else
        {
            entity = Object.Instantiate(asset, parent);
            entity.manager = this;
        }
        entity.transform.position = position;
        entity.transform.eulerAngles = angles;
        entity.gameObject.SetActive(true);
        inUse.Add(entity);
        entity.Init();
        return entity;
    }

    public void Destory(AEntity entity)
    {
        entity.OnDestroyed();
        entity.gameObject.SetActive(false);
        inUse.Remove(entity);
        pool.Add(entity);
    }

    /// <summary>
    /// Iterates a copy, since Destory takes each entity out of inUse.
    /// </summary>
    internal void DestoryAll()
    {
        foreach (AEntity entity in new List<AEntity>(inUse))
        {
            Destory(entity);
        }
    }
}
