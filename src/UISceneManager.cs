/*
 * Forwards a chosen id to ModelSkinManager, applying a model to the serialized mesh filter and
 * renderer, or a chassis to its renderer. Awake overwrites the instance, so the last one awakened
 * wins.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISceneManager : MonoBehaviour
{
    private static UISceneManager instance;
    [SerializeField]
    private MeshRenderer modelMr;
    [SerializeField]
    private MeshFilter modelMf;
    [SerializeField]
    private MeshRenderer chassisMr;

    public static UISceneManager Instance
    {
        get
        {
            return instance;
        }
    }

    private void Awake()
    {
        instance = this;
    }
    public void ChangeModel(int id)
    {
        ModelSkinManager.Instance.ChangeModel(id, modelMf, modelMr, true);
    }
    public void ChangeChassis(int id)
    {
        ModelSkinManager.Instance.ChangeChassis(id, chassisMr);
    }
}
