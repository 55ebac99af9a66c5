/*
 * Targets take a named attribute change as int or float, returning a bool.
 */
using UnityEngine;

public interface IActionTarget
{
    bool Reaction(string attributeName, int value);
    bool Reaction(string attributeName, float value);
}
