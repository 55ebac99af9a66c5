/// <summary>
/// Callback delegates taking no argument, one argument, or one argument returning Y.
/// </summary>
public delegate void GameEvent();

public delegate void GameEvent<T>(T t);

public delegate Y GameEvent<T, Y>(T t1);
