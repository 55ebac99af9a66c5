using UnityEngine;

/// <summary>
/// 容器接口
/// </summary>
public interface IContainer
{
    /// <summary>
    /// 添加内容物IContent
    /// </summary>
    /// <param name="content"></param>
    /// <returns></returns>
    bool AddContent(IContent content);
    /// <summary>
    /// 在容器中删除该内容物
    /// </summary>
    /// <param name="content"></param>
    /// <returns></returns>
    bool RemoveContent(IContent content);
    /// <summary>
    /// 获取容器内部所有内容物
    /// </summary>
    IContent[] GetContent();

    /// <summary>
    /// 获取容器的世界坐标
    /// </summary>
    /// <returns></returns>
    Vector3 GetWorldPostation();
}
