/*
 * Drives one skin slot. OnEnable sets which buttons show for the locked or unlocked state and
 * loads the sprite "Skin/"+ID. The gold button deducts the number shown on it from the saved gold,
 * marks the skin unlocked and raises UpdateGold. An unlocked skin's button applies the skin to
 * "TempScene/Ball". A locked achievement skin opens the achievement panel with its progress.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinInfo : MonoBehaviour
{
    [SerializeField]
    private Button Skin;
    [SerializeField]
    private Button achieve;
    [SerializeField]
    private Button gold;
    [SerializeField]
    private GameObject show;
    internal bool isAchieve;
    private GameObject skinBall;
    public bool isUnlock;
    public string instruct;
    public int unlockPoint;
    public int ID;
    public int nowPoint;
    public GameEvent UpdateGold;
    private void Awake()
    {
        gold.onClick.AddListener(Pay);
        skinBall = GameObject.Find("TempScene/Ball");
    }

    private void OnEnable()
    {
        // The gold button is toggled here only for IDs 2 to 8; other IDs keep their current state.
        if (ID<9&&ID>1)
        {
            gold.gameObject.SetActive(!isUnlock);
        }
        Unlockinfo();
        Skin.GetComponent<Image>().sprite = Resources.Load<Sprite>("Skin/"+ID);
    }

    void Pay()
    {
        // The price is parsed from the button's text, and a non-number throws. A price equal to
        // the gold count is allowed.
        if (int.Parse(gold.GetComponentInChildren<Text>().text) > GameSave.Instance.GoldCount)
        {
            UI_Tips tips = (UI_Tips)UIManager.Instance.GetUI("UI_Tips", true);
            tips.ShowText("金币不足");
        }
        else
        {
            GameSave.Instance.GoldCount -=int.Parse( gold.GetComponentInChildren<Text>().text);
            UI_Tips tips = (UI_Tips)UIManager.Instance.GetUI("UI_Tips", true);
            tips.ShowText("解锁成功");
            if (UpdateGold!=null)
            {
                UpdateGold();
            }
            // The unlock is kept only in this component's field here; nothing in this method
            // persists it.
            isUnlock = true;
            Unlockinfo();
            show.SetActive(true);
        }
    }

    void ChangeSkin()
    {
        show.SetActive(false);
        SkinChangeManager.Instance.ChangeSkin(skinBall, SkinChangeManager.Instance.GetSkin(ID));
    }
    void Unlockinfo()
    {
        if (isUnlock)
        {
            Debug.Log(isUnlock+""+ID);
            Skin.gameObject.SetActive(isUnlock);
            gold.gameObject.SetActive(!isUnlock);
            achieve.gameObject.SetActive(!isUnlock);
            show.SetActive(!isUnlock);
            // Removing before adding keeps a single ChangeSkin listener, even though Unlockinfo
            // runs on every enable and after each purchase.
            Skin.onClick.RemoveListener(ChangeSkin);
            Skin.onClick.AddListener(ChangeSkin);
        }
        else
        {
            if (isAchieve)
            {
                achieve.onClick.RemoveListener(OpenAchievement);
                achieve.onClick.AddListener(OpenAchievement);
            }
            else
            {
                Skin.gameObject.SetActive(true);
                achieve.gameObject.SetActive(true);
            }
        }
    }
    void OpenAchievement()
    {
        UISelectAchieve select = (UISelectAchieve)UIManager.Instance.GetUI("UI_Achieve", true);
        // Float division gives progress: 3 of 10 points is 0.3. An unlockPoint of 0 yields
        // infinity or NaN.
        float val = (float)nowPoint / unlockPoint;
        select.Select(instruct,val,nowPoint.ToString()+"/"+unlockPoint.ToString(),
            Resources.Load<Sprite>("Skin/" + ID));
    }
}
