/*
 * WPF binding converter between a Color and a SolidColorBrush.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace CYBETO.FormDesigner.Common.Converter
{
    /// <summary>
    /// ColorとSolidColorBrushの相互変換
    /// </summary>
    public class ColorToSolidColorBrush : IValueConverter
    {
        /// <summary>
        /// Color → SolidColorBrush
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Creates a new brush on each call; a non-Color value, including null, yields null.
            return value is Color ? new SolidColorBrush((Color)value) : null;
        }

        /// <summary>
        /// SolidColorBrush → Color
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var brush = value as SolidColorBrush;
            // The cast to object lets both branches of the conditional share a type; other brush
            // kinds give null.
            return brush != null ? (object)brush.Color : null;
        }
    }
}
