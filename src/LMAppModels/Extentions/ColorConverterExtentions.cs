/*
 * Turns color strings into WPF colors and frozen brushes. A string that cannot be parsed becomes
 * fully transparent black. It also tests a string against the project's not-set color marker.
 */
using LMAppModels.Models;
using System;
using System.Windows.Media;

namespace LMAppModels.Extentions
{
    public static class ColorConverterExtentions
    {
        /// <summary>
        /// 指定した文字列色に戻す(失敗は透明色を返す)
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public static Color ColorConverterFromString(this string val)
        {
            // Every exception from parsing or from the cast is swallowed, so callers cannot tell a
            // bad string from one that really means transparent black.
            try
            {
                return (Color)(ColorConverter.ConvertFromString(val));
            }
            catch (Exception)
            {
                return Color.FromArgb(0, 0, 0, 0);
            }
        }
        /// <summary>
        ///指定した文字列色をSolidColorBrushに変換する
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public static SolidColorBrush GetSolidColorBrush(this string val)
        {
            var brush = new SolidColorBrush(ColorConverterFromString(val));
            // Freezing makes the brush read-only and shareable across threads; changing it
            // afterwards throws.
            brush.Freeze();
            return brush;
        }
        /// <summary>
        /// 未設定を表す色指定文字列か判定する
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public static bool IsNotSetColor(this string val)
        {
            return val == Consts.NotSetColorValue;
        }
    }
}
