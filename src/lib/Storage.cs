/*
 * Keeps each key in its own .json file under Application.persistentDataPath, written and read with
 * JsonUtility; SaveLoadManager calls DataSaveExists first because ReadAllText throws on a missing
 * file.
 */
using System.IO;
using UnityEngine;

namespace lib
{
    /// <summary>
    /// Keeps one JSON file per key in the persistent data folder.
    /// </summary>
    public class Storage
    {
        public static readonly Storage Instance = new Storage();

        private string FilePath(string key)
        {
            return Path.Combine(Application.persistentDataPath, key + ".json");
        }

        public bool DataSaveExists(string key)
        {
            return File.Exists(FilePath(key));
        }

        public void LoadData<T>(string key, T into)
        {
            // Fills the given object in place; fields absent from the JSON keep their values.
            JsonUtility.FromJsonOverwrite(File.ReadAllText(FilePath(key)), into);
        }

        public void SaveData<T>(string key, T data)
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath(key), JsonUtility.ToJson(data));
        }
    }
}
