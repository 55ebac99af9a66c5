/*
 * Scene singleton that spawns visual effects under its own transform and keeps one EntityManager
 * per effect prefab. The manager is created on the first request and reused afterwards.
 */
using System.Collections.Generic;
using UnityEngine;
class EffectManager : MonoBehaviour
{
    private static EffectManager _instance;
    public static EffectManager Instance
    {
        get
        {
            return _instance;
        }
    }
    Dictionary<VFXEntity, EntityManager> managers;
    private void Awake()
    {
        // Only the first instance to wake becomes Instance, though every instance builds its own
        // dictionary.
        if (_instance == null)
        {
            _instance = this;
        }
        managers = new Dictionary<VFXEntity, EntityManager>();
    }
    public VFXEntity Creat(VFXEntity vfx, Vector3 worldPosition, Vector3 angle)
    {
        if (!managers.ContainsKey(vfx))
        {
            managers.Add(vfx, new EntityManager(vfx));
        }
        return (VFXEntity)managers[vfx].Creat(transform, worldPosition, angle);
    }
}
