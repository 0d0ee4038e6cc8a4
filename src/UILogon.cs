/*
 * Main menu: each button opens a sub-form, resumes the saved run or quits. Resuming first
 * initializes hero, deck and treasure state, then picks a scene from the maze state. The resume
 * button is shown only when the city is not new.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace WELRINOR
{
    public class UILogon : BaseUIForm
    {
        public Transform retGame;
        public Transform newGame;
        public Transform exit;

        private void Awake()
        {
            CurrentUIType.UIForms_Type = UIFormType.Normal;
            CurrentUIType.UIForms_ShowMode = UIFormShowMode.HideOther;
            CurrentUIType.UIForm_LucencyType = UIFormLucenyType.Lucecy;

            Game.C_Localization.AllBulitText(gameObject);

            RigisterButtonObjectEvent("btn_Return", p =>
            {
                // Hero, deck and treasure data are initialized before the scene load, so whichever
                // scene follows finds them set up.
                Game.C_PlayerData.Hero.IniPalyerHeroData();
                Game.C_PlayerData.Desk.IniCardsDeskData();
                Game.C_PlayerData.Trea.IniTreaDeskData();

                // Scene choice has priority: a nonzero NowIntoTeam goes to Battle even if the maze
                // is new. Otherwise a new maze goes to MainCity and an existing one goes to Maze.
                if (Game.C_PlayerData.Maze.mazeMapData.NowIntoTeam != 0)
                {
                    Game.C_Scene.LoadScene((int)Enum_SceneName.Battle);
                }
                else if (Game.C_PlayerData.Maze.IsNewMaze)// 没有迷宫数据
                {
                    Game.C_Scene.LoadScene((int)Enum_SceneName.MainCity);
                }
                else
                {
                    Game.C_Scene.LoadScene((int)Enum_SceneName.Maze);
                }
            });
            RigisterButtonObjectEvent("btn_Cards", p =>
            {
                Game.C_UI.ShowUIForms("UIAllCardDesk");
            });
            RigisterButtonObjectEvent("btn_Treasure", p =>
            {
                Game.C_UI.ShowUIForms("UIAllTreaDesk");
            });
            RigisterButtonObjectEvent("btn_Setting", p =>
            {
                Game.C_UI.ShowUIForms("UISetting");
            });
            RigisterButtonObjectEvent("btn_Record", p =>
            {
                Game.C_UI.ShowUIForms("UIRecordDesk");
            });
            RigisterButtonObjectEvent("btn_NewGame", p =>
            {
                Game.C_UI.ShowUIForms("UISeletHero");
            });
            RigisterButtonObjectEvent("btn_Exit", p =>
            {
                // In test mode, quitting first resets settings and deletes each of the player save
                // areas listed here, so the next launch starts without them.
                if (Game.Test)
                {
                    Game.C_SetData.NewSetData();
                    Game.C_PlayerData.Logs.DeleteLogsData();
                    Game.C_PlayerData.Maze.DeleteMazeData();
                    Game.C_PlayerData.City.DeleteCityData();
                    Game.C_PlayerData.Hero.DeleteHeroData();
                    Game.C_PlayerData.Desk.DeleteDeskData();
                    Game.C_PlayerData.Trea.DeleteTreaData();
                }

                // Application.Quit has no effect in the editor, so there the data wipe runs but
                // the app stays open.
                Application.Quit();
            });
        }

        private void Start()
        {
            if (Game.C_PlayerData.City.IsNewCity)
            {
                retGame.gameObject.SetActive(false);
            }
            else
            {
                retGame.gameObject.SetActive(true);
            }
        }
    }
}
