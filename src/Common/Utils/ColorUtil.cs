using System.Windows.Media;
using System;

namespace CYBETO.FormDesigner.Common.Utils
{
    /// <summary>
    /// 色変更Utilsクラス
    /// </summary>
    public static class ColorUtil
    {
        public static readonly short ColorValueMax = 255;

        /// <summary>
        /// 値が0～255以内かどうかチェックする
        /// </summary>
        /// <param name="value">値</param>
        /// <returns>判定結果</returns>
        public static bool CheckColorValue(Int16 value)
        {
            // Takes Int16 so that values outside the byte range, such as -1 or 300, can be
            // rejected before they are narrowed to byte.
            return 0 <= value && value <= ColorValueMax;
        }

        /// <summary>
        /// 値が0～255以内かどうかチェックする
        /// </summary>
        /// <param name="r">赤色の値</param>
        /// <param name="g">緑色の値</param>
        /// <param name="b">青色の値</param>
        /// <returns>判定結果</returns>
        public static bool CheckColorValue(Int16 r,Int16 g,Int16 b)
        {
            // Stops at the first channel that is out of range.
            return CheckColorValue(r) && CheckColorValue(g) && CheckColorValue(b);
        }


        /// <summary>
        /// SolidColorBrushを取得する
        /// </summary>
        /// <param name="r">赤色の値</param>
        /// <param name="g">緑色の値</param>
        /// <param name="b">青色の値</param>
        /// <returns>生成したSolidColorBrush</returns>
        public static SolidColorBrush ConvertSlidColorBrush(byte r,byte g, byte b)
        {
            // FromRgb sets alpha to 255, so the brush is always fully opaque.
            return ConvertSlidColorBrush(Color.FromRgb(r, g, b));
        }


        /// <summary>
        /// SolidColorBrushを取得する
        /// </summary>
        /// <param name="color">取得したいSolidColorBrushの色</param>
        /// <returns>生成したSolidColorBrush</returns>
        public static SolidColorBrush ConvertSlidColorBrush(Color color)
        {
            // A new brush is created on every call.
            return new SolidColorBrush(color);
        }
    }
}
