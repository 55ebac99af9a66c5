/*
 * Lists tables of type T, gives each table's path, and parses config text into an ATableBase.
 */
using UnityEngine;

public interface ITableManagerConfig<T>
{
    T[] GetAllTable();

    ATableBase LoadConfig(T table, string config);

    string GetPath(T table);
}
