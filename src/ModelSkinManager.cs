/*
 * Supplies skin meshes, materials and chassis looks, and pools one model per entry of modelAsset
 * in managers made on first use. Skins are drawn in two ways. In repeat mode an index comes from
 * randomIdList, a set of distinct asset indexes built by InitRandomId then GetRandomId, and
 * nothing is used up. Otherwise an index comes from modelList, and ChangeModel removes that entry
 * so it is not handed out twice. Chassis draws work the same way through chassisList. Init must
 * run before any draw that uses up entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class ModelSkinManager : MonoBehaviour
{
    private static ModelSkinManager instance;
    public static ModelSkinManager Instance { get { return instance; } }
    void Awake()
    {
        // The last instance to wake becomes the singleton.
        instance = this;
    }
    /// <summary>
    /// modelTypeCount caps how many distinct ids randomIdList gathers.
    /// </summary>
    private int modelTypeCount = 6;
    [SerializeField]
    private ModelSkin[] modelAsset;
    private List<ModelSkin> modelList;
    private List<EntityManager> modelManager;
    /// <summary>
    /// The list is built on first access, and its index matches modelAsset.
    /// </summary>
    internal List<EntityManager> ModelManager
    {
        get
        {
            if (modelManager == null)
            {
                modelManager = new List<EntityManager>();
                for (int i = 0; i < modelAsset.Length; i++)
                {
                    modelManager.Add(new EntityManager(modelAsset[i]));
                }
            }
            return modelManager;
        }
    }
    internal void CreateModel(int id, Transform parent)
    {
        ModelSkin model = ModelManager[id].Creat(parent, Vector3.zero, Vector3.zero) as ModelSkin;
        // The model is put at its parent's origin.
        model.transform.localPosition = Vector3.zero;
    }
    internal void DestroyModel(int id, ModelSkin model)
    {
        ModelManager[id].Destory(model);
    }

    #region 改变MODEL
    private List<int> randomIdList = new List<int>();
    public int GetModelId(bool isRepeat)
    {
        if (isRepeat)
        {
            // randomIdList must not be empty: Range(0, 0) returns 0, and indexing an empty list
            // throws.
            return randomIdList[UnityEngine.Random.Range(0, randomIdList.Count)];
        }
        else
        {
            // This index points into modelList, not modelAsset, so pass isRepeat false to
            // ChangeModel with it.
            return UnityEngine.Random.Range(0, modelList.Count);
        }
    }
    public void GetRandomId()
    {
        // Each call adds at most one new id and recurses until randomIdList holds min(6,
        // modelAsset.Length) distinct ids. With 4 assets all 4 are gathered; with 10 assets, 6
        // are. A repeated draw just recurses again.
        if (randomIdList.Count < modelTypeCount && randomIdList.Count < modelAsset.Length)
        {
            int id = UnityEngine.Random.Range(0, modelAsset.Length);
            if (!randomIdList.Contains(id))
            {
                randomIdList.Add(id);
                GetRandomId();
            }
            else
            {
                GetRandomId();
            }
        }
    }
    public void InitRandomId()
    {
        randomIdList.Clear();
    }
    public void ChangeModel(int id, MeshFilter mf, MeshRenderer mr, bool isRepeat)
    {
        if (isRepeat)
        {
            // Repeat mode reads modelAsset directly, so the same skin can be handed out again.
            mf.sharedMesh = modelAsset[id].MF.sharedMesh;
            mr.sharedMaterial = modelAsset[id].MR.sharedMaterial;
        }
        else
        {
            mf.sharedMesh = modelList[id].MF.sharedMesh;
            mr.sharedMaterial = modelList[id].MR.sharedMaterial;
            // Removing the entry shifts later indexes down, so an id must be drawn fresh from
            // GetModelId before each call.
            modelList.RemoveAt(id);
        }
    }

    /// <summary>
    /// Copies the shared mesh and material from one pair onto another.
    /// </summary>
    public void ChangeModel(MeshFilter MF, MeshRenderer MR, MeshFilter mf, MeshRenderer mr)
    {
        mf.sharedMesh = MF.sharedMesh;
        mr.sharedMaterial = MR.sharedMaterial;
    }
    #endregion

    #region 底盘
    [System.Serializable]
    public class ChassisConfig
    {
        public Material chassis;
        public Color arrow;
    }
    public ChassisConfig[] chassisConfig;
    private List<ChassisConfig> chassisList;

    #endregion


    public void Init()
    {
        Clear();
        InitChassis();
    }
    public void Clear()
    {
        foreach (var item in ModelManager)
        {
            item.DestoryAll();
        }
    }
    void InitChassis()
    {
        // Fresh copies of the arrays refill the pools that draws use up.
        modelList = new List<ModelSkin>(modelAsset);
        chassisList = new List<ChassisConfig>(chassisConfig);
    }
    public void ChangeChassis(int id, MeshRenderer mr)
    {
        // This version reads the full array and removes nothing.
        mr.material = chassisConfig[id].chassis;
    }
    public void ChangeChassis(int id, MeshRenderer mr, SpriteRenderer sr)
    {
        mr.material = chassisList[id].chassis;
        sr.color = chassisList[id].arrow;
        // The used chassis is removed, so later draws from GetChassisId never pick it again.
        chassisList.RemoveAt(id);
    }
    public int GetChassisId()
    {
        // When chassisList is empty this returns 0, and ChangeChassis would then throw.
        return Random.Range(0, chassisList.Count);
    }

    public int GetModelCount()
    {
        return modelAsset.Length;
    }
}
