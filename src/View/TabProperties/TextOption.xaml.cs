/*
 * Code-behind for the text field property panel: it creates a TextOptionViewModel as DataContext
 * and shows an error message when the view model reports EditBox errors. The MaxLength box commits
 * on Enter or focus loss through UpdateMaxLength, which parses a short, writes it to the current
 * profile's EditBox and pushes back either that value or the one left after an error. Two check
 * boxes are kept consistent: checking Square also checks MaxChar, and unchecking MaxChar clears
 * DivideGrids when the EditBox has IsComb set.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CYBETO.FormDesigner.Common.Utils;
using CYBETO.FormDesigner.Model.InputFormProfiles.TextField;
using CYBETO.FormDesigner.ViewModel.TabProperties;

namespace CYBETO.FormDesigner.View.TabProperties
{
    /// <summary>
    /// TextOption.xaml 的互動邏輯
    /// </summary>
    public partial class TextOption : UserControl
    {
        public TextOptionViewModel TextOptionViewModel { get; private set; }

        public TextOption()
        {
            InitializeComponent();
            this.TextOptionViewModel = new TextOptionViewModel();
            this.TextOptionViewModel.EditBoxErrorsChangedHandler = EditBoxErrorsChangedHandler;
            this.DataContext = this.TextOptionViewModel;
        }

        private void EditBoxErrorsChangedHandler(object sender, DataErrorsChangedEventArgs e)
        {
            // Error reports from anything other than an EditBox are ignored.
            EditBox editBox = sender as EditBox;
            if (editBox == null)
                return;
            
            Message.Error.ShowPropertyErrorMsg(editBox);
        }

        /// <summary>
        /// 按下 Enter 時更新 MaxLength
        /// </summary>
        private void TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Return)
                return;

            string result = (sender as TextBox)?.Text;
            if (result == null)
                return;

            this.UpdateMaxLength(result);
        }

        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            string result = (sender as TextBox)?.Text;
            if (result == null)
                return;

            this.UpdateMaxLength(result);
        }

        /// <summary>
        /// Update max length
        /// </summary>
        /// <param name="maxLengthStr"></param>
        private void UpdateMaxLength(string maxLengthStr)
        {
            // The EditBox is looked up on each call, so the change goes to whichever profile is
            // current.
            EditBox editBox = this.TextOptionViewModel.CurrentXMLProfile.TextFieldItemAttr.EditBox;
            short maxLengthValue = 0;

            ///無法轉換文字為數字時
            if (short.TryParse(maxLengthStr, out maxLengthValue) == false)
            {
                // Non-numeric text or a number outside the short range (for example "40000") fails
                // parsing; the message is shown and the box is reset to the stored MaxLength.
                Message.Error.ShowOverMaxTextLength();
                this.TextOptionViewModel.ResetMaxLength(editBox.MaxLength);
                return;
            }

            ///未修改數值
            if (maxLengthValue == editBox.MaxLength)
                return;

            short value = maxLengthValue;
            editBox.MaxLength = maxLengthValue;
            // HasErrors is checked right after the assignment; if set, the MaxLength error is
            // cleared and the value read back from the EditBox is what the view model receives.
            if (editBox.HasErrors == true)
            {
                const string FIELD_NAME = "MaxLength";
                editBox.ClearError(FIELD_NAME);
                value = editBox.MaxLength;
            }

            ///更新maxLength狀態
            this.TextOptionViewModel.ResetMaxLength(value);
        }

        private void Square_Checked(object sender, RoutedEventArgs e)
        {
            // Square relies on MaxChar, so checking it forces MaxChar on.
            MaxChar.IsChecked = true;
        }

        private void MaxChar_Unchecked(object sender, RoutedEventArgs e)
        {
            // Turning MaxChar off also turns DivideGrids off, but only while the EditBox is a comb
            // box.
            if(DivideGrids.IsChecked == true && this.TextOptionViewModel.CurrentXMLProfile.TextFieldItemAttr.EditBox.IsComb)
            {
                DivideGrids.IsChecked = false;
            }
        }
    }
}
