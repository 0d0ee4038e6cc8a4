/*
 * Holds one battle event: its type number, the side, the unit id and kind, and the card entry
 * behind it.
 */
namespace WELRINOR
{
    /// <summary>
    /// 战斗事件
    /// </summary>
    public class EvenData
    {
        public int _Type;
        public int _Carp;
        public int _UnitId;
        public Enum_UnitType _UnitType;
        public int _UnitClass;
        public int _CfgId;
        public BattleCardIniData _CardIniData;

        public EvenData(int type)
        {
            _Type = type;
        }

        /// <summary>
        /// This form leaves _UnitClass and _CfgId at 0, and the one-argument form leaves every
        /// field except _Type at its default.
        /// </summary>
        public EvenData(int type, int carp, int unitId, Enum_UnitType unitType, BattleCardIniData cardIniData)
        {
            _Type = type;
            _Carp = carp;
            _UnitId = unitId;
            _UnitType = unitType;
            _CardIniData = cardIniData;
        }
    }
}
