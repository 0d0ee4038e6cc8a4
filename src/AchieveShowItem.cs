using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace WELRINOR
{
    /// <summary>
    /// Shows one achievement: its icon and its localized name; the icon of one not yet got is black.
    /// </summary>
    public class AchieveShowItem : BaseUIItem
    {
        public Image CardImgae;

        public Text Name;

        public void C_ShowAchieveItem(int id, bool isGet)
        {
            // Achievement icons share the Card_ prefab path. The prefab must exist and carry a
            // SpriteRenderer.
            CardImgae.sprite = Resources.Load<GameObject>("IconSprite/Card_" + Game.C_CfgData.DataCfg_Achieve[id].Icon).GetComponent<SpriteRenderer>().sprite;
            Game.C_Localization.BulitText(Name, Game.C_CfgData.DataCfg_Achieve[id].Name);
            if (!isGet)
                CardImgae.material = Resources.Load<Material>("Material/UI/BlackColor");
        }
    }
}
