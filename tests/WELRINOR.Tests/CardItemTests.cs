/*
 * Checks how CardItem fills its texts, colours and tips from card config, battle attributes and
 * per-card additions, for deck cards, battle cards and treasures. Battle builds a run's battle
 * data and hands back player 1's attribute dictionary. Tests write into that dictionary before a
 * Show or ShowChangeCardAtt, so a card reads the modifiers at the moment it is drawn. Deck cards
 * are shown with tips built, and Tips reads the tip panel's child texts in order. Expected strings
 * come from T, so they follow the localization tables rather than fixed text.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace WELRINOR.Tests
{
    public class CardItemTests : RunTestBase
    {
        // Player 1 is the hero: spell cost -1 and unit attack +1 from its treasures.
        private static Dictionary<Enum_HeroBattleAtt, int> Battle()
        {
            // NowIntoTeam is set before IniBattleData runs. The dictionary returned is the one the
            // cards read, so later writes to it change what the next show displays.
            NewRun();
            Game.C_PlayerData.Maze.mazeMapData.NowIntoTeam = 1;
            new BattleIniData().IniBattleData();
            return Game.C_TempData.Battle.List_Player[1].M_Dic_AttBatle;
        }

        /// <summary>
        /// Carp defaults to 1. The cost test shows that Carp -1 leaves the cost at its config
        /// value, in white.
        /// </summary>
        private static CardItem Show(int cfg, int type, int carp = 1)
        {
            CardItem card = NewCard();
            card.C_ShowCardItem(new BattleCardIniData { CfgId = cfg, Carp = carp, Type = type });
            return card;
        }

        private static CardItem Deck(int cfg, int frist = 0)
        {
            CardItem card = NewCard();
            card.C_ShowCardItem(new CardData { CardCfgId = cfg, Frist = frist }, Tip: true);
            return card;
        }

        private static string[] Tips(CardItem card)
        {
            Transform panel = card.CardTipPanel_R;
            return Enumerable.Range(0, panel.childCount).Select(i => panel.GetChild(i).GetComponent<Text>().text).ToArray();
        }

        [Fact]
        public void DeckCardShowsConfigAndPlacesTips()
        {
            NewRun();
            CardItem card = Deck(1003, 1);
            Assert.Equal(new[] { T(5003), T(Game.C_CfgData.DataCfg_Card[1003].Des), T(163), T(330), "3", "3", "30" },
                new[] { card.Name, card.Des, card.Type, card.Frist, card.Cost, card.Attack, card.Hp }.Select(t => t.text));
            Assert.False(card.PriceBg.gameObject.activeSelf);
            Assert.Equal(new[] { T(5401), T(5402), T(9101) }, Tips(card));
            RectTransform panel = card.CardTipPanel_R.GetComponent<RectTransform>();
            Assert.False(panel.gameObject.activeSelf);
            // The tip panel goes to the side away from the card: a card at x 100 puts it at x
            // -200, and a card at x -100 puts it at x 200.
            card.GetComponent<RectTransform>().anchoredPosition = new Vector2(100, 0);
            card.ShowTip();
            Assert.True(panel.gameObject.activeSelf);
            Assert.Equal(-200f, panel.anchoredPosition.x);
            card.GetComponent<RectTransform>().anchoredPosition = new Vector2(-100, 0);
            card.ShowTip();
            Assert.Equal(200f, panel.anchoredPosition.x);
            card.ClosedTip();
            Assert.False(panel.gameObject.activeSelf);
        }

        [Fact]
        public void BattleCostAddsTypeModifierFlooredAtZero()
        {
            Dictionary<Enum_HeroBattleAtt, int> att = Battle();
            att[Enum_HeroBattleAtt.Cost_Skill_Card] = 1;
            att[Enum_HeroBattleAtt.Cost_Minion_Card] = 2;
            att[Enum_HeroBattleAtt.Cost_Build_Card] = -5;
            CardItem[] cards = { Show(1001, 1), Show(1002, 2), Show(1003, 3), Show(1004, 4), Show(1001, 1, -1) };
            // Config 1003 costs 3 in the deck and shows 5 here with Cost_Minion_Card 2, red
            // because it rose. Type 4 falls by 5 but stops at 0, green. The last card is the first
            // one with Carp -1 and shows 2 in white, against 1 in green for the first.
            Assert.Equal(new[] { "1", "2", "5", "0", "2" }, cards.Select(c => c.Cost.text));
            Assert.Equal(new[] { Color.green, Color.red, Color.red, Color.green, Color.white }, cards.Select(c => c.Cost.color));
        }

        [Fact]
        public void BattleAttackAndHpTakeBonusesWithFloors()
        {
            Dictionary<Enum_HeroBattleAtt, int> att = Battle();
            CardItem minion = Show(1003, 3);
            // Untouched, the minion shows 4 and 40 against 3 and 30 in the deck, both green
            // because they rose.
            Assert.Equal(("4", "40", Color.green, Color.green), (minion.Attack.text, minion.Hp.text, minion.Attack.color, minion.Hp.color));
            att[Enum_HeroBattleAtt.UnitAtt] = -5;
            att[Enum_HeroBattleAtt.AppleAtt] = 2;
            att[Enum_HeroBattleAtt.Cost_Minion_Card] = 1;
            BattleCardIniData data = new BattleCardIniData { CfgId = 1003, Carp = 1, Type = 3, AddAttack = 2, AddHp = 5 };
            minion.C_ShowCardItem(data);
            // A modifier that leaves a value below its config turns it red.
            Assert.Equal(("3", "15", Color.red, Color.red), (minion.Attack.text, minion.Hp.text, minion.Attack.color, minion.Hp.color));
            CardItem skill = Show(1002, 2);
            // A type 2 card shows attack but hides the hp badge, and a type 1 card hides attack as
            // well.
            Assert.Equal(("6", Color.green, false), (skill.Attack.text, skill.Attack.color, skill.HpBg.gameObject.activeSelf));
            Assert.False(Show(1001, 1).AttackBg.gameObject.activeSelf);
            Assert.Equal("3", Deck(1003).Attack.text);

            // ShowChangeCardAtt redraws with the new additions. Cost 5 is the deck cost 3 plus
            // Cost_Minion_Card 1 plus AddCost 1, red because it rose, and hp keeps 15.
            data.AddCost = 1;
            data.AddAttack = 4;
            minion.ShowChangeCardAtt(data);
            Assert.Equal(("5", "5", "15"), (minion.Cost.text, minion.Attack.text, minion.Hp.text));
            Assert.Equal(Color.red, minion.Cost.color);
        }

        [Fact]
        public void RedrawnCardTurnsWhiteWhenItsModifierReturnsToZero()
        {
            Dictionary<Enum_HeroBattleAtt, int> att = Battle();
            BattleCardIniData data = new BattleCardIniData { CfgId = 1003, Carp = 1, Type = 3, AddHp = -15 };
            CardItem minion = NewCard();
            minion.C_ShowCardItem(data);
            Assert.Equal((Color.green, Color.red), (minion.Attack.color, minion.Hp.color));
            att[Enum_HeroBattleAtt.UnitAtt] = 0; // the unit bonus taken back, then "CardUpAtt"
            data.AddHp = 0;
            minion.ShowChangeCardAtt(data);
            // Colours are worked out again on each redraw, so once nothing differs from the config
            // the texts go back to white.
            Assert.Equal(("3", "30", Color.white, Color.white), (minion.Attack.text, minion.Hp.text, minion.Attack.color, minion.Hp.color));
        }

        [Fact]
        public void TreasureShowsPriceCountAndLock()
        {
            NewRun();
            CardItem open = NewCard();
            // The third argument is the count shown. The open item shows both price and count and
            // has no material on its image.
            open.C_ShowTreaItem(2101, true, 3);
            Assert.Equal(new[] { "60", "3", T(6002), T(6102) }, new[] { open.Price, open.Num, open.Name, open.Des }.Select(t => t.text));
            Assert.True(open.PriceBg.gameObject.activeSelf && open.Num.gameObject.activeSelf);
            Assert.Null(open.CardImgae.material);
            CardItem locked = NewCard();
            // The fourth argument locks the item: price, count and name are hidden, the
            // description becomes T(146) and the image gets a material.
            locked.C_ShowTreaItem(2102, false, 1, true);
            Assert.False(locked.PriceBg.gameObject.activeSelf || locked.Num.gameObject.activeSelf || locked.Name.gameObject.activeSelf);
            Assert.Equal(T(146), locked.Des.text);
            Assert.NotNull(locked.CardImgae.material);
        }

        [Fact]
        public void EnchantTipComesFromSettingOr12010()
        {
            NewRun();
            // Frist picks the tip: the same Frist on two configs can give different tips, and a
            // card without one gets no tip.
            Assert.Equal(new[] { T(12010) }, Tips(Deck(1001, 2)));
            Assert.Equal(new[] { T(9102) }, Tips(Deck(1002, 2)));
            Assert.Equal(new[] { T(9103) }, Tips(Deck(1001, 3)));
            Assert.Empty(Tips(Deck(1004)));
        }
    }
}
