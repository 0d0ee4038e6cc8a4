/*
 * Hover scaling for a card in the upgrade list, plus a click handler that opens the UIMaze_CardUp
 * form and sends it a CardUpShow message holding the card's id and config id.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace WELRINOR
{
	public class TouchCardUp : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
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
			gameObject.GetComponent<Button>().onClick.AddListener(ShowUIMaze_CardUp);
		}

		public void ShowUIMaze_CardUp()
		{
			// The form is shown before the message is sent, since UIMaze_CardUp registers its
			// CardUpShow listener in its Awake.
			Game.C_UI.ShowUIForms("UIMaze_CardUp");
			CardData cardData = new CardData();
			cardData.CardId = GetComponent<CardItem>().Uid;
			cardData.CardCfgId = GetComponent<CardItem>().CardCfgId;
			Game.C_MsgEvent.SendMessage(Enum_EvenKey.CardUpShow, new KeyValuesUpdate("CardUpShow", cardData));
		}
	}
}
