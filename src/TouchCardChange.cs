/*
 * When the attached button is clicked, opens the UIMaze_CardUp form and sends a CardUpShow message
 * keyed "CardChangeShow" with this card's ids. Hovering scales the card to 1.2, and leaving
 * restores unit scale.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;

namespace WELRINOR
{
    public class TouchCardChange : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        void Start()
        {
            gameObject.GetComponent<Button>().onClick.AddListener(ShowUIMaze_CardChange);
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            gameObject.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            gameObject.transform.localScale = Vector3.one;
        }


        public void ShowUIMaze_CardChange()
        {
            Game.C_UI.ShowUIForms("UIMaze_CardUp");
            // Only the instance Uid and the config id are copied from the CardItem; other CardData
            // fields keep their defaults.
            CardData temCardData = new CardData();
            temCardData.CardId = gameObject.GetComponent<CardItem>().Uid;
            temCardData.CardCfgId = gameObject.GetComponent<CardItem>().CardCfgId;

            Game.C_MsgEvent.SendMessage(Enum_EvenKey.CardUpShow, new KeyValuesUpdate("CardChangeShow", temCardData));
        }


    }
}
