/*
 * Static helpers shared across the app: extension methods for transforms, child components,
 * rigidbodies, object conversion, lists, awaiting DOTween tweens and building strings, plus shared
 * System.Random streams. stageRandom starts unassigned and must be set before it is used.
 * AppString hands out one shared StringBuilder, so each build call clears what the previous call
 * returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UniRx.Async;

namespace app
{
    public static class Extentions
    {
        /// <summary>
        /// Looks only at direct children. Returns the component of the first child whose name
        /// matches exactly, otherwise null.
        /// </summary>
        public static T findSpecificComponentInChildren<T>(this Behaviour b, string name) where T : Component
        {
            for (int k = 0; k < b.transform.childCount; ++k)
            {
                var child = b.transform.GetChild(k);
                if (child.gameObject.name != name)
                {
                    continue;
                }
                return child.GetComponent<T>();
            }
            return null;
        }
        public static void setX(this Transform t, Vector3 v)
        {
            var pos = t.position;

            pos.x = v.x;

            t.position = pos;
        }
        /// <summary>
        /// Moves only on x and y. For example, v (2, 1, 5) with deltaTime 0.5 adds (1, 0.5) and
        /// leaves z unchanged.
        /// </summary>
        public static void addXY(this Transform t, Vector3 v, float deltaTime)
        {
            var pos = t.position;
            pos.x += v.x * deltaTime;
            pos.y += v.y * deltaTime;
            t.position = pos;
        }
        /// <summary>
        /// Does nothing without a Rigidbody2D. Otherwise it applies one force, with each axis drawn
        /// between its own min and max.
        /// </summary>
        public static void RandomMassXY(this GameObject g, float xMin, float xMax, float yMin, float yMax)
        {
            var rigidbody2d = g.GetComponent<Rigidbody2D>();
            if (rigidbody2d == null) return;

            rigidbody2d.AddForce(new Vector2(UnityEngine.Random.Range(xMin, xMax), UnityEngine.Random.Range(yMin, yMax)));
        }
        public static float block(this float f) { return f * GameDef.BlockSize; }
        public static float block(this int i) { return i * GameDef.BlockSizeF; }
    }
    public static class ObjectExtentions
    {
        public static int toInt(this object o) { return Convert.ToInt32(o); }
        public static float toFloat(this object o) { return Convert.ToSingle(o); }
        public static string toString(this object o) { return Convert.ToString(o); }

    }
    public static class ListExtentions
    {
        public static T last<T>(this List<T> list) { return list[list.Count - 1]; }
        public static T random<T>(this List<T> list, System.Random rand)
        {
            // An empty list gives default(T). The upper bound is exclusive, so a list of 3 yields
            // index 0, 1 or 2.
            if (list.Count == 0) return default(T);
            return list[AppRandom.range(rand, 0, list.Count)];
        }
        /// <summary>
        /// Keeps order and skips items already present, so duplicates inside target are added only
        /// once.
        /// </summary>
        public static void append<T>(this List<T> list, List<T> target)
        {
            foreach (var elem in target)
            {
                if (list.Contains(elem)) continue;
                list.Add(elem);
            }
        }
        public static void interactable(this List<Selectable> list, bool flag)
        {
            foreach (var elem in list)
            {
                elem.interactable = flag;
            }
        }

    }
    public static class DOTweenExtensions
    {
        /// <summary>
        /// Finishes only after onComplete fires, or once the tween is killed or complete, checking
        /// once per frame.
        /// </summary>
        public static async UniTask wait(this Tweener tweener)
        {
            bool result = false;
            tweener.onComplete += () =>
            {
                result = true;
            };
            while (!result && tweener.IsActive() && !tweener.IsComplete())
            {
                await UniTask.DelayFrame(1);
            }
        }
    }
    public static class AppRandom
    {
        static public System.Random itemRandom { get; set; } = new System.Random();
        static public System.Random freeRandom { get; set; } = new System.Random();
        static public System.Random stageRandom { get; set; }
        /// <summary>
        /// Passes when the draw in [0, 1) is at most prob, so prob 0.25 passes about a quarter of
        /// the time.
        /// </summary>
        static public bool check(this System.Random rand, float prob)
        {
            return rand.NextDouble() <= prob;
        }

        static public int range(this System.Random rand, int min, int max)
        {
            return rand.Next(min, max);
        }
        /// <summary>
        /// Maps NextDouble into [min, max). For example, min 2 and max 6 with a draw of 0.5 give 4.
        /// </summary>
        static public float range(this System.Random rand, float min, float max)
        {
            return (float)rand.NextDouble() * (max - min) + min;
        }
        static public bool check(float rate)
        {
            return UnityEngine.Random.Range(0f, 1f) <= rate;
        }
    }
    public static class AppString
    {
        private static StringBuilder builder { get; set; } = new StringBuilder();
        public static StringBuilder build(this string s)
        {
            builder.Clear();
            builder.Append(s);
            return builder;
        }

    }


}
