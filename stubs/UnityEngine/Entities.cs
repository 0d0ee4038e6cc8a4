// Stand-in for Unity.Entities (the hybrid ECS), written from the game's own calls: not Unity's code.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Unity.Entities
{
    /// <summary>
    /// Created once by the stand-in's world; OnUpdate runs each frame after the [Inject] fields are filled.
    /// </summary>
    public abstract class ComponentSystem
    {
        protected abstract void OnUpdate();

        internal void Update()
        {
            foreach (FieldInfo field in GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (field.IsDefined(typeof(InjectAttribute)))
                {
                    field.SetValue(this, Inject(field.FieldType));
                }
            }
            OnUpdate();
        }

        /// <summary>
        /// One T per active object that has a component for each field of T.
        /// </summary>
        protected IEnumerable<T> GetEntities<T>() where T : struct
        {
            List<T> list = new List<T>();
            foreach (GameObject go in Engine.ActiveObjects())
            {
                object entity = default(T);
                bool all = true;
                foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    Component c = go.GetComponent(field.FieldType);
                    all &= c != null;
                    field.SetValue(entity, c);
                }
                if (all)
                {
                    list.Add((T)entity);
                }
            }
            return list;
        }

        private static object Inject(Type type)
        {
            FieldInfo[] fields = type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            List<GameObject> objects = new List<GameObject>();
            // Here and in GetEntities, any active object with the needed components counts as an
            // entity; in Unity's hybrid ECS a system sees only objects that carry a
            // GameObjectEntity component.
            foreach (GameObject go in Engine.ActiveObjects())
            {
                if (Array.TrueForAll(fields, f => !f.FieldType.IsGenericType || go.GetComponent(f.FieldType.GetGenericArguments()[0]) != null))
                {
                    objects.Add(go);
                }
            }
            object group = Activator.CreateInstance(type);
            foreach (FieldInfo field in fields)
            {
                if (field.FieldType == typeof(int))
                {
                    field.SetValue(group, objects.Count);
                }
                else if (field.FieldType == typeof(GameObjectArray))
                {
                    field.SetValue(group, new GameObjectArray(objects));
                }
                else
                {
                    Type component = field.FieldType.GetGenericArguments()[0];
                    field.SetValue(group, Activator.CreateInstance(field.FieldType, BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { objects.ConvertAll(go => go.GetComponent(component)) }, null));
                }
            }
            return group;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class InjectAttribute : Attribute
    {
    }

    public sealed class ComponentArray<T> where T : Component
    {
        private readonly List<Component> items;

        internal ComponentArray(List<Component> items)
        {
            this.items = items;
        }

        public int Length
        {
            get { return items.Count; }
        }

        public T this[int index]
        {
            get { return (T)items[index]; }
        }
    }

    public sealed class GameObjectArray
    {
        private readonly List<GameObject> items;

        internal GameObjectArray(List<GameObject> items)
        {
            this.items = items;
        }

        public int Length
        {
            get { return items.Count; }
        }

        public GameObject this[int index]
        {
            get { return items[index]; }
        }
    }
}
