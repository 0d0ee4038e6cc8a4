/*
 * Each unpaused frame, this spends ammo for every unit whose attack fired. It then marks a unit
 * dead when its ammo runs out and it is set to auto-destroy, and afterwards refreshes whether the
 * unit can still afford a shot. A death sends a type 10 battle event, takes back any hero
 * attribute bonuses the unit granted to its side, and can request a camera shake or a treasure
 * message. Dead GameObjects are gathered during the loop and destroyed only after it, each with a
 * 0.15 s delay.
 */
using System.Collections.Generic;
using Unity.Entities;
using UnityEngine;

namespace WELRINOR
{
	public class AmmoSystem : ComponentSystem
	{
		protected override void OnUpdate()
		{
			if (Game.C_TempData == null || Game.C_TempData.Battle.Pause)
			{
				return;
			}
			List<GameObject> deadUnits = new List<GameObject>();
			for (int i = 0; i < entities.Length; i++)
			{
				if (entities.EntityAttack[i].FireAmmo)
				{
					// A shot costs NumNeed, for example Num 3 and NumNeed 1 leave 2. The death
					// branch below needs Num to land exactly on 0.
					entities.EntityAmmo[i].Num -= entities.EntityAmmo[i].NumNeed;
					if (entities.EntityAmmo[i]._CardIniData.Count > 0)
					{
						// Each shot drops the oldest queued card entry, and only when one exists.
						entities.EntityAmmo[i]._CardIniData.RemoveAt(0);
					}
					// Clearing the flag makes sure one fire request is spent only once.
					entities.EntityAttack[i].FireAmmo = false;
					if (entities.EntityAmmo[i].Num == 0 && entities.EntityAmmo[i].AutoDestroy)
					{
						// A unit already dead is skipped, and the continue also skips the OwnAmmo
						// refresh at the end of the loop.
						if (entities.baseData[i].State == Enum_UnitBattle.Dead)
						{
							continue;
						}
						entities.baseData[i].State = Enum_UnitBattle.Dead;
						EvenData even = new EvenData(10);
						even._UnitId = entities.baseData[i].UnitId;
						even._Carp = entities.baseData[i].Carp;
						even._UnitType = entities.baseData[i].Type;
						even._UnitClass = entities.baseData[i].Class;
						Game.C_MsgEvent.SendMessage(Enum_EvenKey.BattleEven, new KeyValuesUpdate("BattleEven ", even));
						if (entities.baseData[i].AddAttHero != null)
						{
							// Carp is clamped at 0, so camp -1 uses player slot 0 and camp 1 uses
							// slot 1.
							int playerIndex = Mathf.Max(entities.baseData[i].Carp, 0);
							foreach (KeyValuePair<Enum_HeroBattleAtt, int> keyValuePair in entities.baseData[i].AddAttHero)
							{
								// Subtracts each bonus this unit added to its side's hero battle
								// attributes, then tells the card UI to refresh.
								Game.C_TempData.Battle.List_Player[playerIndex].M_Dic_AttBatle[keyValuePair.Key] -= keyValuePair.Value;
							}
							Game.C_MsgEvent.SendMessage(Enum_EvenKey.UICard, new KeyValuesUpdate("CardUpAtt", 0));
						}
						deadUnits.Add(entities.gameObjects[i]);
						if (entities.EntityAmmo[i].ShakeCamera > 0)
						{
							Game.C_MsgEvent.SendMessage(Enum_EvenKey.Camera, new KeyValuesUpdate("ShakeCamera", entities.EntityAmmo[i].ShakeCamera));
						}
						if (entities.EntityAmmo[i].TreaClose > 0)
						{
							Game.C_MsgEvent.SendMessage(Enum_EvenKey.TreaShow, new KeyValuesUpdate("TreaClose", entities.EntityAmmo[i].TreaClose));
						}
					}
				}
				// A unit can fire again only while Num >= NumNeed. For example, Num 1 with NumNeed
				// 2 clears OwnAmmo.
				if (entities.EntityAmmo[i].Num < entities.EntityAmmo[i].NumNeed)
				{
					entities.EntityAttack[i].OwnAmmo = false;
				}
				else
				{
					entities.EntityAttack[i].OwnAmmo = true;
				}
			}
			foreach (GameObject obj in deadUnits)
			{
				Object.Destroy(obj, 0.15f);
			}
		}

		/// <summary>
		/// Inject fills these parallel arrays for matching entities, and all of them share the same
		/// index i up to Length.
		/// </summary>
		[Inject]
		private Entities entities;

		private struct Entities
		{
			public readonly int Length;

			public GameObjectArray gameObjects;

			public ComponentArray<EntityAmmoData> EntityAmmo;

			public ComponentArray<EntityAttackData> EntityAttack;

			public ComponentArray<EntityBaseData> baseData;
		}
	}
}
