/*
 * Hover scaling plus a click purchase for a treasure item. If the hero's gold is at least the
 * integer in the item's Price text, maze event "80" is sent with only the config id and the item
 * is hidden; otherwise the UI gets a "ShowText" message with 1000.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace WELRINOR
{
	public class TouchTreaShop : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
	{
		public void OnPointerEnter(PointerEventData eventData)
		{
			gameObject.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
		}

		public void OnPointerExit(PointerEventData eventData)
		{
			gameObject.transform.localScale = Vector3.one;
		}

		private void Start()
		{
			gameObject.GetComponent<Button>().onClick.AddListener(ShowUIMaze_TreaShop);
		}

		public void ShowUIMaze_TreaShop()
		{
			if (Game.C_PlayerData.Hero.heroSaveData.m_HeroGold >= int.Parse(GetComponent<CardItem>().Price.text))
			{
				Game.C_MsgEvent.SendMessage(Enum_EvenKey.MazeEvenCall, new KeyValuesUpdate("80", GetComponent<CardItem>().CardCfgId));
				smallcard.gameObject.SetActive(false);
				gameObject.GetComponent<Image>().enabled = false;
				return;
			}
			Game.C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("ShowText", 1000));
		}

		public Transform smallcard;
	}
}
