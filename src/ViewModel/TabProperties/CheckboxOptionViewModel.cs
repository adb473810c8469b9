/*
 * Keeps the check box options panel in step with the check box profile selected in the shared
 * CommonDataManager settings. A PropertyChanged subscription on BaseControlXMLSettings swaps in
 * the new profile. It also re-attaches the handler stored in CheckBoxButtonErrorsChangedHandler to
 * that profile's CheckBoxButton. Each accepted profile sets StyleSelectionIndex from its CheckBoxC
 * tag looked up among StyleItems. FontStyleChanged and OptionValueChanged write edits straight
 * into the profile's CheckBoxButton.
 */
using CYBETO.FormDesigner.Common.Const;
using CYBETO.FormDesigner.Common.Utils;
using CYBETO.FormDesigner.Model.CommonDataComponents;
using CYBETO.FormDesigner.Model.InputFormProfiles;
using System;
using System.ComponentModel;
using System.Windows.Controls;
using CYBETO.FormDesigner.ViewModel.Manager;
using CYBETO.FormDesigner.ViewModel.PropertyOptionPush.PropertyOptionPush;

namespace CYBETO.FormDesigner.ViewModel.TabProperties
{
    /// <summary>
    /// 形式区分選択肢ViewModel
    /// </summary>
    public class CheckboxOptionViewModel : NotificationPropertyBase
    {
        #region プロパティ

        /// <summary>use for handle event changed CheckBoxButton of CurrentXMLProfile</summary>
        public EventHandler<DataErrorsChangedEventArgs> CheckBoxButtonErrorsChangedHandler { get; set; }

        /// <summary>カレントXML</summary>
        private XMLCheckBoxProfile _CurrentXMLProfile;
        /// <summary>
        /// カレントXML
        /// </summary>
        public XMLCheckBoxProfile CurrentXMLProfile
        {
            get { return _CurrentXMLProfile; }
            set
            {
                // Null, and any profile whose font RGB fails ColorUtil.CheckColorValue, is
                // ignored, so the previous profile and style index stay in place.
                if (value == null)
                {
                    return;
                }
                if (!ColorUtil.CheckColorValue(value.Font.FontColorR, value.Font.FontColorG, value.Font.FontColorB))
                {
                    return;
                }
                this.SetProperty(ref _CurrentXMLProfile, value);
                // Runs after every accepted assignment so the style list selection matches the new
                // profile's CheckBoxC.
                this.ConvertXMLValue2UI();
            }
        }

        /// <summary>スタイル選択インデックス</summary>
        private int _StyleSelectionIndex;
        /// <summary>
        /// スタイル選択インデックス
        /// </summary>
        public int StyleSelectionIndex
        {
            get { return _StyleSelectionIndex; }
            set { this.SetProperty(ref _StyleSelectionIndex, value); }
        }

        /// <summary>
        /// スタイル選択肢
        /// </summary>
        public ItemCollection StyleItems { get; private set; }

        /// <summary>
        /// Exposes the same array instance as CommonConstants.ThemeColors, captured when the view
        /// model is built.
        /// </summary>
        public System.Windows.Media.Color[] ThemeColors { get; } = CommonConstants.ThemeColors;

        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CheckboxOptionViewModel(ItemCollection styleItems)
        {
            // The shared settings object keeps a reference to this instance through this handler.
            CommonDataManager.Instance.BaseControlXMLSettings.PropertyChanged += this.BaseControlXMLPropertyChanged;
            // StyleItems is assigned before the first profile so ConvertXMLValue2UI, triggered by
            // the setter, can already look up the style index.
            this.StyleItems = styleItems;
            this.CurrentXMLProfile = new XMLCheckBoxProfile();
        }

        /// <summary>
        /// プロパティ変化時処理
        /// </summary>
        /// <param name="sender">BaseControlXMLSettings</param>
        /// <param name="e">イベントパラメータ</param>
        private void BaseControlXMLPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!(sender is BaseControlXMLSettings settings))
            {
                return;
            }
            // Other property changes on the settings object are ignored here.
            if (e.PropertyName.Equals("BaseControlXML"))
            {
                // A control that is not a check box casts to null, which the setter ignores, so
                // the two lines below then act on the profile kept from before.
                this.CurrentXMLProfile = settings.BaseControlXML as XMLCheckBoxProfile;
                // Removing before adding keeps the handler attached only once, even when the same
                // profile arrives again.
                this.CurrentXMLProfile.CheckBoxItemAttr.CheckBoxButton.ErrorsChanged -= this.CheckBoxButtonErrorsChangedHandler;
                this.CurrentXMLProfile.CheckBoxItemAttr.CheckBoxButton.ErrorsChanged += this.CheckBoxButtonErrorsChangedHandler;
            }
        }

        /// <summary>
        /// スタイル選択インデックス更新
        /// </summary>
        private void ConvertXMLValue2UI()
        {
            if (this.CurrentXMLProfile == null || this.StyleItems == null)
            {
                return;
            }
            string FontStyleVal = this.CurrentXMLProfile.CheckBoxItemAttr.CheckBoxButton.CheckBoxC;
            this.StyleSelectionIndex = ListBoxItemUtils.FindIndexFromTag(this.StyleItems, FontStyleVal);
        }

        /// <summary>
        /// 選択肢スタイル変化時処理
        /// </summary>
        /// <param name="changedName">変化したタグ</param>
        public void FontStyleChanged(string changedName)
        {
            if (this.CurrentXMLProfile != null)
            {
                this.CurrentXMLProfile.CheckBoxItemAttr.CheckBoxButton.CheckBoxC = changedName;
            }
        }

        /// <summary>
        /// CheckboxOptionValueTextChanged
        /// </summary>
        /// <param name="optionValueChanged">オプション値変更</param>
        public void OptionValueChanged(string optionValueChanged)
        {
            if (this.CurrentXMLProfile != null)
            {                
                CurrentXMLProfile.CheckBoxItemAttr.CheckBoxButton.NewValue = optionValueChanged;
                // For a profile still being added, Value follows NewValue; otherwise only NewValue
                // changes and Value keeps the stored one.
                if (this.CurrentXMLProfile.IsAddNew)
                {
                    CurrentXMLProfile.CheckBoxItemAttr.CheckBoxButton.Value = optionValueChanged;
                }
            }
        }

        public void ResetCheckBoxValue(string value)
        {
            // The comparison is against NewValue, the pending edit, not the stored Value.
            if (this.CurrentXMLProfile.CheckBoxItemAttr.CheckBoxButton.NewValue.Equals(value))
            {
                // reset binding style when value is not change to recover from error.
                this.InvokePropertyChanged("CurrentXMLProfile");
            }
            else
            {
                // Routing a different value through OptionValueChanged applies the same IsAddNew
                // rule for Value.
                this.OptionValueChanged(value);
            }
        }

    }
}
