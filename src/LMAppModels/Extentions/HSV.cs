/*
 * Holds a hue in degrees plus saturation and value as fractions from 0 to 1, and converts a WPF
 * color's RGB bytes into them. An extension method forwards to the same conversion. Alpha is
 * ignored.
 */
using System;
using System.Windows.Media;

namespace LMAppModels.Extentions
{
    /// <summary>
    /// 色相彩度明度（Hue,Saturation,Value）
    /// ※色相(あらわす角度）と彩度（色の濃さ）明度（色の明るさ）は別の値を使う
    /// </summary>
    public class HSV
    {
        // 色相(あらわす角度）
        public double Hue;
        // 彩度（色の濃さ）
        public double Saturation;
        // 明度（色の明るさ）
        public double Value;
        public HSV(double hue = 0.0, double saturation = 0.0, double value = 0.0)
        {
            Hue = hue;
            Saturation = saturation;
            Value = value;
        }

        /// <summary>
        /// Color(Of RGB)からHSVへ変換
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        public static HSV Color2HSV(Color color)
        {
            byte r = color.R;
            byte g = color.G;
            byte b = color.B;

            // RGB値の中で最大値算出
            byte max = Math.Max(r, Math.Max(g, b));
            //RGB値の中で最小値算出
            byte min = Math.Min(r, Math.Min(g, b));
            //RGB値の中で最大値がゼロの場合
            if (max == 0)
            {
                // Pure black reports hue 360, the same as grays below, so every color without a
                // hue reports 360.
                return new HSV(360, 0, 0);
            }
            // RGB値の最大値と最小値の差を算出
            double chroma = max - min;
            // For RGB(255,128,0): max is 255, min is 0, chroma is 255, saturation is 1.0 and value
            // is 1.0.
            double saturation = chroma / max;
            double value = max / (float)255;
            double hue;
            if (max == min)
            {
                hue = 360;
            }
            else if (max == r)
            {
                // Continuing RGB(255,128,0): red is the max, so hue = 60 × 128 / 255 ≈ 30.1
                // degrees. A negative result, which occurs when blue exceeds green, is moved into
                // 0–360.
                hue = 60.0f * (g - b) / chroma;
                if (hue < 0)
                {
                    hue += 360;
                }
            }
            else if (max == g)
            {
                hue = 60.0f * (b - r) / chroma + 120;
            }
            else if (max == b)
            {
                hue = 60.0f * (r - g) / chroma + 240;
            }
            else
            {
                hue = 360;
            }
            return new HSV(hue, saturation, value);
        }
    }

    public static class HSVExtentions
    {
        public static HSV Color2HSV(this Color color) => HSV.Color2HSV(color);
    }
}
