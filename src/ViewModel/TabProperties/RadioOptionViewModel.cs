/*
 * Keeps the property panel for one radio choice in step with the control selected on the design
 * surface. The constructor subscribes to the shared CommonDataManager settings. Their
 * BaseControlXML and BaseControlXMLParent changes replace the current choice and its parent group.
 * Each new choice's caption is matched against the style list's tags to pick the selected style
 * index. Edits from the view come back through the public setters, which write caption, display
 * value or field name onto the choice. A change in the selected controls fires the save callback
 * supplied by the view.
 */
using CYBETO.FormDesigner.Common.Const;
using CYBETO.FormDesigner.Common.Utils;
using CYBETO.FormDesigner.Model.CommonDataComponents;
using CYBETO.FormDesigner.Model.InputFormProfiles;
using CYBETO.FormDesigner.ViewModel.Manager;
using System;
using System.Collections.Specialized;
using System.Windows.Controls;
using System.Windows.Media;
using System.ComponentModel;

namespace CYBETO.FormDesigner.ViewModel.TabProperties
{
    public class RadioOptionViewModel : NotificationPropertyBase
    {
        #region Event handling method
        /// <summary>
        /// Supplied by the view and attached to each newly selected choice's ErrorsChanged event,
        /// so that choice's validation errors reach the UI.
        /// </summary>
        public EventHandler<System.ComponentModel.DataErrorsChangedEventArgs> RadioChoiceErrorsChangedHandler { get; set; }
        #endregion
        #region Bind method
        private XMLRadioChoice _CurrentXMLProfile;
        public XMLRadioChoice CurrentXMLProfile
        {
            get { return _CurrentXMLProfile; }
            set
            {
                // Null is ignored, so the previous choice stays bound when the selected control is
                // not a radio choice; a non-null value also recomputes StyleCheck.
                if (value != null)
                {
                    this.SetProperty(ref _CurrentXMLProfile, value);
                    ConvertXMLValue2UI();
                }
            }
        }
        private XMLCommonProfile _CurrentXMLParent;
        public XMLCommonProfile CurrentXMLParent
        {
            get { return _CurrentXMLParent; }
            set
            {
                if (value != null)
                {
                    this.SetProperty(ref _CurrentXMLParent, value);
                }
            }
        }

        /// <summary>
        /// Index into StyleItems of the item whose tag equals the current choice's caption, as
        /// found by ListBoxItemUtils.FindIndexFromTag.
        /// </summary>
        private int _StyleCheck;
        public int StyleCheck
        {
            get { return _StyleCheck; }
            set { this.SetProperty(ref _StyleCheck, value); }
        }

        private bool _IsBackColorCheckEnable;
        public bool IsBackColorCheckEnable
        {
            get { return _IsBackColorCheckEnable; }
            set { this.SetProperty(ref _IsBackColorCheckEnable, value); }
        }

        public Color[] ThemeColors { get; } = CommonConstants.ThemeColors;

        public ItemCollection StyleItems { get; private set; }

        public Action SaveInputInfoActoin { get; set; }

        #endregion

        #region Constructor/Destructor
        public RadioOptionViewModel(ItemCollection styleItems)
        {
            // Initialization
            CommonDataManager.Instance.BaseControlXMLSettings.PropertyChanged += BaseControlXMLPropertyChanged;
            CommonDataManager.Instance.AddSelectedControlsCollectionChanged(SelectedControlsChanged);
            // StyleItems must be set before CurrentXMLProfile, because that setter calls
            // ConvertXMLValue2UI, which searches StyleItems.
            StyleItems = styleItems;
            // Starting with empty profiles gives the handlers and ValidateNewValue objects to work
            // on before any control is selected; the parent is a radio button profile, so the cast
            // in ValidateNewValue succeeds.
            CurrentXMLParent = new XMLRadioButtonProfile();
            CurrentXMLProfile = new XMLRadioChoice();
        }
        #endregion

        #region Private method
        private void BaseControlXMLPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Display the control currently selected
            BaseControlXMLSettings instance = sender as BaseControlXMLSettings;
            if (instance == null)
            {
                return;
            }
            if (e.PropertyName.Equals("BaseControlXML"))
            {
                CurrentXMLProfile = instance.BaseControlXML as XMLRadioChoice;

                // Removing before adding leaves a single subscription even when the same choice is
                // selected again; if the cast above failed, the setter kept the previous choice,
                // and that choice is the one resubscribed.
                CurrentXMLProfile.ErrorsChanged -= RadioChoiceErrorsChangedHandler;
                CurrentXMLProfile.ErrorsChanged += RadioChoiceErrorsChangedHandler;
            }
            if (e.PropertyName == "BaseControlXMLParent")
            {
                // A parent that is not a radio button profile casts to null, which the setter
                // ignores, so the previous parent stays.
                CurrentXMLParent = instance.BaseControlXMLParent as XMLRadioButtonProfile;
            }
        }

        private void SelectedControlsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (CurrentXMLProfile != null && CurrentXMLParent != null)
            {
                // Lets the view save its pending input whenever the selected controls collection
                // changes.
                SaveInputInfoActoin?.Invoke();
            }
        }

        private void ConvertXMLValue2UI()
        {
            string curCaption = CurrentXMLProfile.Caption.ToString();
            StyleCheck = ListBoxItemUtils.FindIndexFromTag(StyleItems, curCaption);
        }
        #endregion

        #region Public method
        public void SetChangeStyleByName(string caption)
        {
            CurrentXMLProfile.Caption = caption;
        }

        public void ValidateNewValue(string newValue)
        {
            XMLRadioButtonProfile parent = CurrentXMLParent as XMLRadioButtonProfile;
            if (parent == null)
            {
                return;
            }
            // A value already used in the parent's group is not stored; the choice records an
            // error instead, so a duplicate never reaches DisplayValue.
            if (parent.IsSameValueInGruop(newValue, null))
            {
                CurrentXMLProfile.AddErrorSameParentValue();
            }
            else
            {
                CurrentXMLProfile.DisplayValue = newValue;
            }
        }
        /// <summary>
        /// On LostFocus Or KeyUp event ,set RadioChoice's display value by comboBox's Text which user selected or inputted
        /// </summary>
        /// <param name="value">TextBox's Text</param>
        public void SetEndEditValue(string value)
        {
            // Re-entering the unchanged value assigns nothing and only raises a change
            // notification for CurrentXMLProfile.
            if (CurrentXMLProfile.DisplayValue.Equals(value))
            {
                // Refresh to clear any error message.
                InvokePropertyChanged("CurrentXMLProfile");
            }
            else
            {
                CurrentXMLProfile.DisplayValue = value;
            }
        }

        /// <summary>
        /// On LostFocus Or KeyUp event, 
        /// set RadioChoice's display fieldname by comboBox's Text which user selected or inputted
        /// or clear error messages
        /// </summary>
        /// <param name="fieldName">TextBox's Text</param>
        public void SetEndEditFieldName(string fieldName)
        {
            if (CurrentXMLProfile.DisplayFieldName.Equals(fieldName))
            {
                // Refresh to clear any error message.
                InvokePropertyChanged("CurrentXMLProfile");
            }
            else
            {
                CurrentXMLProfile.DisplayFieldName = fieldName;
            }

        }
        #endregion
    }
}
