/*
 * Screen class with no behaviour beyond what AUIBase provides.
 */
using UnityEngine.UI;
using UnityEngine;

class UI_Welcome : AUIBase
{
    void Start()
    {
    }

    void Update()
    {
    }
  
}
