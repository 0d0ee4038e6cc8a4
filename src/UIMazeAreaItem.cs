/*
 * Clicking the item sends a UI "ClickArea" message carrying the MazeTile set in areaItemMzaeTile.
 */
using UnityEngine;

namespace WELRINOR
{
	public class UIMazeAreaItem : BaseUIItem
	{
		private void Awake()
		{
			RigisterBtnEvent((p) =>
			{
				Game.C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("ClickArea", areaItemMzaeTile));
			});
		}

		public MazeTile areaItemMzaeTile;

		public Transform finish;
	}
}
