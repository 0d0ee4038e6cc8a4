using System.Collections.Generic;
using Unity.Entities;
using UnityEngine;

namespace WELRINOR
{
	/// <summary>
	/// Spends ammo on units that fired, kills units that run out when set to destroy themselves,
	/// and refreshes each unit's OwnAmmo flag.
	/// </summary>
	public class AmmoSystem : ComponentSystem
	{
		protected override void OnUpdate()
		{
			if (Game.C_TempData == null || Game.C_TempData.Battle.Pause)
			{
				return;
			}
			List<GameObject> list = new List<GameObject>();
			for (int i = 0; i < this.entities.Length; i++)
			{
				if (this.entities.EntityAttack[i].FireAmmo)
				{
					this.entities.EntityAmmo[i].Num -= this.entities.EntityAmmo[i].NumNeed;
					if (this.entities.EntityAmmo[i]._CardIniData.Count > 0)
					{
						// The oldest queued card entry is consumed with each shot.
						this.entities.EntityAmmo[i]._CardIniData.RemoveAt(0);
					}
					this.entities.EntityAttack[i].FireAmmo = false;
					if (this.entities.EntityAmmo[i].Num == 0 && this.entities.EntityAmmo[i].AutoDestroy)
					{
						// A unit already dead is skipped so its death event and attribute removal
						// are not repeated; this also skips its OwnAmmo refresh for this frame.
						if (this.entities.baseData[i].State == Enum_UnitBattle.Dead)
						{
							continue;
						}
						this.entities.baseData[i].State = Enum_UnitBattle.Dead;
						EvenData even = new EvenData(10);
						even._UnitId = this.entities.baseData[i].UnitId;
						even._Carp = this.entities.baseData[i].Carp;
						even._UnitType = this.entities.baseData[i].Type;
						even._UnitClass = this.entities.baseData[i].Class;
						Game.C_MsgEvent.SendMessage(Enum_EvenKey.BattleEven, new KeyValuesUpdate("BattleEven ", even));
						if (this.entities.baseData[i].AddAttHero != null)
						{
							int num = Mathf.Max(this.entities.baseData[i].Carp, 0);
							foreach (KeyValuePair<Enum_HeroBattleAtt, int> keyValuePair in this.entities.baseData[i].AddAttHero)
							{
								// Removes the hero attribute bonuses this unit added, on side
								// max(Carp, 0).
								Game.C_TempData.Battle.List_Player[num].M_Dic_AttBatle[keyValuePair.Key] -= keyValuePair.Value;
							}
							Game.C_MsgEvent.SendMessage(Enum_EvenKey.UICard, new KeyValuesUpdate("CardUpAtt", 0));
						}
						list.Add(this.entities.gameObjects[i]);
						if (this.entities.EntityAmmo[i].ShakeCamera > 0)
						{
							Game.C_MsgEvent.SendMessage(Enum_EvenKey.Camera, new KeyValuesUpdate("ShakeCamera", this.entities.EntityAmmo[i].ShakeCamera));
						}
						if (this.entities.EntityAmmo[i].TreaClose > 0)
						{
							Game.C_MsgEvent.SendMessage(Enum_EvenKey.TreaShow, new KeyValuesUpdate("TreaClose", this.entities.EntityAmmo[i].TreaClose));
						}
					}
				}
				if (this.entities.EntityAmmo[i].Num < this.entities.EntityAmmo[i].NumNeed)
				{
					this.entities.EntityAttack[i].OwnAmmo = false;
				}
				else
				{
					this.entities.EntityAttack[i].OwnAmmo = true;
				}
			}
			foreach (GameObject obj in list)
			{
				// Destruction waits 0.15 seconds and runs after the loop, so the arrays stay valid
				// while being read.
				global::UnityEngine.Object.Destroy(obj, 0.15f);
			}
		}

		[InjectAttribute]
		private AmmoSystem.Entities entities;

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
