/*
 * Shows a browsable gallery of every card in one category, rebuilt each time the form becomes
 * active or a category button is pressed. Each category button sets showCardSetId to a settings
 * entry whose value array lists the card ids. showCards then clears the panel, sizes the scroll
 * area and creates one card view per id. Unlocked cards are moved to the front, and locked ones
 * stay behind them.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace WELRINOR
{
    public class UIAllCardDesk : BaseUIForm
    {
        public Transform CardPrefab;
        public Transform CardPanel;
        public Transform ScrollPanel;
        /// <summary>
        /// Settings key of the category currently shown. It is kept across enables, so reopening
        /// the form redraws the last chosen category.
        /// </summary>
        int showCardSetId = 11001;// 基础

        private void Awake()
        {
            CurrentUIType.UIForms_Type = UIFormType.Fixed;
            CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
            CurrentUIType.UIForm_LucencyType = UIFormLucenyType.Lucecy;

            Game.C_Localization.AllBulitText(gameObject);

            RigisterButtonObjectEvent("Btn_Ok", (p) =>
            {
                Game.C_UI.CloseUIForms("UIAllCardDesk");
            });
            RigisterButtonObjectEvent("Btn_Class1", (p) =>
            {
                showCardSetId = 11001;
                showCards();
            });
            RigisterButtonObjectEvent("Btn_Class2", (p) =>
            {
                showCardSetId = 11002;
                showCards();
            });
            RigisterButtonObjectEvent("Btn_Class3", (p) =>
            {
                showCardSetId = 11003;
                showCards();
            });
            RigisterButtonObjectEvent("Btn_Class4", (p) =>
            {
                showCardSetId = 11004;
                showCards();
            });
            RigisterButtonObjectEvent("Btn_Class0", (p) =>
            {
                showCardSetId = 11010;
                showCards();
            });
            RigisterButtonObjectEvent("Btn_ClassOther", (p) =>
            {
                showCardSetId = 11011;
                showCards();
            });
        }

        private void OnEnable()
        {
            showCards();
        }

        void showCards()
        {
            // Destroy is deferred to the end of the frame, so childCount stays fixed and indexing
            // forward reaches each old child.
            for (int i = 0; i < CardPanel.transform.childCount; i++)
            {
                GameObject go = CardPanel.transform.GetChild(i).gameObject;
                Destroy(go);
            }

            int count = Game.C_CfgData.DataCfg_Setting[showCardSetId].ValArray.Length;
            // Five cards per row; the first row fits without scrolling, and each further row,
            // a partial last one too, extends the area by 280. For 12 cards: 3 rows, so -560.
            int y = Mathf.Max((count + 4) / 5 - 1, 0) * -280;
            ScrollPanel.GetComponent<RectTransform>().offsetMin = new Vector2(ScrollPanel.GetComponent<RectTransform>().offsetMin.x, y);
            foreach (var item in Game.C_CfgData.DataCfg_Setting[showCardSetId].ValArray)
            {
                // 数据
                CardData cardData = new CardData();
                cardData.CardCfgId = item;
                bool getCard = false;

                // 创建
                Transform tmphfCard = Instantiate(CardPrefab);
                tmphfCard.SetParent(CardPanel);
                tmphfCard.transform.localScale = Vector3.one;
                tmphfCard.gameObject.AddComponent<TouchCardShow>().smallcard = tmphfCard.GetComponent<CardItem>().SmallCard;

                // For an entry with UpCard 1, lock state is read from the id 20000 lower, e.g.
                // 21005 checks 1005; other cards check their own id.
                int cId;
                if (Game.C_CfgData.DataCfg_Card[cardData.CardCfgId].UpCard == 1)
                    cId = cardData.CardCfgId - 20000;
                else
                    cId = cardData.CardCfgId;

                // A card counts as locked only when its config marks Lock 1 and the save's unlock
                // list lacks it. getCard is then true and the card keeps its creation position.
                if (Game.C_CfgData.DataCfg_Card[cId].Lock == 1 && !Game.C_SetData.UnLockCard.Contains(cId))// 锁住
                {
                    getCard = true;
                }
                else
                {
                    // Each unlocked card is moved to the front as it is made, so unlocked cards
                    // end up before locked ones, in reverse config order.
                    tmphfCard.SetAsFirstSibling();
                }

                // 显示
                tmphfCard.GetComponent<CardItem>().C_ShowCardItem(cardData, false, false, getCard, false);
            }
        }
    }
}
