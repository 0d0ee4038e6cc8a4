/*
 * Keeps the world map's islands in a dictionary, one entry per island id.
 */
using System.Collections.Generic;

namespace WELRINOR
{
    /// <summary>
    /// 世界地图数据
    /// </summary>
    public class CityMapData
    {
        public Dictionary<int, CityIsLand> List_CityIsLand = new Dictionary<int, CityIsLand>();
    }
}
