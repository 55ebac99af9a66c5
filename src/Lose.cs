using UnityEngine;

/// <summary>
/// 失去特效，由UpLevelManager池化
/// </summary>
public class Lose : MonoBehaviour
{
    /// <summary>
    /// 重置为隐藏
    /// </summary>
    public void Init()
    {
        gameObject.SetActive(false);
    }
}
