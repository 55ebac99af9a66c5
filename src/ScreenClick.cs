/*
 * Click controller that always returns full throttle and zero on every axis but yaw. Holding the
 * left mouse button gives yaw -1 on the left half of the screen and +1 on the right, and 0
 * otherwise.
 */
using UnityEngine;
public class ScreenClick : MonoBehaviour, IController
{
    private float rotateSpeed;
    public float GetMoveHorizontal()
    {
        return 0;
    }

    public float GetMoveThrottle()
    {
        return 1;
    }

    public float GetMoveVertical()
    {
        return 0;
    }

    public float GetRotateX()
    {
        return 0;
    }

    public float GetRotateY()
    {
        // Update stops while the object is inactive, so this check keeps an old rotateSpeed from
        // being returned.
        if (!gameObject.activeInHierarchy) return 0;
        return rotateSpeed;
    }

    public float GetRotateZ()
    {
        return 0;
    }

    public void OnReset()
    {
    }

    public void OnStart()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Mouse0) || Input.GetKey(KeyCode.Mouse0))
        {
            // With a 1920-pixel-wide screen, x = 900 gives -1 and x = 1000 gives +1.
            if (Input.mousePosition.x < Screen.width / 2)
            {
                rotateSpeed = -1;
            }
            else
            {
                rotateSpeed = 1;
            }
        }
        else
        {
            rotateSpeed = 0;
        }
    }
}
