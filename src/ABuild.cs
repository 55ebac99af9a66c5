/*
 * Base for physics-driven structures that gives access to their Rigidbody, a center-of-mass offset
 * set in the inspector, and the averaged center of their box colliders.
 */
using UnityEngine;
abstract class ABuild : AEntity
{
    public bool used;
    [SerializeField]
    private Vector3 centerOfMass = Vector3.zero;
    public Rigidbody Rigidbody { get { return GetComponent<Rigidbody>(); } }
    internal Vector3 CenterOfMass
    {
        get { return centerOfMass; }
    }
    private Vector3 boxCenter;
    public Vector3 BoxCenter
    {
        get
        {
            BoxCollider[] bcs = GetComponentsInChildren<BoxCollider>();
            boxCenter = Vector3.zero;
            foreach (BoxCollider bc in bcs)
            {
                boxCenter += bc.center;
            }
            // Each collider's center is local to that collider, and the sum is divided by the
            // collider count: centers (0,1,0) and (0,3,0) give (0,2,0).
            boxCenter = boxCenter / bcs.Length;
            return boxCenter;
        }
    }
}
