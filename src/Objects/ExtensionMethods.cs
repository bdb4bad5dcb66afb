/*
 * Provides helper extensions used across the game objects: clipping a sprite to its own centred
 * rectangle or to a container, random shuffling and picking, list scanning (highest value,
 * matching elements, currency totals, truncation) and vector addition. The methods share no state.
 * Shuffle draws from Game.Random, while GetFromCollection uses whichever Random is passed in.
 * Shuffle reorders the given list in place, whereas OnlyUseValuesUpTo and the RemoveAfter
 * overloads return new arrays or lists and leave their input unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Kraken.Core.Graphics.Sprites;
using Kraken.Core.Input;
using Kraken.Core.Layout;
using Kraken.Core.Platform;
using OpenTK;

namespace Game.Core.GameClasses.Objects
{
    public static class ExtensionMethods{

        public static void SetClipperUseSpriteBounds(this Sprite sprite)
        {
            // The current alignments are saved so they can be restored after clipping, and callers
            // see no lasting change to how the sprite is aligned.
            var currentAlignment = sprite.HorizontalAlign;
            var currentVAlignment = sprite.VerticalAlign;
            sprite.HorizontalAlign = Sprite.HorizontalAlignment.Left;
            sprite.VerticalAlign = Sprite.VerticalAlignment.Bottom;

            // The clip rectangle is centred on the sprite's X and Y. For example, X=100 and
            // Width=40 give a left edge of 80, and the size is truncated to whole pixels.
            sprite.SetClipperBounds(
                (int)(sprite.X - (sprite.Width / 2)),
                (int)(sprite.Y - (sprite.Height / 2)),
                (int)sprite.Width,
                (int)sprite.Height
            );

            sprite.HorizontalAlign = currentAlignment;
            sprite.VerticalAlign = currentVAlignment;
        }

        public static void SetClipperUseContainer(this Sprite sprite, Container container)
        {
            sprite.SetClipperBounds(
                (int)container.X,
                (int)container.Y,
                (int)container.Width,
                (int)container.Height
            );
        }


        /// <summary>
        /// This is a Fisher–Yates shuffle walking back from the end. Each slot n swaps with a
        /// random index in 0..n, so lists of zero or one element are left untouched.
        /// </summary>
        public static void Shuffle<T>(this IList<T> list)
        {
            var n = list.Count;
            while (n > 1)
            {
                n--;
                var k = Game.Random.Next(n + 1);
                var value = list[k];
                list[k] = list[n];
                list[n] = value;
            }
        }

        public static void SetScaleOrigin(this Button button, Vector2 scaleOrigin)
        {
            var sprites = button.AllButtonSprites;
            foreach (var sprite in sprites)
            {
                if (sprite != null)
                {
                    sprite.ScaleOriginPercent = scaleOrigin;
                }
            }
        }

        public static T GetFromCollection<T>(this Random random, T[] array)
        {
            // The upper bound of Random.Next is exclusive, so every index can be chosen. On an
            // empty array, Next(0, 0) returns 0 and the element access throws.
            var selectedItem = random.Next(0, array.Length);
            return array[selectedItem];
        }

        public static T GetFromCollection<T>(this Random random, List<T> list)
        {
            var selectedItem = random.Next(0, list.Count);
            return list[selectedItem];
        }

        public static int HighestFromArray(this List<int> Array)
        {
            // Seeding with the first element means an empty list throws here instead of returning
            // a default.
            var highest = Array[0];
            for (int i = 1; i < Array.Count; i++)
            {
                if (highest < Array[i])
                {
                    highest = Array[i];
                }
            }
            return highest;
        }

        /// <summary>
        /// Checks each element of a list that has the same value no matter how many times its call
        /// </summary>
        public static List<T> Duplicates<T>(this List<T> list, T checkFor)
        {
            var duplicates = new List<T>();
            foreach (var current in list)
            {
                if (current.Equals(checkFor))
                {
                    duplicates.Add(current);
                }
            }
            return duplicates;
        }

        public static List<T> Duplicates<T>(this T[] dic, T checkFor)
        {
            return dic.ToList().Duplicates(checkFor);
        }

        public static List<T> Duplicates<T>(this Dictionary<T, T> dic, T checkFor)
        {
            // Only the dictionary's values are searched; its keys are ignored.
            var l = new List<T>();
            foreach (var pair in dic)
            {
                l.Add(pair.Value);
            }
            return l.Duplicates(checkFor);
        }

        public static Currency Sum(this List<Currency> list)
        {
            // The total starts from a Currency built from 0, so an empty list sums to zero.
            Currency total = 0;
            return list.Aggregate(total, (current, currency) => current + currency);
        }

        public static Currency Sum(this Currency[] list)
        {
            return list.ToList().Sum();
        }

        /// <summary>
        /// Returns the leading run of values up to the first one greater than value. For example,
        /// [1, 3, 5, 2] with value 4 stops at 5 and returns [1, 3], even though 2 would also
        /// qualify.
        /// </summary>
        public static int[] OnlyUseValuesUpTo(this int[] array, int value)
        {
            int[] arr = array.ToArray(); // Copy
            int maxIndex = arr.Length - 1;
            for (int i = 0; i < arr.Length; i ++)
            {
                if (arr[i] > value)
                {
                    break;
                }
                maxIndex = i;
            }

            var tempArr = new int[maxIndex + 1];
            for (int i = 0; i < tempArr.Length; i ++)
            {
                tempArr[i] = arr[i];
            }
            return tempArr;
        }

        public static int[] RemoveAfter(this int[] array, int index)
        {
            // Keeps the elements at positions 0 through index inclusive, so index 2 keeps three
            // elements and a negative index keeps none.
            return array = array.Where((t, i) => i <= index).ToArray();
        }

        public static List<int> RemoveAfter(this List<int> array, int index)
        {
            return array = new List<int>(array.Where((t, i) => i <= index).ToArray());
        }

        public static Vector2 Plus(this Vector2 me, Vector2 other)
        {
            return new Vector2(me.X + other.X, me.Y + other.Y);
        }

    }
}
