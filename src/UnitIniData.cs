/*
 * Holds one unit's spawn settings (config id, side, position, battle and spawn kinds, and the Add*
 * bonus values) and is queued in UnitSpawnData.List_UnitSpawn; nothing here reads or checks the
 * values.
 */
using UnityEngine;

namespace WELRINOR
{
    /// <summary>
    /// 单位生成数据
    /// </summary>
    public class UnitIniData
    {
        public int UnitId_Cfg;
        /// <summary>
        /// 所属阵营 -1 怪物 1 英雄
        /// </summary>
        public int Carp;
        public Vector3 pos;
        public bool World;
        public bool NoTargetAttack;
        public Enum_UnitBattle UnitBattle;
        public Enum_UnitSpawnType UnitSpawnType;
        public int AddAttack;
        public int AddHp;
        public int AddHpMax;
        public int AddSteal;
        public int AddAmmo;
        public int AddCrit;
        public int AddTime;
        public int AddUnitSub;
        public int AddRandType;
        public int AddRandVal;
    }
}
