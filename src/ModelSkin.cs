/*
 * Entity that exposes a mesh filter and renderer assigned in the inspector; its lifecycle hooks do
 * nothing.
 */
using UnityEngine;
class ModelSkin : AEntity
{
    [SerializeField]
    private MeshFilter mf;
    public MeshFilter MF { get { return mf; } }
    [SerializeField]
    private MeshRenderer mr;
    public MeshRenderer MR { get { return mr; } }
    internal override void Init()
    {
    }
    internal override void OnDestroyed()
    {
    }
}
