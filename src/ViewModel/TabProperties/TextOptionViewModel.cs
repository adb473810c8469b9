/*
 * Mirrors the text-type and alignment settings of a text-field profile's edit box for a property
 * tab. It listens to the shared base-control settings, and when their "BaseControlXML" value
 * changes it adopts that profile and copies the edit box's TextType into its own field. It then
 * keeps that field in step with later edit box changes. The commands and ResetMaxLength write
 * straight into the current profile's edit box.
 */
namespace CYBETO.FormDesigner.ViewModel.TabProperties
{
    #region Using
    using CYBETO.FormDesigner.Common.Const;
    using CYBETO.FormDesigner.Model.InputFormProfiles;
    using CYBETO.FormDesigner.ViewModel.Manager;
    using System;
    using System.ComponentModel;
    using System.Windows.Input;
    using EditBox = CYBETO.FormDesigner.Model.InputFormProfiles.TextField.EditBox;
    #endregion

    /// <summary>
    /// TextOptionViewModel
    /// </summary>
    public class TextOptionViewModel : NotificationPropertyBase
    {
        #region Global Variables

        /// <summary>
        /// The setter ignores null, so after the constructor this keeps the last non-null profile
        /// it was given.
        /// </summary>
        private XMLTextFieldProfile _CurrentXMLProfile;
        /// <summary>
        /// Local copy of the edit box's TextType. EditBoxPropertyChanged and ConvertXMLValue2UI
        /// write it without going through the TextType setter, so its toggle and default-value
        /// rewrite don't run and nothing is written back to the edit box.
        /// </summary>
        private CommonConstants.TextState _TextType;
        #endregion

        #region Constructor

        /// <summary>
        /// Attached to an edit box's ErrorsChanged only when a new BaseControlXML arrives, so a
        /// value set afterwards takes effect at the next profile switch.
        /// </summary>
        public EventHandler<DataErrorsChangedEventArgs> EditBoxErrorsChangedHandler { get; set; }
        /// <summary>
        /// Gets or sets Current XML Profile
        /// </summary>
        public XMLTextFieldProfile CurrentXMLProfile
        {
            get { return this._CurrentXMLProfile; }
            set
            {
                if (value == null)
                {
                    return;
                }

                this.SetProperty(ref this._CurrentXMLProfile, value);
                // Runs after the store, so it compares against the new profile's edit box.
                this.ConvertXMLValue2UI();
            }
        }

        /// <summary>
        /// Gets or sets text type
        /// </summary>
        public CommonConstants.TextState TextType
        {
            get
            {
                return this._TextType;
            }

            set
            {
                var changeValue = value;
                // Choosing the current type again clears it: if TextType is X and X is set again,
                // None is stored here and in the edit box.
                if (changeValue == this._TextType)
                {
                    changeValue = CommonConstants.TextState.None;
                }
                else if (changeValue != CommonConstants.TextState.None)
                {
                    // Any new non-None type flattens line breaks in the default value, e.g.
                    // "a\r\nb" becomes "a b".
                    this.CurrentXMLProfile.TextFieldItemAttr.DefaultValue = string.Copy(this.CurrentXMLProfile.TextFieldItemAttr.DefaultValue.Replace("\r\n", " "));
                }

                this.SetProperty(ref this._TextType, changeValue);
                // If the edit box reports this change, EditBoxPropertyChanged finds both values
                // equal and does nothing.
                this.CurrentXMLProfile.TextFieldItemAttr.EditBox.TextType = changeValue;
            }
        }

        /// <summary>
        /// Initializes a new instance of the TextOptionViewModel
        /// </summary>
        public TextOptionViewModel()
        {
            // Lets the tab follow whichever profile the shared settings publish later.
            CommonDataManager.Instance.BaseControlXMLSettings.PropertyChanged += BaseControlXMLPropertyChanged;
            // Gives the commands and ResetMaxLength a profile before any BaseControlXML arrives.
            this.CurrentXMLProfile = new XMLTextFieldProfile();

            this.LeftClickCommand = this.CreateCommand(foo =>
            {
                this.LeftAllignCommand();
            });

            this.CenterClickCommand = this.CreateCommand(foo =>
            {
                this.CenterAllignCommand();
            });

            this.RightClickCommand = this.CreateCommand(foo =>
            {
                this.RightAllignCommand();
            });

            this.EqualClickCommand = this.CreateCommand(foo =>
            {
                this.EqualAllignCommand();
            });
        }
        #endregion

        #region Property

        public ICommand LeftClickCommand { get; set; }

        public ICommand CenterClickCommand { get; set; }

        public ICommand RightClickCommand { get; set; }

        public ICommand EqualClickCommand { get; set; }
        #endregion

        #region Method
        /// <summary>
        /// LeftAllignCommand Execute
        /// </summary>
        public void LeftAllignCommand()
        {
            // Always true after construction because the property setter rejects null, so the
            // check only guards against a subclass or an unshown path.
            if (this.CurrentXMLProfile != null)
            {
                this.CurrentXMLProfile.TextFieldItemAttr.EditBox.Align = CommonConstXML.Align.Left;
            }
        }

        /// <summary>
        /// CenterAllign Command
        /// </summary>
        public void CenterAllignCommand()
        {
            if (this.CurrentXMLProfile != null)
            {
                this.CurrentXMLProfile.TextFieldItemAttr.EditBox.Align = CommonConstXML.Align.Center;
            }
        }

        /// <summary>
        /// RightAllignCommand Execute
        /// </summary>
        public void RightAllignCommand()
        {
            if (this.CurrentXMLProfile != null)
            {
                this.CurrentXMLProfile.TextFieldItemAttr.EditBox.Align = CommonConstXML.Align.Right;
            }
        }

        /// <summary>
        /// EqualAllignCommand Execute
        /// </summary>
        public void EqualAllignCommand()
        {
            if (this.CurrentXMLProfile != null)
            {
                this.CurrentXMLProfile.TextFieldItemAttr.EditBox.Align = CommonConstXML.Align.Equal;
            }
        }

        /// <summary>
        /// Reset MaxLength
        /// </summary>
        /// <param name="maxLength">MaxLength</param>
        public void ResetMaxLength(short maxLength)
        {
            EditBox editBox = this.CurrentXMLProfile.TextFieldItemAttr.EditBox;
            // With MaxLength 10 and an argument of 10, nothing is assigned and only the
            // notification is raised.
            if (editBox.MaxLength == maxLength)
            {
                //需强制刷新前端显示
                this.InvokePropertyChanged("CurrentXMLProfile");
                return;
            }

            editBox.MaxLength = maxLength;
        }

        /// <summary>
        /// BaseControl XML PropertyChanged
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">PropertyChanged Event</param>
        private void BaseControlXMLPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var entryData = sender as Model.CommonDataComponents.BaseControlXMLSettings;
            if (entryData == null)
            {
                return;
            }

            // Other property names on the shared settings are ignored.
            if (e.PropertyName.Equals("BaseControlXML"))
            {
                // If the published object is not an XMLTextFieldProfile, the cast gives null, the
                // setter ignores it, and the lines below work on the previous profile.
                this.CurrentXMLProfile = entryData.BaseControlXML as XMLTextFieldProfile;
                EditBox editBox = this.CurrentXMLProfile.TextFieldItemAttr.EditBox;
                // Removing before adding keeps one subscription when the same profile is published
                // again.
                editBox.PropertyChanged -= this.EditBoxPropertyChanged;
                editBox.PropertyChanged += this.EditBoxPropertyChanged;

                // Same remove-then-add pairing for the externally supplied error handler.
                editBox.ErrorsChanged -= EditBoxErrorsChangedHandler;
                editBox.ErrorsChanged += EditBoxErrorsChangedHandler;
            }
        }

        /// <summary>
        /// EditBoxPropertyChanged
        /// </summary>
        /// <param name="sender">Object Sender</param>
        /// <param name="e">PropertyChanged Event</param>
        private void EditBoxPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            EditBox data = sender as EditBox;
            if (data == null)
            {
                return;
            }

            // Only TextType changes are mirrored; alignment and MaxLength changes on the edit box
            // are not tracked here.
            if (e.PropertyName == "TextType")
            {
                if (this.TextType != data.TextType)
                {
                    // Raises the notification under the TextType name while bypassing the setter's
                    // toggle logic.
                    this.SetProperty(ref this._TextType, data.TextType, nameof(this.TextType));
                }
            }
        }

        /// <summary>
        /// XML数据转化界面显示
        /// </summary>
        private void ConvertXMLValue2UI()
        {
            if (this.CurrentXMLProfile == null)
            {
                return;
            }

            // Skips the notification when the new profile carries the same type as the current
            // one.
            if (this.TextType == this.CurrentXMLProfile.TextFieldItemAttr.EditBox.TextType)
            {
                return;
            }

            this.SetProperty(ref this._TextType, this.CurrentXMLProfile.TextFieldItemAttr.EditBox.TextType, nameof(this.TextType));
        }
        #endregion
    }
}
