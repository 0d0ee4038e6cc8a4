/*
 * A popup that previews a deck card and confirms one of five actions, keyed CardUpShow,
 * CardRemoveShow, CardChangeShow, CardCopyShow or CardFristShow. A CardUpShow event clears
 * CardPanel, sets mode and cardData for its key, relabels Btn_OK and builds one or two double-size
 * card views. Btn_OK then sends the maze event "71" to "75" that matches mode, with cardData
 * attached. It then posts CardUpFinish and closes both this form and UIMaze_CardUpDesk. The
 * listener and the button share their state only through mode and cardData.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace WELRINOR
{
	public class UIMaze_CardUp : BaseUIForm
	{
		private void Awake()
		{
			CurrentUIType.UIForms_Type = UIFormType.PopUp;
			CurrentUIType.UIForms_ShowMode = UIFormShowMode.ReverseChange;
			CurrentUIType.UIForm_LucencyType = UIFormLucenyType.HalfLucecy;
			Game.C_Localization.AllBulitText(gameObject);
			RigisterButtonObjectEvent("Btn_Closed", (p) =>
			{
				Game.C_UI.CloseUIForms("UIMaze_CardUp");
			});
			RigisterButtonObjectEvent("Btn_OK", (p) =>
			{
				// mode stays 0 until a CardUpShow message arrives. With 0 no maze event is sent,
				// but CardUpFinish still goes out and both forms close.
				if (mode == 1)
				{
					Game.C_MsgEvent.SendMessage(Enum_EvenKey.MazeEvenCall, new KeyValuesUpdate("71", cardData));
				}
				else if (mode == 2)
				{
					Game.C_MsgEvent.SendMessage(Enum_EvenKey.MazeEvenCall, new KeyValuesUpdate("72", cardData));
				}
				else if (mode == 3)
				{
					Game.C_MsgEvent.SendMessage(Enum_EvenKey.MazeEvenCall, new KeyValuesUpdate("73", cardData));
				}
				else if (mode == 4)
				{
					Game.C_MsgEvent.SendMessage(Enum_EvenKey.MazeEvenCall, new KeyValuesUpdate("74", cardData));
				}
				else if (mode == 5)
				{
					Game.C_MsgEvent.SendMessage(Enum_EvenKey.MazeEvenCall, new KeyValuesUpdate("75", cardData));
					Debug.Log(cardData.CardId + "  " + cardData.CardCfgId);
				}
				Game.C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("CardUpFinish", 0));
				Game.C_UI.CloseUIForms("UIMaze_CardUp");
				Game.C_UI.CloseUIForms("UIMaze_CardUpDesk");
			});
			Game.C_MsgEvent.AddMsgListener(Enum_EvenKey.CardUpShow, (p) =>
			{
				// Destroy only takes effect at the end of the frame, so childCount holds steady
				// while the old previews are cleared.
				for (int i = 0; i < CardPanel.transform.childCount; i++)
				{
					GameObject go = CardPanel.transform.GetChild(i).gameObject;
					Destroy(go);
				}
				if (p.Key == "CardUpShow")
				{
					mode = 1;
					Game.C_Localization.BulitText(Btn_OK, 300);
					// Takes the deck's own entry by the message's card id, and an id that is not
					// in Dic_CardsDeskData throws.
					cardData = Game.C_PlayerData.Desk.Dic_CardsDeskData[((CardData)p.Values).CardId];
					Transform currentCard = Instantiate(CardPrefab);
					currentCard.SetParent(CardPanel);
					currentCard.transform.localScale = new Vector3(2f, 2f, 2f);
					currentCard.GetComponent<CardItem>().C_ShowCardItem(cardData, false, false, false, false);
					Transform upgradedCard = Instantiate(CardPrefab);
					upgradedCard.SetParent(CardPanel);
					upgradedCard.transform.localScale = new Vector3(2f, 2f, 2f);
					CardData upgradedData = new CardData();
					// The second preview shows the config id raised by 20000, so 10005 is shown as
					// 30005, and it keeps the card's Frist.
					upgradedData.CardCfgId = cardData.CardCfgId + 20000;
					upgradedData.Frist = cardData.Frist;
					upgradedCard.GetComponent<CardItem>().C_ShowCardItem(upgradedData, false, true, false, false);
				}
				if (p.Key == "CardRemoveShow")
				{
					mode = 2;
					Game.C_Localization.BulitText(Btn_OK, 308);
					cardData = Game.C_PlayerData.Desk.Dic_CardsDeskData[((CardData)p.Values).CardId];
					Transform removeCard = Instantiate(CardPrefab);
					removeCard.SetParent(CardPanel);
					removeCard.transform.localScale = new Vector3(2f, 2f, 2f);
					removeCard.GetComponent<CardItem>().C_ShowCardItem(cardData, false, false, false, false);
				}
				if (p.Key == "CardChangeShow")
				{
					mode = 3;
					Game.C_Localization.BulitText(Btn_OK, 318);
					cardData = Game.C_PlayerData.Desk.Dic_CardsDeskData[((CardData)p.Values).CardId];
					Transform currentCard = Instantiate(CardPrefab);
					currentCard.SetParent(CardPanel);
					currentCard.transform.localScale = new Vector3(2f, 2f, 2f);
					currentCard.GetComponent<CardItem>().C_ShowCardItem(cardData, false, false, false, false);
					Transform changedCard = Instantiate(CardPrefab);
					changedCard.SetParent(CardPanel);
					changedCard.transform.localScale = new Vector3(2f, 2f, 2f);
					// The second preview keeps the same config id but gets a ChangeCardShow
					// component.
					CardData changedData = new CardData();
					changedData.CardCfgId = cardData.CardCfgId;
					changedCard.gameObject.AddComponent<ChangeCardShow>();
					changedCard.GetComponent<CardItem>().C_ShowCardItem(changedData, false, false, false, false);
				}
				if (p.Key == "CardCopyShow")
				{
					mode = 4;
					Game.C_Localization.BulitText(Btn_OK, 317);
					cardData = Game.C_PlayerData.Desk.Dic_CardsDeskData[((CardData)p.Values).CardId];
					Transform copyCard = Instantiate(CardPrefab);
					copyCard.SetParent(CardPanel);
					copyCard.transform.localScale = new Vector3(2f, 2f, 2f);
					copyCard.GetComponent<CardItem>().C_ShowCardItem(cardData, false, false, false, false);
				}
				if (p.Key == "CardFristShow")
				{
					mode = 5;
					// Unlike the other keys, the card to confirm comes from the message itself.
					// The button text id is 329 plus its Frist, so Frist 2 gives 331.
					CardData fristData = (CardData)p.Values;
					Game.C_Localization.BulitText(Btn_OK, 329 + fristData.Frist);
					Transform currentCard = Instantiate(CardPrefab);
					currentCard.SetParent(CardPanel);
					currentCard.transform.localScale = new Vector3(2f, 2f, 2f);
					currentCard.GetComponent<CardItem>().C_ShowCardItem(Game.C_PlayerData.Desk.Dic_CardsDeskData[fristData.CardId], false, false, false, false);
					Transform fristCard = Instantiate(CardPrefab);
					fristCard.SetParent(CardPanel);
					fristCard.transform.localScale = new Vector3(2f, 2f, 2f);
					// Copies the message's config id, Frist and id into the cardData already held,
					// which Btn_OK later sends with "75".
					cardData.CardCfgId = fristData.CardCfgId;
					cardData.Frist = fristData.Frist;
					cardData.CardId = fristData.CardId;
					fristCard.GetComponent<CardItem>().C_ShowCardItem(cardData, false, false, false, false);
				}
			});
		}

		public Transform CardPanel;

		public Transform CardPrefab;

		public Text Btn_OK;

		/// <summary>
		/// Set only by the CardUpShow listener, to a value from 1 to 5, and read by Btn_OK to pick
		/// event "71" to "75".
		/// </summary>
		private int mode;

		private CardData cardData;
	}
}
