using System;
using System.Collections.Generic;

namespace LMAppModels.Extentions
{
    public static class ListExtentions
    {
        /// <summary>
        /// list シャッフルメソッド
        /// </summary>
        /// <returns>シャフル済コレクション</returns>
        public static List<T> Shuffle<T>(this List<T> list)
        {
            if (list is null) return null;

            // The seed comes from the clock, so two calls in the same tick can give the same
            // order.
            var ran = new Random((int)DateTime.Now.Ticks);
            for (int i = 0; i < list.Count; i++)
            {
                T tmp = list[i];
                // Swaps each item with one at or after it (Fisher-Yates), which shuffles the list
                // in place without bias and returns the same list.
                int ranNum = ran.Next(i, list.Count);
                list[i] = list[ranNum];
                list[ranNum] = tmp;
            }
            return list;
        }
    }
}
