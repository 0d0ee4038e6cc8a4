// Stand-in for the Unity player, not Unity's code: creates the object that carries Game, runs the frames and
// reads one command a line from standard input:
//   click NAME | enter NAME | exit NAME | set NAME VALUE | wait SECONDS | quit
// After each command it runs half a second of frames and prints each shown form with its visible texts and
// its buttons. It ends at Application.Quit or at the end of its input.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using WELRINOR;

namespace Player
{
    public static class Program
    {
        public static void Main()
        {
            Console.OutputEncoding = Encoding.UTF8;
            new GameObject("Game").AddComponent<Game>();
            Engine.Run(0.5f);
            Print();
            string line;
            while (!Engine.Quit && (line = Console.ReadLine()) != null)
            {
                string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0)
                {
                    continue;
                }
                if (words[0] == "quit")
                {
                    break;
                }
                Command(words);
                Engine.Run(0.5f);
                if (!Engine.Quit)
                {
                    Print();
                }
            }
        }

        private static void Command(string[] words)
        {
            GameObject target = words.Length > 1 ? Find(words[1]) : null;
            if (words[0] == "wait" && words.Length > 1)
            {
                Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
            }
            else if (target == null)
            {
                Console.WriteLine("> nothing shown is called " + (words.Length > 1 ? words[1] : "that"));
            }
            else if (words[0] == "click" && target.GetComponent<Button>() != null)
            {
                target.GetComponent<Button>().onClick.Invoke();
            }
            else if (words[0] == "enter" && target.GetComponent<IPointerEnterHandler>() != null)
            {
                target.GetComponent<IPointerEnterHandler>().OnPointerEnter(new PointerEventData());
            }
            else if (words[0] == "exit" && target.GetComponent<IPointerExitHandler>() != null)
            {
                target.GetComponent<IPointerExitHandler>().OnPointerExit(new PointerEventData());
            }
            else if (words[0] == "set" && words.Length > 2 && target.GetComponent<Slider>() != null)
            {
                target.GetComponent<Slider>().value = float.Parse(words[2], CultureInfo.InvariantCulture);
            }
            else
            {
                Console.WriteLine("> unknown command: " + string.Join(" ", words));
            }
        }

        /// <summary>
        /// The shown object of that name (a copy also answers to the name without "(Clone)"), newest form first.
        /// </summary>
        private static GameObject Find(string name)
        {
            return Engine.Roots.AsEnumerable().Reverse().SelectMany(root => Engine.ActiveObjects().Where(go => Root(go) == root.transform))
                .FirstOrDefault(go => go.name == name || go.name == name + "(Clone)");
        }

        private static Transform Root(GameObject go)
        {
            Transform t = go.transform;
            while (t.parent != null)
            {
                t = t.parent;
            }
            return t;
        }

        private static void Print()
        {
            foreach (GameObject root in Engine.Roots.Where(r => r.activeInHierarchy && r.GetComponent<BaseUIForm>() != null))
            {
                Console.WriteLine("== " + root.name.Replace("(Clone)", "") + " ==");
                foreach (GameObject go in Engine.ActiveObjects().Where(go => Root(go) == root.transform))
                {
                    Text text = go.GetComponent<Text>();
                    if (text != null && text.text.Length > 0)
                    {
                        Console.WriteLine("  " + text.text);
                    }
                    if (go.GetComponent<Button>() != null)
                    {
                        Console.WriteLine("  [" + go.name + "]" + (go.GetComponent<Toggle>() != null ? (go.GetComponent<Toggle>().isOn ? " on" : " off") : ""));
                    }
                    if (go.GetComponent<Slider>() != null)
                    {
                        Console.WriteLine("  " + go.name + " = " + go.GetComponent<Slider>().value.ToString(CultureInfo.InvariantCulture));
                    }
                }
            }
        }
    }
}
