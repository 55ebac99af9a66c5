using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 皮肤界面: holds the SkinInfo items, whose unlocks are kept by an ACar each. Back returns to the
/// start screen and shows the player's ball again, which the start screen hid.
/// </summary>
internal class UI_ChangeModel : AUIBase
{
    [SerializeField] private Button back;

    private void Awake()
    {
        back.onClick.AddListener(OnBack);
        foreach (SkinInfo skin in GetComponentsInChildren<SkinInfo>(true))
        {
            // 金币皮肤的条件为 "Gold|1|价格"，价格取自金币按钮
            ACar car = new ACar("Gold|1|" + skin.transform.Find("Gold").GetComponentInChildren<Text>().text, skin.ID);
            if (car.IsGet())
                skin.isUnlock = true;
            skin.UpdateGold += car.UnlockingOnce;
        }
    }

    private void OnBack()
    {
        UIManager.Instance.CloseUI("UI_ChangeModel");
        GameMain.Instance.Player.gameObject.SetActive(true);
        UIManager.Instance.GetUI("UI_GameStart", true);
    }
}
