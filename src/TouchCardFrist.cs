/*
 * When the attached button is clicked, opens the UIMaze_CardUp form and sends a CardUpShow message
 * keyed "CardFristShow". The message carries this card's ids and the type value. Hovering scales
 * the card to 1.2, and leaving restores unit scale.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;

namespace WELRINOR
{
    public class TouchCardFrist : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        /// <summary>
        /// Public serialized value copied into the Frist field of the CardData sent on click.
        /// </summary>
        public int type;
        void Start()
        {
            gameObject.GetComponent<Button>().onClick.AddListener(ShowUIMaze_CardFrist);
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            gameObject.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            gameObject.transform.localScale = Vector3.one;
        }


        public void ShowUIMaze_CardFrist()
        {
            Game.C_UI.ShowUIForms("UIMaze_CardUp");
            CardData temCardData = new CardData();
            temCardData.CardId = gameObject.GetComponent<CardItem>().Uid;
            temCardData.CardCfgId = gameObject.GetComponent<CardItem>().CardCfgId;
            temCardData.Frist = type;
            Game.C_MsgEvent.SendMessage(Enum_EvenKey.CardUpShow, new KeyValuesUpdate("CardFristShow", temCardData));
        }


    }
}
