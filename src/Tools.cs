/*
 * Stores one JSON file per key under Application.persistentDataPath: saving serializes the object
 * with Json.NET, while loading returns the raw text for the caller to deserialize, so check
 * ExistPersistentData first, because reading a missing file throws.
 */
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

namespace WELRINOR
{
    /// <summary>
    /// 存档: one JSON file <key>.json a key in Application.persistentDataPath.
    /// </summary>
    public static class Tools
    {
        public static bool ExistPersistentData(string key)
        {
            return File.Exists(PathOf(key));
        }

        public static string LoadPersistentData(string key)
        {
            return File.ReadAllText(PathOf(key));
        }

        public static void SavePersistentData(string key, object data)
        {
            File.WriteAllText(PathOf(key), JsonConvert.SerializeObject(data));
        }

        public static void DestroyPersistentData(string key)
        {
            // Deleting a key that has no file is not an error.
            File.Delete(PathOf(key));
        }

        private static string PathOf(string key)
        {
            return Path.Combine(Application.persistentDataPath, key + ".json");
        }
    }
}
