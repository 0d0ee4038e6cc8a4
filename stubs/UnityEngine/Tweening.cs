// Stand-in for the DOTween and iTween libraries, written from the game's own calls: not their code.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Reaches its end value once its duration has passed, then calls OnComplete.
    /// </summary>
    public class Tweener
    {
        internal Component target;
        internal float left;
        internal Action finish;
        internal TweenCallback complete;

        internal Tweener(Component target, float duration, Action finish)
        {
            this.target = target;
            left = duration;
            this.finish = finish;
            Engine.Tweens.Add(this);
        }

        public Tweener OnComplete(TweenCallback action)
        {
            complete = action;
            return this;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, duration, () => target.localScale = endValue);
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, duration, () => target.position = endValue);
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return new Tweener(target, duration, () => target.color = new Color(target.color.r, target.color.g, target.color.b, endValue));
        }
    }
}

/// <summary>
/// The "From" animations end where the object already is, so nothing that the game reads changes.
/// </summary>
public static class iTween
{
    public static void RotateFrom(GameObject target, Vector3 amount, float time)
    {
    }

    public static void ScaleFrom(GameObject target, Vector3 amount, float time)
    {
    }
}
