using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 模式选择: a mode button saves the play mode and returns to the start screen, showing the
/// player's ball again.
/// </summary>
internal class UI_GameModel : AUIBase
{
    [SerializeField] private Button classic;
    [SerializeField] private Button solo;

    private void Awake()
    {
        classic.onClick.AddListener(() => Choose(PlayModel.Classic));
        solo.onClick.AddListener(() => Choose(PlayModel.Solo));
    }

    private void Choose(PlayModel model)
    {
        GameSave.Instance.GameModel = model;
        UIManager.Instance.CloseUI("UI_GameModel");
        GameMain.Instance.Player.gameObject.SetActive(true);
        UIManager.Instance.GetUI("UI_GameStart", true);
    }
}
