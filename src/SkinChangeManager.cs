/*
 * Lazily created singleton that turns a skin id into a resource path (id 3 gives "Skin/3") and
 * puts that material on a ball.
 */
using UnityEngine;

/// <summary>
/// 皮肤更换：材质放在 Resources/Skin/ 下，以皮肤ID命名
/// </summary>
public class SkinChangeManager
{
    private static SkinChangeManager _instance;
    public static SkinChangeManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new SkinChangeManager();
            }
            return _instance;
        }
    }

    internal Material GetSkin(int id)
    {
        return Resources.Load<Material>("Skin/" + id);
    }

    /// <summary>
    /// 给球的渲染换上皮肤材质
    /// </summary>
    internal void ChangeSkin(GameObject ball, Material skin)
    {
        // Assigns the shared asset, so no material copy is made; only the first active
        // MeshRenderer in the ball's tree changes.
        ball.GetComponentInChildren<MeshRenderer>().sharedMaterial = skin;
    }
}
