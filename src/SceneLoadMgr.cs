/*
 * Switches scenes by number. It records the id and clears the old scene's message listeners and UI
 * forms. It then has Unity load the scene by build index, builds that scene's manager, and calls
 * SceneLoadRes before SceneEnter.
 */
using UnityEngine.SceneManagement;

namespace WELRINOR
{
    /// <summary>
    /// 场景管理: each load clears the listeners and forms of the old scene, then enters the new one.
    /// </summary>
    public class SceneLoadMgr
    {
        public int SceneId;

        public void LoadScene(int id)
        {
            SceneId = id;
            // Clearing before the load stops the old scene's handlers from being called once the
            // new scene sends messages.
            Game.C_MsgEvent.ClearMsgListener();
            Game.C_UI.ClearUIForms();
            SceneManager.LoadScene(id);
            // An id outside 1-4 still loads and records the scene but creates no scene manager.
            switch (id)
            {
                case (int)Enum_SceneName.Logon:
                    LogonSceneMgr logon = new LogonSceneMgr();
                    logon.SceneLoadRes();
                    logon.SceneEnter();
                    break;
                case (int)Enum_SceneName.MainCity:
                    MainCitySceneMgr city = new MainCitySceneMgr();
                    city.SceneLoadRes();
                    city.SceneEnter();
                    break;
                case (int)Enum_SceneName.Maze:
                    MazeSceneMgr maze = new MazeSceneMgr();
                    maze.SceneLoadRes();
                    maze.SceneEnter();
                    break;
                case (int)Enum_SceneName.Battle:
                    BattleSceneMgr battle = new BattleSceneMgr();
                    battle.SceneLoadRes();
                    battle.SceneEnter();
                    break;
            }
        }
    }
}
