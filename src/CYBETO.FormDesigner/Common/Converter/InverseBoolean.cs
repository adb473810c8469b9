using System;
using System.Globalization;
using System.Windows.Data;

namespace CYBETO.FormDesigner.Common.Converter
{
    /// <summary>
    /// boolの反転(例:「非表示」の値を「表示」のチェック状態にする)
    /// </summary>
    public class InverseBoolean : IValueConverter
    {
        /// <summary>
        /// bool → 反転したbool
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is bool && (bool)value);
        }

        /// <summary>
        /// bool → 反転したbool
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is bool && (bool)value);
        }
    }
}
