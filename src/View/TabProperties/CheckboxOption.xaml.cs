/*
 * Code-behind for a WPF user control that edits check box properties through a
 * CheckboxOptionViewModel, which it builds from the style combo box items and sets as the
 * DataContext. A font style choice is passed on to the view model, and hovering a color drop-down
 * rebinds the hovered element's background to the profile color. The option value text box commits
 * on Enter or on focus loss through UpdateValue, which writes the text into the model. If that
 * write leaves a validation error, UpdateValue clears the error and restores the previous value.
 * Validation errors raised on the check box button are shown through a handler that the
 * constructor registers.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using CYBETO.FormDesigner.Common.Converter;
using CYBETO.FormDesigner.Common.Utils;
using CYBETO.FormDesigner.Model.InputFormProfiles.CheckBox;
using CYBETO.FormDesigner.View.Message;
using CYBETO.FormDesigner.ViewModel.TabProperties;

namespace CYBETO.FormDesigner.View.TabProperties
{
    /// <summary>
    /// CheckboxOption.xaml の相互作用ロジック
    /// </summary>
    public partial class CheckboxOption : UserControl
    {
        /// <summary>
        /// CheckboxOptionのViewModel
        /// </summary>
        public CheckboxOptionViewModel CheckboxOptionViewModel { get; private set; }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CheckboxOption()
        {
            InitializeComponent();
            // The view model takes StyleItems.Items, so it must be created after
            // InitializeComponent has built the named elements.
            CheckboxOptionViewModel = new CheckboxOptionViewModel(StyleItems.Items);
            this.DataContext = CheckboxOptionViewModel;
            // Routes the view model's error notifications to this control, so a failed validation
            // on the CheckBoxButton is shown to the user as a property error message.
            CheckboxOptionViewModel.CheckBoxButtonErrorsChangedHandler = CheckBoxButtonErrorsChangedChanged;
        }

        /// <summary>
        /// INotifyDataErrorInfoのエラー状態を表示する
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">イベント引数</param>
        private void CheckBoxButtonErrorsChangedChanged(object sender, DataErrorsChangedEventArgs e)
        {
            // The sender must be a CheckBoxButton; any other sender makes this cast throw.
            Error.ShowPropertyErrorMsg((CheckBoxButton)sender);
        }

        #region フォント
        /// <summary>
        /// フォントスタイル変更時
        /// </summary>
        /// <param name="sender">イベント発行元</param>
        /// <param name="e">イベント引数</param>
        private void StyleItem_SelectionChanged(Object sender, SelectionChangedEventArgs e)
        {
            // The style value passed on is the Tag of the selected ComboBoxItem, not its displayed
            // content; an item with no Tag is ignored.
            object tagobj = ((sender as ComboBox).SelectedItem as ComboBoxItem).Tag;
            if (null != tagobj)
            {
                CheckboxOptionViewModel.FontStyleChanged(tagobj.ToString());
            }
        }
        #endregion

        #region カラー関連
        /// <summary>
        /// フォントカラー変更開始
        /// </summary>
        /// <param name="sender">イベント発行元</param>
        /// <param name="e">イベント引数</param>
        private void FontColorDropDown_MouseEnter(object sender, MouseEventArgs e)
        {
            // Rebinding on hover, before a color is picked, means a later pick writes straight
            // back to the profile's font color through the two-way binding.
            SetBackgroundPropertyBinding("CurrentXMLProfile.Font.FontColor", e);
        }
        /// <summary>
        /// 背景プロパティのバインディングを切り替える
        /// </summary>
        /// <param name="bindingpath">バインディングパス</param>
        /// <param name="e">MouseEventArgs</param>
        private void SetBackgroundPropertyBinding(string bindingpath, MouseEventArgs e)
        {
            // The two-way binding goes through ColorToSolidColorBrush and updates its source on
            // every change, so the profile's Color is shown and edited as a brush. When
            // BindingUtils returns null, nothing is rebound.
            var Binding = BindingUtils.SetBinding(bindingpath, new ColorToSolidColorBrush(), System.Windows.Data.BindingMode.TwoWay, System.Windows.Data.UpdateSourceTrigger.PropertyChanged);
            if (null != Binding)
            {
                // The binding target is the element directly under the mouse, not the sender, so
                // it lands on the innermost hovered element.
                var dependencyobj = e.MouseDevice.DirectlyOver as System.Windows.FrameworkElement;
                dependencyobj.SetBinding(Control.BackgroundProperty, Binding);
            }
        }
        #endregion

        #region option

        /// <summary>
        /// CheckBoxのオプションボタン値コントロールでキー押下時
        /// (Enter押下時にフォーカスが外れるが、PropertyChanged(source更新)が行われないので対応)
        /// </summary>
        /// <param name="sender">イベント発行元</param>
        /// <param name="e">イベント引数</param>
        private void optionValue_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only Enter commits here; other keys fall through to normal text box handling. A
            // later LostFocus with the same text is stopped by the equality check in UpdateValue.
            if (e.Key != Key.Return)
            {
                return;
            }

            // A sender that is not a TextBox gives null, and nothing is updated.
            var value = (sender as TextBox)?.Text;
            if (null == value)
            {
                return;
            }
            // Enter and LostFocus share UpdateValue, so both commit the text in the same way.
            UpdateValue(value);
        }

        /// <summary>
        /// CheckBoxのオプションボタン値コントロールでフォーカス離脱した時
        /// </summary>
        /// <param name="sender">イベント発行元</param>
        /// <param name="e">イベント引数</param>
        private void optionValue_LostFocus(object sender, RoutedEventArgs e)
        {
            var value = (sender as TextBox)?.Text;
            if (null == value)
            {
                return;
            }
            UpdateValue(value);
        }

        /// <summary>
        /// 値を更新する
        /// </summary>
        /// <param name="value">変更対象の値</param>
        private void UpdateValue(string value)
        {
            //変更の必要がない場合は抜ける
            string oldvalue = CheckboxOptionViewModel.CurrentXMLProfile.CheckBoxItemAttr.CheckBoxButton.NewValue;
            // Unchanged text returns early, so no model write and no revalidation take place.
            if(value == oldvalue)
            {
                return;
            }
            //リセット値
            string resetValue = value;
            //階層が必要なのでviewmodelでは受けない
            //ここからモデルに更新をかける。
            //ここまで来ると、一つのコントロールしか変更対象にならない
            var Button = CheckboxOptionViewModel.CurrentXMLProfile.CheckBoxItemAttr.CheckBoxButton;
            //変更入力
            CheckboxOptionViewModel.OptionValueChanged(value);
            //入力が正しくない場合はエラーを削除
            if (Button.HasErrors)
            {
                // The validation error for NewValue is removed and the reset target falls back to
                // the value held before the edit. For example, with an old value of "1" and
                // rejected input, the next call writes "1" back.
                Button.ClearError("NewValue");
                resetValue = oldvalue;
            }
            //値を変更し直す
            CheckboxOptionViewModel.ResetCheckBoxValue(resetValue);
        }
        #endregion
    }
}
