/*
 * Shows or hides the pointer Mark as the renderer on this object enters or leaves the camera view.
 * A pointer named "-1" counts as free and is hidden when the object goes out of view. Awake finds
 * the parent Ball.
 */
using UnityEngine;
using UnityEngine.UI;

public class VisibleOrInvisible : MonoBehaviour
{
    [SerializeField]
    private GameObject Name;
    [SerializeField]
    internal Transform Mark;
    private Ball ball;
    private int id;

    private void Awake()
    {
        ball = GetComponentInParent<Ball>();
        Name = ball.gameObject;
    }

    private int ID
    {
        get
        {
            // An id of 0 counts as not yet read, so a ball named "0" is parsed on every access.
            if (id == 0)
                id = int.Parse(Name.name);
            return id;
        }
    }

    private void OnBecameVisible()
    {
        if (GameDefine.showPoint && Mark != null)
        {
            Mark.gameObject.SetActive(false);
        }
    }

    private void OnBecameInvisible()
    {
        if (GameDefine.showPoint && Mark != null && Mark.name != "-1")
        {
            Mark.gameObject.SetActive(true);
        }
        if (Mark != null && Mark.name == "-1")
        {
            Mark.gameObject.SetActive(false);
        }

    }
}
