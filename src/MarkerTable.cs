/*
 * Parses a comma row whose first column is the id and whose third column names a prefab under
 * "UI/"; the second column is not read. The prefab is cloned once and kept inactive.
 */
using UnityEngine;

public class MarkerTable : ATableBase
{
    private static GameObject root;
    private GameObject model;

    public MarkerTable(string config)
    {
        string[] data = config.Split(',');
        _ID = int.Parse(data[0]);
        GameObject obj = Resources.Load<GameObject>("UI/" + data[2]);
        model = GameObject.Instantiate(obj, Root.transform);
        model.SetActive(false);
    }

    /// <summary>
    /// The root is static and created on first use, so every marker clone shares one parent.
    /// </summary>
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
