/*
 * Keeps the world map in memory and in the persistent save "SaveCity": the constructor loads it
 * when the save exists, DeleteCityData resets both, and SaveCityData writes the current map or a
 * given one and adopts it. IsNewCity stays true until a save exists or is written.
 */
using UnityEngine;
using Newtonsoft.Json;

namespace WELRINOR
{
    public class CityData
    {
        public CityMapData mazeCityData = new CityMapData();

        private bool isNewCity;

        public bool IsNewCity
        {
            get { return isNewCity; }
        }

        public CityData()
        {
            // Checked at construction, so creating a CityData reads the save at once.
            isNewCity = !Tools.ExistPersistentData("SaveCity");
            if (!isNewCity)
                mazeCityData = JsonConvert.DeserializeObject<CityMapData>(Tools.LoadPersistentData("SaveCity"));
        }

        /// <summary>
        /// 清空世界地图数据
        /// </summary>
        public void DeleteCityData()
        {
            mazeCityData = new CityMapData();
            isNewCity = true;
            Tools.DestroyPersistentData("SaveCity");
        }

        /// <summary>
        /// 保存世界地图数据
        /// </summary>
        /// <returns></returns>
        public void SaveCityData(CityMapData City = null)
        {
            if (City == null)
            {
                Tools.SavePersistentData("SaveCity", mazeCityData);
            }
            else
            {
                Tools.SavePersistentData("SaveCity", City);
                mazeCityData = City;
            }

            isNewCity = false;
        }
    }
}
