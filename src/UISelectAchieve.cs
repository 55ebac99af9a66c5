using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 成就进度 (prefab UI_Achieve): how far a locked skin is from its unlock.
/// </summary>
internal class UISelectAchieve : AUIBase
{
    [SerializeField] private Text instruct;//解锁说明
    [SerializeField] private Image progress;//进度条
    [SerializeField] private Text progressText;//进度，如 3/10
    [SerializeField] private Image icon;//皮肤图标
    [SerializeField] private Button closeBtn;

    private void Awake()
    {
        closeBtn.onClick.AddListener(Close);
    }

    public void Select(string text, float value, string label, Sprite sprite)
    {
        instruct.text = text;
        progress.fillAmount = value;
        progressText.text = label;
        icon.sprite = sprite;
    }
}
