/*
 * Loads every config table once, in the constructor, from a JSON text asset under
 * Resources/Config. Each table becomes a dictionary keyed by its rows' Id. Load<T> finds the asset
 * by the class name of T, so each Cfg class and its asset must share a name.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace WELRINOR
{
    /// <summary>
    /// 配置表: each table read from Resources/Config/Cfg_X, keyed by the row's Id.
    /// </summary>
    public class CfgData
    {
        public Dictionary<int, Cfg_Card> DataCfg_Card;
        public Dictionary<int, Cfg_Setting> DataCfg_Setting;
        public Dictionary<int, Cfg_Treasure> DataCfg_Treasure;
        public Dictionary<int, Cfg_Hero> DataCfg_Hero;
        public Dictionary<int, Cfg_Level> DataCfg_Level;
        public Dictionary<int, Cfg_MazeMap> DataCfg_MazeMap;
        public Dictionary<int, Cfg_MazeArea> DataCfg_MazeArea;
        public Dictionary<int, Cfg_Teams> DataCfg_Teams;
        public Dictionary<int, Cfg_Achieve> DataCfg_Achieve;

        public CfgData()
        {
            DataCfg_Card = Load<Cfg_Card>();
            DataCfg_Setting = Load<Cfg_Setting>();
            DataCfg_Treasure = Load<Cfg_Treasure>();
            DataCfg_Hero = Load<Cfg_Hero>();
            DataCfg_Level = Load<Cfg_Level>();
            DataCfg_MazeMap = Load<Cfg_MazeMap>();
            DataCfg_MazeArea = Load<Cfg_MazeArea>();
            DataCfg_Teams = Load<Cfg_Teams>();
            DataCfg_Achieve = Load<Cfg_Achieve>();
        }

        /// <summary>
        /// Reads Config/<class name>: a JSON array of rows.
        /// </summary>
        private static Dictionary<int, T> Load<T>()
        {
            Dictionary<int, T> dic = new Dictionary<int, T>();
            // If an asset is missing, Resources.Load gives null and reading .text throws, so every
            // table must exist when Game.Awake creates this.
            foreach (JToken row in JArray.Parse(Resources.Load<TextAsset>("Config/" + typeof(T).Name).text))
            {
                // Two rows with the same Id make Dictionary.Add throw; the second row does not
                // replace the first.
                dic.Add((int)row["Id"], row.ToObject<T>());
            }
            return dic;
        }
    }
}
