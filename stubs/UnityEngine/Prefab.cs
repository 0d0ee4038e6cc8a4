// Stand-in for the Unity engine's assets, written from the game's own calls: not Unity's code.
//
// The prefab file (<Resources path>.prefab) is the stand-in's own format, plain JSON, one object a node:
//   {"name": "Panel", "active": true, "components": {"TypeName": {"field": value, ...}, ...}, "children": [node, ...]}
// "active" may be left out (true). Components are named by class name (Text, Image, Button, Slider, Toggle,
// SpriteRenderer, or a game class); the pseudo component "RectTransform" sets the node's transform.
// A value sets the public or [SerializeField] field (or property) of that name:
// - a number, string or bool: the field's type (an enum from its number);
// - [x, y] or [x, y, z]: a Vector2 or Vector3;
// - "#path": an object of the same prefab by names from the root ("#" is the root, "#A/B" child B of child A);
// - "@path": another prefab by its Resources path;
//   for both, the field's type picks the GameObject, its Transform, or its component of that type;
// - for a Sprite, any string (a blank sprite of that name); for a Sprite[], a number N (N blank sprites);
// - a JSON array for an array field;
// - for a UnityEvent (a Button's onClick), {"target": "#path", "call": "TypeName.Method"}: a persistent call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        /// <summary>
        /// A GameObject from path.prefab, a TextAsset from path.json or path.txt, a Material from path.mat;
        /// null where nothing is there. The same asset object is handed out each time.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            string key = typeof(T).Name + ":" + path;
            if (!cache.ContainsKey(key))
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
                Object asset = null;
                if (typeof(T) == typeof(GameObject) && File.Exists(file + ".prefab"))
                {
                    asset = Prefab.Load(file + ".prefab");
                }
                else if (typeof(T) == typeof(TextAsset))
                {
                    string text = File.Exists(file + ".json") ? file + ".json" : file + ".txt";
                    asset = File.Exists(text) ? new TextAsset { text = File.ReadAllText(text) } : null;
                }
                else if (typeof(T) == typeof(Material) && File.Exists(file + ".mat"))
                {
                    asset = new Material();
                }
                if (asset != null)
                {
                    asset.name = Path.GetFileName(path);
                }
                cache[key] = asset;
            }
            return cache[key] as T;
        }
    }

    internal static class Prefab
    {
        private static readonly BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static GameObject Load(string file)
        {
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
            {
                List<KeyValuePair<GameObject, JsonElement>> nodes = new List<KeyValuePair<GameObject, JsonElement>>();
                GameObject root = Build(doc.RootElement, null, nodes);
                foreach (KeyValuePair<GameObject, JsonElement> node in nodes)
                {
                    if (!node.Value.TryGetProperty("components", out JsonElement comps))
                    {
                        continue;
                    }
                    foreach (JsonProperty comp in comps.EnumerateObject())
                    {
                        object target = comp.Name == "RectTransform" ? node.Key.transform : node.Key.GetComponent(ComponentType(comp.Name));
                        foreach (JsonProperty field in comp.Value.EnumerateObject())
                        {
                            Set(target, field.Name, field.Value, root);
                        }
                    }
                }
                return root;
            }
        }

        private static GameObject Build(JsonElement node, Transform parent, List<KeyValuePair<GameObject, JsonElement>> nodes)
        {
            GameObject go = new GameObject(node.GetProperty("name").GetString(), false);
            if (parent != null)
            {
                go.transform.SetParent(parent);
            }
            nodes.Add(new KeyValuePair<GameObject, JsonElement>(go, node));
            if (node.TryGetProperty("active", out JsonElement active) && !active.GetBoolean())
            {
                go.SetActive(false);
            }
            if (node.TryGetProperty("components", out JsonElement comps))
            {
                foreach (JsonProperty comp in comps.EnumerateObject())
                {
                    if (comp.Name != "RectTransform")
                    {
                        go.Attach((Component)Activator.CreateInstance(ComponentType(comp.Name), true));
                    }
                }
            }
            if (node.TryGetProperty("children", out JsonElement children))
            {
                foreach (JsonElement child in children.EnumerateArray())
                {
                    Build(child, go.transform, nodes);
                }
            }
            return go;
        }

        private static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        private static Type ComponentType(string name)
        {
            if (!types.ContainsKey(name))
            {
                types[name] = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).SelectMany(a => a.GetExportedTypes())
                    .First(t => t.Name == name && t.IsSubclassOf(typeof(Component)));
            }
            return types[name];
        }

        private static void Set(object target, string name, JsonElement value, GameObject root)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, Members | BindingFlags.DeclaredOnly);
                if (field != null)
                {
                    field.SetValue(target, Convert(value, field.FieldType, root));
                    return;
                }
                PropertyInfo property = type.GetProperty(name, Members | BindingFlags.DeclaredOnly);
                if (property != null)
                {
                    property.SetValue(target, Convert(value, property.PropertyType, root));
                    return;
                }
            }
            throw new MissingFieldException(target.GetType().Name, name);
        }

        private static object Convert(JsonElement value, Type type, GameObject root)
        {
            if (type == typeof(Sprite))
            {
                return new Sprite { name = value.ToString() };
            }
            if (type.IsArray)
            {
                Type element = type.GetElementType();
                Array array = Array.CreateInstance(element, value.ValueKind == JsonValueKind.Number ? value.GetInt32() : value.GetArrayLength());
                for (int i = 0; i < array.Length; i++)
                {
                    array.SetValue(value.ValueKind == JsonValueKind.Number ? new Sprite { name = "" } : Convert(value[i], element, root), i);
                }
                return array;
            }
            if (type == typeof(Vector2))
            {
                return new Vector2(value[0].GetSingle(), value[1].GetSingle());
            }
            if (type == typeof(Vector3))
            {
                return new Vector3(value[0].GetSingle(), value[1].GetSingle(), value[2].GetSingle());
            }
            if (type == typeof(UnityEvent))
            {
                UnityEvent e = new UnityEvent();
                string[] call = value.GetProperty("call").GetString().Split('.');
                GameObject target = (GameObject)Convert(value.GetProperty("target"), typeof(GameObject), root);
                e.persistent.Add(new KeyValuePair<Component, string>(target.GetComponent(ComponentType(call[0])), call[1]));
                return e;
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                string path = value.GetString();
                GameObject go = path.StartsWith("@") ? Resources.Load<GameObject>(path.Substring(1))
                    : path == "#" ? root : root.transform.Find(path.Substring(1)).gameObject;
                return type == typeof(GameObject) ? go : (object)go.GetComponent(type);
            }
            if (type.IsEnum)
            {
                return Enum.ToObject(type, value.GetInt32());
            }
            return value.Deserialize(type);
        }

        /// <summary>
        /// Copies the tree of the original's object into the scene, with the fields a view sets (public or
        /// [SerializeField]: values, arrays, lists and persistent calls) pointing into the copy, then runs
        /// Awake and OnEnable on it.
        /// </summary>
        internal static T Clone<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, null, map);
            foreach (KeyValuePair<Object, Object> pair in map.ToArray())
            {
                if (pair.Key is Component)
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            copy.name = source.name + "(Clone)";
            Engine.Roots.Add(copy);
            if (copy.activeInHierarchy)
            {
                Engine.Enable(copy);
            }
            return (T)map[original];
        }

        private static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name, true);
            if (parent != null)
            {
                go.transform.SetParent(parent);
            }
            if (!source.activeSelf)
            {
                go.SetActive(false);
            }
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components)
            {
                if (!(c is Transform))
                {
                    map[c] = go.Attach((Component)Activator.CreateInstance(c.GetType(), true));
                }
            }
            foreach (Transform child in source.transform.children)
            {
                CopyTree(child.gameObject, go.transform, map);
            }
            return go;
        }

        private static void CopyFields(object source, object copy, Dictionary<Object, Object> map)
        {
            for (Type type = source.GetType(); type != typeof(Object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(Members | BindingFlags.DeclaredOnly))
                {
                    if (field.IsPublic || field.IsDefined(typeof(SerializeField)))
                    {
                        object value = CopyValue(field.GetValue(source), map);
                        if (value != Skip)
                        {
                            field.SetValue(copy, value);
                        }
                    }
                }
            }
        }

        private static readonly object Skip = new object();

        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null || value is string || value.GetType().IsValueType)
            {
                return value;
            }
            if (value is Object)
            {
                return map.TryGetValue((Object)value, out Object mapped) ? mapped : value;
            }
            if (value is Array)
            {
                Array array = (Array)((Array)value).Clone();
                for (int i = 0; i < array.Length; i++)
                {
                    array.SetValue(CopyValue(array.GetValue(i), map), i);
                }
                return array;
            }
            if (value is UnityEvent)
            {
                UnityEvent e = new UnityEvent();
                foreach (KeyValuePair<Component, string> call in ((UnityEvent)value).persistent)
                {
                    e.persistent.Add(new KeyValuePair<Component, string>((Component)CopyValue(call.Key, map), call.Value));
                }
                return e;
            }
            if (value is IList && value.GetType().IsGenericType)
            {
                IList list = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in (IList)value)
                {
                    list.Add(CopyValue(item, map));
                }
                return list;
            }
            return Skip;
        }
    }
}
