using UnityEngine;

/// <summary>
/// 发射器, the ILauncherLoader's launcher. Nothing launches yet.
/// </summary>
public class Launcher : MonoBehaviour
{
}
