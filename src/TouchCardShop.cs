/*
 * Makes a shop card grow to 1.2 scale under the pointer and, on click, buys it when the hero's
 * gold covers the price shown on its CardItem. A purchase sends maze event "70" with the card's id
 * and config id, then hides the card; otherwise a UI "ShowText" message with 1000 is sent.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace WELRINOR
{
	public class TouchCardShop : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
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
			gameObject.GetComponent<Button>().onClick.AddListener(ShowUIMaze_CardShop);
		}

		public void ShowUIMaze_CardShop()
		{
			CardData cardData = new CardData();
			cardData.CardId = GetComponent<CardItem>().Uid;
			cardData.CardCfgId = GetComponent<CardItem>().CardCfgId;
			// Price.text must hold a plain integer, because int.Parse throws on any other text.
			if (Game.C_PlayerData.Hero.heroSaveData.m_HeroGold >= int.Parse(GetComponent<CardItem>().Price.text))
			{
				Game.C_MsgEvent.SendMessage(Enum_EvenKey.MazeEvenCall, new KeyValuesUpdate("70", cardData));
				smallcard.gameObject.SetActive(false);
				gameObject.GetComponent<Image>().enabled = false;
				return;
			}
			Game.C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("ShowText", 1000));
		}

		public Transform smallcard;
	}
}
