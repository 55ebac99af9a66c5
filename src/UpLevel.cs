/*
 * Shows the player's current level for showTime seconds after each ShowLevel, then Update hides
 * it. Init hides it and clears the timer.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 升级提示：显示玩家新等级一段时间
/// </summary>
public class UpLevel : MonoBehaviour
{
    [SerializeField]
    private Text levelText;
    [SerializeField]
    private float showTime = 1.5f;
    private float time;

    public void Init()
    {
        time = 0;
        gameObject.SetActive(false);
    }

    public void ShowLevel()
    {
        levelText.text = "升级 Lv" + GameMain.Instance.Player.Level;
        time = showTime;
        gameObject.SetActive(true);
    }

    private void Update()
    {
        // Counts in scaled time, so the banner stays up while the game is paused.
        time -= Time.deltaTime;
        if (time <= 0)
        {
            gameObject.SetActive(false);
        }
    }
}
