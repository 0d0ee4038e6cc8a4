/*
 * Builds a new Battle for the team the maze has entered. The monster side comes from the Teams
 * config row keyed by NowIntoTeam, and the player side comes from the hero save data, so both must
 * be loaded first. IniBattleData replaces Game.C_TempData.Battle and rebuilds all four spawn
 * fields on each call, so a repeated call starts over instead of adding to the last battle.
 */
using System.Collections.Generic;

namespace WELRINOR
{
    /// <summary>
    /// 战斗初始化: builds the battle of the team that the maze entered.
    /// </summary>
    public class BattleIniData
    {
        public int BattleId;
        public List<UnitIniData> Teams_Monster = new List<UnitIniData>();
        public List<UnitIniData> Teams_Player = new List<UnitIniData>();
        public UnitIniData WallHp_Monster;
        public UnitIniData WallHp_Player;

        /// <summary>
        /// Starts a fresh Battle: player 0 the monster side, player 1 the hero; then the spawn
        /// entries of the team and both walls.
        /// </summary>
        public void IniBattleData()
        {
            // NowIntoTeam must be a key of the Teams table; 0 or any missing id makes this lookup
            // throw.
            BattleId = Game.C_PlayerData.Maze.mazeMapData.NowIntoTeam;
            Cfg_Teams cfg = Game.C_CfgData.DataCfg_Teams[BattleId];
            HeroSaveData hero = Game.C_PlayerData.Hero.heroSaveData;
            Game.C_TempData.Battle = new Battle();

            // List_Player index 0 is this monster side and index 1 the hero, so the order of the
            // two Add calls matters.
            BattlePlayer monster = new BattlePlayer();
            monster.M_HeroUnderFireData = new EntityUnderFireData { Hp = cfg.WallHp, HpMax = cfg.WallHp };
            // Sets all 21 keys from 0 through 20 to zero, including numbers that have no enum
            // name.
            for (int i = 0; i <= 20; i++)
            {
                monster.M_Dic_AttBatle.Add((Enum_HeroBattleAtt)i, 0);
            }
            Game.C_TempData.Battle.List_Player.Add(monster);

            BattlePlayer player = new BattlePlayer();
            player.M_HeroUnderFireData = new EntityUnderFireData { Hp = hero.m_HeroHp, HpMax = hero.m_HeroHpMax };
            // Copies the hero's attributes into a new dictionary, so changes during battle do not
            // reach the saved ones.
            player.M_Dic_AttBatle = new Dictionary<Enum_HeroBattleAtt, int>(hero.m_HeroBatleAtt);
            player.M_BaseCard = hero.m_BaseCard;
            player.M_Class = Game.C_CfgData.DataCfg_Hero[hero.m_HeroId].Class;
            Game.C_TempData.Battle.List_Player.Add(player);

            Teams_Monster = new List<UnitIniData>();
            foreach (int id in cfg.Teams_Monster)
            {
                Teams_Monster.Add(new UnitIniData { UnitId_Cfg = id, Carp = -1, UnitBattle = Enum_UnitBattle.Attack });
            }
            WallHp_Monster = new UnitIniData { UnitId_Cfg = cfg.WallId, Carp = -1, AddHp = cfg.WallHp, AddHpMax = cfg.WallHp };
            Teams_Player = new List<UnitIniData>();
            foreach (int id in cfg.Teams_Player)
            {
                Teams_Player.Add(new UnitIniData { UnitId_Cfg = id, Carp = 1, UnitBattle = Enum_UnitBattle.Attack });
            }
            // The player's wall takes the hero's current and maximum HP, e.g. 30 of 50, while the
            // monster wall starts full at the config WallHp.
            WallHp_Player = new UnitIniData { UnitId_Cfg = hero.m_HeroWallId, Carp = 1, AddHp = hero.m_HeroHp, AddHpMax = hero.m_HeroHpMax };
        }
    }
}
