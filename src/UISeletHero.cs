/*
 * Hero selection screen. Only the first hero button selects a hero; the others pop localised text
 * 1003. Picking plays a flash, then ShowHeroDes fills the hero panel from config and works out
 * level and exp from saved exp and a threshold table. Other buttons choose normal or upgraded
 * difficulty and open a seed popup, and a UI listener stores or clears the seed. Start wipes all
 * saved run data, rebuilds it with the chosen hero, difficulty and seed, adds treasure attributes
 * to the hero, saves, and loads the main city.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

namespace WELRINOR
{
    public class UISeletHero : BaseUIForm
    {
        public Sprite[] HeroImage;
        public Sprite StarBg;
        public Sprite StarGold;
        public Transform[] StarTra;
        public Transform StarPanle;
        public Transform UpLevel;
        public Text UpLevelText;
        public Image HeroBG;
        public Image SeletAnim;
        public Transform HeroPanle;
        public Transform HeroDesPanle;
        public Transform StartBtn;
        public Text Name;
        public Text HpVal;
        public Text GoldVal;
        public Text HeroDes;
        public Text TreName;
        public Text Tredes;
        public Image TreIcon;
        public Transform ExpPlane;
        public Text Level;
        public Text Exp;
        public Slider ExpSlider;
        public Transform TextPrefab;

        public Text seedShowText;

        /// <summary>
        /// Defaults to hero 1, the only hero a button can select.
        /// </summary>
        private int SeletHeroId = 1;
        /// <summary>
        /// Difficulty passed to the new run: 0 for normal, otherwise copied from the saved
        /// HeroGameLevel by ShowStar.
        /// </summary>
        private int GameHeroLeve = 0;
        /// <summary>
        /// Run seed taken from the popup's SetSeed message; it is 0 until one is set and again
        /// after ClearSeed.
        /// </summary>
        private ulong seedShow = 0;

        private void Awake()
        {
            CurrentUIType.UIForms_Type = UIFormType.Fixed;
            CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
            CurrentUIType.UIForm_LucencyType = UIFormLucenyType.Lucecy;
            Game.C_Localization.AllBulitText(this.gameObject);
            
            // Hides the hero picture and difficulty display but keeps SeletHeroId and GameHeroLeve
            // as they were.
            RigisterButtonObjectEvent("Btn_Rerturn", (p) =>
            {
                HeroBG.gameObject.SetActive(false);
                StarPanle.gameObject.SetActive(false);
                UpLevelText.gameObject.SetActive(false);
            });
            RigisterButtonObjectEvent("Btn_Start", (p) =>
            {
                
                // Maze, city, hero, deck and treasure data are all deleted before anything is
                // rebuilt. The hero is then set up with the chosen id and seed before the deck and
                // treasure data.
                Game.C_PlayerData.Maze.DeleteMazeData();
                Game.C_PlayerData.City.DeleteCityData();

                Game.C_PlayerData.Hero.DeleteHeroData();
                
                Game.C_PlayerData.Desk.DeleteDeskData();
                Game.C_PlayerData.Trea.DeleteTreaData();


                Game.C_PlayerData.Hero.IniPalyerHeroData(SeletHeroId, seedShow);
                Game.C_PlayerData.Hero.heroSaveData.m_GameHeroLevel = GameHeroLeve;

                Game.C_PlayerData.Desk.IniCardsDeskData();
                Game.C_PlayerData.Trea.IniTreaDeskData();

                // Each treasure key except 0 adds its AttVal entries to the maze attributes named
                // by the AttType entries at the same index. For example, AttType {2} with AttVal
                // {5} adds 5 to maze attribute 2.
                foreach (var kv in Game.C_PlayerData.Trea.Dic_TreasureDeskData)
                {

                    if (kv.Key == 0)
                    {
                        continue;
                    }

                    Cfg_Treasure cf = Game.C_CfgData.DataCfg_Treasure[kv.Key];
                    for (int i = 0; i < cf.AttType.Length; i++)
                    {
                        Game.C_PlayerData.Hero.heroSaveData.m_HeroMazeAtt[(Enum_HeroMazeAtt)cf.AttType[i]] += cf.AttVal[i];
                    }
                }

                // Second pass does the same for battle attributes, pairing BattleAttType with
                // BattleAttVal by index.
                foreach (var kv in Game.C_PlayerData.Trea.Dic_TreasureDeskData)
                {

                    if (kv.Key == 0)
                    {
                        continue;
                    }

                    Cfg_Treasure cf = Game.C_CfgData.DataCfg_Treasure[kv.Key];
                    for (int i = 0; i < cf.BattleAttType.Length; i++)
                    {
                        Game.C_PlayerData.Hero.heroSaveData.m_HeroBatleAtt[(Enum_HeroBattleAtt)cf.BattleAttType[i]] += cf.BattleAttVal[i];
                    }
                }

                // Scene load comes last, after all new run data is in place and the hero is saved
                // again with its level, next card id and treasure attributes.
                Game.C_PlayerData.Hero.SaveHeroSaveData();
                Game.C_Scene.LoadScene((int)Enum_SceneName.MainCity);


            });
            RigisterButtonObjectEvent("Btn_SetSeed", (p) =>
            {
                Game.C_UI.ShowUIForms("UIInputPop");
            });
            RigisterButtonObjectEvent("Btn_NormalType", (p) =>
            {
                StarPanle.gameObject.SetActive(false);
                UpLevelText.gameObject.SetActive(false);
                GameHeroLeve = 0;
            });
            // Reads the saved difficulty for the current SeletHeroId, which is hero 1 if no hero
            // was picked.
            RigisterButtonObjectEvent("Btn_UpType", (p) =>
            {
                ShowStar();
            });
            RigisterButtonObjectEvent("Btn_Hero1", (p) =>
            {
                SeletHeroId = 1;
                // The flash starts at the button's position. ShowHeroDes waits 0.5 s, the length
                // of the flash's scale tween, before filling the panel.
                seletAnim(HeroPanle.Find("Btn_Hero1").GetComponent<RectTransform>().anchoredPosition);
                StartCoroutine(ShowHeroDes(0.5f));
            });
            RigisterButtonObjectEvent("Btn_Hero2", (p) =>
            {
                // Heroes 2 to 4 only show localised text 1003 and leave SeletHeroId unchanged.
                ShowText(1003);
            });
            RigisterButtonObjectEvent("Btn_Hero3", (p) =>
            {
                ShowText(1003);
            });
            RigisterButtonObjectEvent("Btn_Hero4", (p) =>
            {
                ShowText(1003);
            });


            Game.C_MsgEvent.AddMsgListener(Enum_EvenKey.UI, (p) => {
                if (p.Key == "SetSeed")
                {
                    // Unboxing requires the message value to be a boxed ulong exactly; any other
                    // type throws InvalidCastException.
                    seedShow = (ulong)p.Values;
                    seedShowText.text = seedShow.ToString();
                }
                if (p.Key == "ClearSeed")
                {
                    seedShow = 0;
                    seedShowText.text = string.Empty;
                }
            });

        }

        /// <summary>
        /// Shows the flash at pos, then runs three tweens at once: scale to 5 over 0.5 s, fade to
        /// 0.9 alpha over 0.45 s, and move toward world origin over 0.3 s. The scale tween's
        /// completion resets the flash.
        /// </summary>
        private void seletAnim(Vector2 pos)
        {
            SeletAnim.gameObject.SetActive(true);
            SeletAnim.rectTransform.anchoredPosition = pos;

            Tweener tweener;
            tweener = SeletAnim.rectTransform.DOScale(new Vector3(5.0f, 5.0f, 5.0f), 0.5f);
            tweener.OnComplete(OnTweenComplete);
            SeletAnim.DOFade(0.9f, 0.45f);
            SeletAnim.rectTransform.DOMove(Vector3.zero, 0.3f);
        }

        /// <summary>
        /// Restores scale 1 and opaque white, so the next flash starts from the same state.
        /// </summary>
        private void OnTweenComplete()
        {
            SeletAnim.gameObject.SetActive(false);
            SeletAnim.rectTransform.localScale = Vector3.one;
            SeletAnim.color = new Color(1, 1, 1, 1);
        }

        /// <summary>
        /// Spawns the text prefab under this form, localised by id, and destroys it after 2
        /// seconds.
        /// </summary>
        private void ShowText(int id)
        {
            Transform item = Instantiate(TextPrefab);
            item.SetParent(transform);
            item.transform.localScale = Vector3.one;
            Game.C_Localization.BulitText(item.GetComponent<Text>(), id);
            Destroy(item.gameObject, 2.0f);
        }


        private IEnumerator ShowHeroDes(float time)
        {
            yield return new WaitForSeconds(time);

            HeroBG.gameObject.SetActive(true);

            // A saved difficulty of 1 or more shows the upgrade toggle, turns it on and calls
            // ShowStar, which also sets GameHeroLeve. With 0, the toggle is hidden and
            // GameHeroLeve keeps its previous value.
            if (Game.C_SetData.HeroGameLevel[SeletHeroId] >= 1)
            {
                UpLevel.gameObject.SetActive(true);
                UpLevel.GetComponent<Toggle>().isOn = true;
                ShowStar();
            }
            else
            {
                UpLevel.gameObject.SetActive(false);
            }

           

            Game.C_MsgEvent.SendMessage(Enum_EvenKey.Camera, new KeyValuesUpdate("ShakeUICamera", 0.1f));

            Cfg_Hero cfgHero = Game.C_CfgData.DataCfg_Hero[SeletHeroId];
            HeroBG.sprite = HeroImage[cfgHero.Icon];
            Game.C_Localization.BulitText(Name, cfgHero.Name);
            HpVal.text = cfgHero.WallHp + "/" + cfgHero.WallHp;
            GoldVal.text = cfgHero.IniGold.ToString();
            Game.C_Localization.BulitText(HeroDes, cfgHero.Des);

            // Only the first initial treasure is shown. Its icon sprite is read from the
            // SpriteRenderer of a Resources prefab at IconSprite/Treasure_ plus the icon value.
            Cfg_Treasure cfgTre = Game.C_CfgData.DataCfg_Treasure[cfgHero.IniTreasure[0]];
            Game.C_Localization.BulitText(TreName, cfgTre.Name);
            Game.C_Localization.BulitText(Tredes, cfgTre.Des);
            TreIcon.sprite = Resources.Load<GameObject>("IconSprite/Treasure_" + cfgTre.Icon).GetComponent<SpriteRenderer>().sprite;

            int[] expdata = Game.C_CfgData.DataCfg_Setting[10000].ValArray;
            int expVal = Game.C_SetData.HeroExp[SeletHeroId];
            // index ends as the last position whose threshold the exp reaches, with -1 if none is
            // reached. With thresholds {10,30,60} and exp 35, index is 1, the level shows 2 and
            // the bar shows 5/30.
            int index = -1;
            for (int i = 0; i < expdata.Length; i++)
            {
                if (expVal >= expdata[i])
                {
                    index = i;
                }
            }
            Level.text = (index + 1).ToString();
            // At the last threshold or beyond there is no next level, so the exp bar is hidden.
            if (index >= expdata.Length - 1)
            {
                ExpPlane.gameObject.SetActive(false);
            }
            else
            {
                ExpPlane.gameObject.SetActive(true);
                int nextValue = 0; int nowVale = 0;
                // Below the first threshold, progress counts from 0; for example, exp 4 with a
                // first threshold of 10 shows 4/10 at level 0.
                if (index == -1)
                {
                    nextValue = expdata[index + 1] - 0;
                    nowVale = expVal - 0;
                }

                else
                {
                    nextValue = expdata[index + 1] - expdata[index];
                    nowVale = expVal - expdata[index];
                }


                Exp.text = nowVale + "/" + nextValue;
                // The float cast avoids integer division, so the slider gets a fraction between 0
                // and 1.
                ExpSlider.value = (float)nowVale / nextValue;
            }

            yield return null;
        }


        /// <summary>
        /// Copies the saved difficulty into GameHeroLeve and shows localised text 220 plus that
        /// level. The first GameHeroLeve stars get the gold sprite and the rest the background; for
        /// example, level 2 with five stars gives two gold.
        /// </summary>
        private void ShowStar()
        {
            GameHeroLeve = Game.C_SetData.HeroGameLevel[SeletHeroId];
            StarPanle.gameObject.SetActive(true);
            UpLevelText.gameObject.SetActive(true);
            Game.C_Localization.BulitText(UpLevelText, 220 + GameHeroLeve);
            for (int i = 0; i < StarTra.Length; i++)
            {
                if (i < GameHeroLeve)
                {
                    StarTra[i].GetComponent<Image>().sprite = StarGold;
                }
                else
                {
                    StarTra[i].GetComponent<Image>().sprite = StarBg;
                }
            }
        }
    }
}
