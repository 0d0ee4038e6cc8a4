/*
 * Shows the same gallery as the card view, but for treasures. Each category button picks a
 * settings entry listing treasure ids, and showCards rebuilds the panel from it whenever the form
 * is enabled or the category changes. Lock state comes straight from the treasure config and the
 * save's unlocked-treasure list.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace WELRINOR
{
    public class UIAllTreaDesk : BaseUIForm
    {
        public Transform CardPrefab;
        public Transform CardPanel;
        public Transform ScrollPanel;
        /// <summary>
        /// Settings key of the shown category. It survives disabling, so the next OnEnable redraws
        /// the same category.
        /// </summary>
        int showCardSetId = 12001;// 初始

        private void Awake()
        {
            CurrentUIType.UIForms_Type = UIFormType.Fixed;
            CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
            CurrentUIType.UIForm_LucencyType = UIFormLucenyType.Lucecy;

            Game.C_Localization.AllBulitText(gameObject);

            RigisterButtonObjectEvent("Btn_Ok", (p) =>
            {
                Game.C_UI.CloseUIForms("UIAllTreaDesk");
            });
            RigisterButtonObjectEvent("Btn_Class1", (p) =>
            {
                showCardSetId = 12001;
                showCards();
            });
            RigisterButtonObjectEvent("Btn_Class2", (p) =>
            {
                showCardSetId = 12002;
                showCards();
            });
            RigisterButtonObjectEvent("Btn_Class3", (p) =>
            {
                showCardSetId = 12003;
                showCards();
            });
            RigisterButtonObjectEvent("Btn_Class4", (p) =>
            {
                showCardSetId = 12004;
                showCards();
            });
            RigisterButtonObjectEvent("Btn_ClassOther", (p) =>
            {
                showCardSetId = 12005;
                showCards();
            });
        }

        private void OnEnable()
        {
            showCards();
        }

        void showCards()
        {
            // Destroyed children remain until the frame ends, so the forward loop over childCount
            // visits each one.
            for (int i = 0; i < CardPanel.transform.childCount; i++)
            {
                GameObject go = CardPanel.transform.GetChild(i).gameObject;
                Destroy(go);
            }

            int count = Game.C_CfgData.DataCfg_Setting[showCardSetId].ValArray.Length;
            // Five per row with 280 per extra row, a partial last one too; up to five items need
            // no extra scroll height.
            int y = Mathf.Max((count + 4) / 5 - 1, 0) * -280;
            ScrollPanel.GetComponent<RectTransform>().offsetMin = new Vector2(ScrollPanel.GetComponent<RectTransform>().offsetMin.x, y);
            foreach (var item in Game.C_CfgData.DataCfg_Setting[showCardSetId].ValArray)
            {
                // 创建
                Transform tmphfCard = Instantiate(CardPrefab);
                tmphfCard.SetParent(CardPanel);
                tmphfCard.transform.localScale = Vector3.one;
                tmphfCard.gameObject.AddComponent<TouchCardShow>().smallcard = tmphfCard.GetComponent<CardItem>().SmallCard;
                bool getCard = false;

                // Treasure ids are checked as they are, with no id shift. A treasure is locked
                // when it has Lock 1 and is missing from UnLockTrea.
                if (Game.C_CfgData.DataCfg_Treasure[item].Lock == 1 && !Game.C_SetData.UnLockTrea.Contains(item))// 锁住
                {
                    getCard = true;
                }
                else
                {
                    // Unlocked treasures move to the front one by one, so they come before locked
                    // ones in reverse list order; for ids 1 and 2 unlocked and 3 locked, the order
                    // becomes 2, 1, 3.
                    tmphfCard.SetAsFirstSibling();
                }

                // 显示
                tmphfCard.GetComponent<CardItem>().C_ShowTreaItem(item, false, 1, getCard);
            }
        }
    }
}
