/*
 * Island entry that labels itself from the level config name for its id. When pressed, it sends
 * its id and seed in an IsLandPod as a UI "ClickIsLand" message.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;

namespace WELRINOR
{
    public class UICityIsLandItem : BaseUIItem
    {
        /// <summary>
        /// Set after instantiation; Start uses it as the key into DataCfg_Level.
        /// </summary>
        public int IsLandId = 0;
        public ulong IsLandSeed = 0;
        public Text text ;
        void Awake()
        {
            // The handler reads IsLandId and IsLandSeed when clicked, not when registered, so
            // values set after Awake are the ones sent.
            RigisterBtnEvent( (p) => {
                IsLandPod tempIsLandPoD = new IsLandPod();
                tempIsLandPoD.IsLandId = this.IsLandId;
                tempIsLandPoD.IsLandSeed = this.IsLandSeed;
                Game.C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("ClickIsLand", tempIsLandPoD));
            });
        }

        private void Start()
        {
            Game.C_Localization.BulitText(text, Game.C_CfgData.DataCfg_Level[IsLandId].Name);
            Debug.Log("IsLandId="+IsLandId+ " IsLandSeed="+ IsLandSeed);
        }

      
    }
}
