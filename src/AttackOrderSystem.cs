/*
 * Each unpaused frame, a unit that has queued attack points is checked against the next point.
 * When the unit is within 0.3 of it in local space, or has dropped below y -0.1, that point is
 * dequeued and the unit switches to the Attack state.
 */
using Unity.Entities;
using UnityEngine;

namespace WELRINOR
{
	public class AttackOrderSystem : ComponentSystem
	{
		protected override void OnUpdate()
		{
			if (Game.C_TempData == null || Game.C_TempData.Battle.Pause)
			{
				return;
			}
			foreach (Components data in GetEntities<Components>())
			{
				if (data.entityAttackOrder.AttackTarget.Count != 0)
				{
					if ((data.transform.localPosition - data.entityAttackOrder.AttackTarget.Peek()).magnitude < 0.3f || data.transform.localPosition.y < -0.1f)
					{
						data.entityAttackOrder.AttackTarget.Dequeue();
						data.EntityBase.State = Enum_UnitBattle.Attack;
					}
				}
			}
		}

		private struct Components
		{
			public EntityBaseData EntityBase;

			public EntityAttackOrderData entityAttackOrder;

			public Transform transform;
		}
	}
}
