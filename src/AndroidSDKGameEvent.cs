/*
 * Delegate shapes for Android SDK test hooks, parameterless or one-argument.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 游戏内安卓测试功能
/// </summary>
public delegate void AndroidSDKGameEvent();

public delegate void AndroidSDKGameEvent<T>(T obj);
