using System;
using UnityEngine;
using UnityEngine.UI;

namespace WELRINOR
{
	/// <summary>
	/// Preview popup; the message key picks a mode from 1 to 5, and the OK button sends the
	/// matching MazeEvenCall key "71" to "75".
	/// </summary>
	public class UIMaze_CardUp : BaseUIForm
	{
		private void Awake()
		{
			base.CurrentUIType.UIForms_Type = UIFormType.PopUp;
			base.CurrentUIType.UIForms_ShowMode = UIFormShowMode.ReverseChange;
			base.CurrentUIType.UIForm_LucencyType = UIFormLucenyType.HalfLucecy;
			Game.C_Localization.AllBulitText(base.gameObject, null);
			base.RigisterButtonObjectEvent("Btn_Closed", delegate(GameObject p)
			{
				Game.C_UI.CloseUIForms("UIMaze_CardUp");
			});
			base.RigisterButtonObjectEvent("Btn_OK", delegate(GameObject p)
			{
				if (this.mode == 1)
				{
					Game.C_MsgEvent.SendMessage(Enum_EvenKey.MazeEvenCall, new KeyValuesUpdate("71", this.cardData));
				}
				else if (this.mode == 2)
				{
					Game.C_MsgEvent.SendMessage(Enum_EvenKey.MazeEvenCall, new KeyValuesUpdate("72", this.cardData));
				}
				else if (this.mode == 3)
				{
					Game.C_MsgEvent.SendMessage(Enum_EvenKey.MazeEvenCall, new KeyValuesUpdate("73", this.cardData));
				}
				else if (this.mode == 4)
				{
					Game.C_MsgEvent.SendMessage(Enum_EvenKey.MazeEvenCall, new KeyValuesUpdate("74", this.cardData));
				}
				else if (this.mode == 5)
				{
					Game.C_MsgEvent.SendMessage(Enum_EvenKey.MazeEvenCall, new KeyValuesUpdate("75", this.cardData));
					Debug.Log(this.cardData.CardId + "  " + this.cardData.CardCfgId);
				}
				// Sent after any mode, including mode 0 when no preview message has arrived yet,
				// and both the preview and the deck list are closed.
				Game.C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("CardUpFinish", 0));
				Game.C_UI.CloseUIForms("UIMaze_CardUp");
				Game.C_UI.CloseUIForms("UIMaze_CardUpDesk");
			});
			Game.C_MsgEvent.AddMsgListener(Enum_EvenKey.CardUpShow, delegate(KeyValuesUpdate p)
			{
				// Destroy takes effect at frame end, so childCount and GetChild stay valid while
				// this loop runs.
				for (int i = 0; i < this.CardPanel.transform.childCount; i++)
				{
					GameObject gameObject = this.CardPanel.transform.GetChild(i).gameObject;
					UnityEngine.Object.Destroy(gameObject);
				}
				if (p.Key == "CardUpShow")
				{
					this.mode = 1;
					Game.C_Localization.BulitText(this.Btn_OK, 300, null, string.Empty);
					// Throws KeyNotFoundException if the sent CardId is no longer in the deck.
					this.cardData = Game.C_PlayerData.Desk.Dic_CardsDeskData[((CardData)p.Values).CardId];
					Transform currentCard = UnityEngine.Object.Instantiate<Transform>(this.CardPrefab);
					currentCard.SetParent(this.CardPanel);
					currentCard.transform.localScale = new Vector3(2f, 2f, 2f);
					currentCard.GetComponent<CardItem>().C_ShowCardItem(this.cardData, false, false, false, false);
					Transform upgradedCard = UnityEngine.Object.Instantiate<Transform>(this.CardPrefab);
					upgradedCard.SetParent(this.CardPanel);
					upgradedCard.transform.localScale = new Vector3(2f, 2f, 2f);
					CardData upgradedData = new CardData();
					// The upgraded form is found by adding 20000 to the config id, e.g. 1005
					// previews as 21005; that id must exist in the card config.
					upgradedData.CardCfgId = this.cardData.CardCfgId + 20000;
					upgradedData.Frist = this.cardData.Frist;
					upgradedCard.GetComponent<CardItem>().C_ShowCardItem(upgradedData, false, true, false, false);
				}
				if (p.Key == "CardRemoveShow")
				{
					this.mode = 2;
					Game.C_Localization.BulitText(this.Btn_OK, 308, null, string.Empty);
					this.cardData = Game.C_PlayerData.Desk.Dic_CardsDeskData[((CardData)p.Values).CardId];
					Transform removeCard = UnityEngine.Object.Instantiate<Transform>(this.CardPrefab);
					removeCard.SetParent(this.CardPanel);
					removeCard.transform.localScale = new Vector3(2f, 2f, 2f);
					removeCard.GetComponent<CardItem>().C_ShowCardItem(this.cardData, false, false, false, false);
				}
				if (p.Key == "CardChangeShow")
				{
					this.mode = 3;
					Game.C_Localization.BulitText(this.Btn_OK, 318, null, string.Empty);
					this.cardData = Game.C_PlayerData.Desk.Dic_CardsDeskData[((CardData)p.Values).CardId];
					Transform currentCard = UnityEngine.Object.Instantiate<Transform>(this.CardPrefab);
					currentCard.SetParent(this.CardPanel);
					currentCard.transform.localScale = new Vector3(2f, 2f, 2f);
					currentCard.GetComponent<CardItem>().C_ShowCardItem(this.cardData, false, false, false, false);
					Transform changedCard = UnityEngine.Object.Instantiate<Transform>(this.CardPrefab);
					changedCard.SetParent(this.CardPanel);
					changedCard.transform.localScale = new Vector3(2f, 2f, 2f);
					CardData changedData = new CardData();
					changedData.CardCfgId = this.cardData.CardCfgId;
					// The right card gets ChangeCardShow and a fresh CardData with only the config
					// id copied.
					changedCard.gameObject.AddComponent<ChangeCardShow>();
					changedCard.GetComponent<CardItem>().C_ShowCardItem(changedData, false, false, false, false);
				}
				if (p.Key == "CardCopyShow")
				{
					this.mode = 4;
					Game.C_Localization.BulitText(this.Btn_OK, 317, null, string.Empty);
					this.cardData = Game.C_PlayerData.Desk.Dic_CardsDeskData[((CardData)p.Values).CardId];
					Transform copyCard = UnityEngine.Object.Instantiate<Transform>(this.CardPrefab);
					copyCard.SetParent(this.CardPanel);
					copyCard.transform.localScale = new Vector3(2f, 2f, 2f);
					copyCard.GetComponent<CardItem>().C_ShowCardItem(this.cardData, false, false, false, false);
				}
				if (p.Key == "CardFristShow")
				{
					this.mode = 5;
					CardData fristData = (CardData)p.Values;
					// The OK label text id moves with the enchant type: Frist 2 gives 331.
					Game.C_Localization.BulitText(this.Btn_OK, 329 + fristData.Frist, null, string.Empty);
					Transform currentCard = UnityEngine.Object.Instantiate<Transform>(this.CardPrefab);
					currentCard.SetParent(this.CardPanel);
					currentCard.transform.localScale = new Vector3(2f, 2f, 2f);
					currentCard.GetComponent<CardItem>().C_ShowCardItem(Game.C_PlayerData.Desk.Dic_CardsDeskData[fristData.CardId], false, false, false, false);
					Transform fristCard = UnityEngine.Object.Instantiate<Transform>(this.CardPrefab);
					fristCard.SetParent(this.CardPanel);
					fristCard.transform.localScale = new Vector3(2f, 2f, 2f);
					// This writes into the current cardData, which an earlier mode read from the
					// deck dictionary; if CardData is a class, that deck entry changes before OK
					// is pressed.
					this.cardData.CardCfgId = fristData.CardCfgId;
					this.cardData.Frist = fristData.Frist;
					this.cardData.CardId = fristData.CardId;
					fristCard.GetComponent<CardItem>().C_ShowCardItem(this.cardData, false, false, false, false);
				}
			});
		}

		public Transform CardPanel;

		public Transform CardPrefab;

		public Text Btn_OK;

		private int mode;

		private CardData cardData = default(CardData);
	}
}
