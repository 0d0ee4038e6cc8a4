using System.Collections.Generic;
using UnityEngine;

namespace WELRINOR
{
    /// <summary>
    /// 战斗事件队列, by event type
    /// </summary>
    public class EvenTriggerData : MonoBehaviour
    {
        public Dictionary<int, List<EvenData>> Dic_EvenTrigger = new Dictionary<int, List<EvenData>>();
    }
}
