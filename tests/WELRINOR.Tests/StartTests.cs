/*
 * Drives the title menu and the settings form through clicks and checks what persists once the
 * game is booted again. PlayTest's Restart asserts the engine logged no errors, resets it and
 * boots again, while Txt and Bar read a Text or a settings Slider found by form and object name.
 * Each test writes saves or settings, acts, restarts and reads back, so the order of Boot, clicks
 * and Restart carries the test. The UIManager tests check that showing a form hides the others
 * until it closes, and that a form with no view only produces a log line.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace WELRINOR.Tests
{
    /// <summary>
    /// Restart on the same saves; short reads of the shown views.
    /// </summary>
    public abstract class PlayTest : GameTest
    {
        protected static void Restart()
        {
            // Any error logged before the restart fails the test here, before the engine is reset.
            Assert.Empty(Engine.Errors);
            Engine.Reset();
            Boot();
        }

        protected static string Txt(string form, string name)
        {
            return Find(form, name).GetComponent<Text>().text;
        }

        protected static Slider Bar(string name)
        {
            // Searches only inside UISetting, so the settings form must be open.
            return Find("UISetting", name).GetComponent<Slider>();
        }
    }

    public class StartTests : PlayTest
    {
        [Fact]
        public void TitleMenu_ReturnFollowsCitySave_SettingOpens_ExitWipesOnlyInTestMode()
        {
            // A city save, even an empty one, makes the title show btn_Return; its effect is
            // checked after the first restart.
            Tools.SavePersistentData("SaveCity", new CityMapData());
            Boot();
            Assert.Equal(new[] { "维尔里诺", "继续游戏", "新游戏", "卡牌图鉴", "宝物图鉴", "历史记录", "设置", "退出" }, Texts("UILogon"));
            Click("UILogon", "btn_Setting");
            Assert.NotNull(Form("UISetting"));

            // Outside test mode Exit only quits: the saves survive, so btn_Return is still there
            // after Restart.
            Click("UILogon", "btn_Exit");
            Assert.True(Engine.Quit);
            Restart();
            Assert.NotNull(Find("UILogon", "btn_Return"));

            // Music volume is changed in memory and five saves are written so the test-mode exit
            // has data to delete; after the restart the volume reads 100.
            Game.C_SetData.MusicVolume = 10;
            foreach (string key in new[] { "SaveLogs", "SaveMaze", "SaveHero", "SaveDesk", "SaveTrea" })
            {
                Tools.SavePersistentData(key, new object());
            }
            // With Game.Test set, Exit must delete all six keys, SaveCity included, although
            // SaveCity was not written again here.
            Game.Test = true;
            Click("UILogon", "btn_Exit");
            // ExistPersistentData is passed as the predicate, so the assert fails if any of the
            // six keys still has data.
            Assert.DoesNotContain(new[] { "SaveLogs", "SaveMaze", "SaveCity", "SaveHero", "SaveDesk", "SaveTrea" }, Tools.ExistPersistentData);
            Restart();
            Assert.Null(Find("UILogon", "btn_Return"));
            Assert.Equal(100, Game.C_SetData.MusicVolume);
        }

        [Fact]
        public void Settings_SliderIsLive_OkSavesAcrossRestart_ClosedRestores()
        {
            Boot();
            Click("UILogon", "btn_Setting");
            // A fresh settings form opens with both sliders at 1 and only the btn_cn toggle on.
            Assert.Equal(new[] { 1f, 1f }, new[] { Bar("MusicVolume").value, Bar("SoundVolume").value });
            Assert.Equal(new[] { true, false, false }, new[] { "btn_cn", "btn_en", "btn_tw" }.Select(b => Find("UISetting", b).GetComponent<Toggle>().isOn));
            Bar("MusicVolume").value = 0.3f;
            // After 0.1 s of play the audio already plays at 0.3, before OK is pressed.
            Engine.Run(0.1f);
            Assert.Equal(0.3f, Game.C_Audio.MusicVolume);
            Click("UISetting", "btn_OK");
            Assert.Null(Form("UISetting"));

            Restart();
            // OK stores the slider as a whole percentage, 0.3 becoming 30, and after the restart
            // the audio volume is set back from it to 0.3.
            Assert.Equal(30, Game.C_SetData.MusicVolume);
            Assert.Equal(0.3f, Game.C_Audio.MusicVolume);
            Click("UILogon", "btn_Setting");
            Bar("MusicVolume").value = 0.8f;
            Engine.Run(0.1f);
            Assert.Equal(0.8f, Game.C_Audio.MusicVolume);
            // Closing without OK drops the live 0.8: audio returns to 0.3 and the stored 30 is
            // untouched.
            Click("UISetting", "btn_Closed");
            Assert.Null(Form("UISetting"));
            Assert.Equal(0.3f, Game.C_Audio.MusicVolume);
            Assert.Equal(30, Game.C_SetData.MusicVolume);
        }

        [Fact]
        public void Settings_OkSavesWholePercentagesCut()
        {
            Boot();
            Click("UILogon", "btn_Setting");
            Bar("MusicVolume").value = 0.456f;
            Bar("SoundVolume").value = 0.999f;
            Click("UISetting", "btn_OK");
            // Percentages are cut, not rounded: 0.456 gives 45 and 0.999 gives 99, and reopening
            // sets the sliders from those ints to 0.45 and 0.99.
            Assert.Equal(new[] { 45, 99 }, new[] { Game.C_SetData.MusicVolume, Game.C_SetData.SoundVolume });
            Click("UILogon", "btn_Setting");
            Assert.Equal(new[] { 0.45f, 0.99f }, new[] { Bar("MusicVolume").value, Bar("SoundVolume").value });
        }

        [Fact]
        public void Settings_OtherLanguage_ReloadsSceneOneWithNewFormsInIt()
        {
            Boot();
            Click("UILogon", "btn_Setting");
            Click("UISetting", "btn_en");
            Click("UISetting", "btn_OK");
            Assert.Equal(Enum_Language.en, Game.C_SetData.Language);
            Assert.Null(Form("UISetting"));
            // Exactly one UILogon clone after the switch, so the reload doesn't leave the old
            // title next to the new one.
            Assert.Single(Engine.Roots, r => r.name == "UILogon(Clone)");
            // Seven labels, one fewer than in the title test, which booted with a city save and so
            // showed a return entry.
            Assert.Equal(new[] { "Welrinor", "New Game", "Cards", "Treasures", "Records", "Settings", "Exit" }, Texts("UILogon"));

            Click("UILogon", "btn_Setting");
            Assert.Contains("Music", Texts("UISetting"));
            Assert.True(Find("UISetting", "btn_en").GetComponent<Toggle>().isOn);
        }

        [Fact]
        public void UIManager_HideOtherHidesFormsAndPopupsUntilClosed_PopupsShowOnce()
        {
            Boot();
            UIManager ui = Game.C_UI;
            Click("UILogon", "btn_Setting");
            // Showing the same form twice still leaves only one instance.
            ui.ShowUIForms("UIMaze_CardUp");
            ui.ShowUIForms("UIMaze_CardUp");
            Engine.Run(0.1f);
            Assert.Single(Engine.Roots, r => r.name == "UIMaze_CardUp(Clone)");
            Click("UIMaze_CardUp", "Btn_Closed");
            Assert.Null(Form("UIMaze_CardUp"));

            // Re-showing UILogon hides UISetting, opened earlier from it, and closing UILogon
            // brings UISetting back; CardUp, closed by its own button, does not return.
            ui.CloseUIForms("UILogon");
            ui.ShowUIForms("UILogon");
            Assert.Null(Form("UISetting"));
            ui.CloseUIForms("UILogon");
            Assert.NotNull(Form("UISetting"));
            Assert.Null(Form("UIMaze_CardUp"));

            // A form hidden by UILogon comes back when UILogon closes and can still be closed by
            // its own button.
            ui.ShowUIForms("UIMaze_CardUp");
            ui.ShowUIForms("UILogon");
            Assert.Null(Form("UIMaze_CardUp"));
            ui.CloseUIForms("UILogon");
            Assert.NotNull(Form("UIMaze_CardUp"));
            Click("UIMaze_CardUp", "Btn_Closed");
            Assert.Null(Form("UIMaze_CardUp"));
        }

        [Fact]
        public void UIManager_FormWithoutView_IsLoggedAndNothingElse()
        {
            Boot();
            Click("UILogon", "btn_NewGame");
            Click("UISeletHero", "Btn_Hero1");
            Engine.Run(0.5f);
            // Console output is redirected into a StringWriter and restored in finally, so a
            // failing click doesn't leave later tests writing into it.
            TextWriter console = Console.Out;
            StringWriter log = new StringWriter();
            Console.SetOut(log);
            try
            {
                // Both clicks and the close target UIInputPop, which has no view; the test expects
                // only a log line naming it and no form.
                Click("UISeletHero", "Btn_SetSeed");
                Click("UISeletHero", "Btn_SetSeed");
                Game.C_UI.CloseUIForms("UIInputPop");
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Contains("UIInputPop", log.ToString());
            Assert.Null(Form("UIInputPop"));
            // The hero select and settings forms still work, so the failed show neither hid nor
            // broke other forms.
            Assert.NotNull(Find("UISeletHero", "Btn_Start"));
            Click("UILogon", "btn_Setting");
            Assert.NotNull(Form("UISetting"));
        }
    }
}
