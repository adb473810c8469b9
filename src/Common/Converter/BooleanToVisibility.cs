/*
 * WPF binding converter that maps a bool to Visible or Collapsed and back.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace CYBETO.FormDesigner.Common.Converter
{
    /// <summary>
    /// boolとVisibilityの相互変換(true:Visible、false:Collapsed)
    /// </summary>
    public class BooleanToVisibility : IValueConverter
    {
        /// <summary>
        /// bool → Visibility
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Anything but a boxed true gives Collapsed, including null or a non-bool value, so
            // the element takes no layout space.
            return value is bool && (bool)value ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Visibility → bool
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Hidden converts back to false just as Collapsed does.
            return value is Visibility && (Visibility)value == Visibility.Visible;
        }
    }
}
