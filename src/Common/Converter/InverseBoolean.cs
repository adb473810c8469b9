/*
 * WPF binding converter that inverts a bool in both directions, so one of two paired radio buttons
 * can bind to the same property.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace CYBETO.FormDesigner.Common.Converter
{
    /// <summary>
    /// boolの反転(「ウィンドウの幅に合わせる」と「幅を指定」のような対のラジオボタン用)
    /// </summary>
    public class InverseBoolean : IValueConverter
    {
        /// <summary>
        /// bool → 反転したbool
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null or non-bool value counts as false and so converts to true.
            return !(value is bool && (bool)value);
        }

        /// <summary>
        /// 反転したbool → bool
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Inversion is its own inverse, so ConvertBack repeats the same rule.
            return !(value is bool && (bool)value);
        }
    }
}
