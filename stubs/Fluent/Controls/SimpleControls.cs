// Stand-in for the Fluent.Ribbon control library, written for SPFormDesigner (not the vendor's code).
// Fluent.Ribbon の代用品（本プロジェクト用に作成）

using System.Windows;
using System.Windows.Controls;

namespace Fluent
{
    /// <summary>
    /// リボン用ボタン（WPF の Button そのもの）
    /// </summary>
    public class Button : System.Windows.Controls.Button
    {
    }

    /// <summary>
    /// リボン用トグルボタン（WPF の ToggleButton そのもの）
    /// </summary>
    public class ToggleButton : System.Windows.Controls.Primitives.ToggleButton
    {
    }

    /// <summary>
    /// リボン用ラジオボタン（WPF の RadioButton にキーチップを追加）
    /// </summary>
    public class RadioButton : System.Windows.Controls.RadioButton
    {
        #region KeyTip

        /// <summary>
        /// キーチップ（<see cref="Fluent.KeyTip.KeysProperty"/> と同じ値）
        /// </summary>
        public static readonly DependencyProperty KeyTipProperty =
            Fluent.KeyTip.KeysProperty.AddOwner(typeof(RadioButton));

        /// <summary>
        /// キーチップ
        /// </summary>
        public string KeyTip
        {
            get { return (string)GetValue(KeyTipProperty); }
            set { SetValue(KeyTipProperty, value); }
        }

        #endregion
    }

    /// <summary>
    /// リボン用コンボボックス（WPF の ComboBox そのもの）
    /// </summary>
    public class ComboBox : System.Windows.Controls.ComboBox
    {
    }
}
