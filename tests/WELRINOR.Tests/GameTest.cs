using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using WELRINOR;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WELRINOR.Tests
{
    /// <summary>
    /// Boots the program through Game on the engine stand-in, with a save folder of the test's own, and
    /// presses buttons and sends messages as a player and the larger game would. A test fails when any
    /// message or listener threw.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "welrinor-" + Guid.NewGuid());

        protected GameTest()
        {
            Environment.SetEnvironmentVariable("WELRINOR_DATA", dir);
            Engine.Reset();
        }

        public void Dispose()
        {
            List<Exception> errors = Engine.Errors.ToList();
            Engine.Reset();
            Game.Test = false;
            Directory.Delete(dir, true);
            Assert.Empty(errors);
        }

        /// <summary>
        /// What the Unity player does: the object that carries Game, then frames.
        /// </summary>
        protected static void Boot()
        {
            new GameObject("Game").AddComponent<Game>();
            Engine.Run(0.5f);
        }

        /// <summary>
        /// Boots, then starts a new run of hero 1 from the title as a player would.
        /// </summary>
        protected static void NewRun()
        {
            Boot();
            Click("UILogon", "btn_NewGame");
            Click("UISeletHero", "Btn_Hero1");
            Engine.Run(0.6f);
            Click("UISeletHero", "Btn_Start");
        }

        /// <summary>
        /// The shown form of that name, or null.
        /// </summary>
        protected static GameObject Form(string name)
        {
            return Engine.Roots.FirstOrDefault(r => r.name == name + "(Clone)" && r.activeInHierarchy);
        }

        /// <summary>
        /// The shown object of that name under the form.
        /// </summary>
        protected static GameObject Find(string form, string name)
        {
            return Shown(form).FirstOrDefault(go => go.name == name);
        }

        protected static IEnumerable<GameObject> Shown(string form)
        {
            Transform root = Form(form).transform;
            return Engine.ActiveObjects().Where(go => IsUnder(go.transform, root));
        }

        protected static List<string> Texts(string form)
        {
            return Shown(form).Select(go => go.GetComponent<Text>()).Where(t => t != null).Select(t => t.text).ToList();
        }

        protected static void Click(string form, string name)
        {
            Find(form, name).GetComponent<Button>().onClick.Invoke();
            Engine.Run(0.2f);
        }

        protected static void Send(Enum_EvenKey key, string name, object value)
        {
            Game.C_MsgEvent.SendMessage(key, new KeyValuesUpdate(name, value));
            Engine.Run(0.2f);
        }

        private static bool IsUnder(Transform t, Transform root)
        {
            for (; t != null; t = t.parent)
            {
                if (t == root)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
