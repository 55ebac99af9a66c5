/*
 * Animates UI icons that fly to a target and, as each one lands, adds one to a shown gold count or
 * experience bar. Which of the two is chosen by this object's name. Icons are pooled: CreatGold
 * takes free icons from UnGold or clones the item template, and gives each a paused 0.5 s move to
 * the target that ends in AddGold. MoveRemoveGold then lets Update launch queued icons one at a
 * time every 0.1 s. OnEnable returns unlaunched icons to the pool and reloads both counters from
 * GameSave; Stop shows the saved values at once.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GoldMgr : MonoBehaviour
{
    [SerializeField]
    private GameObject item;
    [SerializeField]
    private RectTransform target;
    [SerializeField]
    private Text goldText;
    [SerializeField]
    private Image FillAmout;
    [SerializeField]
    private Image nowLevel;
    private Tweener tweenerGold;
    /// <summary>
    /// UseGold holds icons waiting to fly, in launch order; UnGold holds icons free for reuse.
    /// </summary>
    public List<GameObject> UseGold = new List<GameObject>();
    public List<GameObject> UnGold = new List<GameObject>();
    /// <summary>
    /// 当前经验
    /// </summary>
    private int nowEXP;
    /// <summary>
    /// 当前金币
    /// </summary>
    private int nowGold;

    void Start()
    {

    }
    void OnEnable()
    {
        // Icons still queued from the last time are moved back to the free pool, because their
        // flights never started.
        if (UseGold.Count > 0)
        {
            for (int i = 0; i < UseGold.Count; i++)
            {
                UnGold.Add(UseGold[i]);
            }
            UseGold.Clear();
        }

        // Stop snaps the display; tweenerGold is null until CreatGold has run once.
        Stop();
        nowGold = GameSave.Instance.GoldCount;
        nowEXP = GameSave.Instance.Exp;
    }
    private void OnDisable()
    {
    }

    /// <summary>
    /// starTime is when the last icon was launched, or when MoveRemoveGold was last called.
    /// </summary>
    float starTime;
    bool StartRemoveGold;
    void Update()
    {
        if (StartRemoveGold)
        {
            if (UseGold.Count == 0)
            {
                StartRemoveGold = false;
                return;
            }
            // Update launches at most one icon per frame. With CreatGold(3), icons leave about
            // 0.1, 0.2 and 0.3 s later, rounded up to frame times, and each lands 0.5 s after it
            // leaves.
            if (Time.time - starTime > 0.1f)
            {
                starTime = Time.time;
                GameObject go = UseGold[0];

                // The tween was created paused and not auto-killed, so DOPlay starts it here.
                go.GetComponent<RectTransform>().DOPlay();
                UseGold.RemoveAt(0);
                // The icon counts as free as soon as it starts flying, so a CreatGold call during
                // the flight can take it again, killing that flight first.
                UnGold.Add(go);
            }
        }
    }

    public void CreatGold(int count)
    {
        for (int i = 0; i < count; i++)
        {
            GameObject go;
            if (UnGold.Count > 0)
            {
                go = UnGold[0];
                UnGold.RemoveAt(0);
                UseGold.Add(go);
            }
            else
            {
                // The pool is empty, so the template is cloned as a child of this object.
                go = Instantiate(item, transform);
                UseGold.Add(go);
            }
            go.SetActive(true);
            RectTransform GoRt = go.GetComponent<RectTransform>();
            // A reused icon is put back at the template's anchored position, so every flight
            // starts from the same spot.
            GoRt.anchoredPosition3D = item.GetComponent<RectTransform>().anchoredPosition3D;
            // An earlier tween of the icon, flying or queued, is killed, so it neither moves the
            // icon nor counts it.
            GoRt.DOKill();

            // The Vector2 keeps only x and y of the target's world position, so the icon flies to
            // that point at z = 0.
            Vector2 pos = target.position;
            // tweenerGold ends up holding only the last icon's tween, and that is the one Stop
            // pauses.
            tweenerGold = GoRt.DOMove(pos, 0.5f);
            tweenerGold.Pause().SetAutoKill(false).OnComplete(AddGold);
            // Setting it as the last sibling draws the icon above its siblings in the UI.
            go.transform.SetAsLastSibling();
        }
        // This restarts the launch timer, so calling CreatGold again while icons are launching
        // delays the next launch by another 0.1 s.
        MoveRemoveGold();
    }
    /// <summary>
    /// Only an object named exactly "GoldAnm" counts as gold; any other name means experience.
    /// </summary>
    public TweenType Type { get { return gameObject.name == "GoldAnm" ? TweenType.Gold : TweenType.EXP; } }
    public enum TweenType
    {
        Gold=0,EXP=1
    }

    public void MoveRemoveGold()
    {
        StartRemoveGold = true;
        starTime = Time.time;
    }

    /// <summary>
    /// Runs once per landed icon and adds one to the local counter, not to GameSave.
    /// </summary>
    private void AddGold()
    {
        switch (Type)
        {
            case TweenType.Gold:
                this.nowGold++;
                goldText.text = this.nowGold.ToString();
                break;
            case TweenType.EXP:
                nowEXP++;
                // Example: nowEXP 30 with ExpLimit 60 gives fill 0.5, so the sprite at index Level
                // - 1 is used. At 60, fill reaches 1 and index Level is used. The cast to float
                // stops integer division from rounding fill to 0.
                float fill = (float)nowEXP / GameSave.Instance.GetLevel().ExpLimit;
                FillAmout.fillAmount = fill;
                if (fill >= 1)
                {
                    nowLevel.sprite = LevelImageConfig.Instance.levelImage[GameSave.Instance.GetLevel().Level];
                }
                else
                {
                    nowLevel.sprite = LevelImageConfig.Instance.levelImage[GameSave.Instance.GetLevel().Level - 1];
                }
                break;
        }
    }

    /// <summary>
    /// Stop reads GameSave directly and does not reset nowGold or nowEXP, which are reloaded only
    /// by OnEnable.
    /// </summary>
    public void Stop()
    {
        if (tweenerGold != null) tweenerGold.Pause();
        switch (Type)
        {
            case TweenType.Gold:
                goldText.text = GameSave.Instance.GoldCount + "";
                break;
            case TweenType.EXP:
                float fill = (float)GameSave.Instance.Exp / GameSave.Instance.GetLevel().ExpLimit;
                FillAmout.fillAmount = fill;
                if (fill >= 1)
                {
                    nowLevel.sprite = LevelImageConfig.Instance.levelImage[GameSave.Instance.GetLevel().Level];
                }
                else
                {
                    nowLevel.sprite = LevelImageConfig.Instance.levelImage[GameSave.Instance.GetLevel().Level - 1];
                }
                break;
        }
    }
}
