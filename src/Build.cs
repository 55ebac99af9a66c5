/*
 * A toppling structure that records its own starting local pose and that of its direct children in
 * Awake, and puts them back on reset. While alive, it and every collider-carrying descendant sit
 * on the Build layer. Update moves them all to Ruins once its up axis leans 80 degrees or more
 * from world up. Init restores only its own pose and stops its motion, while ResetPosition also
 * restores the children and makes it alive again.
 */
using UnityEngine;
class Build : ABuild
{
    private Vector3 startLocalPosition;

    private Quaternion startLocalRotation;
    private bool alive;



    public bool Alive
    {
        get { return alive; }
        set
        {
            alive = value;
            if (alive)
            {
                gameObject.layer = LayerMask.NameToLayer("Build");
                // The collider search includes inactive objects, so disabled children change layer
                // too.
                foreach (var child in GetComponentsInChildren<Collider>(true))
                {
                        child.gameObject.layer = LayerMask.NameToLayer("Build");

                }
            }
            else
            {
                gameObject.layer = LayerMask.NameToLayer("Ruins");
                foreach (var child in GetComponentsInChildren<Collider>(true))
                {
                        child.gameObject.layer = LayerMask.NameToLayer("Ruins");
                }
            }
        }
    }
    [ContextMenu("Setup")]
    public void Setup()
    {
        ResetPosition();
    }
    internal override void Init()
    {
        used = false;
        transform.localPosition = startLocalPosition;
        transform.localRotation = startLocalRotation;
        // A missing Rigidbody is added so the velocity resets below have a body to act on.
        if (!Rigidbody)
        {
            gameObject.AddComponent<Rigidbody>();
        }
        Rigidbody.velocity = Vector3.zero;
        Rigidbody.angularVelocity = Vector3.zero;
        Rigidbody.Sleep();
    }
    internal void SetCollider(bool change)
    {
        Alive = change;
    }

    private int childCount;

    private Vector3[] childPositione;
    private Quaternion[] childRotation;
    private void Awake()
    {
        childCount = transform.childCount;
        childPositione = new Vector3[childCount];
        childRotation = new Quaternion[childCount];
        for (int i = 0; i < childCount; i++)
        {
            childPositione[i] = transform.GetChild(i).localPosition;
            childRotation[i] = transform.GetChild(i).localRotation;
        }
        startLocalPosition = transform.localPosition;
        startLocalRotation = transform.localRotation;
    }
    internal void ResetPosition()
    {

        Rigidbody.Sleep();
        transform.localPosition = startLocalPosition;
        transform.localRotation = startLocalRotation;
        // Children are matched by index, so the child order must be the same as when Awake
        // captured it.
        for (int i = 0; i < childCount; i++)
        {
            transform.GetChild(i).localPosition = childPositione[i];
            transform.GetChild(i).localRotation = childRotation[i];
        }
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        Alive = true;
    }
    private void Update()
    {
        if(!Alive)
        {
            return;
        }
        // At a 30 degree tilt it stays alive, and at 85 degrees it turns to Ruins. Once dead, the
        // check is skipped until ResetPosition revives it.
        if(Mathf.Abs(Vector3.Angle(Vector3.up, transform.up)) < 80)
        {
            return;
        }
        Alive = false;
    }
    internal override void OnDestroyed()
    {
    }


}
