/*
 * Lazily created singleton that shows a timed progress bar, copies level configs from the table
 * manager into the game save, and then loads the player save. Both public entry points start the
 * same coroutine, and its finish callback runs only after the save has been registered and loaded.
 */
using System.Collections;
using System.Collections.Generic;
using Game;
using UnityEngine;

class AssetsManager : MonoBehaviour
{
    private static AssetsManager instance;
    public static AssetsManager Instance
    {
        get
        {
            // The first access creates a host GameObject and attaches the component, and later
            // calls return that same component.
            if (instance == null)
            {
                GameObject man = new GameObject("AssetsManager");
                instance = man.AddComponent<AssetsManager>();
            }
            return instance;
        }
    }
    private IEnumerator load;
    private bool loaded;
    public void LoadAssets(GameEvent<float> showProgress, GameEvent onFinish)
    {

        // Each call replaces the stored coroutine with a new one; any earlier run keeps going.
        load = LoadMain(false,showProgress, onFinish);
        StartCoroutine(load);
    }
    public void LoadMatch(GameEvent<float> showProgress, GameEvent onFinish)
    {
        Debug.Log("-------------------------------------------------------------------");
        load = LoadMain(true,showProgress, onFinish);
        StartCoroutine(load);
    }

    private IEnumerator LoadMain(bool isLoad, GameEvent<float> showProgress, GameEvent onFinish)
    {
        loaded = false;
        float p = 0;
        // Each pass adds 0.05, reports progress, then waits 0.1 seconds. After p stops being below
        // 1, one more pass sets loaded and reports p again, so the bar takes about two seconds.
        while (!loaded)
        {
            if (p < 1)
            {
                if (p < 1)
                {
                    p += 0.05f;
                }
                else
                {
                    loaded = true;
                }
            }
            else
            {
                loaded = true;
            }
            showProgress(p);
            yield return new WaitForSeconds(0.1f);

        }
        var balls = TableManager<Tables, TableManagerConfig>.Instance.GetTableIDs(Tables.ball);
        foreach (var ball in balls)
        {
            print(ball);
        }
        var ids = TableManager<Tables, TableManagerConfig>.Instance.GetTableIDs(Tables.Level);
        print(ids.Length);
        // Configs are filled in the order the IDs are returned, so levelConfigs[i] comes from
        // ids[i].
        LevelTable.LevelConfig[] levelConfigs = new LevelTable.LevelConfig[ids.Length];
        for (int i = 0; i < ids.Length; i++)
        {
            var item = (LevelTable)TableManager<Tables, TableManagerConfig>.Instance.GetTableItem(Tables.Level, ids[i]);
            levelConfigs[i] = item.Level;
        }
        // levelConfigs is set before the save is registered under "PlayerInfo" and loaded, and
        // onFinish runs last.
        GameSave.Instance.levelConfigs = levelConfigs;
        SaveDataManager.Instance.AddSave(ISaveType.None, "PlayerInfo", GameSave.Instance);
        SaveDataManager.Instance.LoadSave(ISaveType.None);
        onFinish();
    }
}
