/*
 * Normal form that hides other forms and listens for a UI "CityIsLandIni" message carrying
 * CityMapData. On that message it clears the island canvas and looks for the first island in the
 * Activate state. It shows that island's level name and at once sends "ClickIsLand" with its id
 * and seed, as a click on an island item would.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;

namespace WELRINOR
{
    public class UIMainCity : BaseUIForm
    {


        [SerializeField]
        private Transform m_CityInstanceCanvas;
        [SerializeField]
        private Transform m_CityIsLand;

        [SerializeField]
        private Sprite[] m_CityIsLandImage;

        public Text Textname;

        private void Awake()
        {
            CurrentUIType.UIForms_Type = UIFormType.Normal;
            CurrentUIType.UIForms_ShowMode = UIFormShowMode.HideOther;
            CurrentUIType.UIForm_LucencyType = UIFormLucenyType.Lucecy;
            Game.C_MsgEvent.AddMsgListener(Enum_EvenKey.UI, (p) => {
                if(p.Key== "CityIsLandIni")
                {
                    CreateAllIsLand((CityMapData)p.Values);
                }
            });
        }

        private void CreateAllIsLand(CityMapData cityMapData)
        {
            // Destroy only takes effect at the end of the frame, so childCount stays the same
            // during this loop and every index stays valid.
            for (int i = 0; i < m_CityInstanceCanvas.childCount; i++)
            {
                GameObject obj = m_CityInstanceCanvas.GetChild(i).gameObject;
                Destroy(obj);
            }

            // Only the first Activate island in the dictionary's enumeration order is used. With
            // none, the name is unchanged and no message is sent.
            foreach (var kv in cityMapData.List_CityIsLand)
            {
                if(kv.Value.IsLandState == CityIsLandState.Activate)
                {
                    Game.C_Localization.BulitText(Textname, Game.C_CfgData.DataCfg_Level[kv.Value.IsLandId].Name);
                    IsLandPod tempIsLandPoD = new IsLandPod();
                    tempIsLandPoD.IsLandId = kv.Value.IsLandId;
                    tempIsLandPoD.IsLandSeed = kv.Value.IniSeed;
                    Game.C_MsgEvent.SendMessage(Enum_EvenKey.UI, new KeyValuesUpdate("ClickIsLand", tempIsLandPoD));
                    return;
                }
            }
        }

        /// <summary>
        /// Instantiates the island prefab under the canvas at unit scale and copies the id and seed
        /// into its UICityIsLandItem. It uses the island id as the sprite index, so
        /// m_CityIsLandImage needs an entry for every id.
        /// </summary>
        private void CreateIsLand(CityIsLand cityIsLand)
        {
            Transform item = Instantiate<Transform>(m_CityIsLand);
            item.SetParent(m_CityInstanceCanvas);
            item.localScale = Vector3.one;
            Image imageIsLand = item.GetComponent<Image>();

            item.GetComponent<UICityIsLandItem>().IsLandId = cityIsLand.IsLandId;
            item.GetComponent<UICityIsLandItem>().IsLandSeed = cityIsLand.IniSeed;

            imageIsLand.sprite = m_CityIsLandImage[cityIsLand.IsLandId];
        }




    }
}
