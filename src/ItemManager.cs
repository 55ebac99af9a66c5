/*
 * Pools the scene items, with one EntityManager for each entry of items, keyed by its array index.
 * Creat takes an item from its pool, tags it with its id and raises OnCreatADiamonds; Destory
 * raises OnDestroyADiamonds and hands the item back to its pool by that id. IsCanCreat gates
 * creation, and turning it off destroys every live item.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 场景物件管理
/// </summary>
public class ItemManager : MonoBehaviour
{
    /// <summary>
    /// 单例
    /// </summary>
    static ItemManager _instance;
    internal static ItemManager Instance  { get  { return _instance; }  }
    /// <summary>
    /// 物体类
    /// </summary>
    Dictionary<int, EntityManager> managers;
    /// <summary>
    /// 物件列表
    /// </summary>
    [SerializeField]
    AItem[] items;
    /// <summary>
    /// 当前物体类型数目
    /// </summary>
    public int ItemTypeCount { get { return items.Length; } }
    /// <summary>
    /// 能否创建物件
    /// </summary>
    bool isCanCreat = false;
    internal bool IsCanCreat
    {
        set
        {
            // Only a real change acts. Switching to false destroys all items before the flag
            // drops; switching back to true recreates nothing.
            if (isCanCreat!=value)
            {
                if (!value)
                {
                    DestroyAll();
                }
                isCanCreat = value;
            }
        }
        get
        {
            return isCanCreat;
        }
    }

    #region UnityCall
    internal GameEvent OnDestroyADiamonds;
    internal GameEvent OnCreatADiamonds;
    void Awake()
    {
        // The first instance to wake stays the singleton, but a later one still builds its own
        // pools.
        if (_instance == null)
        {
            _instance = this;
        }

        managers = new Dictionary<int, EntityManager>();

        for (int i = 0; i < items.Length; i++)
        {
            // Valid ids are 0 to items.Length - 1; with any other id, Creat and Destory throw
            // KeyNotFoundException.
            managers.Add(i, new EntityManager(items[i]));
        }
    }
    void Start()
    {

    }
    void Update()
    {
    }
    #endregion

    #region API

    internal AItem Creat(int id, Vector3 position, Vector3 angles)
    {
        if (!IsCanCreat)
        {
            return null;
        }
        AItem entity = managers[id].Creat(this.transform, position, angles) as AItem;

        // The id is stored so Destory can find the pool the item came from.
        entity.id = id;

        if (OnCreatADiamonds != null) OnCreatADiamonds();

        return entity;
    }

    /// <summary>
    /// velocity is ignored; this does the same as the three-argument Creat.
    /// </summary>
    internal AItem Creat(int id, Vector3 position, Vector3 angles, Vector3 velocity)
    {
        AItem entity =Creat( id, position, angles);

        return entity;
    }

    internal void Destory(AItem entity)
    {
        if (OnDestroyADiamonds != null)
        {
            OnDestroyADiamonds();
        }
        managers[entity.id].Destory(entity);
    }

    internal void DestroyAll()
    {
        foreach (var id in managers.Keys)
        {
            // A copy of inUse is looped over, so entries removed from it during DestroyEntity
            // cannot break the loop.
            foreach (var item in new List<AEntity>(managers[id].inUse))
            {
                item.DestroyEntity();
            }
        }
    }

    internal int GetActiveCount(int id)
    {
        return 0;
    }
    #endregion

}
