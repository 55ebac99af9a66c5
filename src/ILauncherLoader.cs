/*
 * Supplies the Rigidbody that a given Launcher loads as its round.
 */
using UnityEngine;


public interface ILauncherLoader
{
    Rigidbody GetLoadRound(Launcher launcher);
}
