/*
 * Fills one row of a past-run list from a LogRecordData: hero portrait, mode, result, score, seed
 * and time, each with a localized caption. The row keeps the record it was given, so its button
 * can later open the detail form and pass that same record through the UI message channel.
 */
using UnityEngine;
using UnityEngine.UI;

namespace WELRINOR
{
    public class LogsRecordItem : BaseUIItem
    {
        /// <summary>
        /// Set by C_ShowLogsItem and read by BtnShow; it is empty until the row has been filled.
        /// </summary>
        public LogRecordData data;

        public Transform btnShow;
        public Image HeroIcon;
        public Text TypeText;
        public Text TypeName;
        public Text Win;
        public Text ScoreText;
        public Text Score;
        public Text SeedText;
        public Text Seed;
        public Text TimeText;
        public Text Time;
        public Sprite[] HeroIocn;

        /// <summary>
        /// 显示历史记录信息
        /// </summary>
        public void C_ShowLogsItem(LogRecordData _logsData, bool show = true)
        {
            data = _logsData;

            if (show)
                btnShow.gameObject.SetActive(true);
            else
                btnShow.gameObject.SetActive(false);

            // HeroId indexes the sprite array directly, so it must lie within HeroIocn's length.
            HeroIcon.sprite = HeroIocn[data.HeroId];

            Game.C_Localization.BulitText(TypeText, 148);
            // Type 0 gets a fixed label; any other type gets a second label with the type number
            // passed in as a text argument.
            if (data.Type == 0)
                Game.C_Localization.BulitText(TypeName, 149);
            else
                Game.C_Localization.BulitText(TypeName, 150, null, data.Type.ToString());

            if (data.Win)
            {
                Game.C_Localization.BulitText(Win, 404);
                Win.color = Color.red;
            }
            else
            {
                Game.C_Localization.BulitText(Win, 400);
                Win.color = Color.green;
            }

            Game.C_Localization.BulitText(ScoreText, 118);
            Score.text = data.Score.ToString();

            Game.C_Localization.BulitText(SeedText, 119);
            if (data.AutoSeed)
                Seed.text = data.IniSeed.ToString();
            else
                Seed.text = "*" + data.IniSeed.ToString();

            Game.C_Localization.BulitText(TimeText, 140);
            Time.text = data.time.ToString();
        }

        /// <summary>
        /// 查看历史数据按钮
        /// </summary>
        public void BtnShow()
        {
            Game.C_UI.ShowUIForms("UILogsDataShow");
            Game.C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("LogData", data));
        }
    }
}
