// Stand-in for the Unity engine, written from the game's own calls: not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Parent, ordered children and local values; position adds the parents' positions (no rotation or scale).
    /// </summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get; private set; }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>
        /// A path of direct children, "A/B".
        /// </summary>
        public Transform Find(string n)
        {
            Transform found = this;
            foreach (string part in n.Split('/'))
            {
                found = found.children.Find(c => c.name == part);
                if (found == null)
                {
                    return null;
                }
            }
            return found;
        }

        public void SetParent(Transform p)
        {
            if (parent != null)
            {
                parent.children.Remove(this);
            }
            else
            {
                Engine.Roots.Remove(gameObject);
            }
            // Unlike Unity, whose SetParent keeps the world position by default, localPosition is
            // left as it was, so position follows the new parent.
            parent = p;
            if (p != null)
            {
                p.children.Add(this);
            }
            else if (gameObject.inScene)
            {
                Engine.Roots.Add(gameObject);
            }
        }

        public void SetAsFirstSibling()
        {
            // A root object throws here, unlike Unity, which moves it first among the scene's
            // roots.
            parent.children.Remove(this);
            parent.children.Insert(0, this);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 offsetMin;

        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }
}
