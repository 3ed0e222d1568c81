namespace LMAppModels.Extentions
{
    /// <summary>
    /// 文字列拡張
    /// </summary>
    public static class StringExtentions
    {
        /// <summary>
        /// 数値以外の場合に-1を返す
        /// </summary>
        public static int ToInt(this string val)
        {
            if (int.TryParse(val, out int retVal))
            {
                return retVal;
            }
            else
            {
                // -1 also results from a real "-1", so callers cannot tell bad input from that
                // value.
                return -1;
            }
        }
        /// <summary>
        /// 数値以外の場合に-1を返す
        /// </summary>
        public static double ToDouble(this string val)
        {
            if (!double.TryParse(val, out double retVal))
            {
                return -1;
            }
            else
            {
                return retVal;
            }
        }
        /// <summary>
        /// 文字列nullまたはempty判定 true : Null or Empty false : value
        /// </summary>
        public static bool IsNullOrEmpty(this string val)
        {
            return string.IsNullOrEmpty(val);
        }
        /// <summary>
        /// 文字列フォーマット
        /// メッセージ parame1 parame2 のようなフォーマットを返す
        /// </summary>
        /// <param name="val"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public static string StrFormat(this string val , params object[] param)
        {
            // Formatting uses the current culture, so numbers and dates follow the user's regional
            // settings.
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, val, param);
        }
    }
}
