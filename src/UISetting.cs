/*
 * Popup settings form. OnEnable loads the saved volumes, stored as 0 to 100, into the sliders and
 * marks the saved language toggle. While the form is active, Update pushes the slider values to
 * the audio every frame, so changes are heard at once. OK saves the volumes and either closes or,
 * if the language changed, stores it and reloads the Logon scene. Close restores the saved volumes
 * without saving, and the language buttons only record a pending choice.
 */
using UnityEngine;
using UnityEngine.UI;

namespace WELRINOR
{
    public class UISetting : BaseUIForm
    {
        private Enum_Language language_selet;
        public Transform MusicVolume;
        public Transform SoundVolume;
        private float lastSound = 0;
        private int n = 0;
        private void Awake()
        {
            CurrentUIType.UIForms_Type = UIFormType.PopUp;
            CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
            CurrentUIType.UIForm_LucencyType = UIFormLucenyType.HalfLucecy;
            Game.C_Localization.AllBulitText(this.gameObject);
            RigisterButtonObjectEvent("btn_Closed", (p) =>
            {
                // Undoes the live preview by turning the saved 0 to 100 values back into 0 to 1;
                // for example, 80 becomes 0.8.
                Game.C_Audio.MusicVolume = Game.C_SetData.MusicVolume / 100.0f;
                Game.C_Audio.SoundVolume = Game.C_SetData.SoundVolume / 100.0f;
                Game.C_UI.CloseUIForms("UISetting");
            });
            RigisterButtonObjectEvent("btn_OK", (p) =>
            {
                // The int cast truncates; for example, a slider at 0.756 is saved as 75.
                Game.C_SetData.MusicVolume = (int)(MusicVolume.GetComponent<Slider>().value * 100);
                Game.C_SetData.SoundVolume = (int)(SoundVolume.GetComponent<Slider>().value * 100);
                Game.C_Audio.MusicVolume = (MusicVolume.GetComponent<Slider>().value);
                Game.C_Audio.SoundVolume = (SoundVolume.GetComponent<Slider>().value);
                // A changed language is stored and the Logon scene reloaded instead of closing the
                // form.
                if (language_selet != Game.C_SetData.Language)
                {
                    Game.C_SetData.Language = language_selet;
                    Game.C_Scene.LoadScene((int)Enum_SceneName.Logon);
                }
                else
                {
                    Game.C_UI.CloseUIForms("UISetting");
                }
            });
            RigisterButtonObjectEvent("btn_cn", (p) =>
            {
                language_selet = Enum_Language.cn;

            });
            RigisterButtonObjectEvent("btn_en", (p) =>
            {
                language_selet = Enum_Language.en;
            });
            RigisterButtonObjectEvent("btn_tw", (p) =>
            {
                language_selet = Enum_Language.tw;
            });


        }

        private void OnEnable()
        {

            MusicVolume.GetComponent<Slider>().value = Game.C_SetData.MusicVolume / 100.0f;
            SoundVolume.GetComponent<Slider>().value = Game.C_SetData.SoundVolume / 100.0f;
            lastSound = SoundVolume.GetComponent<Slider>().value;
            language_selet = Game.C_SetData.Language;



            Toggle cn = UnityHelps.FindTheChild(this.gameObject, "btn_cn").GetComponent<Toggle>();
            Toggle en = UnityHelps.FindTheChild(this.gameObject, "btn_en").GetComponent<Toggle>();
            Toggle tw = UnityHelps.FindTheChild(this.gameObject, "btn_tw").GetComponent<Toggle>();

            // All three toggles are cleared first so that only the saved language is on. A
            // language other than cn, en or tw leaves all three off.
            cn.isOn = false;
            en.isOn = false;
            tw.isOn = false;

            switch (language_selet)
            {
                case Enum_Language.cn: cn.isOn = true; break;
                case Enum_Language.en: en.isOn = true; break;
                case Enum_Language.tw: tw.isOn = true; break;

            }

        }

        private void Update()
        {
            // n counts frames; on every 30th frame lastSound takes the current sound slider value.
            n++;
            if (n >= 30)
            {
                n = 0;

                lastSound = SoundVolume.GetComponent<Slider>().value;


            }

            Game.C_Audio.MusicVolume = (MusicVolume.GetComponent<Slider>().value);
            Game.C_Audio.SoundVolume = (SoundVolume.GetComponent<Slider>().value);
        }
    }
}
