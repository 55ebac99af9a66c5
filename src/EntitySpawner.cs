/*
 * Keeps at most one entity, made through ItemManager at this object's position and rotation. Show
 * makes one only when none is held and creation is allowed; Clean destroys it, while Disconnect
 * just forgets it.
 */
using UnityEngine;

public class EntitySpawner : MonoBehaviour
{
    [SerializeField]
    AEntity aEntity;//player or gift

    internal void Show(int id)
    {
        if (aEntity == null && ItemManager.Instance.IsCanCreat)
        {
            aEntity = ItemManager.Instance.Creat(id, transform.position, transform.eulerAngles);
        }
    }

    internal void Clean()
    {
        if (aEntity != null)
        {
            aEntity.DestroyEntity();
            aEntity = null;
        }
    }
    /// <summary>
    /// 只有在Entity离开区域的时候调用
    /// </summary>
    internal void Disconnect()
    {
        // The entity is not destroyed here, so it stays in the scene while a later Show may create
        // another one.
        if (aEntity != null)
        {
            aEntity = null;
        }
    }

}
