// Stand-in for DOTween's DG.Tweening.Core: the getter/setter delegates and the hidden component that drives the tweens.
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>
    /// Sits on the "[DOTween]" object and advances the tweens in scaled game time each frame.
    /// </summary>
    public class DOTweenComponent : MonoBehaviour
    {
        private void Update()
        {
            DOTween.Update(Time.deltaTime);
        }
    }
}
