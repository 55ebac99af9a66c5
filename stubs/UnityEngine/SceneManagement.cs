// Stand-in for Unity's UnityEngine.SceneManagement: the scripts only import the namespace, so it holds the bare SceneManager.
namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// No member is called; the game keeps one scene and builds it from prefabs.
    /// </summary>
    public static class SceneManager
    {
    }
}
