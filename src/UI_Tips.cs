/*
 * Queues tip messages and shows them one at a time in a popup that scales in and out. ShowText
 * only appends to the list. Update opens the front message when yes allows it, removes it from the
 * list and clears yes. The button scales Root back down; when that finishes, yes is set again so
 * the next text can open, or the panel hides if none is waiting.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

internal class UI_Tips : AUIBase
{
    private GameEvent openUI;

    private Text content;
    private Button btn;
    private RectTransform rect;
    private List<string> texts = new List<string>();

    /// <summary>
    /// Awake sets this to true, so the first queued text opens on the next Update after it arrives.
    /// </summary>
    private bool yes = false;


    public void SetEvent(GameEvent open_ui)
    {
        openUI = open_ui;
    }

    private void OpenUI()
    {
        // The scale tween is built paused, then started through DOPlayForward on the Root
        // transform.
        var tweener = rect.DOScale(new Vector3(1, 1, 1), 0.5f);
        tweener.Pause();
        tweener.SetEase(Ease.OutElastic);
        tweener.OnStepComplete(OnOpenComplete);
        // texts[0] is safe here because Update calls OpenUI only when the list is non-empty.
        content.text = texts[0];
        texts.RemoveAt(0);
        rect.DOPlayForward();
        yes = false;
    }

    // Use this for initialization
    void Awake()
    {
        rect = transform.Find("Root") as RectTransform;
        content = transform.Find("Root/Frame/Content").GetComponent<Text>();
        btn = transform.Find("Root/Frame/Btn").GetComponent<Button>();
        btn.onClick.AddListener(Close_UI);
        yes = true;
    }

    private void OnOpenComplete()
    {
    }

    public void ShowText(string text)
    {
        Debug.Log(text);
        texts.Add(text);
    }

    /// <summary>
    /// 显示提示
    /// </summary>
    /// <param name="text"></param>
    /// <param name="taskId"></param>
    public void ShowText(string text, int taskId)
    {

        texts.Add(text);
    }

    private void Update()
    {
        if (texts.Count > 0 && yes)
        {
            OpenUI();
        }
    }

    public void Close_UI()
    {
        var tweener = rect.DOScale(new Vector3(0, 0, 0), 0.3f);
        tweener.Pause();
        tweener.OnStepComplete(OnBackComplete);
        rect.DOPlayForward();

    }

    /// <summary>
    /// 关闭完成
    /// </summary>
    private void OnBackComplete()
    {
        if (!yes)
        {
            yes = true;
        }
        if (texts.Count == 0)
        {
            // The popup hides only once no text is waiting.
            gameObject.SetActive(false);
        }
    }
}
