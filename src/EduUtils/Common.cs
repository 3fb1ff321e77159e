// EduUtils.Common: shuffles. randomizeSameOrder repeats the last randomize's permutation, so
// arrays that belong together stay paired.
using System.Collections.Generic;

namespace EduUtils.Common
{
    public static class ArrayUtils
    {
        /// <summary>order[i] is the old index of the element that the last randomize put at i.</summary>
        private static int[] lastOrder = new int[0];

        public static void randomize<T>(ref T[] array)
        {
            lastOrder = RandomOrder(array.Length);
            array = Reorder(array, lastOrder);
        }

        /// <summary>Applies the last randomize's permutation; the array must have its length.</summary>
        public static void randomizeSameOrder<T>(ref T[] array)
        {
            if (array.Length != lastOrder.Length)
            {
                throw new System.ArgumentException("randomizeSameOrder needs an array of " + lastOrder.Length + " like the last randomize, not " + array.Length);
            }
            array = Reorder(array, lastOrder);
        }

        public static void randomizeList<T>(ref List<T> list)
        {
            var shuffled = new List<T>(list.Count);
            foreach (int i in RandomOrder(list.Count))
            {
                shuffled.Add(list[i]);
            }
            list = shuffled;
        }

        private static T[] Reorder<T>(T[] array, int[] order)
        {
            var result = new T[array.Length];
            for (int i = 0; i < array.Length; i++)
            {
                result[i] = array[order[i]];
            }
            return result;
        }

        /// <summary>A Fisher-Yates shuffle of 0..n-1.</summary>
        private static int[] RandomOrder(int n)
        {
            var order = new int[n];
            for (int i = 0; i < n; i++)
            {
                order[i] = i;
            }
            for (int i = n - 1; i > 0; i--)
            {
                int j = UnityEngine.Random.Range(0, i + 1);
                int t = order[i];
                order[i] = order[j];
                order[j] = t;
            }
            return order;
        }
    }
}
