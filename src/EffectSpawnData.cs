/*
 * A component holding a list of effect spawn entries that are waiting to be handled.
 */
using System.Collections.Generic;
using UnityEngine;

namespace WELRINOR
{
    /// <summary>
    /// 特效生成队列
    /// </summary>
    public class EffectSpawnData : MonoBehaviour
    {
        public List<EffectIniData> List_EffectSpawn = new List<EffectIniData>();
    }
}
