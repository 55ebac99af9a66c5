// Stand-in for the fracturing package's FracturedObject: the chunks are plainly the object's children.
using System.Collections.Generic;
using UnityEngine;

public class FracturedObject : MonoBehaviour
{
    private List<Vector3> chunkPositions = new List<Vector3>();
    private List<Quaternion> chunkRotations = new List<Quaternion>();

    /// <summary>
    /// Notes where each chunk starts, so ResetChunks can put it back.
    /// </summary>
    private void Awake()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            chunkPositions.Add(transform.GetChild(i).localPosition);
            chunkRotations.Add(transform.GetChild(i).localRotation);
        }
    }

    /// <summary>
    /// Puts every chunk back in its starting place and shows it again, so the object is whole.
    /// </summary>
    public void ResetChunks()
    {
        for (int i = 0; i < chunkPositions.Count; i++)
        {
            Transform chunk = transform.GetChild(i);
            chunk.localPosition = chunkPositions[i];
            chunk.localRotation = chunkRotations[i];
            chunk.gameObject.SetActive(true);
        }
    }
}
