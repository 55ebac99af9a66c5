using System.Collections.Generic;
using UnityEngine;

namespace Game
{
    /// <summary>
    /// 存档管理: each save is kept under a save type and a name, and stored as one PlayerPrefs
    /// string under that name.
    /// </summary>
    public class SaveDataManager
    {
        private static SaveDataManager instance;
        private Dictionary<ISaveType, Dictionary<string, ISaveData>> saves = new Dictionary<ISaveType, Dictionary<string, ISaveData>>();

        public static SaveDataManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SaveDataManager();
                }
                return instance;
            }
        }

        /// <summary>
        /// Registers the save under type and name, replacing one of the same name, and loads it.
        /// </summary>
        public void AddSave(ISaveType type, string name, ISaveData data)
        {
            GetSaves(type)[name] = data;
            Load(name, data);
        }

        /// <summary>
        /// Loads every save of the type from its PlayerPrefs string.
        /// </summary>
        public void LoadSave(ISaveType type)
        {
            foreach (KeyValuePair<string, ISaveData> save in GetSaves(type))
            {
                Load(save.Key, save.Value);
            }
        }

        /// <summary>
        /// Writes every save of the type back to PlayerPrefs.
        /// </summary>
        public void Save(ISaveType type)
        {
            foreach (KeyValuePair<string, ISaveData> save in GetSaves(type))
            {
                PlayerPrefs.SetString(save.Key, save.Value.WriteSave());
            }
            PlayerPrefs.Save();
        }

        /// <summary>
        /// A name never saved has no string yet, and its data keeps its defaults.
        /// </summary>
        private void Load(string name, ISaveData data)
        {
            string text = PlayerPrefs.GetString(name);
            if (text != string.Empty)
            {
                data.LoadSave(text);
            }
        }

        private Dictionary<string, ISaveData> GetSaves(ISaveType type)
        {
            if (!saves.ContainsKey(type))
            {
                saves.Add(type, new Dictionary<string, ISaveData>());
            }
            return saves[type];
        }
    }
}
