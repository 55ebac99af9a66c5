/*
 * Switches the objects in light one at a time, one every timeLimit seconds. After the last object,
 * display flips, so the next pass turns them off in the same order, and the cycle repeats.
 * OnEnable restarts the timer.
 */
using UnityEngine;

class UI_Loading : AUIBase
{
    public GameObject[] light;
    private float time;
    private int index = 0;
    public float timeLimit;
    private bool display = true;
    // Use this for initialization
    void Start()
    {

    }

    private void OnEnable()
    {
        time = Time.time;
    }
    // Update is called once per frame
    void Update()
    {
        if (Time.time - time < timeLimit)
        {
            light[index].SetActive(display);
        }
        else
        {
            time = Time.time;
            index++;
            if (index >= light.Length)
            {
                display = !display;
                index = 0;
            }
        }
    }

}
