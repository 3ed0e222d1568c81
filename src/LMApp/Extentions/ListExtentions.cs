/*
 * Reorders a list in place and returns that same list, or returns null for null input.
 */
namespace LMApp.Extentions
{
    /// <summary>
    /// for C#汎用拡張
    /// </summary>
    public static class ListExtentions
    {
        /// <summary>
        /// リストの並び順を入れ替える
        /// </summary>
        /// <typeparam name="T">なんかしらのクラス</typeparam>
        /// <param name="list">(when not null)then shuffle member!</param>
        /// <returns>T</returns>
        public static List<T> Shuffle<T>(this List<T> list)
        {
            if (list == null) return null!;
            Random _random = new((int)DateTime.Now.Ticks);
            for (int i = 0; i < list.Count; i++)
            {
                // swap 入れ替え
                T tmp = list[i];
                int num;
                // Each position is swapped with a random index at or after it (Fisher-Yates),
                // which may be the same index, so every order is equally likely; an empty list
                // comes back unchanged.
                num = _random.Next(i, list.Count);
                list[i] = list[num];
                list[num] = tmp;
            }
            return list;
        }
    }
}
