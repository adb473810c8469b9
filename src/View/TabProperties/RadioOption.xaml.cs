/*
 * Code-behind for a WPF property panel that edits a radio choice through a RadioOptionViewModel,
 * which it builds from the StyleItems combo box items and sets as DataContext. The view model
 * calls back into this control in two ways: SaveInputInfoActoin pulls the selected style tag and
 * the value text into the view model, and RadioChoiceErrorsChangedHandler reports validation
 * errors. Value edits commit on Enter or on focus loss through UpdateValue, which validates before
 * storing. Hovering the font color drop-down binds its background to the parent font color.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using CYBETO.FormDesigner.Common.Converter;
using CYBETO.FormDesigner.Common.Utils;
using CYBETO.FormDesigner.Model.InputFormProfiles;
using CYBETO.FormDesigner.ViewModel.TabProperties;

namespace CYBETO.FormDesigner.View.TabProperties
{
    /// <summary>
    /// RadioOption.xaml 的互動邏輯
    /// </summary>
    public partial class RadioOption : UserControl
    {
        public RadioOptionViewModel RadioOptionViewModel { get; private set; }
        
        public RadioOption()
        {
            InitializeComponent();
            // The view model is given StyleItems.Items, so InitializeComponent must run first or
            // the combo box would not exist yet.
            this.RadioOptionViewModel = new RadioOptionViewModel(StyleItems.Items);
            this.RadioOptionViewModel.SaveInputInfoActoin = this.BaseControlXMLPropertyChanged;
            this.RadioOptionViewModel.RadioChoiceErrorsChangedHandler = this.CurrentXMLProfileErrorsChanged;
            this.DataContext = this.RadioOptionViewModel;
        }

        private void CurrentXMLProfileErrorsChanged(object sender, DataErrorsChangedEventArgs e)
        {
            // A direct cast, so a sender that is not an XMLRadioChoice throws InvalidCastException
            // instead of being skipped.
            XMLRadioChoice xmlRadioChoice = (XMLRadioChoice)sender;
            Message.Error.ShowPropertyErrorMsg(xmlRadioChoice);
            const string FIELD_NAME = "DisplayFieldName";
            // A DisplayFieldName error is still shown above, but the profile's field name is then
            // handed back to the view model and the error cleared, so it does not stay on the
            // profile.
            if (e.PropertyName == FIELD_NAME)
            {
                this.RadioOptionViewModel.SetEndEditFieldName(xmlRadioChoice.DisplayFieldName);
                xmlRadioChoice.ClearError(FIELD_NAME);
            }
        }

        /// <summary>
        /// Runs when the view model invokes SaveInputInfoActoin; it sends the selected style first,
        /// then the raw value text.
        /// </summary>
        private void BaseControlXMLPropertyChanged()
        {
            ///check item style
            ComboBoxItem itemStyle = StyleItems.SelectedItem as ComboBoxItem;
            // With no style selected, the style step is skipped but the value is still sent.
            if (itemStyle != null)
            {
                this.RadioOptionViewModel.SetChangeStyleByName(itemStyle.Tag.ToString());
            }
            ///check value
            string valueText = optionValue.Text;
            this.RadioOptionViewModel.SetEndEditValue(valueText);          
        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A non-ComboBox sender or a selection that is not a ComboBoxItem ends here quietly; a
            // selected item's Tag must be non-null, as ToString is called on it.
            ComboBoxItem selectedItem = (sender as ComboBox)?.SelectedItem as ComboBoxItem;
            if (selectedItem == null)
                return;

            this.RadioOptionViewModel.SetChangeStyleByName(selectedItem.Tag.ToString());
        }

        private void optionValue_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only Return commits; other keys pass through untouched.
            if (e.Key != Key.Return)
                return;

            string result = (sender as TextBox)?.Text;
            if (result == null)
                return;

            this.UpdateValue(result);
        }

        private void optionValue_LostFocus(object sender, RoutedEventArgs e)
        {
            // Enter and focus loss can both commit the same text; UpdateValue returns early
            // whenever the text already equals DisplayValue.
            string result = (sender as TextBox)?.Text;
            if (result == null)
                return;

            this.UpdateValue(result);
        }

        /// <summary>
        /// Update Value
        /// </summary>
        /// <param name="value"></param>
        private void UpdateValue(string value)
        {
            if (value == this.RadioOptionViewModel.CurrentXMLProfile.DisplayValue)
                return;

            string resetValue = value;
            this.RadioOptionViewModel.ValidateNewValue(value);
            // If validation flags the value, the DisplayValue error is cleared and resetValue
            // becomes the profile's DisplayValue as read after validation, so SetEndEditValue
            // receives that instead of the typed text.
            if (this.RadioOptionViewModel.CurrentXMLProfile.HasErrors == true)
            {
                const string FIELD_NAME = "DisplayValue";
                this.RadioOptionViewModel.CurrentXMLProfile.ClearError(FIELD_NAME);
                resetValue = this.RadioOptionViewModel.CurrentXMLProfile.DisplayValue;
            }

            ///更新value狀態
            this.RadioOptionViewModel.SetEndEditValue(resetValue);
        }

        //字體顏色預載
        private void FontColorDropDown_MouseEnter(object sender, MouseEventArgs e)
        {
            // The binding is attached at hover time, to whatever element is directly under the
            // mouse.
            SetBackgroundPropertyBinding("CurrentXMLParent.Font.FontColor", e);
        }
        //設定背景顏色
        private void SetBackgroundPropertyBinding(string bindingPath, MouseEventArgs e)
        {

            // TwoWay with the PropertyChanged trigger, so a color picked on the element is written
            // back through the ColorToSolidColorBrush converter at once.
            Binding colorBinding = Common.Utils.BindingUtils.SetBinding
                                                (
                                                bindingPath, 
                                                new ColorToSolidColorBrush(), 
                                                BindingMode.TwoWay, 
                                                UpdateSourceTrigger.PropertyChanged
                                                );

            if (colorBinding != null)
            {
                (e.MouseDevice.DirectlyOver as FrameworkElement).SetBinding(Control.BackgroundProperty, colorBinding);
            }
        }
    }
}
