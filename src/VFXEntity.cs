/*
 * Timed effect that, once its lifetime runs out, turns off one piece per frame and then removes
 * itself with DestroyEntity. Init restarts the timer and reactivates every piece.
 */
using UnityEngine;
class VFXEntity : AEntity
{
    public float lifeTime = 1f;
    private float time;
    private bool recycling;
    public FracturedObject[] fracturedObjects;
    public ParticleSystem[] particleSystems;
    private int index;
    internal override void Init()
    {
        time = lifeTime;
        recycling = false;

        foreach (var f in fracturedObjects) { f.gameObject.SetActive(true); }
        foreach (var p in particleSystems) { p.gameObject.SetActive(true); }

    }
    private void Update()
    {
        if (time > 0)
        {
            time -= Time.deltaTime;
            // The index restarts when the timer expires. A lifeTime of 0 or less never starts
            // this.
            if (time <= 0) { recycling = true; index = 0; }
        }
        if (recycling)
        {
            // With 2 fractured objects and 3 particle systems, frames 0–1 reset and hide the
            // fractures, frames 2–4 hide the particles, and the sixth frame destroys the entity.
            if (index < fracturedObjects.Length + particleSystems.Length)
            {
                if (index < fracturedObjects.Length)
                {
                    fracturedObjects[index].ResetChunks();
                    fracturedObjects[index].gameObject.SetActive(false);
                }
                else if (index - fracturedObjects.Length < particleSystems.Length)
                {
                    var index_m = index - fracturedObjects.Length;
                    particleSystems[index_m].gameObject.SetActive(false);
                }
                index++;
            }
            else
            {
                recycling = false;
                DestroyEntity();
            }
        }
    }
    internal override void OnDestroyed()
    {
    }
}
