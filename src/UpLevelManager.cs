/*
 * Pools Heart and Lose objects in used and unused lists. Create takes the first unused instance or
 * clones the asset under this transform, and Recovery moves one back. Over returns everything in
 * use to the unused lists. Init reinitializes only the unused objects plus the UpLevel panel, so
 * calling Over before Init resets all of them.
 */
using System.Collections.Generic;
using UnityEngine;

public class UpLevelManager : MonoBehaviour
{
    private static UpLevelManager instance;

    private List<Transform> useHeart = new List<Transform>();
    private List<Transform> unUseHeart = new List<Transform>();
    private List<Transform> useLose = new List<Transform>();
    private List<Transform> unUseLose = new List<Transform>();

    [SerializeField]
    private Transform heartAsset;
    [SerializeField]
    private Transform loseAsset;
    [SerializeField]
    private UpLevel upLevel;

    public static UpLevelManager Instance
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


    public void Init()
    {
        foreach (Transform item in unUseHeart)
        {
            item.GetComponent<Heart>().Init();
        }
        foreach (Transform item in unUseLose)
        {
            item.GetComponent<Lose>().Init();
        }
        upLevel.Init();
    }

    public void Over()
    {
        foreach (Transform item in useHeart)
        {
            unUseHeart.Add(item);
        }
        foreach (Transform item in useLose)
        {
            unUseLose.Add(item);
        }
        useHeart.Clear();
        useLose.Clear();
    }

    internal Heart CreateHeart()
    {
        Transform tf = null;
        // With two unused hearts, the first one is reused. With none left, a new clone is made and
        // tracked as in use.
        if (unUseHeart.Count > 0)
        {
            tf = unUseHeart[0];
            unUseHeart.RemoveAt(0);
            useHeart.Add(tf);
        }
        else
        {
            tf = Instantiate(heartAsset,transform);
            useHeart.Add(tf);
        }
        // Returns null if the asset has no Heart component.
        return tf.GetComponent<Heart>();
    }

    public void RecoveryHeart(Transform clone)
    {
        // A transform that is not in use is still added to the unused list.
        useHeart.Remove(clone);
        unUseHeart.Add(clone);
    }
    internal Lose CreateLose()
    {
        Transform tf = null;
        if (unUseLose.Count > 0)
        {
            tf = unUseLose[0];
            unUseLose.RemoveAt(0);
            useLose.Add(tf);
        }
        else
        {
            tf = Instantiate(loseAsset, transform);
            useLose.Add(tf);
        }
        return tf.GetComponent<Lose>();
    }

    public void RecoveryLose(Transform clone)
    {
        // A transform that is not in use is still added to the unused list.
        useLose.Remove(clone);
        unUseLose.Add(clone);
    }

    public void UpLevel()
    {
        upLevel.ShowLevel();
    }
}
