/*
 * Works with Update and the trigger callbacks to time how long each AEntity on the Animal layer
 * stays inside this trigger. Entry time is stored on enter, checked every frame in Update, and
 * cleared on exit or on death.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 水填充脚本，需要将该脚本挂载到无色液体组件上
/// 触发的时间会记录在drawnWaterTime中，每个对象上限是一条记录
/// 触发计时器会等于或多于设置时间后执行组件上的死亡方法，并从drawnWaterTime中移除
/// </summary>
public class WaterFill : MonoBehaviour
{
    [SerializeField] private float DeadTime = 2f;
    Dictionary<AEntity, float> drawnWaterTime = new Dictionary<AEntity, float>();

    private void OnTriggerEnter(Collider other)
    {
        //只判断动物图层
        if (other.gameObject.layer == LayerMask.NameToLayer("Animal") && other.GetComponent<AEntity>())
        {
            //记录第一次进入
            if (drawnWaterTime.ContainsKey(other.GetComponent<AEntity>()))
            {
                // A second collider of the same entity entering also returns here, so the first
                // entry time is kept.
                return;
            }
            drawnWaterTime.Add(other.GetComponent<AEntity>(), Time.time);

        }

    }


    private void Update()
    {
        if (drawnWaterTime.Count > 0)
        {
            // Keys are copied to a list because removing from the dictionary while enumerating its
            // Keys would throw.
            List<AEntity> deadTarget = drawnWaterTime.Keys.ToList();//获得记录名单
            for (int i = 0; i < deadTarget.Count; i++)
            {
                // With DeadTime 2 and entry at 10.0, the entity dies on the first frame where
                // Time.time is at least 12.0.
                if (Time.time - drawnWaterTime[deadTarget[i]] >= DeadTime)
                {
                    // An entity that is neither Ball nor Animals stays recorded and is rechecked
                    // every frame until it leaves.
                    if (deadTarget[i] is Ball)
                    {
                        ((Ball)deadTarget[i]).Crash();
                        drawnWaterTime.Remove(deadTarget[i]);
                    }
                    if (deadTarget[i] is Animals)
                    {
                        ((Animals)deadTarget[i]).Drown();
                        drawnWaterTime.Remove(deadTarget[i]);
                    }
                }
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("Animal") && other.GetComponent<AEntity>() && drawnWaterTime.ContainsKey(other.GetComponent<AEntity>()))
        {
            // After leaving early, re-entering starts a fresh timer.
            drawnWaterTime.Remove(other.GetComponent<AEntity>());
            //中途走出水塘的动物也要删除
        }
    }
}
