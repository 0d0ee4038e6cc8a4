/*
 * Shows the details of one past run: its deck as text lines, its treasures as icons, and a summary
 * row. Nothing is drawn until a UI message with key LogData arrives carrying a LogRecordData. That
 * record is stored, and all three panels are rebuilt from it, each clearing its old children
 * first.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace WELRINOR
{
    public class UILogsDataShow : BaseUIForm
    {

        public Transform CardPrefab;
        public Transform CardPanel;
        public Transform ScrollPanel;

        public Transform TreaPrefab;
        public Transform TreaPanel;

        public Transform LogsPanel;
        public Transform LogsPrefab;

        /// <summary>
        /// Record of the run on display. Only the LogData message handler sets it, and all three
        /// panel builders read it.
        /// </summary>
        LogRecordData logRecordData;

        private void Awake()
        {
            CurrentUIType.UIForms_Type = UIFormType.Fixed;
            CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
            CurrentUIType.UIForm_LucencyType = UIFormLucenyType.Lucecy;

            Game.C_Localization.AllBulitText(gameObject);

            RigisterButtonObjectEvent("Btn_Ok", (p) =>
            {
                Game.C_UI.CloseUIForms("UILogsDataShow");
            });

            Game.C_MsgEvent.AddMsgListener(Enum_EvenKey.UI, p =>
            {
                // Other UI messages share this channel, so only the LogData key is acted on.
                if (p.Key == "LogData")
                {
                    logRecordData = ((LogRecordData)p.Values);
                    showCards();
                    showTreas();
                    showLog();
                }
            });
        }

        void showCards()
        {
            for (int i = 0; i < CardPanel.transform.childCount; i++)
            {
                GameObject go = CardPanel.transform.GetChild(i).gameObject;
                Destroy(go);
            }

            int count = logRecordData.Dic_CardsDeskData.Count;
            // Deck entries are text lines, five per row with 80 per extra row, a partial last one
            // too; 7 entries give (2-1) * -80 = -80.
            int y = Mathf.Max((count + 4) / 5 - 1, 0) * -80;
            ScrollPanel.GetComponent<RectTransform>().offsetMin = new Vector2(ScrollPanel.GetComponent<RectTransform>().offsetMin.x, y);
            // Deck entries map a card id to its copy count, and each entry becomes one localized
            // text line.
            foreach (KeyValuePair<int, int> item in logRecordData.Dic_CardsDeskData)
            {
                Transform Card = Instantiate(CardPrefab);
                Card.SetParent(CardPanel);
                Card.transform.localScale = Vector3.one;

                string num = string.Empty;
                // The count suffix appears only for duplicates: 3 copies add " X3", and a single
                // copy adds nothing.
                if (item.Value > 1)
                    num = " X" + item.Value.ToString();

                // The card's config Name supplies the localization entry, and the suffix is passed
                // as the extra argument.
                Game.C_Localization.BulitText(Card.GetComponent<Text>(), Game.C_CfgData.DataCfg_Card[item.Key].Name, null, num);
            }
        }

        void showTreas()
        {
            for (int i = 0; i < TreaPanel.transform.childCount; i++)
            {
                GameObject go = TreaPanel.transform.GetChild(i).gameObject;
                Destroy(go);
            }

            // Unlike the deck panel, this panel does not resize the scroll area. Each treasure id
            // and count goes to a TreaTextItem.
            foreach (KeyValuePair<int, int> item in logRecordData.Dic_TreasureDeskData)
            {
                Transform Card = Instantiate(TreaPrefab);
                Card.SetParent(TreaPanel);
                Card.transform.localScale = Vector3.one;

                Card.GetComponent<TreaTextItem>().C_ShowTreaItem(item.Key, item.Value);
            }
        }

        void showLog()
        {
            for (int i = 0; i < LogsPanel.transform.childCount; i++)
            {
                GameObject go = LogsPanel.transform.GetChild(i).gameObject;
                Destroy(go);
            }

            Transform Card = Instantiate(LogsPrefab);
            Card.SetParent(LogsPanel);
            Card.transform.localScale = Vector3.one;
            // The single summary row is anchored at the origin. Passing false hides its detail
            // button, which would otherwise reopen this same form.
            Card.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            Card.GetComponent<LogsRecordItem>().C_ShowLogsItem(logRecordData, false);
        }
    }
}
