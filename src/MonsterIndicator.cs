/*
 * Keeps an on-screen pointer for each ball reported off screen, keyed by the integer parsed from
 * the ball's object name. OnScreen(true) takes a pooled pointer and fills an IndicatorMonster with
 * the camera, canvas size and player. It also attaches a VisibleOrInvisible to the ball's body.
 * OnScreen(false) or Dispose removes both entries. Update drives every tracked IndicatorMonster
 * each frame. The player transform is copied into each entry when it is created, so OnstartPlayer
 * affects only entries made afterwards.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MonsterIndicator : MonoBehaviour
{
    public Transform player;
    public Camera uiCam;
    private RectTransform canvasRect;
    private static MonsterIndicator _instance;
    public int disFromPlayer = 10;

    /// <summary>
    /// Shares keys with outScreenMonsters; entries are added together in OnScreen and removed
    /// together in Dispose.
    /// </summary>
    private Dictionary<int, VisibleOrInvisible> visibleOrs = new Dictionary<int, VisibleOrInvisible>();

    [SerializeField]
    private List<Transform> indicatorList = new List<Transform>();

    [SerializeField]
    public Dictionary<int, IndicatorMonster> outScreenMonsters = new Dictionary<int, IndicatorMonster>();

    public static MonsterIndicator Instance
    {
        get
        {
            return _instance;
        }
    }

    private void Awake()
    {
        // Only the first instance sets the singleton and builds the template pointer, which
        // becomes pool slot 0 and starts inactive.
        if (_instance == null)
        {
            _instance = this;
            canvasRect = GameObject.Find("Canvas").GetComponent<RectTransform>();
            uiCam = GameObject.Find("UICamera").GetComponent<Camera>();
            var asset = Resources.Load<GameObject>("UI/Pointer");
            var obj = GameObject.Instantiate(asset, this.transform);

            obj.SetActive(false);
            indicatorList.Add(obj.transform);
        }
    }

    internal bool OnstartPlayer(Transform mplayer)
    {
        player = mplayer;
        return true;
    }

    internal void Dispose(Ball enermy)
    {
        var monst = enermy.transform;
        // Ball object names must parse as integers, or int.Parse throws.
        var name = int.Parse(monst.name);

        if (outScreenMonsters.ContainsKey(name))
        {
            Destroy(visibleOrs[name]);
            visibleOrs.Remove(name);

            outScreenMonsters[name].Dispose();
            outScreenMonsters.Remove(name);
        }
    }

    private void Update()
    {
        foreach (var item in outScreenMonsters)
        {
            item.Value.Update();
        }
    }

    /// <summary>
    /// A pointer named "-1" counts as free, and the first free index is returned. Otherwise slot 0
    /// is cloned under the same parent with unit scale, named "-1", appended, and its new last
    /// index is returned. For example, with three pointers all in use, the clone gets index 3. The
    /// ball parameter is not read.
    /// </summary>
    private int GetNoUseIndicator(Ball ball)
    {
        for (int i = 0, count = indicatorList.Count; i < count; i++)
        {
            if (indicatorList[i].name.CompareTo("-1") == 0)//有没有已经创建好，但没用的。
            {
                return i;
            }
        }

        var temp = GameObject.Instantiate(indicatorList[0]);//default first clone.
        temp.SetParent(indicatorList[0].parent);
        temp.localScale = Vector3.one;
        temp.name = "-1";
        indicatorList.Add(temp);

        return indicatorList.Count - 1;//最后添加一个，这个索引。
    }


    internal void OnScreen(bool outScreen, Ball ball)
    {
        var monst = ball.transform;

        var name = int.Parse(monst.name);
        if (outScreen)
        {
            // A ball that is already tracked is skipped, so repeated off-screen reports do not
            // take a second pointer.
            if (!outScreenMonsters.ContainsKey(name))
            {
                IndicatorMonster indic = new IndicatorMonster();
                indic.monst = monst;
                var indicator = indicatorList[GetNoUseIndicator(ball)];
                // Renaming the pointer to the ball's id marks it as in use, so GetNoUseIndicator
                // will not hand it out again.
                indicator.name = name.ToString();
                indicator.gameObject.SetActive(true);
                indicator.GetComponentInChildren<Text>().text = NameManager.Instance.GetName(ball);
                indic.indicator = indicator;
                indic.player = player;
                indic.uiCam = uiCam;
                // The canvas size is captured once here; later canvas resizes do not reach
                // existing entries.
                indic.width = canvasRect.sizeDelta.x;
                indic.height = canvasRect.sizeDelta.y;
                indic.parent = this.transform as RectTransform;
                indic.disFromPlayer = disFromPlayer;
                outScreenMonsters.Add(name, indic);
                //添加可见属性
                var com = ball.GetBody().AddComponent<VisibleOrInvisible>();
                com.Mark = indicator;
                visibleOrs.Add(name, com);
            }
        }
        else
        {
            Dispose(ball);
        }
    }
}
