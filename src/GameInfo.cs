/*
 * Public class with no members or behavior.
 */
using Game;
using UnityEngine;
public class GameInfo {
}
