/*
 * A scene section holding builds and spawn markers. Awake takes the mesh renderers under its
 * bornPoint child as spawn points. Init zeroes the score, collects every Build beneath it,
 * including inactive ones, then sorts, reinitializes and activates each.
 */
using System.Collections.Generic;
using UnityEngine;
class SceneCellPart : AEntity
{
    [SerializeField]
    private float allScore;
    public float AllSocre { get { return allScore; } }
    [SerializeField]
    private List<Build> builds = new List<Build>();
    internal List<Build> Builds { get { return builds; } }
    [SerializeField]
    private List<MeshRenderer> bornPoint = new List<MeshRenderer>();
    public List<MeshRenderer> BornPoint { get { return bornPoint; } }
    [ContextMenu("Setup")]
    public void Setup()
    {
        foreach (var build in GetComponentsInChildren<Build>(true))
        {
            build.Setup();
        }
    }
    private void Awake()
    {
        bornPoint.Clear();
        // A direct child named bornPoint must exist; otherwise Find returns null and this line
        // throws.
        bornPoint.AddRange(transform.Find("bornPoint").GetComponentsInChildren<MeshRenderer>());
    }
    internal override void Init()
    {
        allScore = 0;
        builds.Clear();
        builds.AddRange(GetComponentsInChildren<Build>(true));
        // Sorting uses the default comparison for Build, so the list order after Init depends on
        // it.
        builds.Sort();
        foreach (Build build in builds)
        {
            build.Init();
            build.gameObject.SetActive(true);
        }
    }
    internal void UpdatePosition()
    {
    }
    internal override void OnDestroyed()
    {
    }
}
