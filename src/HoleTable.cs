using UnityEngine;

/// <summary>
/// Parses one "id,prefabName,body,roof" row. The prefab is cloned once under a shared root and kept inactive
/// as a template.
/// </summary>
public class HoleTable : ATableBase
{
    private static GameObject root;
    private GameObject model;
    /// <summary>
    /// 配色方案：第三、四列为车身与车顶 "a_b|c_d"
    /// </summary>
    internal ACarScheme Scheme;

    public HoleTable(string config)
    {
        string[] data = config.Split(',');
        _ID = int.Parse(data[0]);
        GameObject obj = Resources.Load<GameObject>("Prefab/" + data[1]);
        model = GameObject.Instantiate(obj, Root.transform);
        model.SetActive(false);
        Scheme = new ACarScheme(data[2], data[3]);
    }

    public static GameObject Root
    {
        get
        {
            if (root == null)
            {
                root = new GameObject("CarTable");
            }
            return root;
        }
    }

    public GameObject Model
    {
        get
        {
            return model;
        }
    }
}
