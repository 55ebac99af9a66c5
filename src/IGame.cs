/*
 * Game lifecycle entry points plus a setter that takes a game-over Action callback.
 */
using System;

/// <summary>
/// 游戏流程接口
/// </summary>
public interface IGame
{
    void GameInit();

    void GameStart();

    void GameRestart();

    void GameReborn();

    void SetGameOverCallBack(Action callBack);
}
