/*
 * Record screen with two tabs that share one panel: past runs and achievements. Each tab clears
 * the panel, resizes the scroll area to the row count and fills it. The runs tab also shows
 * placeholder text when there are no records. Start opens the runs tab.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace WELRINOR
{
    public class UIRecordDesk : BaseUIForm
    {
        public Transform AchievePrefab;

        public Transform LogsPrefab;
        public Transform LogsPanel;

        public Transform ScrollPanel;

        public Transform LogText;

        private void Awake()
        {
            CurrentUIType.UIForms_Type = UIFormType.Fixed;
            CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
            CurrentUIType.UIForm_LucencyType = UIFormLucenyType.Lucecy;

            Game.C_Localization.AllBulitText(gameObject);

            RigisterButtonObjectEvent("Btn_Ok", (p) =>
            {
                Game.C_UI.CloseUIForms("UIRecordDesk");
            });
            RigisterButtonObjectEvent("Btn_Logs", (p) =>
            {
                ShowLogsData();
            });
            RigisterButtonObjectEvent("Btn_Achieve", (p) =>
            {
                ShowAchieveData();
            });
        }

        private void Start()
        {
            ShowLogsData();
        }

        void ShowLogsData()
        {
            for (int i = 0; i < LogsPanel.transform.childCount; i++)
            {
                GameObject go = LogsPanel.transform.GetChild(i).gameObject;
                Destroy(go);
            }

            // Five rows fit without scrolling, and each extra row adds 130, e.g. 8 records give 3
            // * -130 = -390.
            int y = Mathf.Max(Game.C_PlayerData.Logs.List_LogRecordData.Count - 5, 0) * -130;
            ScrollPanel.GetComponent<RectTransform>().offsetMin = new Vector2(ScrollPanel.GetComponent<RectTransform>().offsetMin.x, y);

            // With no records, the placeholder text appears and the loop below makes no rows.
            if (Game.C_PlayerData.Logs.List_LogRecordData.Count == 0)
            {
                LogText.gameObject.SetActive(true);
                Game.C_Localization.BulitText(LogText.GetComponent<Text>(), 147);
            }
            else
            {
                LogText.gameObject.SetActive(false);
            }

            // Walking the list backward puts the last stored record at the top.
            for (int i = Game.C_PlayerData.Logs.List_LogRecordData.Count - 1; i >= 0; i--)
            {
                Transform tmphfCard = Instantiate(LogsPrefab);
                tmphfCard.SetParent(LogsPanel);
                tmphfCard.transform.localScale = Vector3.one;
                LogRecordData logRecordData = Game.C_PlayerData.Logs.List_LogRecordData[i];
                // Each record is tagged with its list index before its row is built, so the index
                // travels with the data handed to the row.
                logRecordData.idTemp = i;
                tmphfCard.GetComponent<LogsRecordItem>().C_ShowLogsItem(logRecordData);
            }
        }

        void ShowAchieveData()
        {
            for (int i = 0; i < LogsPanel.transform.childCount; i++)
            {
                GameObject go = LogsPanel.transform.GetChild(i).gameObject;
                Destroy(go);
            }

            // Rows come from the achievement config rather than the save, so the height follows
            // the config count with the same five-row allowance.
            int y = Mathf.Max(Game.C_CfgData.DataCfg_Achieve.Count - 5, 0) * -130;
            ScrollPanel.GetComponent<RectTransform>().offsetMin = new Vector2(ScrollPanel.GetComponent<RectTransform>().offsetMin.x, y);

            // The placeholder belongs only to the runs tab, so this tab hides it.
            LogText.gameObject.SetActive(false);

            foreach (var item in Game.C_CfgData.DataCfg_Achieve)
            {
                Transform tmphfCard = Instantiate(AchievePrefab);
                tmphfCard.SetParent(LogsPanel);
                tmphfCard.transform.localScale = Vector3.one;

                bool isGet = false;
                // Unlocked achievements are flagged and moved to the front as they are created, so
                // they lead the list in reverse config order.
                if (Game.C_SetData.UnLockAchieve.Contains(item.Key))
                {
                    isGet = true;
                    tmphfCard.SetAsFirstSibling();
                }

                tmphfCard.GetComponent<AchieveShowItem>().C_ShowAchieveItem(item.Key, isGet);
            }
        }
    }
}
