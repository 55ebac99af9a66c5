/*
 * Base for pickups: while active, a trigger touched by an object carrying a Ball runs ItemEffect
 * on that Ball and then destroys the item.
 */
using UnityEngine;
abstract class AItem : AEntity
{
    protected GameEvent OnCreatCallBack;
    internal int id;

    internal abstract void ItemEffect(Ball player);
    private bool actived = true;
    internal override void Init()
    {
        actived = true;
    }
    protected void OnTriggerEnter(Collider other){
        Ball player = other.GetComponent<Ball>();
        if(actived && player!=null){
            ItemEffect(player);
            DestroyEntity();
        }
    }
}
