/*
 * Shows a pickable card at 1.5 scale that grows to 2 while hovered. On click it closes
 * UISeletCards and sends a MazeEvenCall message keyed "6" with the card's config id.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;

namespace WELRINOR
{
    public class TouchCardSelet : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        void Start()
        {
            gameObject.GetComponent<Button>().onClick.AddListener(ShowUIMaze_CardSelet);
            gameObject.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            // RotateFrom starts the card turned 90 degrees about Y and swings it back to its
            // current rotation over one second.
            iTween.RotateFrom(gameObject, new Vector3(0, 90, 0), 1);
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            gameObject.transform.localScale = new Vector3(2.0f, 2f, 2f);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            gameObject.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        }


        public void ShowUIMaze_CardSelet()
        {
            Game.C_UI.CloseUIForms("UISeletCards");
            int cardCfgId = gameObject.GetComponent<CardItem>().CardCfgId;
            Game.C_MsgEvent.SendMessage(Enum_EvenKey.MazeEvenCall, new KeyValuesUpdate("6", cardCfgId));
        }
    }
}
