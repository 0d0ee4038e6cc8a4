/*
 * Tests the attack order and ammo systems on bare units in a running battle. Battle starts a run
 * and loads scene 4 for team 1, and Unit builds a GameObject with base, attack order, ammo and
 * attack data, whose Carp picks the side it affects. Events and Att read the battle form's
 * triggered events and each side's battle attributes. Each test sets component fields, advances
 * frames and then reads back the waypoint queue, ammo count, unit state and side attributes.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using WELRINOR;
using Xunit;

namespace WELRINOR.Tests
{
    /// <summary>
    /// Issue 7: AttackOrderSystem and AmmoSystem run by the stand-in each frame of a battle, on units made
    /// as the larger game's spawner makes them.
    /// </summary>
    public class SystemTests : GameTest
    {
        /// <summary>
        /// A new run of hero 1, then the battle of team 1 that the maze would enter.
        /// </summary>
        private static void Battle()
        {
            NewRun();
            // Map, layer and team are set before LoadScene so scene 4 starts team 1's battle, and
            // 0.2 s passes before any unit is added.
            Game.C_PlayerData.Maze.mazeMapData = new MazeMapData { MapId = 1, NowLayer = 1, NowIntoTeam = 1 };
            Game.C_Scene.LoadScene(4);
            Engine.Run(0.2f);
        }

        /// <summary>
        /// By default: Carp 1, one round against a need of one, auto destroy on; UnitId 9 is the
        /// value later read back from death events.
        /// </summary>
        private static GameObject Unit(int carp = 1, int num = 1, int need = 1, bool autoDestroy = true)
        {
            GameObject go = new GameObject("Unit");
            EntityBaseData b = go.AddComponent<EntityBaseData>();
            b.UnitId = 9;
            b.Carp = carp;
            go.AddComponent<EntityAttackOrderData>();
            EntityAmmoData a = go.AddComponent<EntityAmmoData>();
            a.Num = num;
            a.NumNeed = need;
            a.AutoDestroy = autoDestroy;
            go.AddComponent<EntityAttackData>();
            return go;
        }

        private static T C<T>(GameObject go) => go.GetComponent<T>();

        private static List<EvenData> Events(int type)
        {
            Dictionary<int, List<EvenData>> d = Form("UIBattle").GetComponent<EvenTriggerData>().Dic_EvenTrigger;
            // A type that never fired gives an empty list instead of throwing, so Assert.Empty
            // works when nothing happened.
            return d.ContainsKey(type) ? d[type] : new List<EvenData>();
        }

        /// <summary>
        /// Side 0 is changed by units with Carp -1 and side 1 by units with Carp 1, as
        /// DeathRemovesTheAttributesFromItsSide shows.
        /// </summary>
        private static Dictionary<Enum_HeroBattleAtt, int> Att(int side) => Game.C_TempData.Battle.List_Player[side].M_Dic_AttBatle;

        [Fact]
        public void AttackOrderDropsOneReachedWaypointAFrame()
        {
            Battle();
            GameObject u = Unit();
            Queue<Vector3> q = C<EntityAttackOrderData>(u).AttackTarget;
            // From the origin the first two points count as reached and the third does not; only
            // one is dropped per frame, so two frames are needed to remove both.
            q.Enqueue(new Vector3(0.2f, 0f, 0f));
            q.Enqueue(new Vector3(0f, 0.1f, 0f));
            q.Enqueue(new Vector3(5f, 0f, 0f));
            Engine.Frame();
            Assert.Equal(2, q.Count);
            Assert.Equal(Enum_UnitBattle.Attack, C<EntityBaseData>(u).State);
            Engine.Frame();
            Assert.Single(q);
            Engine.Run(0.5f);
            Assert.Single(q);
            // Once the state is Move and the unit has been moved, the third point is dropped and
            // the state goes back to Attack.
            C<EntityBaseData>(u).State = Enum_UnitBattle.Move;
            u.transform.localPosition = new Vector3(9f, -0.2f, 0f); // fell below -0.1
            Engine.Frame();
            Assert.Empty(q);
            Assert.Equal(Enum_UnitBattle.Attack, C<EntityBaseData>(u).State);
        }

        [Fact]
        public void AmmoSpentThenTheUnitDiesOnceEmpty()
        {
            Battle();
            GameObject u = Unit(num: 2);
            EntityAmmoData ammo = C<EntityAmmoData>(u);
            EntityAttackData att = C<EntityAttackData>(u);
            // Each shot removes the first CardIniData in the list, so after one shot only second
            // remains.
            BattleCardIniData first = new BattleCardIniData(), second = new BattleCardIniData();
            ammo._CardIniData.AddRange(new[] { first, second });
            att.FireAmmo = true;
            Engine.Frame();
            Assert.Equal(1, ammo.Num);
            Assert.Equal(new[] { second }, ammo._CardIniData);
            // Firing clears FireAmmo, and OwnAmmo stays true because Num 1 still meets NumNeed 1.
            Assert.False(att.FireAmmo);
            Assert.True(att.OwnAmmo);

            att.FireAmmo = true;
            Engine.Frame();
            // The second shot takes Num to 0; with AutoDestroy on, the unit turns Dead and one
            // type 10 event carries UnitId 9 and Carp 1.
            Assert.Equal(Enum_UnitBattle.Dead, C<EntityBaseData>(u).State);
            Assert.Equal((9, 1), (Events(10).Single()._UnitId, Events(10).Single()._Carp));
            Assert.False(att.OwnAmmo);
            // Removal isn't immediate: the dead unit is still present after 0.1 s and gone one
            // frame later.
            Engine.Run(0.1f);
            Assert.Contains(u, Engine.Roots);
            Engine.Frame();
            Assert.DoesNotContain(u, Engine.Roots);
        }

        [Fact]
        public void DeadUnitIsNotKilledTwice()
        {
            Battle();
            GameObject u = Unit();
            C<EntityBaseData>(u).State = Enum_UnitBattle.Dead; // killed by the simulation
            // Attributes, camera shake and a shot are all set on a unit already Dead; none of them
            // may act as a death would.
            C<EntityBaseData>(u).AddAttHero = new Dictionary<Enum_HeroBattleAtt, int> { { Enum_HeroBattleAtt.UnitAtt, 1 } };
            C<EntityAmmoData>(u).ShakeCamera = 2;
            C<EntityAttackData>(u).FireAmmo = true;
            Engine.Run(0.5f);
            // The round is still spent, 1 to 0, but no death event, attribute removal or shake
            // follows and the unit is not destroyed.
            Assert.Equal(0, C<EntityAmmoData>(u).Num);
            Assert.Empty(Events(10));
            Assert.Equal(1, Att(1)[Enum_HeroBattleAtt.UnitAtt]); // treasure 2102's +1 kept
            Assert.Equal(0, Form("UIBattle").GetComponent<ShakeCameraData>().Num);
            Assert.Contains(u, Engine.Roots);
        }

        [Fact]
        public void DeathRemovesTheAttributesFromItsSide()
        {
            Battle();
            List<KeyValuesUpdate> sent = new List<KeyValuesUpdate>();
            Game.C_MsgEvent.AddMsgListener(Enum_EvenKey.UICard, sent.Add);
            Game.C_MsgEvent.AddMsgListener(Enum_EvenKey.TreaShow, sent.Add);
            // Side values are primed so each removal lands at 0: side 0's UnitAtt 2 minus 2, side
            // 1's cost -1 minus -1, and side 1's UnitAtt of 1 minus the hero's 1.
            Att(0)[Enum_HeroBattleAtt.UnitAtt] = 2;
            Att(1)[Enum_HeroBattleAtt.Cost_Minion_Card] = -1;
            GameObject monster = Unit(carp: -1), hero = Unit(carp: 1), plain = Unit(carp: 1);
            C<EntityBaseData>(monster).AddAttHero = new Dictionary<Enum_HeroBattleAtt, int> { { Enum_HeroBattleAtt.UnitAtt, 2 } };
            C<EntityBaseData>(hero).AddAttHero = new Dictionary<Enum_HeroBattleAtt, int> { { Enum_HeroBattleAtt.Cost_Minion_Card, -1 }, { Enum_HeroBattleAtt.UnitAtt, 1 } };
            C<EntityAmmoData>(monster).ShakeCamera = 2;
            C<EntityAmmoData>(monster).TreaClose = 2101;
            foreach (GameObject u in new[] { monster, hero, plain })
            {
                C<EntityAttackData>(u).FireAmmo = true;
            }
            Engine.Frame();
            // Three units die in the same frame, giving three type 10 events.
            Assert.Equal(3, Events(10).Count);
            Assert.Equal(0, Att(0)[Enum_HeroBattleAtt.UnitAtt]);
            Assert.Equal(0, Att(1)[Enum_HeroBattleAtt.Cost_Minion_Card]);
            Assert.Equal(0, Att(1)[Enum_HeroBattleAtt.UnitAtt]);
            // The two CardUpAtt messages come from the two units given AddAttHero, and TreaClose
            // with value 2101 from the monster's TreaClose field.
            Assert.Equal(new[] { "CardUpAtt", "TreaClose", "CardUpAtt" }, sent.Select(k => k.Key));
            Assert.Equal(2101, sent[1].Values);
            ShakeCameraData shake = Form("UIBattle").GetComponent<ShakeCameraData>();
            // The monster's ShakeCamera of 2 becomes shake level 2 with a count of 10.
            Assert.Equal((10, 2), (shake.Num, shake.Level));
        }

        [Fact]
        public void OwnAmmoAtTheBoundary()
        {
            Battle();
            // NumNeed 2 with AutoDestroy off: Num equal to the need owns ammo, and one below does
            // not.
            GameObject u = Unit(num: 2, need: 2, autoDestroy: false);
            EntityAmmoData ammo = C<EntityAmmoData>(u);
            Engine.Frame();
            Assert.True(C<EntityAttackData>(u).OwnAmmo);
            ammo.Num = 1;
            Engine.Frame();
            Assert.False(C<EntityAttackData>(u).OwnAmmo);
            ammo.Num = 2;
            C<EntityAttackData>(u).FireAmmo = true;
            // After 0.5 s Num is 0, yet with AutoDestroy off the empty unit is neither set Dead
            // nor removed.
            Engine.Run(0.5f);
            Assert.Equal(0, ammo.Num);
            Assert.False(C<EntityAttackData>(u).OwnAmmo);
            Assert.NotEqual(Enum_UnitBattle.Dead, C<EntityBaseData>(u).State);
            Assert.Contains(u, Engine.Roots);
        }

        [Fact]
        public void NothingRunsWhilePaused()
        {
            Battle();
            GameObject u = Unit(num: 2);
            C<EntityAttackOrderData>(u).AttackTarget.Enqueue(Vector3.zero);
            C<EntityAttackData>(u).FireAmmo = true;
            // While paused, a full second leaves the waypoint, the ammo count and the fire flag
            // untouched; one frame after unpausing, both systems act.
            Game.C_TempData.Battle.Pause = true;
            Engine.Run(1f);
            Assert.Single(C<EntityAttackOrderData>(u).AttackTarget);
            Assert.Equal(2, C<EntityAmmoData>(u).Num);
            Assert.True(C<EntityAttackData>(u).FireAmmo);
            Game.C_TempData.Battle.Pause = false;
            Engine.Frame();
            Assert.Empty(C<EntityAttackOrderData>(u).AttackTarget);
            Assert.Equal(1, C<EntityAmmoData>(u).Num);
        }
    }
}
