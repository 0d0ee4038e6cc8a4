/*
 * A full-screen deck list where the player picks a card to act on. A CardUpDesk message picks the
 * title text and one of five builders from its numeric key. Each builder clears CardPanel and adds
 * one card view for each deck entry that passes its filter, with a click component: TouchCardUp,
 * TouchCardRemove, TouchCardChange, TouchCardCopy or TouchCardFrist. It then toggles NoCardTile by
 * whether any views were added and sizes the scroll area from the count. Both buttons only close
 * the form.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace WELRINOR
{
	public class UIMaze_CardUpDesk : BaseUIForm
	{
		private void Awake()
		{
			CurrentUIType.UIForms_Type = UIFormType.Fixed;
			CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
			CurrentUIType.UIForm_LucencyType = UIFormLucenyType.Lucecy;
			Game.C_Localization.AllBulitText(gameObject);
			RigisterButtonObjectEvent("Btn_Return", (p) =>
			{
				Game.C_UI.CloseUIForms("UIMaze_CardUpDesk");
			});
			RigisterButtonObjectEvent("Btn_Ok", (p) =>
			{
				Game.C_UI.CloseUIForms("UIMaze_CardUpDesk");
			});
			Game.C_MsgEvent.AddMsgListener(Enum_EvenKey.CardUpDesk, (p) =>
			{
				// The key is parsed as a number. Non-numeric keys throw, and values outside 0 to 9
				// leave the list unchanged.
				switch (int.Parse(p.Key))
				{
				case 0:
					Game.C_Localization.BulitText(Tile, 321);
					// Cases 0, 2 and 5 to 8 read the message value as a boxed int card type, where
					// 0 lists every type.
					CardUpDesk((int)p.Values);
					break;
				case 1:
					Game.C_Localization.BulitText(Tile, 320);
					CardRemoveDesk();
					break;
				case 2:
					Game.C_Localization.BulitText(Tile, 322);
					// Cases 2 and 5 to 8 map to Frist types 1 to 5.
					CardFristDesk((int)p.Values, 1);
					break;
				case 3:
					Game.C_Localization.BulitText(Tile, 323);
					CardChangeDesk();
					break;
				case 4:
					Game.C_Localization.BulitText(Tile, 324);
					CardCopyDesk();
					break;
				case 5:
					Game.C_Localization.BulitText(Tile, 325);
					CardFristDesk((int)p.Values, 2);
					break;
				case 6:
					Game.C_Localization.BulitText(Tile, 326);
					CardFristDesk((int)p.Values, 3);
					break;
				case 7:
					Game.C_Localization.BulitText(Tile, 327);
					CardFristDesk((int)p.Values, 4);
					break;
				case 8:
					Game.C_Localization.BulitText(Tile, 328);
					CardFristDesk((int)p.Values, 5);
					break;
				case 9:
					// Case 9 fixes the card type at 3 and shifts the value, so value 1 gives title
					// text 352 and Frist type 7.
					Game.C_Localization.BulitText(Tile, 351 + (int)p.Values);
					CardFristDesk(3, (int)p.Values + 6);
					break;
				}
			});
		}

		/// <summary>
		/// Lists the deck cards of the requested type, or of every type when type is 0, whose
		/// config UpCard is below 1.
		/// </summary>
		private void CardUpDesk(int type)
		{
			int cardCount = 0;
			// Destroy is deferred to the end of the frame, so this forward loop sees every old
			// child.
			for (int i = 0; i < CardPanel.transform.childCount; i++)
			{
				GameObject go = CardPanel.transform.GetChild(i).gameObject;
				Destroy(go);
			}
			foreach (KeyValuePair<int, CardData> keyValuePair in Game.C_PlayerData.Desk.Dic_CardsDeskData)
			{
				CardData value = keyValuePair.Value;
				// Stamps the dictionary key into each entry's CardId before it is shown, so the
				// entry carries its deck key.
				value.CardId = keyValuePair.Key;
				// A config id missing from DataCfg_Card throws here and stops the rebuild partway.
				Cfg_Card cfg_Card = Game.C_CfgData.DataCfg_Card[value.CardCfgId];
				if (type != 0)
				{
					if (cfg_Card.Type != type)
					{
						continue;
					}
				}
				if (cfg_Card.UpCard >= 1)
				{
					continue;
				}
				cardCount++;
				Transform card = Instantiate(CardPrefab);
				card.SetParent(CardPanel);
				card.transform.localScale = Vector3.one;
				card.gameObject.AddComponent<TouchCardUp>();
				card.GetComponent<CardItem>().C_ShowCardItem(value, false, false, false, false);
			}
			// An empty result shows NoCardTile with text 350, and any card added hides it again.
			if (cardCount == 0)
			{
				NoCardTile.gameObject.SetActive(true);
				Game.C_Localization.BulitText(NoCardTile, 350);
			}
			else
			{
				NoCardTile.gameObject.SetActive(false);
			}
			// Grows the scroll area by 280 for each row of five after the first, a partial last
			// one too, e.g. 12 cards gives -560; 5 or fewer gives 0.
			int offsetY = Mathf.Max((cardCount + 4) / 5 - 1, 0) * -280;
			// Only the bottom edge moves, and offsetMin.x is kept; a more negative y stretches the
			// scroll content downward.
			ScrollPanel.GetComponent<RectTransform>().offsetMin = new Vector2(ScrollPanel.GetComponent<RectTransform>().offsetMin.x, offsetY);
		}

		/// <summary>
		/// Lists every deck card with a TouchCardChange component and applies no filter.
		/// </summary>
		private void CardChangeDesk()
		{
			int cardCount = 0;
			for (int i = 0; i < CardPanel.transform.childCount; i++)
			{
				GameObject go = CardPanel.transform.GetChild(i).gameObject;
				Destroy(go);
			}
			foreach (KeyValuePair<int, CardData> keyValuePair in Game.C_PlayerData.Desk.Dic_CardsDeskData)
			{
				CardData value = keyValuePair.Value;
				value.CardId = keyValuePair.Key;
				cardCount++;
				Transform card = Instantiate(CardPrefab);
				card.SetParent(CardPanel);
				card.transform.localScale = Vector3.one;
				card.gameObject.AddComponent<TouchCardChange>();
				card.GetComponent<CardItem>().C_ShowCardItem(value, false, false, false, false);
			}
			if (cardCount == 0)
			{
				NoCardTile.gameObject.SetActive(true);
				Game.C_Localization.BulitText(NoCardTile, 350);
			}
			else
			{
				NoCardTile.gameObject.SetActive(false);
			}
			// This list allows two rows before growing, with an extra -100, e.g. 17 cards
			// gives -660 and 5 cards gives -100.
			int offsetY = Mathf.Max((cardCount + 4) / 5 - 2, 0) * -280 - 100;
			ScrollPanel.GetComponent<RectTransform>().offsetMin = new Vector2(ScrollPanel.GetComponent<RectTransform>().offsetMin.x, offsetY);
		}

		/// <summary>
		/// Lists the cards whose Frist differs from FristType, filtered by Cardtype unless it is 0.
		/// Each view's TouchCardFrist gets FristType.
		/// </summary>
		private void CardFristDesk(int Cardtype, int FristType)
		{
			int cardCount = 0;
			for (int i = 0; i < CardPanel.transform.childCount; i++)
			{
				GameObject go = CardPanel.transform.GetChild(i).gameObject;
				Destroy(go);
			}
			foreach (KeyValuePair<int, CardData> keyValuePair in Game.C_PlayerData.Desk.Dic_CardsDeskData)
			{
				CardData value = keyValuePair.Value;
				value.CardId = keyValuePair.Key;
				Cfg_Card cfg_Card = Game.C_CfgData.DataCfg_Card[value.CardCfgId];
				if (value.Frist == FristType)
				{
					continue;
				}
				if (Cardtype != 0)
				{
					if (cfg_Card.Type != Cardtype)
					{
						continue;
					}
				}
				cardCount++;
				Transform card = Instantiate(CardPrefab);
				card.SetParent(CardPanel);
				card.transform.localScale = Vector3.one;
				card.gameObject.AddComponent<TouchCardFrist>().type = FristType;
				card.GetComponent<CardItem>().C_ShowCardItem(value, false, false, false, false);
			}
			if (cardCount == 0)
			{
				NoCardTile.gameObject.SetActive(true);
				Game.C_Localization.BulitText(NoCardTile, 350);
			}
			else
			{
				NoCardTile.gameObject.SetActive(false);
			}
			// Uses the same layout as the change list: 11 cards make three rows and give -380, and
			// no cards give -100.
			int offsetY = Mathf.Max((cardCount + 4) / 5 - 2, 0) * -280 - 100;
			ScrollPanel.GetComponent<RectTransform>().offsetMin = new Vector2(ScrollPanel.GetComponent<RectTransform>().offsetMin.x, offsetY);
		}

		/// <summary>
		/// Lists every deck card, built from CardRemovePrefab rather than CardPrefab, each with a
		/// TouchCardRemove component.
		/// </summary>
		private void CardRemoveDesk()
		{
			int cardCount = 0;
			for (int i = 0; i < CardPanel.transform.childCount; i++)
			{
				GameObject go = CardPanel.transform.GetChild(i).gameObject;
				Destroy(go);
			}
			foreach (KeyValuePair<int, CardData> keyValuePair in Game.C_PlayerData.Desk.Dic_CardsDeskData)
			{
				CardData value = keyValuePair.Value;
				value.CardId = keyValuePair.Key;
				cardCount++;
				Transform card = Instantiate(CardRemovePrefab);
				card.SetParent(CardPanel);
				card.transform.localScale = Vector3.one;
				card.gameObject.AddComponent<TouchCardRemove>();
				card.GetComponent<CardItem>().C_ShowCardItem(value, false, false, false, false);
			}
			if (cardCount == 0)
			{
				NoCardTile.gameObject.SetActive(true);
				Game.C_Localization.BulitText(NoCardTile, 350);
			}
			else
			{
				NoCardTile.gameObject.SetActive(false);
			}
			int offsetY = Mathf.Max((cardCount + 4) / 5 - 2, 0) * -280 - 100;
			ScrollPanel.GetComponent<RectTransform>().offsetMin = new Vector2(ScrollPanel.GetComponent<RectTransform>().offsetMin.x, offsetY);
		}

		/// <summary>
		/// Works the same as the removal list, including the use of CardRemovePrefab, but each view
		/// gets TouchCardCopy.
		/// </summary>
		private void CardCopyDesk()
		{
			int cardCount = 0;
			for (int i = 0; i < CardPanel.transform.childCount; i++)
			{
				GameObject go = CardPanel.transform.GetChild(i).gameObject;
				Destroy(go);
			}
			foreach (KeyValuePair<int, CardData> keyValuePair in Game.C_PlayerData.Desk.Dic_CardsDeskData)
			{
				CardData value = keyValuePair.Value;
				value.CardId = keyValuePair.Key;
				cardCount++;
				Transform card = Instantiate(CardRemovePrefab);
				card.SetParent(CardPanel);
				card.transform.localScale = Vector3.one;
				card.gameObject.AddComponent<TouchCardCopy>();
				card.GetComponent<CardItem>().C_ShowCardItem(value, false, false, false, false);
			}
			if (cardCount == 0)
			{
				NoCardTile.gameObject.SetActive(true);
				Game.C_Localization.BulitText(NoCardTile, 350);
			}
			else
			{
				NoCardTile.gameObject.SetActive(false);
			}
			int offsetY = Mathf.Max((cardCount + 4) / 5 - 2, 0) * -280 - 100;
			ScrollPanel.GetComponent<RectTransform>().offsetMin = new Vector2(ScrollPanel.GetComponent<RectTransform>().offsetMin.x, offsetY);
		}

		public Transform CardPrefab;

		/// <summary>
		/// The prefab used by both the removal list and the copy list.
		/// </summary>
		public Transform CardRemovePrefab;

		public Transform CardPanel;

		/// <summary>
		/// Its RectTransform bottom offset is reset after every rebuild to fit the rows.
		/// </summary>
		public Transform ScrollPanel;

		public Text Tile;

		public Text NoCardTile;
	}
}
