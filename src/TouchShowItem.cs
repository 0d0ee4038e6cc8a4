/*
 * Shows a hover tooltip: entering opens the UITouchNotile form and sends IdText in a
 * TouchNotileShow message, leaving closes it, and open records whether it is shown. On destroy an
 * open tooltip is closed only while the battle has not ended and the scene is Maze.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace WELRINOR
{
    public class TouchShowItem : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        public int[] IdText;

        public bool open;

        public void OnPointerEnter(PointerEventData eventData)
        {
            Game.C_UI.ShowUIForms("UITouchNotile");
            open = true;

            Game.C_MsgEvent.SendMessage(Enum_EvenKey.TouchNotile, new KeyValuesUpdate("TouchNotileShow", IdText));
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            Game.C_UI.CloseUIForms("UITouchNotile");
            open = false;
        }

        private void OnDestroy()
        {
            if (open && !Game.C_TempData.Battle.GameEnd && Game.C_Scene.SceneId == (int)Enum_SceneName.Maze)
            {
                Game.C_UI.CloseUIForms("UITouchNotile");
            }
        }
    }
}
