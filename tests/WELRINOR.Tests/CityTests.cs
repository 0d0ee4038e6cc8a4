/*
 * Holds the helpers shared by the run tests and checks the city screen. It covers which island the
 * screen opens with after setup, what an island button sends when pressed, and the way back to the
 * title. Listen gathers every message of a key into a list, so assertions can read what was sent
 * afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace WELRINOR.Tests
{
    /// <summary>
    /// Helpers of the city, deck, shop and card tests: NewRun starts a run from the hero screen.
    /// </summary>
    public abstract class RunTestBase : GameTest
    {
        /// <summary>
        /// The list keeps every message of that key from this point on. It is never unsubscribed,
        /// so it grows for the rest of the test.
        /// </summary>
        protected static List<KeyValuesUpdate> Listen(Enum_EvenKey key)
        {
            List<KeyValuesUpdate> got = new List<KeyValuesUpdate>();
            Game.C_MsgEvent.AddMsgListener(key, got.Add);
            return got;
        }

        protected static string T(int id)
        {
            // Localization fills a throwaway Text, so the expected string follows the tables.
            Text t = new GameObject("t").AddComponent<Text>();
            Game.C_Localization.BulitText(t, id);
            return t.text;
        }

        protected static CardItem NewCard()
        {
            return Object.Instantiate(Resources.Load<GameObject>("Items/CardItem")).GetComponent<CardItem>();
        }

        protected static void Press(Component c)
        {
            c.GetComponent<Button>().onClick.Invoke();
            // The engine runs 0.2 s after the click so work queued by the handler is done before
            // the asserts.
            Engine.Run(0.2f);
        }
    }

    public class CityTests : RunTestBase
    {
        [Fact]
        public void CityEntersFirstActiveIslandAndReturns()
        {
            NewRun();
            List<KeyValuesUpdate> ui = Listen(Enum_EvenKey.UI);
            CityMapData map = new CityMapData();
            // Island 1 keeps the default state while 2 and 3 are active, so setup sends exactly
            // one ClickIsLand, for island 2 with seed 7.
            map.List_CityIsLand[1] = new CityIsLand { IsLandId = 1, IniSeed = 5 };
            map.List_CityIsLand[2] = new CityIsLand { IsLandId = 2, IniSeed = 7, IsLandState = CityIsLandState.Activate };
            map.List_CityIsLand[3] = new CityIsLand { IsLandId = 3, IniSeed = 9, IsLandState = CityIsLandState.Activate };
            Send(Enum_EvenKey.UI, "CityIsLandIni", map);
            Assert.Contains(T(8002), Texts("UIMainCity"));
            IsLandPod pod = (IsLandPod)ui.Single(p => p.Key == "ClickIsLand").Values;
            Assert.Equal((2, 7UL), (pod.IsLandId, pod.IsLandSeed));

            UICityIsLandItem item = Object.Instantiate(Resources.Load<GameObject>("Items/UICityIsLandItem")).GetComponent<UICityIsLandItem>();
            item.IsLandId = 3;
            item.IsLandSeed = 9;
            // Pressing sends ClickIsLand with the item's own id and seed and changes its label to
            // T(8003).
            Press(item);
            Assert.Equal(T(8003), item.text.text);
            pod = (IsLandPod)ui.Last().Values;
            Assert.Equal(("ClickIsLand", 3, 9UL), (ui.Last().Key, pod.IsLandId, pod.IsLandSeed));

            // Return loads scene 1 and shows the title form again.
            Click("UIMainCity_UI", "btn_Return");
            Assert.Equal(1, Game.C_Scene.SceneId);
            Assert.NotNull(Form("UILogon"));
        }
    }
}
