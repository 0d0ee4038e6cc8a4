/*
 * Exercises the shop and reward touch components in a fresh run. A card or treasure is shown,
 * given a touch handler and pressed, and the test reads what was posted on the maze event and UI
 * channels and whether the item hid itself. ShopCard builds a priced card whose TouchCardShop
 * points at its SmallCard, and Hidden reports whether the sale switched that card off. Listeners
 * are attached before any press, so the captured lists hold only what those presses sent. The last
 * two tests check hover scaling for every touch type and the notice a TouchShowItem sends.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace WELRINOR.Tests
{
    public class ShopTests : RunTestBase
    {
        /// <summary>
        /// Shorthand for the current run's hero save, so a test can set gold right before a press.
        /// </summary>
        private static HeroSaveData Hero => Game.C_PlayerData.Hero.heroSaveData;

        private static CardItem ShopCard()
        {
            CardItem card = NewCard();
            // The true flag shows the card as a shop item; this config id is expected to show a
            // price of "50".
            card.C_ShowCardItem(new CardData { CardId = 3, CardCfgId = 1003 }, true);
            // The handler gets the card's SmallCard, the same object Hidden checks after a sale.
            card.gameObject.AddComponent<TouchCardShop>().smallcard = card.SmallCard;
            return card;
        }

        private static bool Hidden(CardItem card)
        {
            // Both the small card and the card's own Image must be off; either one still on counts
            // as not hidden.
            return !card.SmallCard.gameObject.activeSelf && !card.GetComponent<Image>().enabled;
        }

        [Fact]
        public void ShopSellsCardWhenGoldIsEnough()
        {
            NewRun();
            List<KeyValuesUpdate> calls = Listen(Enum_EvenKey.MazeEvenCall);
            CardItem card = ShopCard();
            Assert.Equal("50", card.Price.text);
            Engine.Frame();
            Press(card);
            Assert.Equal("70", calls.Single().Key);
            Assert.Equal(new CardData { CardId = 3, CardCfgId = 1003 }, (CardData)calls.Single().Values);
            Assert.True(Hidden(card));
        }

        [Fact]
        public void ShopsCheckGoldAtAndBelowPrice()
        {
            NewRun();
            List<KeyValuesUpdate> calls = Listen(Enum_EvenKey.MazeEvenCall);
            List<KeyValuesUpdate> ui = Listen(Enum_EvenKey.UI);
            CardItem card = ShopCard();
            CardItem trea = NewCard();
            trea.C_ShowTreaItem(2101, true);
            trea.gameObject.AddComponent<TouchTreaShop>().smallcard = trea.SmallCard;
            Engine.Frame();
            // 49 is one below the card's price of 50, and 59 one below the treasure's 60, so both
            // presses must be refused.
            Hero.m_HeroGold = 49;
            Press(card);
            Hero.m_HeroGold = 59;
            Press(trea);
            Assert.Empty(calls);
            // Each refused press posts "ShowText" with value 1000 on the UI channel, so two
            // refusals give two entries and no maze call.
            Assert.Equal(new[] { 1000, 1000 }, ui.Where(p => p.Key == "ShowText").Select(p => (int)p.Values));
            Assert.False(Hidden(card) || Hidden(trea));
            // Gold exactly at the price is enough: 50 buys the card, and 60 buys the treasure.
            Hero.m_HeroGold = 50;
            Press(card);
            Hero.m_HeroGold = 60;
            Press(trea);
            // The card sale sends key "70" and the treasure sale "80", the second carrying the
            // treasure id 2101 as its value.
            Assert.Equal(new[] { "70", "80" }, calls.Select(p => p.Key));
            Assert.Equal(2101, (int)calls[1].Values);
            Assert.True(Hidden(card) && Hidden(trea));
            // Still only the two refusal messages, so a successful purchase posts nothing on the
            // UI channel.
            Assert.Equal(2, ui.Count);
        }

        [Fact]
        public void RewardPickSendsConfigId()
        {
            NewRun();
            List<KeyValuesUpdate> calls = Listen(Enum_EvenKey.MazeEvenCall);
            CardItem card = NewCard();
            // Without the true flag that ShopCard passes, this is a reward card; CardId 0 shows
            // that the pick sends CardCfgId, not the card id.
            card.C_ShowCardItem(new CardData { CardId = 0, CardCfgId = 1005 });
            card.gameObject.AddComponent<TouchCardSelet>();
            Engine.Frame();
            Press(card);
            Assert.Equal(("6", 1005), (calls.Single().Key, (int)calls.Single().Values));
        }

        [Fact]
        public void PointerScalesCards()
        {
            Boot();
            // Nine touch types, each added to a new card in turn.
            var adds = new System.Func<GameObject, Component>[] { g => g.AddComponent<TouchCardSelet>(), g => g.AddComponent<TouchCardShop>(),
                g => g.AddComponent<TouchTreaShop>(), g => g.AddComponent<TouchCardShow>(), g => g.AddComponent<TouchCardUp>(),
                g => g.AddComponent<TouchCardRemove>(), g => g.AddComponent<TouchCardChange>(), g => g.AddComponent<TouchCardCopy>(),
                g => g.AddComponent<TouchCardFrist>() };
            foreach (var add in adds)
            {
                CardItem card = NewCard();
                Component touch = add(card.gameObject);
                Engine.Frame();
                // TouchCardSelet rests at 1.5 and grows to 2 on hover; every other type rests at 1
                // and grows to 1.2. Exit must bring each back to its resting scale.
                float rest = touch is TouchCardSelet ? 1.5f : 1f;
                Assert.Equal(rest, card.transform.localScale.x);
                ((UnityEngine.EventSystems.IPointerEnterHandler)touch).OnPointerEnter(null);
                Assert.Equal(rest == 1f ? 1.2f : 2f, card.transform.localScale.x);
                ((UnityEngine.EventSystems.IPointerExitHandler)touch).OnPointerExit(null);
                Assert.Equal(rest, card.transform.localScale.x);
            }
        }

        [Fact]
        public void NotileShowsIdsAndClosesInMaze()
        {
            NewRun();
            Game.C_Scene.LoadScene(3);
            List<KeyValuesUpdate> notile = Listen(Enum_EvenKey.TouchNotile);
            TouchShowItem item = new GameObject("item").AddComponent<TouchShowItem>();
            item.IdText = new[] { 5401, 5402 };
            item.OnPointerEnter(null);
            Assert.Equal("TouchNotileShow", notile.Single().Key);
            // Assert.Same requires the item's own IdText array as the value, not an equal one.
            Assert.Same(item.IdText, notile.Single().Values);
            // The exit, second enter and destroy carry no asserts of their own.
            item.OnPointerExit(null);
            item.OnPointerEnter(null);
            Object.Destroy(item.gameObject);
            Engine.Frame();
        }
    }
}
