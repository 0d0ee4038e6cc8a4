/*
 * Awake builds every manager once and stores each in a static field, so other code reaches it
 * through Game. It then applies the saved volumes and opens the logon scene. The order matters:
 * CfgData comes first, SetData exists before the volumes are read, and the message and UI managers
 * exist before LoadScene clears them.
 */
using UnityEngine;

namespace WELRINOR
{
    /// <summary>
    /// 游戏入口: creates the managers behind the static fields and loads scene 1.
    /// </summary>
    public class Game : MonoBehaviour
    {
        public static PlayerData C_PlayerData;
        public static CfgData C_CfgData;
        public static TempData C_TempData;
        public static MsgEvent C_MsgEvent;
        public static SetData C_SetData;
        public static RandSeed C_RandSeed;
        public static SceneLoadMgr C_Scene;
        public static UIManager C_UI;
        public static Localization C_Localization;
        public static AudioMgr C_Audio;

        /// <summary>
        /// 测试模式: UILogon's Exit wipes all saves when set.
        /// </summary>
        public static bool Test;

        private void Awake()
        {
            C_CfgData = new CfgData();
            C_SetData = new SetData();
            C_PlayerData = new PlayerData();
            C_TempData = new TempData();
            C_MsgEvent = new MsgEvent();
            C_RandSeed = new RandSeed();
            C_Scene = new SceneLoadMgr();
            C_UI = new UIManager();
            C_Localization = new Localization();
            C_Audio = new AudioMgr();
            // Settings store volume as 0-100 and audio uses 0-1, so a saved 80 becomes 0.8.
            C_Audio.MusicVolume = C_SetData.MusicVolume / 100f;
            C_Audio.SoundVolume = C_SetData.SoundVolume / 100f;
            C_PlayerData.Logs.IniLogsData();
            DontDestroyOnLoad(gameObject);
            C_Scene.LoadScene((int)Enum_SceneName.Logon);
        }
    }
}
