// Stand-in for the Unity engine's UI, events and scenes, written from the game's own calls: not Unity's code.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    /// <summary>
    /// Listeners added in code, and persistent calls (a component's method by name) that a view sets and
    /// Instantiate copies.
    /// </summary>
    public class UnityEvent
    {
        internal readonly List<KeyValuePair<Component, string>> persistent = new List<KeyValuePair<Component, string>>();
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (KeyValuePair<Component, string> call in persistent.ToArray())
            {
                Engine.Call(call.Key, call.Value);
            }
            foreach (UnityAction call in listeners.ToArray())
            {
                Engine.Guard(() => call());
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public Material material;

        public RectTransform rectTransform
        {
            get { return (RectTransform)transform; }
        }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class Toggle : Behaviour
    {
        public bool isOn;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Scenes have no content of their own here: loading one destroys every root object not kept by
        /// DontDestroyOnLoad.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            foreach (GameObject root in Engine.Roots.ToArray())
            {
                if (!Engine.Kept.Contains(root))
                {
                    Engine.DestroyNow(root);
                }
            }
        }
    }
}
