using UnityEngine;

/// <summary>
/// 实体接口，管理实体（object，子弹，角色，）
/// </summary>
/// <typeparam T="c#类"></typeparam>
interface IEntityManager<T>
{
    /// <summary>
    /// 创建实体
    /// </summary>
    /// <returns></returns>
    T Creat();

    /// <summary>
    /// 创建实体作为父级的副本
    /// </summary>
    /// <param name="parent"></param>
    /// <returns></returns>
    T Creat(Transform parent);

    /// <summary>
    /// 创建任何作为父级的副本
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="angles"></param>
    /// <param name="postion"></param>
    /// <returns></returns>
    T Creat(Transform parent, Vector3 position, Vector3 angles);

    /// <summary>
    /// 销毁T
    /// </summary>
    void Destory(T entity);
}
