using UnityEngine;

namespace WELRINOR
{
	/// <summary>
	/// Clicking reports this area's MazeTile through a "ClickArea" UI message.
	/// </summary>
	public class UIMazeAreaItem : BaseUIItem
	{
		private void Awake()
		{
			base.RigisterBtnEvent(delegate(GameObject p)
			{
				Game.C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("ClickArea", this.areaItemMzaeTile));
			});
		}

		public MazeTile areaItemMzaeTile;

		public Transform finish;
	}
}
