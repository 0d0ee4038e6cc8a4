namespace WELRINOR
{
    /// <summary>
    /// 战斗场景
    /// </summary>
    public class BattleSceneMgr
    {
        /// <summary>
        /// 加载场景资源
        /// </summary>
        public void SceneLoadRes()
        {
        }

        /// <summary>
        /// 进入场景
        /// </summary>
        public void SceneEnter()
        {
            // Opens the battle board first and then its UI overlay.
            Game.C_UI.ShowUIForms("UIBattle");
            Game.C_UI.ShowUIForms("UIBattle_UI");
        }
    }

    /// <summary>
    /// 注册场景
    /// </summary>
    public class LogonSceneMgr
    {
        /// <summary>
        /// 加载场景资源
        /// </summary>
        public void SceneLoadRes()
        {
        }

        /// <summary>
        /// 进入场景
        /// </summary>
        public void SceneEnter()
        {
            // The logon scene shows only the logon form.
            Game.C_UI.ShowUIForms("UILogon");
        }
    }

    /// <summary>
    /// 主城场景
    /// </summary>
    public class MainCitySceneMgr
    {
        /// <summary>
        /// 加载场景资源
        /// </summary>
        public void SceneLoadRes()
        {
        }

        /// <summary>
        /// 进入场景
        /// </summary>
        public void SceneEnter()
        {
            // Opens the city before its UI overlay.
            Game.C_UI.ShowUIForms("UIMainCity");
            Game.C_UI.ShowUIForms("UIMainCity_UI");
        }
    }

    /// <summary>
    /// 关卡场景
    /// </summary>
    public class MazeSceneMgr
    {
        /// <summary>
        /// 加载场景资源
        /// </summary>
        public void SceneLoadRes()
        {
        }

        /// <summary>
        /// 进入场景
        /// </summary>
        public void SceneEnter()
        {
            // Opens the map before its UI overlay.
            Game.C_UI.ShowUIForms("UIMaze_Map");
            Game.C_UI.ShowUIForms("UIMaze_UI");
        }
    }
}
