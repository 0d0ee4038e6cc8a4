/*
 * Drives the maze card dialogs. A CardUpDesk message sets a mode on the deck list form, picking a
 * card opens a preview popup, and OK in that popup sends a MazeEvenCall carrying the card.
 * OpenDesk starts a run only on its first call in a test, and each later call reshows the list
 * with a new mode, so a test can run several modes in a row on one run and deck. Listed and Pick
 * read the CardItems under a form and press one by Uid.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace WELRINOR.Tests
{
    public class DeckDialogTests : RunTestBase
    {
        /// <summary>
        /// The run's deck keyed by card id. Tests edit it in place to change what the dialogs list.
        /// </summary>
        private static Dictionary<int, CardData> Deck => Game.C_PlayerData.Desk.Dic_CardsDeskData;

        /// <summary>
        /// xUnit creates a new instance for each test, so this flag starts a run once per test.
        /// </summary>
        private bool inMaze;

        // The first call starts a run in maze area 1.
        private void OpenDesk(string key, object value)
        {
            if (!inMaze)
            {
                inMaze = true;
                NewRun();
                Game.C_PlayerData.Maze.mazeMapData.NowIntoArea.AreaId = 1;
                Game.C_Scene.LoadScene(3);
            }
            Game.C_UI.ShowUIForms("UIMaze_CardUpDesk");
            // The key picks the dialog and the value goes along with it. Both are sent after the
            // form is shown.
            Send(Enum_EvenKey.CardUpDesk, key, value);
        }

        private static List<CardItem> Listed(string form = "UIMaze_CardUpDesk")
        {
            return Shown(form).Select(go => go.GetComponent<CardItem>()).Where(c => c != null).ToList();
        }

        private static void Pick(int uid)
        {
            Press(Listed().First(c => c.Uid == uid));
        }

        [Fact]
        public void UpgradeSendsCardAndClosesBothForms()
        {
            OpenDesk("0", 0);
            Assert.Contains(T(321), Texts("UIMaze_CardUpDesk"));
            // Mode 0 with value 0 lists all five starting cards by id.
            Assert.Equal(new[] { 1, 2, 3, 4, 5 }, Listed().Select(c => c.Uid));
            Pick(3);
            List<CardItem> shown = Listed("UIMaze_CardUp");
            // The popup shows the picked config next to its upgraded config. Only attack and hp
            // rise, so the cost stays white.
            Assert.Equal(new[] { 1003, 21003 }, shown.Select(c => c.CardCfgId));
            Assert.Equal((Color.green, Color.green, Color.white), (shown[1].Attack.color, shown[1].Hp.color, shown[1].Cost.color));
            Assert.Contains(T(300), Texts("UIMaze_CardUp"));
            List<KeyValuesUpdate> calls = Listen(Enum_EvenKey.MazeEvenCall);
            List<KeyValuesUpdate> ui = Listen(Enum_EvenKey.UI);
            Click("UIMaze_CardUp", "Btn_OK");
            // OK sends call 71 with the deck entry and then CardUpFinish, and both forms close.
            Assert.Equal("71", calls.Single().Key);
            Assert.Equal(Deck[3], (CardData)calls.Single().Values);
            Assert.Equal("CardUpFinish", ui.Single().Key);
            Assert.Null(Form("UIMaze_CardUp"));
            Assert.Null(Form("UIMaze_CardUpDesk"));
        }

        [Fact]
        public void EachDialogPreviewsAndSendsItsCall()
        {
            // key, value, title, OK text, call, cards shown
            var modes = new (string, object, int, int, string, int)[]
            {
                ("1", null, 320, 308, "72", 1), ("3", null, 323, 318, "73", 2), ("4", null, 324, 317, "74", 1),
                ("2", 3, 322, 330, "75", 2), ("9", 1, 352, 336, "75", 2),
            };
            // Each mode checks its title, the number of cards in the preview, Btn_Closed back to
            // the list, a second pick, the OK text and the call sent. Modes 2 and 9 both send 75.
            foreach (var (key, value, title, ok, call, count) in modes)
            {
                OpenDesk(key, value);
                Assert.Contains(T(title), Texts("UIMaze_CardUpDesk"));
                Pick(4);
                Assert.Equal(count, Listed("UIMaze_CardUp").Count);
                Click("UIMaze_CardUp", "Btn_Closed");
                Assert.Null(Form("UIMaze_CardUp"));
                Pick(4);
                Assert.Contains(T(ok), Texts("UIMaze_CardUp"));
                List<KeyValuesUpdate> calls = Listen(Enum_EvenKey.MazeEvenCall);
                Click("UIMaze_CardUp", "Btn_OK");
                CardData sent = (CardData)calls.Single().Values;
                Assert.Equal((call, 4, 1003), (calls.Single().Key, sent.CardId, sent.CardCfgId));
                Assert.Null(Form("UIMaze_CardUpDesk"));
            }
        }

        [Fact]
        public void ListsFilterByTypeUpgradeAndEnchant()
        {
            OpenDesk("0", 3);
            // Value 3 keeps only cards 3 and 4, the two copies of config 1003.
            Assert.Equal(new[] { 3, 4 }, Listed().Select(c => c.Uid));
            // Card 1 becomes an upgraded config and cards 4 and 5 get a Frist, to see which modes
            // leave them out.
            Deck[1] = new CardData { CardId = 1, CardCfgId = 21001 };
            Deck[4] = new CardData { CardId = 4, CardCfgId = 1003, Frist = 7 };
            Deck[5] = new CardData { CardId = 5, CardCfgId = 1004, Frist = 2 };
            OpenDesk("0", 1);
            Assert.Empty(Listed());
            // An empty list shows T(350) in its place.
            Assert.Contains(T(350), Texts("UIMaze_CardUpDesk"));
            OpenDesk("0", 0);
            // The upgraded card 1 drops out of mode 0.
            Assert.Equal(new[] { 2, 3, 4, 5 }, Listed().Select(c => c.Uid));
            OpenDesk("9", 1);
            Assert.Equal(new[] { 3 }, Listed().Select(c => c.Uid));
            Assert.Equal(7, Listed()[0].GetComponent<TouchCardFrist>().type);
            OpenDesk("5", 0);
            // Mode 5 keeps the upgraded card 1 but leaves out card 5. The empty text is gone once
            // the list has cards.
            Assert.Equal(new[] { 1, 2, 3, 4 }, Listed().Select(c => c.Uid));
            Assert.DoesNotContain(T(350), Texts("UIMaze_CardUpDesk"));
        }

        [Fact]
        public void ScrollGrowsWithEachRowThePartialLastToo()
        {
            OpenDesk("0", 0);
            RectTransform scroll = Form("UIMaze_CardUpDesk").GetComponent<UIMaze_CardUpDesk>().ScrollPanel.GetComponent<RectTransform>();
            // Five cards leave the bottom edge at 0. Twelve cards move it to -560 in mode 0 and to
            // -380 in modes 1 to 4.
            Assert.Equal(0f, scroll.offsetMin.y);
            for (int i = 6; i <= 12; i++)
            {
                Deck[i] = new CardData { CardId = i, CardCfgId = 1001 };
            }
            OpenDesk("0", 0);
            Assert.Equal(-560f, scroll.offsetMin.y);
            foreach (string key in new[] { "1", "2", "3", "4" })
            {
                OpenDesk(key, 0);
                Assert.Equal(-380f, scroll.offsetMin.y);
            }
        }

        [Fact]
        public void ChangeFlickersAmongHeroClassRewardsUnlockedOnly()
        {
            OpenDesk("3", null);
            // Both configs seen here, 1001 and 1004, come up without any unlock.
            Assert.Equal(new[] { 1001, 1004 }, Flicker());
            // Unlocking 1005 adds it to the set. Btn_Closed goes back to the list so Flicker can
            // pick again.
            Game.C_SetData.UnLockCard = new List<int> { 1005 };
            Click("UIMaze_CardUp", "Btn_Closed");
            Assert.Equal(new[] { 1001, 1004, 1005 }, Flicker());
            // With these area rewards, the preview shows only the picked card's own config.
            Game.C_CfgData.DataCfg_MazeArea[1].CardsAward = new[] { 1007, 21005 };
            Click("UIMaze_CardUp", "Btn_Closed");
            Assert.Equal(new[] { Deck[1].CardCfgId }, Flicker());
        }

        /// <summary>
        /// Picks card 1, then samples the right preview's config over 200 frames and returns the
        /// distinct ids sorted.
        /// </summary>
        private static int[] Flicker()
        {
            Pick(1);
            CardItem right = Listed("UIMaze_CardUp")[1];
            HashSet<int> seen = new HashSet<int>();
            for (int i = 0; i < 200; i++)
            {
                Engine.Frame();
                seen.Add(right.CardCfgId);
            }
            return seen.OrderBy(id => id).ToArray();
        }

        [Fact]
        public void EnchantOnFreshPopupKeepsDeckUntilOk()
        {
            OpenDesk("2", 0);
            Game.C_UI.ShowUIForms("UIMaze_CardUp");
            // The preview shows T(331), and the deck keeps Frist 0 until OK, whose call carries
            // the card as it was sent.
            Send(Enum_EvenKey.CardUpShow, "CardFristShow", new CardData { CardId = 2, CardCfgId = 1002, Frist = 2 });
            Assert.Contains(T(331), Texts("UIMaze_CardUp"));
            Assert.Equal(0, Deck[2].Frist);
            List<KeyValuesUpdate> calls = Listen(Enum_EvenKey.MazeEvenCall);
            Click("UIMaze_CardUp", "Btn_OK");
            Assert.Equal(new CardData { CardId = 2, CardCfgId = 1002, Frist = 2 }, (CardData)calls.Single().Values);
        }
    }
}
