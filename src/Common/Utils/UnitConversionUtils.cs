/*
 * Converts between zoom factors and their percent display text, and between points and pixels at
 * the dpi in CommonConstants, with 72 points to the inch.
 */
using CYBETO.FormDesigner.Common.Const;
using CYBETO.FormDesigner.Properties;
using System;

namespace CYBETO.FormDesigner.Common.Utils
{
    /// <summary>
    /// 単位変換Utilsクラス
    /// </summary>
    public static class UnitConversionUtils
    {
        /// <summary>
        /// 倍率を%書式に変換する
        /// </summary>
        /// <param name="magnification">倍率</param>
        /// <returns>変換した倍率を表す%書式の文字列</returns>
        public static string Magnification2Percentage(float magnification)
        {
            // -2 is shown as the entire-display option text rather than a number. Any other factor
            // is scaled by 100, e.g. 1.5 gives "150" followed by the percent unit.
            if (magnification == -2)
            {
                return Resources.PropertyOptionZoomEntireDisplay;
            }
            else
            {
                return (magnification * 100).ToString() + Resources.unitPercent;
            }
        }

        /// <summary>
        /// %書式を倍率に変換する
        /// </summary>
        /// <param name="magnificationWithPercentage">変換したい%書式</param>
        /// <param name="result">変換した倍率</param>
        /// <returns>trueの場合:書式が正しく解釈できた、falseの場合:書式が正しくなく、倍率に変換できないため0を返しました</returns>
        public static bool Percentage2Magnification(string magnificationWithPercentage, out float result)
        {
            // 倍率の整数以外の値を取り除く(%をのぞく)
            var tmpMagnificationString = magnificationWithPercentage.Replace(Resources.unitPercent, "");

            // 変換出来なかったら0で返します
            result = 0;
            // Every occurrence of the percent unit is removed first, so "150%" parses as 150. Text
            // that still isn't a float, such as "abc", gives false with result 0.
            if (!float.TryParse(tmpMagnificationString, out result))
            {
                // try.parse適用結果が false であるため、失敗とみなして関数を抜けます。
                return false;
            }

            // Converts back to a factor, so 150 becomes 1.5.
            result /= 100;

            // try.parse適用結果が true であるため、処理を続けます。
            return true;
        }

        /// <summary>
        /// ポイントをピクセルに変換する
        /// </summary>
        /// <remarks>
        /// pointToPixelメソッド(PDFCore側)とは、double.NaN(pointWidthが初期値0の時、渡される引数がdouble.NaN)のみ動作が異なります。
        /// pointToPixelメソッド(PDFCore側)の場合、MidpointRoundingはAwayFromZeroではなく、ToEvenで、変換した結果が0になるが
        /// PixelToPointメソッドの場合、変換した結果はpageWidthで返す必要があるため、MidpointRoundingをAwayFromZeroに指定しています。
        /// </remarks>
        /// <param name="point">変換するpoint</param>
        /// <returns>変換したpixel</returns>
        public static double PointToPixel(double point)
        {
            // 72 points give exactly dpi pixels. The result is rounded to MathRoundDigit places,
            // with halves rounded away from zero.
            return Math.Round(point / 72 * CommonConstants.dpi, CommonConstants.MathRoundDigit, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// ピクセルをポイントに変換する
        /// </summary>
        /// <remarks>
        /// pixelToPointメソッド(PDFCore側)とは、変換した結果はpageWidthで返す必要があるため、MidpointRoundingをAwayFromZeroに指定しています。
        /// </remarks>
        /// <param name="pixel">変換するpixel</param>
        /// <returns>変換したpoint</returns>
        public static double PixelToPoint(double pixel)
        {
            // Not rounded, so the result keeps full double precision.
            return pixel * 72 / CommonConstants.dpi;
        }
    }
}
