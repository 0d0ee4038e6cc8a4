/*
 * Keeps settings and lifetime progress in one JObject. It is read from the SaveSet file if that
 * file exists and is otherwise built from defaults. Every property reads through Get and writes
 * through Set, and each write saves the whole object. A list read returns a new list, so a change
 * to it is lost unless the list is assigned back.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace WELRINOR
{
    /// <summary>
    /// 设置与档案: outlives a run, saved under "SaveSet". A list read is a fresh list; each
    /// assignment saves.
    /// </summary>
    public class SetData
    {
        private JObject data;

        public SetData()
        {
            // An existing save is parsed as it is; its keys are not checked against the defaults.
            if (Tools.ExistPersistentData("SaveSet"))
            {
                data = JObject.Parse(Tools.LoadPersistentData("SaveSet"));
            }
            else
            {
                NewSetData();
            }
        }

        /// <summary>
        /// 音乐音量 0-100
        /// </summary>
        public int MusicVolume { get { return Get<int>("MusicVolume"); } set { Set("MusicVolume", value); } }

        /// <summary>
        /// 音效音量 0-100
        /// </summary>
        public int SoundVolume { get { return Get<int>("SoundVolume"); } set { Set("SoundVolume", value); } }

        /// <summary>
        /// The language is stored as its number: cn 0, en 1, tw 2.
        /// </summary>
        public Enum_Language Language { get { return Get<Enum_Language>("Language"); } set { Set("Language", value); } }

        /// <summary>
        /// 英雄经验, by hero id
        /// </summary>
        public List<int> HeroExp { get { return Get<List<int>>("HeroExp"); } set { Set("HeroExp", value); } }

        /// <summary>
        /// 英雄难度等级, by hero id
        /// </summary>
        public List<int> HeroGameLevel { get { return Get<List<int>>("HeroGameLevel"); } set { Set("HeroGameLevel", value); } }

        public List<int> UnLockCard { get { return Get<List<int>>("UnLockCard"); } set { Set("UnLockCard", value); } }

        public List<int> UnLockTrea { get { return Get<List<int>>("UnLockTrea"); } set { Set("UnLockTrea", value); } }

        public List<int> UnLockAchieve { get { return Get<List<int>>("UnLockAchieve"); } set { Set("UnLockAchieve", value); } }

        public int GameSumBattle { get { return Get<int>("GameSumBattle"); } set { Set("GameSumBattle", value); } }

        public int GameSumWin { get { return Get<int>("GameSumWin"); } set { Set("GameSumWin", value); } }

        public int GameSumLose { get { return Get<int>("GameSumLose"); } set { Set("GameSumLose", value); } }

        /// <summary>
        /// 重置为默认值并保存
        /// </summary>
        public void NewSetData()
        {
            data = new JObject();
            data["MusicVolume"] = 100;
            data["SoundVolume"] = 100;
            data["Language"] = (int)Enum_Language.cn;
            // Five zeroed slots each for hero experience and difficulty level.
            data["HeroExp"] = new JArray(0, 0, 0, 0, 0);
            data["HeroGameLevel"] = new JArray(0, 0, 0, 0, 0);
            data["UnLockCard"] = new JArray();
            data["UnLockTrea"] = new JArray();
            data["UnLockAchieve"] = new JArray();
            data["GameSumBattle"] = 0;
            data["GameSumWin"] = 0;
            data["GameSumLose"] = 0;
            // Writes the defaults at once, so the save file exists from then on.
            Tools.SavePersistentData("SaveSet", data);
        }

        /// <summary>
        /// Unlocks, once, each achievement of this type whose Val the value reaches.
        /// </summary>
        public void TryAchieve(int type, int value)
        {
            // Reads one copy, adds to it, and assigns it back once at the end, so there is a
            // single save however many achievements unlock.
            List<int> list = UnLockAchieve;
            foreach (KeyValuePair<int, Cfg_Achieve> kv in Game.C_CfgData.DataCfg_Achieve)
            {
                // For example, with value 10, an achievement of this type with Val 5 or 10
                // unlocks, one with Val 15 does not, and one already listed is not added again.
                if (kv.Value.Type == type && value >= kv.Value.Val && !list.Contains(kv.Key))
                {
                    list.Add(kv.Key);
                }
            }
            UnLockAchieve = list;
        }

        private T Get<T>(string name)
        {
            // If the loaded save lacks this key, data[name] is null and this call throws.
            return data[name].ToObject<T>();
        }

        private void Set(string name, object value)
        {
            // Converts the value to JSON and saves the entire object immediately.
            data[name] = JToken.FromObject(value);
            Tools.SavePersistentData("SaveSet", data);
        }
    }
}
