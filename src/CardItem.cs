/*
 * Fills a card or treasure view from configuration and, for battle cards, from the per-player
 * battle values in Game.C_TempData.Battle. Both C_ShowCardItem overloads copy identifiers into the
 * fields and then call ShowCard. ShowCard sets sprites and text and hands the cost to ShowCost and
 * the attack and hp numbers to ShowAtt. ShowTip(int, Cfg_Card) rebuilds the tip children, and the
 * tip panel stays hidden until ShowTip() is called. ShowChangeCardAtt reuses the stored AddCost,
 * AddAttack, AddHp and Carp, so it expects a battle-card show on the same item first;
 * C_ShowTreaItem reuses the same widgets for a treasure.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace WELRINOR
{
    /// <summary>
    /// A UI item that shows either a card or a treasure; the modifiers of the last battle card
    /// shown stay in its fields so a later refresh can compare against them.
    /// </summary>
    public class CardItem : BaseUIItem
    {
        /// <summary>
        /// UID
        /// </summary>
        public int Uid;
        /// <summary>
        /// 卡牌配置ID
        /// </summary>
        public int CardCfgId;
        /// <summary>
        /// 卡牌所属玩家     -1 无所属者
        /// </summary>
        public int Carp;
        /// <summary>
        /// 费用变化
        /// </summary>
        public int AddCost;
        /// <summary>
        /// 攻击变化
        /// </summary>
        public int AddAttack;
        /// <summary>
        /// 血量变化
        /// </summary>
        public int AddHp;

        public Transform CostEF;
        public Transform SmallCard;

        public Text Attack;
        public Transform AttackBg;
        public Text Hp;
        public Transform HpBg;
        public Text Price;
        public Transform PriceBg;
        public Text Num;
        public Text Frist;
        public Text Name;
        public Text Des;
        public Text Type;
        public Text Cost;
        public Transform CostBg;

        /// <summary>
        /// Prefab cloned once per tip line into CardTipPanel_R by ShowTip(int, Cfg_Card); each
        /// clone must carry a CardTipShow component.
        /// </summary>
        public Transform CardTipPrefab;
        /// <summary>
        /// Panel holding the tip clones; ShowTip() moves its x offset to the side away from the
        /// card's horizontal position.
        /// </summary>
        public Transform CardTipPanel_R;

        public Image BgElement;
        /// <summary>
        /// Indexed by the card's Class clamped to at least 0, so it needs an entry for every class
        /// value used in the configuration.
        /// </summary>
        public Sprite[] BgElementSprite;
        public Image MaskElement;
        /// <summary>
        /// Indexed directly by the card's Type.
        /// </summary>
        public Sprite[] MaskElementSprite;
        public Image CardImgae;
        public Image DesBgType_Leve;
        /// <summary>
        /// These four arrays are indexed by card Level; ShowCard picks one by Type 1 to 4 and falls
        /// back to the first for any other Type.
        /// </summary>
        public Sprite[] DesBgType1_LeveSprite;
        public Sprite[] DesBgType2_LeveSprite;
        public Sprite[] DesBgType3_LeveSprite;
        public Sprite[] DesBgType4_LeveSprite;
        public Image NameBg_Leve;
        /// <summary>
        /// Indexed by card Level.
        /// </summary>
        public Sprite[] NameBg_LeveSprite;


        public void C_ShowCardItem(CardData data, bool Gold = false, bool Up = false, bool Lock = false, bool Tip = false)
        {
            Cfg_Card temp = Game.C_CfgData.DataCfg_Card[data.CardCfgId];
            Cfg_Card temp1 = null;

            // With Up, the card is compared against the configuration 20000 ids lower, e.g.
            // CardCfgId 20105 is compared with 105; ShowCard then colours changed cost, attack and
            // hp and shows UpDes as the description.
            if (Up)
            {
                temp1 = Game.C_CfgData.DataCfg_Card[data.CardCfgId - 20000];
            }
            Uid = data.CardId;
            CardCfgId = data.CardCfgId;
            // playerId -1 makes ShowCost add only the AddCost field, and ShowAreaAtt left false
            // keeps ShowAtt from reading battle players, so this overload needs no running battle.
            ShowCard(temp, Gold, -1, 0, temp1, data.Frist, Lock);
            if (Tip)
                ShowTip(data.Frist, temp);

            // Both overloads leave the tip panel hidden; ShowTip() opens it.
            CardTipPanel_R.gameObject.SetActive(false);
        }

        public void C_ShowCardItem(BattleCardIniData data, bool Gold = false, bool Tip = true)
        {
            Cfg_Card temp = Game.C_CfgData.DataCfg_Card[data.CfgId];
            Uid = data.UId;
            CardCfgId = data.CfgId;
            // Carp may be -1 for a card with no owner; it is clamped to 0 before being used as a
            // player index, so such a card reads player 0's cost modifiers.
            Carp = data.Carp;
            AddCost = data.AddCost;
            AddAttack = data.AddAttack;
            AddHp = data.AddHp;
            // The clamped Carp picks the player whose cost modifier for data.Type applies, and
            // ShowAreaAtt true lets ShowAtt add the battle bonuses.
            ShowCard(temp, Gold, Mathf.Max(Carp, 0), data.Type, null, data.Frist, false, true);
            if (Tip)
                ShowTip(data.Frist, temp);

            CardTipPanel_R.gameObject.SetActive(false);
        }

        /// <summary>
        /// 宝物
        /// </summary>
        /// <param name="data"></param>
        /// <param name="Gold"></param>
        /// <param name="num"></param>
        /// <param name="Lock"></param>
        public void C_ShowTreaItem(int data, bool Gold = false, int num = 1, bool Lock = false)
        {
            Cfg_Treasure temp = Game.C_CfgData.DataCfg_Treasure[data];
            CardCfgId = data;

            // Gold shows the treasure's Price; otherwise the price badge is hidden.
            if (Gold)
            {
                PriceBg.gameObject.SetActive(true);
                Price.text = temp.Price.ToString();
            }
            else
            {
                PriceBg.gameObject.SetActive(false);
            }

            // The count badge appears only for two or more, so a num of 1 or less shows nothing.
            if (num > 1)
            {
                Num.gameObject.SetActive(true);
                Num.text = num.ToString();
            }
            else
            {
                Num.gameObject.SetActive(false);
            }

            // A locked treasure hides its name, shows text id 146 as its description and gets the
            // black material on its icon.
            if (Lock)
            {
                Name.gameObject.SetActive(false);
            }
            else
            {
                Name.gameObject.SetActive(true);
                Game.C_Localization.BulitText(Name, temp.Name);
            }

            if (Lock)
            {
                Game.C_Localization.BulitText(Des, 146);
            }
            else
            {
                Game.C_Localization.BulitText(Des, temp.Des);
            }


            CardImgae.sprite = Resources.Load<GameObject>("IconSprite/Treasure_" + temp.Icon).GetComponent<SpriteRenderer>().sprite;

            if (Lock)
            {
                CardImgae.material = Resources.Load<Material>("Material/UI/BlackColor");
            }
        }

        public void ShowChangeCardAtt(BattleCardIniData data)
        {
            Cfg_Card temp = Game.C_CfgData.DataCfg_Card[data.CfgId];

            // Each badge pulses only when its modifier differs from the value stored at the last
            // show: its scale is reset to one and iTween grows it back from four times size over
            // two seconds. The stored value is then updated so the next refresh compares against
            // it.
            if (AddCost != data.AddCost)
            {
                AddCost = data.AddCost;
                CostBg.localScale = Vector3.one;
                iTween.ScaleFrom(CostBg.gameObject, new Vector3(4, 4, 4), 2);
            }
            // Cost is redrawn on every call, with the owner taken from the stored Carp, because
            // the player's battle cost modifiers can change even when AddCost did not.
            ShowCost(Mathf.Max(Carp, 0), data.Type, temp);

            if (AddAttack != data.AddAttack)
            {
                AddAttack = data.AddAttack;
                AttackBg.localScale = Vector3.one;
                iTween.ScaleFrom(AttackBg.gameObject, new Vector3(4, 4, 4), 2);
            }
            if (AddHp != data.AddHp)
            {
                AddHp = data.AddHp;
                HpBg.localScale = Vector3.one;
                iTween.ScaleFrom(HpBg.gameObject, new Vector3(4, 4, 4), 2);
            }
            // Attack and hp are redrawn unlocked and with the battle bonuses, using the newly
            // stored AddAttack and AddHp.
            ShowAtt(false, true, temp);
        }

        /// <summary>
        /// Sets every visual of a card; cardCfgOld is non-null only for the Up view, Lock blacks
        /// out the art and hides stats and description, and ShowAreaAtt is passed on to ShowAtt.
        /// </summary>
        private void ShowCard(Cfg_Card cardCfg, bool Gold, int playerId, int CardType, Cfg_Card cardCfgOld = null, int frist = 0, bool Lock = false, bool ShowAreaAtt = false)
        {
            // Class is clamped to 0, so a negative class uses the first background.
            BgElement.sprite = BgElementSprite[Mathf.Max(cardCfg.Class, 0)];
            if (Lock)
            {
                BgElement.material = Resources.Load<Material>("Material/UI/BlackColor");
            }
            MaskElement.sprite = MaskElementSprite[cardCfg.Type];
            NameBg_Leve.sprite = NameBg_LeveSprite[cardCfg.Level];
            if (Lock)
            {
                NameBg_Leve.material = Resources.Load<Material>("Material/UI/BlackColor");
            }

            // A positive frist shows the label with text id 329 + frist, e.g. frist 2 shows text
            // 331.
            if (frist > 0)
            {
                Frist.gameObject.SetActive(true);
                Game.C_Localization.BulitText(Frist, 329 + frist);
            }
            else
            {
                Frist.gameObject.SetActive(false);
            }

            CardImgae.sprite = Resources.Load<GameObject>("IconSprite/Card_" + cardCfg.Icon).GetComponent<SpriteRenderer>().sprite;
            if (Lock)
            {
                CardImgae.material = Resources.Load<Material>("Material/UI/BlackColor");
            }
            switch (cardCfg.Type)
            {
                case 1:
                    DesBgType_Leve.sprite = DesBgType1_LeveSprite[cardCfg.Level];
                    break;
                case 2:
                    DesBgType_Leve.sprite = DesBgType2_LeveSprite[cardCfg.Level];
                    break;
                case 3:
                    DesBgType_Leve.sprite = DesBgType3_LeveSprite[cardCfg.Level];
                    break;
                case 4:
                    DesBgType_Leve.sprite = DesBgType4_LeveSprite[cardCfg.Level];
                    break;
                default:
                    DesBgType_Leve.sprite = DesBgType1_LeveSprite[cardCfg.Level];
                    break;
            }
            if (Lock)
            {
                DesBgType_Leve.material = Resources.Load<Material>("Material/UI/BlackColor");
            }

            //费用
            ShowCost(playerId, CardType, cardCfg);
            // Against the old configuration a cheaper cost turns green and a dearer one red,
            // overriding the colour ShowCost just set; an equal cost keeps it.
            if (cardCfgOld != null)
            {
                if (cardCfgOld.Cost > cardCfg.Cost)
                {
                    Cost.color = Color.green;
                }
                if (cardCfgOld.Cost < cardCfg.Cost)
                {
                    Cost.color = Color.red;
                }
            }

            //花费 黄金
            if (Gold)
            {
                PriceBg.gameObject.SetActive(true);
                Price.text = cardCfg.Price.ToString();
            }
            else
            {
                PriceBg.gameObject.SetActive(false);
            }

            //基础属性
            ShowAtt(Lock, ShowAreaAtt, cardCfg);
            // Only rises in attack or hp are highlighted; otherwise the colour from ShowAtt stays.
            if (cardCfgOld != null)
            {
                if (cardCfgOld.Attack < cardCfg.Attack)
                {
                    Attack.color = Color.green;
                }
                if (cardCfgOld.Hp < cardCfg.Hp)
                {
                    Hp.color = Color.green;
                }
            }

            Game.C_Localization.BulitText(Name, cardCfg.Name);
            // A card whose UpCard is 1 or more gets a green name unless it is locked.
            if (cardCfg.UpCard >= 1 && !Lock)
            {
                Name.color = Color.green;
            }
            else
            {
                Name.color = Color.white;
            }
            // The Up view shows the upgrade description even when Lock is also set; otherwise Lock
            // shows text 146.
            if (cardCfgOld != null)
            {
                Game.C_Localization.BulitText(Des, cardCfg.UpDes);
            }
            else if (Lock)
            {
                Game.C_Localization.BulitText(Des, 146);
            }
            else
            {
                Game.C_Localization.BulitText(Des, cardCfg.Des);
            }

            // The type label comes from setting 1000's Name list, indexed by card Type.
            Game.C_Localization.BulitText(Type, Game.C_CfgData.DataCfg_Setting[1000].Name[cardCfg.Type]);
        }

        /// <summary>
        /// Shown cost is config Cost plus AddCost plus, for a battle card, the owner's modifier for
        /// its CardType 1 to 4; any other CardType adds only AddCost. The sum is clamped at 0, e.g.
        /// Cost 3, AddCost -1 and modifier -3 give att -4 and show 0.
        /// </summary>
        private void ShowCost(int playerId, int CardType, Cfg_Card cardCfg)
        {
            int att = 0;
            if (playerId == -1)
            {
                att = AddCost;
            }
            else
            {
                if (CardType == 1)
                {
                    att = AddCost + Game.C_TempData.Battle.List_Player[playerId].M_Dic_AttBatle[Enum_HeroBattleAtt.Cost_Spell_Card];
                }
                else if (CardType == 2)
                {
                    att = AddCost + Game.C_TempData.Battle.List_Player[playerId].M_Dic_AttBatle[Enum_HeroBattleAtt.Cost_Skill_Card];
                }
                else if (CardType == 3)
                {
                    att = AddCost + Game.C_TempData.Battle.List_Player[playerId].M_Dic_AttBatle[Enum_HeroBattleAtt.Cost_Minion_Card];
                }
                else if (CardType == 4)
                {
                    att = AddCost + Game.C_TempData.Battle.List_Player[playerId].M_Dic_AttBatle[Enum_HeroBattleAtt.Cost_Build_Card];
                }
            }
            Cost.text = Mathf.Max(cardCfg.Cost + att, 0).ToString();
            // The colour follows the sign of the modifier, not the final number, so a clamped 0
            // can still be green.
            if (att > 0)
            {
                Cost.color = Color.red;
            }
            else if (att < 0)
            {
                Cost.color = Color.green;
            }
            else
            {
                Cost.color = Color.white;
            }
        }

        /// <summary>
        /// The bonuses are read from player index 1 of the current battle.
        /// </summary>
        private void ShowAtt(bool Lock, bool ShowAreaAtt, Cfg_Card cardCfg)
        {
            int att = 0;
            // AppleAtt applies to cards with AreaAtt 1 and UnitAtt to Type 3 cards; both need
            // ShowAreaAtt, and a card matching both gets both.
            if (ShowAreaAtt && cardCfg.AreaAtt == 1)
            {
                att += Game.C_TempData.Battle.List_Player[1].M_Dic_AttBatle[Enum_HeroBattleAtt.AppleAtt];
            }
            if (ShowAreaAtt && cardCfg.Type == 3)
            {
                att += Game.C_TempData.Battle.List_Player[1].M_Dic_AttBatle[Enum_HeroBattleAtt.UnitAtt];
            }

            // Zero attack in the configuration, or Lock, hides the attack badge.
            if (cardCfg.Attack > 0 && !Lock)
            {
                AttackBg.gameObject.SetActive(true);
                // The bonus is added before the floor of 1 and AddAttack after it, e.g. Attack 3,
                // att -5 and AddAttack 2 show max(-2, 1) + 2 = 3, coloured red since AddAttack +
                // att is -3.
                Attack.text = (Mathf.Max(cardCfg.Attack + att, 1) + AddAttack).ToString();
                if (AddAttack + att > 0)
                {
                    Attack.color = Color.green;
                }
                else if (AddAttack + att < 0)
                {
                    Attack.color = Color.red;
                }
                else
                {
                    Attack.color = Color.white;
                }
            }
            else
            {
                AttackBg.gameObject.SetActive(false);
            }
            if (cardCfg.Hp > 0 && !Lock)
            {
                HpBg.gameObject.SetActive(true);
                // Hp takes the bonus tenfold with a floor of 10, e.g. Hp 50, att 2 and AddHp -5
                // show max(70, 10) - 5 = 65, green since -5 + 20 is above zero.
                Hp.text = (Mathf.Max(cardCfg.Hp + att * 10, 10) + AddHp).ToString();
                if (AddHp + att * 10 > 0)
                {
                    Hp.color = Color.green;
                }
                else if (AddHp + att * 10 < 0)
                {
                    Hp.color = Color.red;
                }
                else
                {
                    Hp.color = Color.white;
                }
            }
            else
            {
                HpBg.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Builds the tip ids: the card's ShowTip entries when the first is non-zero, then one id
        /// for frist. That id is 12010 for frist 2 on a Type 1 card, otherwise entry frist - 1 of
        /// setting 20001's ValArray, e.g. frist 3 reads index 2.
        /// </summary>
        private void ShowTip(int frist, Cfg_Card cardCfg)
        {
            List<int> Tips = new List<int>();
            if (cardCfg.ShowTip[0] != 0)
            {
                for (int i = 0; i < cardCfg.ShowTip.Length; i++)
                {
                    Tips.Add(cardCfg.ShowTip[i]);
                }
            }
            if (frist != 0)
            {
                if (frist == 2 && cardCfg.Type == 1)
                {
                    Tips.Add(12010);
                }
                else
                {
                    Tips.Add(Game.C_CfgData.DataCfg_Setting[20001].ValArray[frist - 1]);
                }
            }

            // The tips of an earlier call are removed; Destroy takes effect at the end of the frame.
            for (int i = 0; i < CardTipPanel_R.childCount; i++)
            {
                Destroy(CardTipPanel_R.GetChild(i).gameObject);
            }
            for (int i = 0; i < Tips.Count; i++)
            {
                // SetParent keeps the world transform by default, so the clone's scale is set back
                // to one after parenting.
                Transform itemMsg = Instantiate(CardTipPrefab);
                itemMsg.SetParent(CardTipPanel_R);
                itemMsg.localScale = Vector3.one;
                itemMsg.GetComponent<CardTipShow>().ShowText(Tips[i]);
            }
        }

        public void ShowTip()
        {
            CardTipPanel_R.gameObject.SetActive(true);
            Vector2 Pos = CardTipPanel_R.GetComponent<RectTransform>().anchoredPosition;
            // A card right of its anchor (positive x) shows tips on the left by negating the
            // offset, otherwise on the right; Abs keeps repeated calls stable, e.g. an offset of
            // 200 becomes -200 and stays -200.
            if (this.transform.GetComponent<RectTransform>().anchoredPosition.x > 0)
            {
                CardTipPanel_R.GetComponent<RectTransform>().anchoredPosition = new Vector2(-Mathf.Abs(Pos.x), Pos.y);
            }
            else
            {
                CardTipPanel_R.GetComponent<RectTransform>().anchoredPosition = new Vector2(Mathf.Abs(Pos.x), Pos.y);
            }
        }

        public void ClosedTip()
        {
            CardTipPanel_R.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// One tip line; ShowText fills its text from a localization id.
    /// </summary>
    public class CardTipShow : BaseUIItem
    {
        public Text text;

        public void ShowText(int textId)
        {
            Game.C_Localization.BulitText(text, textId);
        }
    }
}
