using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads every table of C.GetAllTable() on first use. Each non-empty line of a table's text file
/// is one row, built by C.LoadConfig and kept under its _ID.
/// </summary>
public class TableManager<T, C> where C : ITableManagerConfig<T>, new()
{
    private static TableManager<T, C> instance;
    private Dictionary<T, List<int>> tableIDs = new Dictionary<T, List<int>>();
    private Dictionary<T, Dictionary<int, ATableBase>> tableItems = new Dictionary<T, Dictionary<int, ATableBase>>();

    public static TableManager<T, C> Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new TableManager<T, C>();
            }
            return instance;
        }
    }

    private TableManager()
    {
        C config = new C();
        foreach (T table in config.GetAllTable())
        {
            tableIDs.Add(table, new List<int>());
            tableItems.Add(table, new Dictionary<int, ATableBase>());
            string text = Resources.Load<TextAsset>(config.GetPath(table)).text;
            foreach (string line in text.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                ATableBase item = config.LoadConfig(table, line);
                tableIDs[table].Add(item._ID);
                tableItems[table].Add(item._ID, item);
            }
        }
    }

    /// <summary>
    /// The table's ids in file order.
    /// </summary>
    public int[] GetTableIDs(T table)
    {
        return tableIDs[table].ToArray();
    }

    public ATableBase GetTableItem(T table, int id)
    {
        return tableItems[table][id];
    }
}
