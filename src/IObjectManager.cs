using UnityEngine;

/// <summary>
/// 对象管理器接口
/// </summary>
/// <typeparam name="T"></typeparam>
public interface IObjectManager<T>
{
    /// <summary>
    /// 初始化
    /// </summary>
    void Init(); 
    
    /// <summary>
    /// 创建对象
    /// </summary>
    /// <returns></returns>
    T Creat();
    
    /// <summary>
    /// 销毁对象
    /// </summary>
    /// <param name="obj"></param>
    void DestoryObject(T obj);
}
