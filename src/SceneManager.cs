/*
 * Builds one scene from a prefab and scatters followers over its born-point areas, then reskins
 * them. NewScene makes the scene instance on the first call and runs Setup on every call.
 * StartScene must come after it, because NewFollower reads now.BornPoint. Every follower is
 * skinned from ModelSkinManager's repeat list.
 */
using System.Collections.Generic;
using UnityEngine;

internal class SceneManager : MonoBehaviour
{
    public SceneCellPart[] assets;
    public int nowSceneID;
    private SceneCellPart now;

    public List<Animals> followerList = new List<Animals>();

    private Dictionary<int, EntityManager> assetMangers = new Dictionary<int, EntityManager>();

    private void NewFollower()
    {
        // Old followers are destroyed before the list is cleared, so none are left behind.
        foreach (Animals item in followerList)
        {
            item.DestroyEntity();
        }
        Vector3 size = AnimalsManager.Instance.GetSize();

        followerList.Clear();
        foreach (var MR in now.BornPoint)
        {
            Vector3 min = MR.bounds.min;
            Vector3 max = MR.bounds.max;
            // Each bounds area is split into cells the size of one animal. For example, a width of
            // 10 with size.x 3 gives 4 columns.
            int xCount = Mathf.CeilToInt(Mathf.Abs(max.x - min.x) / size.x);
            int zCount = Mathf.CeilToInt(Mathf.Abs(max.z - min.z) / size.z);
            for (int i = 0; i < xCount; i++)
            {
                for (int j = 0; j < zCount; j++)
                {
                    float f = UnityEngine.Random.Range(0f, 1f);
                    // Each cell has about a 1% chance of getting an animal.
                    if (f > 0.99)
                    {
                        // The animal spawns 200 units above the cell's corner and uses
                        // Vector3.down * 180 as its angles.
                        Vector3 pos = Vector3.right * (min.x + i * size.x) + Vector3.forward * (min.z + j * size.z) + Vector3.up * 200;
                        var animal = AnimalsManager.Instance.Creat(pos, Vector3.down * 180);
                        followerList.Add(animal);
                    }
                }
            }
        }
        Debug.Log(followerList.Count);
    }

    public void NewScene(bool loadScene)
    {
        // Later calls keep the existing instance, even if nowSceneID has changed.
        if (now == null)
            now = Instantiate(assets[nowSceneID], transform);

        now.Setup();
    }

    internal void StartScene()
    {
        NewFollower();
        // The id list is cleared and refilled before ChangeModel, because GetModelId(true) needs a
        // list that is not empty.
        ModelSkinManager.Instance.InitRandomId();
        ModelSkinManager.Instance.GetRandomId();
        ChangeModel();
    }

    private void ChangeModel()
    {
        foreach (var item in followerList)
        {
            ModelSkinManager.Instance.ChangeModel(ModelSkinManager.Instance.GetModelId(true),item.MF, item.MR,true);
        }
    }
}
