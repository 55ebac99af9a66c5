/*
 * Base for the UI panels: GoNext, GoBack and Close each run their callback only if it is set and
 * then clear it, so one assignment fires once.
 */
using UnityEngine;

internal class AUIBase : MonoBehaviour
{
    /// <summary>
    /// 关闭本界面时  要调用的函数
    /// </summary>
    public GameEvent onClose;
    public GameEvent onGoNext;
    public GameEvent onGoBack;
    protected void GoNext()
    {
        if (onGoNext != null)
        {
            onGoNext();
            onGoNext = null;
        }
    }

    protected void GoBack()
    {
        if (onGoBack != null)
        {
            onGoBack();
            onGoBack = null;
        }
    }

    internal void Close()
    {
        if (onClose != null)
        {
            onClose();
            onClose = null;
        }
        // The panel is hidden even when no onClose callback is set.
        gameObject.SetActive(false);
    }
}
