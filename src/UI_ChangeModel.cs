using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 皮肤界面: holds the SkinInfo items. Back returns to the start screen and shows the player's
/// ball again, which the start screen hid.
/// </summary>
internal class UI_ChangeModel : AUIBase
{
    [SerializeField] private Button back;

    private void Awake()
    {
        back.onClick.AddListener(OnBack);
    }

    private void OnBack()
    {
        UIManager.Instance.CloseUI("UI_ChangeModel");
        GameMain.Instance.Player.gameObject.SetActive(true);
        UIManager.Instance.GetUI("UI_GameStart", true);
    }
}
