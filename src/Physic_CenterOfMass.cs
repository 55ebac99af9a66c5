/*
 * On Start, optionally puts the Rigidbody to sleep and sets its local center of mass. In the
 * editor, draws an icon at that point in world space.
 */
using UnityEngine;
public class Physic_CenterOfMass : MonoBehaviour
{
    public Vector3 centerOfMass = Vector3.zero;
    public bool startSleep = true;

    void Start()
    {
        Rigidbody rb = GetComponent<Rigidbody>();
        if (rb != null)
        {
            if (startSleep)
                rb.Sleep();
            rb.centerOfMass = centerOfMass;
        }
    }

    void OnDrawGizmosSelected()
    {
        Gizmos.DrawIcon(transform.TransformPoint(centerOfMass), "COM", false);
    }
}
