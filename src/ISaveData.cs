using UnityEngine;


/// <summary>
/// 读取存档接口
/// </summary>
public interface ISaveData
{
    /// <summary>
    /// Returns the save as a string, and LoadSave reads that same format back.
    /// </summary>
    string WriteSave();

    void LoadSave(string Data);

    /// <summary>
    /// 冲洗存档
    /// </summary>
    void RemoveSave();
}
