using UnityEngine;

/// <summary>
/// 爱心特效，由UpLevelManager池化
/// </summary>
public class Heart : MonoBehaviour
{
    /// <summary>
    /// 重置为隐藏
    /// </summary>
    public void Init()
    {
        gameObject.SetActive(false);
    }
}
