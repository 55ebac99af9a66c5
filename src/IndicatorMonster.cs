using UnityEngine;

/// <summary>
/// 屏幕外敌人的指示，字段由MonsterIndicator设置
/// </summary>
public class IndicatorMonster
{
    public Transform monst;
    public Transform indicator;
    public Transform player;
    public Camera uiCam;
    public float width;
    public float height;
    public RectTransform parent;
    /// <summary>
    /// 指示离屏幕边缘的距离
    /// </summary>
    public int disFromPlayer;

    /// <summary>
    /// Puts the pointer where the line from the screen centre to the ball meets the screen edge,
    /// disFromPlayer units inside it; parent must cover the canvas with a centred pivot.
    /// </summary>
    public void Update()
    {
        Vector2 point;
        Vector3 screen = Camera.main.WorldToScreenPoint(monst.position);
        RectTransformUtility.ScreenPointToLocalPointInRectangle(parent, screen, uiCam, out point);
        // 相机后方的点是镜像的，转回来
        if (screen.z < 0)
            point *= -1;
        float scale = Mathf.Min((width / 2 - disFromPlayer) / Mathf.Abs(point.x), (height / 2 - disFromPlayer) / Mathf.Abs(point.y));
        (indicator as RectTransform).anchoredPosition = point * scale;
    }

    /// <summary>
    /// 释放指示，名字 "-1" 表示空闲
    /// </summary>
    public void Dispose()
    {
        indicator.name = "-1";
        indicator.gameObject.SetActive(false);
    }
}
