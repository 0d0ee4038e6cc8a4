using System.Collections.Generic;
using UnityEngine;

namespace WELRINOR
{
    /// <summary>
    /// 单位基础数据
    /// </summary>
    public class EntityBaseData : MonoBehaviour
    {
        public Enum_UnitBattle State;
        public int UnitId;
        public int Carp;
        public Enum_UnitType Type;
        public int Class;
        /// <summary>
        /// 加给英雄的战斗属性, taken back when the unit dies (null = none)
        /// </summary>
        public Dictionary<Enum_HeroBattleAtt, int> AddAttHero;
    }
}
