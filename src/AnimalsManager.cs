/*
 * Pools animals for the scene: Awake stores the single static instance and builds one
 * EntityManager from the asset, Creat takes an animal from that pool under this object, and
 * GetSize reads the asset's renderer bounds. Awake must run before any Creat call.
 */
using UnityEngine;

/// <summary>
/// 动物池
/// </summary>
public class AnimalsManager : MonoBehaviour
{
    private static AnimalsManager _instance;
    public static AnimalsManager Instance { get { return _instance; } }
    [SerializeField]
    private Animals asset;
    private EntityManager manager;

    private void Awake()
    {
        _instance = this;
        manager = new EntityManager(asset);
    }

    /// <summary>
    /// 动物模型的大小
    /// </summary>
    internal Vector3 GetSize()
    {
        return asset.MR.bounds.size;
    }

    internal Animals Creat(Vector3 position, Vector3 angles)
    {
        return manager.Creat(transform, position, angles) as Animals;
    }
}
