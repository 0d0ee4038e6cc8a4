using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

namespace WELRINOR
{
    /// <summary>
    /// 多语言: Config/Language maps a text id to its cn, en and tw texts.
    /// </summary>
    public class Localization
    {
        private Dictionary<int, string[]> dicText;

        public Localization()
        {
            dicText = JsonConvert.DeserializeObject<Dictionary<int, string[]>>(Resources.Load<TextAsset>("Config/Language").text);
        }

        /// <summary>
        /// Sets the id's text in the current language between prefix and suffix.
        /// </summary>
        public void BulitText(Text text, int id, string prefix = null, string suffix = null)
        {
            text.text = prefix + dicText[id][(int)Game.C_SetData.Language] + suffix;
        }

        /// <summary>
        /// Each Text on go and under it, shown or not, whose text is a number gets that id's text.
        /// </summary>
        public void AllBulitText(GameObject go, string prefix = null)
        {
            Text text = go.GetComponent<Text>();
            int id;
            if (text != null && int.TryParse(text.text, out id))
            {
                BulitText(text, id, prefix);
            }
            for (int i = 0; i < go.transform.childCount; i++)
            {
                AllBulitText(go.transform.GetChild(i).gameObject, prefix);
            }
        }
    }
}
