/*
 * Pools Ball entities, one EntityManager for each id in the ball table. Each pool's template is a
 * clone of that row's model, kept inactive under this object. Creat takes a ball, stamps it with
 * area info built from the save name and raises OnCreatPlayer. CreatCarFormID takes a ball with no
 * area info and no event. DestoryAll raises OnDestroyplayer for each live ball and crashes it.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 场景物件管理
/// </summary>
public class PlayerManager : MonoBehaviour
{
    /// <summary>
    /// 单例
    /// </summary>
    static PlayerManager _instance;
    internal static PlayerManager Instance { get { return _instance; } }
    /// <summary>
    /// 物体类
    /// </summary>
    private Dictionary<int, EntityManager> managers;
    internal Dictionary<int, EntityManager> Managers
    {
        get
        {
            if (managers == null)
            {
                managers = new Dictionary<int, EntityManager>();
                // The managers are built on first access, so the table must be loaded by then.
                foreach (int id in TableManager<Tables, TableManagerConfig>.Instance.GetTableIDs(Tables.ball))
                {
                    var item = TableManager<Tables, TableManagerConfig>.Instance.GetTableItem(Tables.ball, id) as HoleTable;
                    var player = item.Model;
                    // The pool gets a hidden clone of the table's model as its template, not the
                    // table asset itself.
                    player = Instantiate(player, this.transform);
                    Ball model = player.GetComponent<Ball>();
                    player.SetActive(false);
                    managers.Add(id, new EntityManager(model));
                }
            }

            return managers;
        }
    }

    internal List<Ball> InUseHoles(int id)
    {
        // ConvertAll returns a new list; any entry that is not a Ball becomes null.
        return Managers[id].inUse.ConvertAll<Ball>((aEntity) => { return aEntity as Ball; });
    }

    #region UnityCall
    internal GameEvent OnCreatPlayer;
    internal GameEvent OnDestroyplayer;
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }

    }
    public void Init()
    {

    }
    void Update()
    {
    }
    #endregion

    #region API

    internal Ball Creat(int id, Vector3 position, Vector3 angles)
    {
        Ball entity = Managers[id].Creat(this.transform, position, angles) as Ball;
        // Every ball gets the same area info: 0, china, and the current save name.
        AreaPerson areaPerson = new AreaPerson(0, AreaCountry.china, GameSave.Instance.SaveName);
        entity.AreaInfo = areaPerson;

        if (OnCreatPlayer != null) OnCreatPlayer();
        return entity;
    }

    /// <summary>
    /// velocity is ignored.
    /// </summary>
    internal Ball Creat(int id, Vector3 position, Vector3 angles, Vector3 velocity)
    {
        Ball entity = Creat(id, position, angles);

        return entity;
    }

    internal void DestoryAll()
    {
        foreach (var id in Managers.Keys)
        {
            // InUseHoles returns a copy, so changes to inUse during Crash cannot break this loop.
            foreach (Ball item in InUseHoles(id))
            {
                Destory(item);
            }
        }
    }

    void Destory(Ball entity)
    {
        if (OnDestroyplayer != null)
        {
            OnDestroyplayer();
        }
        // The ball is crashed rather than handed straight back to its pool.
        entity.Crash();
    }

    internal Ball CreatCarFormID(int id)
    {
        Ball entity = Managers[id].Creat(this.transform, Vector3.zero, Vector3.zero) as Ball;

        return entity;
    }

    internal Ball CreatCarFormID(int id, Transform trans)
    {
        // The ball is placed under trans instead of this object.
        Ball entity = Managers[id].Creat(trans, Vector3.zero, Vector3.zero) as Ball;

        return entity;
    }

    #endregion

}
