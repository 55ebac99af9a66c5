using UnityEngine;

/// <summary>
/// 等级图标: levelImage[i] is the badge of level i + 1; one more entry after the last level
/// serves a full bar at the top level, which shows the next image.
/// </summary>
public class LevelImageConfig : MonoBehaviour
{
    private static LevelImageConfig instance;

    public static LevelImageConfig Instance
    {
        get
        {
            return instance;
        }
    }

    public Sprite[] levelImage;

    private void Awake()
    {
        instance = this;
    }
}
