/*
 * WPF binding converter that checks a radio-style option when the bound enum value equals the
 * converter parameter.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace CYBETO.FormDesigner.Common.Converter
{
    /// <summary>
    /// 列挙値とbool(チェック状態)の変換(値がパラメータと等しければtrue)
    /// </summary>
    /// <remarks>
    /// チェックを付けても外してもパラメータの値を返す。
    /// 同じ値を再設定すると既定値へ戻す設定先(TextOptionViewModel.TextType)で、チェックを外す操作になる。
    /// </remarks>
    public class EnumToBoolean : IValueConverter
    {
        /// <summary>
        /// 列挙値 → bool
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Equals compares the two as objects, so the XAML parameter must be the enum value
            // itself; a string parameter never equals a boxed enum.
            return value != null && value.Equals(parameter);
        }

        /// <summary>
        /// bool → 列挙値(パラメータ)
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return parameter;
        }
    }
}
