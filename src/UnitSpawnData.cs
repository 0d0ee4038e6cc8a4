/*
 * A component holding a queue of UnitIniData entries, one per unit to spawn.
 */
using System.Collections.Generic;
using UnityEngine;

namespace WELRINOR
{
    /// <summary>
    /// 单位生成队列
    /// </summary>
    public class UnitSpawnData : MonoBehaviour
    {
        public List<UnitIniData> List_UnitSpawn = new List<UnitIniData>();
    }
}
