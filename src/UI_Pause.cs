using GameUtils;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 暂停界面. Time stands still from Init until the screen closes. Continue only closes it; lobby
/// and restart close it first, so the round's callback runs with time going again.
/// </summary>
internal class UI_Pause : AUIBase
{
    private GameEvent GoLobby;
    private GameEvent GoRestart;

    private Button continueBtn;
    private Button returnBtn;
    private Button restartBtn;

    private void Awake()
    {
        continueBtn = transform.Find("ContinueBtn").GetComponent<Button>();
        returnBtn = transform.Find("ReturnBtn").GetComponent<Button>();
        restartBtn = transform.Find("RestartBtn").GetComponent<Button>();

        continueBtn.onClick.AddListener(Close);
        returnBtn.onClick.AddListener(GoMianClick);
        restartBtn.onClick.AddListener(RestartClick);
    }

    public void Init(GameEvent goLobby, GameEvent goRestart)
    {
        GoLobby = goLobby;
        GoRestart = goRestart;
        onClose = ResetPause;
        TimeScale.Pasue = true;
    }

    private void GoMianClick()
    {
        Close();
        GoLobby();
    }

    private void RestartClick()
    {
        Close();
        GoRestart();
    }

    private void ResetPause()
    {
        TimeScale.Pasue = false;
    }
}
