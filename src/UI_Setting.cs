/*
 * Settings panel with paired on/off buttons for voice and music. Each pair shows only the button
 * that matches the saved flag, and clicking it writes the opposite value to GameSave and then
 * refreshes the pair. The view is refreshed again every time the panel is enabled. The exit button
 * closes the panel through UIManager.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

internal class UI_Setting : AUIBase
{
    [SerializeField]
    private Button[] voice = new Button[2];

    [SerializeField]
    private Button[] music = new Button[2];

    [SerializeField]
    private Button[] shock = new Button[2];

    [SerializeField]
    private Button exit;

    [SerializeField]
    private Button rate;

    private void OnEnable()
    {
        Init();
    }

    private void Start()
    {
        voice[0].onClick.AddListener(() =>
        {
            GameSave.Instance.GameVoice = false;
            Init();
        });

        voice[1].onClick.AddListener(() =>
        {
            GameSave.Instance.GameVoice = true;
            Init();
        });

        music[0].onClick.AddListener(() =>
        {
            GameSave.Instance.GameMusic = false;
            Init();
        });

        music[1].onClick.AddListener(() =>
        {
            GameSave.Instance.GameMusic = true;
            Init();
        });

        exit.onClick.AddListener(OnExit);

        rate.onClick.AddListener(OnRate);

        InternationalizationFit();
    }

    private void Init()
    {
        // Index 0 is visible while the flag is on and switches it off; index 1 is the reverse.
        voice[0].gameObject.SetActive(GameSave.Instance.GameVoice);
        voice[1].gameObject.SetActive(!GameSave.Instance.GameVoice);

        music[0].gameObject.SetActive(GameSave.Instance.GameMusic);
        music[1].gameObject.SetActive(!GameSave.Instance.GameMusic);
    }

    private void OnExit()
    {
        // Going through CloseUI runs Close, so any onClose fires before the panel hides.
        UIManager.Instance.CloseUI("UI_Setting");
    }

    private void OnRate()
    {
        string tips = "感谢您的支持！";
    }

    private void Rate(bool result)
    {
    }

    /// <summary>
    /// 国际化顺应性
    /// </summary>
    private void InternationalizationFit()
    {
        // Needs a child named Title with a Text component.
        transform.Find("Title").GetComponent<Text>().text = "暂停";
    }
}
