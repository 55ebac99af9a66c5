/*
 * Keeps one map from panel name to GameObject, filled on first request from a child of this object
 * with that name or from an instantiated Resources prefab under "UI/". Awake makes the first
 * manager the shared Instance, then caches and closes every child panel so each starts hidden.
 * GetUI activates a panel and sets its sibling order, and CloseUI runs the panel's Close. The
 * touch helpers ask the EventSystem whether the mouse or any touch is over UI, so callers can tell
 * presses meant for the game world apart.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

internal class UIManager : MonoBehaviour
{

    private static UIManager instance;
    private Dictionary<string, GameObject> loadedUI = new Dictionary<string, GameObject>();
    public static UIManager Instance
    {
        get
        {
            return instance;
        }
    }

    internal Canvas Canvas
    {
        get
        { return GetComponent<Canvas>(); }
    }

    private void Awake()
    {
        // Only the first manager becomes Instance; a later one still caches and hides its own
        // children.
        if (instance == null)
        {
            instance = this;
        }
        for (int i = 0; i < transform.childCount; i++)
        {
            string name = transform.GetChild(i).gameObject.name;
            // When two children share a name, only the first, which is the one transform.Find
            // returns, is cached and closed.
            if (!loadedUI.ContainsKey(name))
            {
                LoadUI(name);
                // CloseUI goes through the panel's Close, so any onClose already set on it fires
                // here, and the panel ends inactive.
                CloseUI(name);
            }
        }
    }

    /// <summary>
    /// 加载UI
    /// </summary>
    private AUIBase LoadUI(string name)
    {
        if (!loadedUI.ContainsKey(name))
        {
            GameObject obj;
            // A child with this name wins over the prefab, and a prefab copy is renamed to the key
            // so later Find calls match it.
            if (transform.Find(name) == null)
            {
                obj = Resources.Load<GameObject>("UI/" + name);
                if (obj != null)
                {
                    obj = Instantiate(obj, transform);
                    obj.name = name;
                }
            }
            else
            {
                obj = transform.Find(name).gameObject;
            }

            // If neither a child nor a prefab exists, nothing is cached and null is returned, so
            // the next call tries again.
            if (obj != null)
            {
                loadedUI.Add(name, obj);
            }
            else
            {
                return null;
            }
        }
        // Returns null when the cached object has no AUIBase component.
        return loadedUI[name].GetComponent<AUIBase>();
    }

    /// <summary>
    /// 获得UI
    /// </summary>
    internal AUIBase GetUI(string name)
    {
        // The name must resolve to a child or a UI/ prefab, because on failure nothing is cached
        // and the lookups below throw KeyNotFoundException.
        AUIBase ui = LoadUI(name);

        if (!loadedUI[name].activeInHierarchy)
        {
            loadedUI[name].SetActive(true);
        }
        // The first sibling is drawn first, under the others; the onTop overload then moves the
        // panel last so it draws over them.
        loadedUI[name].transform.SetAsFirstSibling();
        return ui;
    }
    /// <summary>
    /// 判断ui是否打开
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    internal bool IsOpend(string name)
    {
        try
        {
           // A name that was never loaded throws in the lookup and is caught, so it reports false.
           return loadedUI[name].activeInHierarchy;
        }
        catch
        {
            return false;
        }
        
    }

    /// <summary>
    /// 获得UI
    /// </summary>
    internal AUIBase GetUI(string name,bool onTop)
    {
        AUIBase ui = GetUI(name);
        // TextFit runs on every call of this overload, before the optional move to the top.
        TextFit(ui);
        if (onTop)
        {
            loadedUI[name].transform.SetAsLastSibling();
        }
        return ui;
    }

    /// <summary>
    /// 关闭UI
    /// </summary>
    internal void CloseUI(string name)
    {
        // Names that were never loaded are ignored.
        if (loadedUI.ContainsKey(name))
        {
            loadedUI[name].GetComponent<AUIBase>().Close();
        }

    }

    /// <summary>
    /// 判断触摸是否在UI上
    /// </summary>
    /// <returns></returns>
    internal bool TouchUI()
    {
        // The call without an argument covers the mouse pointer; each active touch is then checked
        // by its fingerId, and one hit is enough.
        bool ismouse = EventSystem.current.IsPointerOverGameObject();

        for (int i = 0; i < Input.touchCount; i++)
        {
            if (EventSystem.current.IsPointerOverGameObject(Input.GetTouch(i).fingerId))
            {
                ismouse = true;
                break;
            }
        }
        return ismouse;
    }

    internal bool IsTouchDownOutUI()
    {
        // && binds tighter than ||, so this means a mouse press this frame or touch 0 in its Began
        // phase; only touch 0 is tested for phase, while TouchUI checks every touch.
        if (Input.GetMouseButtonDown(0) || Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
        {
            if (!TouchUI())
            {

                return true;
            }
        }
        return false;
    }

    internal bool IsTouchOutUI()
    {
        // True while the mouse is held, or while touch 0 is Moved or Stationary, and nothing is
        // under the pointer.
        if (Input.GetMouseButton(0) || Input.touchCount > 0 && (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(0).phase == TouchPhase.Stationary))
        {
            if (!TouchUI())
            {

                return true;
            }
        }
        return false;
    }

    internal bool IsTouchUpOutUI()
    {
        // True on a mouse release, or when touch 0 is Ended or Canceled, away from UI.
        if (Input.GetMouseButtonUp(0) || Input.touchCount > 0 && (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled))
        {
            if (!TouchUI())
            {

                return true;
            }
        }
        return false;
    }

    private void TextFit(AUIBase ui)
    {
        Shadow[] shadows = ui.GetComponentsInChildren<Shadow>(true);
        Outline[] outlines = ui.GetComponentsInChildren<Outline>(true);

        // deviceName is matched as a substring: iPhone gets shadow offset (0,-5) and outline
        // (5,0), iPad gets (0,-2) and (2,0), and other devices keep the prefab values.
        if (SystemInfo.deviceName.Contains("iPhone"))
        {
            foreach (Shadow shadow in shadows)
            {
                shadow.effectDistance = new Vector2(0, -5);
            }

            // Outline derives from Shadow, so it can be iterated as Shadow to set effectDistance.
            foreach (Shadow shadow in outlines)
            {
                shadow.effectDistance = new Vector2(5, 0);
            }
        }
        else if (SystemInfo.deviceName.Contains("iPad"))
        {
            foreach (Shadow shadow in shadows)
            {
                shadow.effectDistance = new Vector2(0, -2);
            }
            foreach (Shadow shadow in outlines)
            {
                shadow.effectDistance = new Vector2(2, 0);
            }
        }
    }

}
