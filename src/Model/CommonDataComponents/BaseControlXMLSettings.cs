/*
 * Holds the common profile of the selected control's input area and of its parent (non-input)
 * area, together with the font name and size shown for them, and applies the toggle commands to
 * those profiles. Assigning BaseControlXML copies its font into CurrentFontName and
 * CurrentFontSize. Assigning null to BaseControlXMLParent makes it fall back to BaseControlXML.
 * Each toggle sets the shared ViewConnector's IsShowGeneralPropertyTab to true before flipping its
 * flag. DetermineFieldName reads the field-name TextBox and the tab from the ViewConnector and
 * lets the tab's PropertyViewModel accept or reject the name.
 */
using System;
using System.Windows.Controls;

namespace CYBETO.FormDesigner.Model.CommonDataComponents
{
    public sealed class BaseControlXMLSettings : ViewModel.NotificationPropertyBase
    {
        private ViewConnector _ViewConnector;

        /// 設定領域(入力される領域)コントロールの共通プロパティ
        private InputFormProfiles.XMLCommonProfile _BaseControlXML;

        /// 設定領域(入力しない領域)コントロールの共通プロパティ
        private InputFormProfiles.XMLCommonProfile _BaseControlXMLParent;

        /// 現在選択されているフォントの名称
        private string _CurrentFontName;

        /// 現在選択されているフォントのサイズ
        private string _CurrentFontSize;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public BaseControlXMLSettings(ViewConnector viewConnector)
        {
            // The BaseControlXML setter copies this new profile's font into CurrentFontName and
            // CurrentFontSize, and the two assignments that follow then overwrite them with the
            // default font name and the automatic size entry.
            this.BaseControlXML = new InputFormProfiles.XMLCommonProfile();
            this.BaseControlXMLParent = new InputFormProfiles.XMLCommonProfile();
            this.CurrentFontName = Properties.Resources.DefaultFontName;
            this.CurrentFontSize = Properties.Resources.ribbonMenuHomeFontAutomatic;
            _ViewConnector = viewConnector;
        }

        /// <summary>
        /// プロパティ:設定領域(入力領域)の属性
        /// </summary>
        public InputFormProfiles.XMLCommonProfile BaseControlXML
        {
            get
            {
                return _BaseControlXML;
            }
            set
            {
                // A null value is ignored, so the previous profile and the font display stay as
                // they were.
                if (value != null)
                {
                    this.SetProperty(ref _BaseControlXML, value);
                    this.CurrentFontName = this.BaseControlXML.Font.FontName;
                    this.CurrentFontSize = this.BaseControlXML.Font.FontSizeConverter;
                }
            }
        }

        /// <summary>
        /// プロパティ:設定領域(非入力領域)の属性
        /// </summary>
        public InputFormProfiles.XMLCommonProfile BaseControlXMLParent
        {
            get
            {
                return _BaseControlXMLParent;
            }
            set
            {
                // Null is replaced by the current BaseControlXML, so both properties then hold the
                // same object and ReadOnly and Required change that shared profile.
                if (value == null)
                {
                    this.SetProperty(ref _BaseControlXMLParent, _BaseControlXML);
                    return;
                }
                this.SetProperty(ref _BaseControlXMLParent, value);
            }
        }
        public string CurrentFontName
        {
            get
            {
                return _CurrentFontName;
            }
            set
            {
                this.SetProperty(ref _CurrentFontName, value);
            }
        }

        public string CurrentFontSize
        {
            get
            {
                return _CurrentFontSize;
            }
            set
            {
                this.SetProperty(ref _CurrentFontSize, value);
            }
        }

        /// <summary>
        /// Flips IsNotShow on the input-area profile (BaseControlXML), while ReadOnly and Required
        /// act on the parent profile. Calling it twice restores the original value.
        /// </summary>
        public void Hidden()
        {
            if (this.BaseControlXML != null)
            {
                _ViewConnector.IsShowGeneralPropertyTab = true;
                this.BaseControlXML.IsNotShow = !this.BaseControlXML.IsNotShow;
            }
        }

        /// <summary>
        /// Flips IsReadOnly on the parent profile and does nothing when there is none.
        /// </summary>
        public void ReadOnly()
        {
            if (this.BaseControlXMLParent != null)
            {
                _ViewConnector.IsShowGeneralPropertyTab = true;
                this.BaseControlXMLParent.IsReadOnly = !this.BaseControlXMLParent.IsReadOnly;
            }
        }

        public void Required()
        {
            if (this.BaseControlXMLParent != null)
            {
                _ViewConnector.IsShowGeneralPropertyTab = true;
                this.BaseControlXMLParent.IsRequired = !this.BaseControlXMLParent.IsRequired;
            }
        }

        /// <summary>
        /// Replaces BaseControlXML with a fresh profile, and its setter then resets the displayed
        /// font to that profile's font values.
        /// </summary>
        public void ShowGeneralPropertyTab()
        {
            _ViewConnector.IsShowGeneralPropertyTab = true;
            this.BaseControlXML = new InputFormProfiles.XMLCommonProfile();
        }

        /// <summary>
        /// Returns true when there is nothing to check: no field-name TextBox, a disabled one, or a
        /// tab whose DataContext is not a PropertyViewModel. Otherwise UpdateFieldName decides. On
        /// success the name is marked confirmed. On failure the reason is shown, the box gets back
        /// the name returned in orgName and takes focus, and the method returns false.
        /// </summary>
        public bool DetermineFieldName()
        {
            TextBox currentEditControl = _ViewConnector.CurrentFieldNameTextControl;
            if (currentEditControl == null)
            {
                return true;
            }
            if (currentEditControl.IsEnabled == false)
            {
                return true;
            }
            ViewModel.PropertyViewModel viewModel = _ViewConnector.CurrentTabItem.DataContext as ViewModel.PropertyViewModel;
            if (viewModel == null)
            {
                return true;
            }
            string orgName;
            if (viewModel.UpdateFieldName(currentEditControl.Text, out orgName))
            {
                viewModel.IsConfirmedFieldName = true;
                return true;
            }
            ShowFieldNameError(currentEditControl.Text);
            currentEditControl.Text = orgName;
            currentEditControl.Focus();
            return false;
        }

        /// <summary>
        /// フィールド名に使えない理由を表示する(基本タブ、フィールドパネルの名前変更で共通)
        /// </summary>
        /// <param name="name">使えなかったフィールド名</param>
        public static void ShowFieldNameError(string name)
        {
            // The tests run in order and the first match picks the message, so " 1abc" reports the
            // whitespace message and not the digit one. Empty is tested first, so the index
            // lookups below never see an empty string.
            if (string.IsNullOrEmpty(name))
            {
                View.Message.Error.ShowCanNotRegistEmpty();
            }
            else if (char.IsWhiteSpace(name, 0))
            {
                View.Message.Error.ShowLeadingAndTrailingNotWhilteSpace();
            }
            else if (char.IsWhiteSpace(name, name.Length - 1))
            {
                View.Message.Error.ShowLeadingAndTrailingNotWhilteSpace();
            }
            else if (char.IsNumber(name, 0))
            {
                View.Message.Error.ShowFirstCharacterIsNumberOrUnderscore();
            }
            else if (name.StartsWith("_"))
            {
                View.Message.Error.ShowFirstCharacterIsNumberOrUnderscore();
            }
            else if (System.Text.RegularExpressions.Regex.IsMatch(name, @"[\uFF61-\uFF9F]"))
            {
                // Matches any character in the range U+FF61 to U+FF9F anywhere in the name.
                View.Message.Error.ShowIsHankakuKatakana();
            }
            else if (System.Text.RegularExpressions.Regex.IsMatch(name, @"[０-９Ａ-Ｚａ-ｚ：－　]"))
            {
                // Matches fullwidth digits, Latin letters, colon, hyphen and the ideographic space
                // anywhere in the name.
                View.Message.Error.ShowIsDoublebyteAlphanumericCharacters();
            }
            else if (string.Compare(name, "XML", true) == 0)
            {
                // Rejects "XML" in any letter case, since Compare is called with ignoreCase true.
                View.Message.Error.ShowStringXMLCanNotUsed();
            }
            else
            {
                // When no rule above matches, the message for a duplicate control name is shown.
                View.Message.Error.ShowExistSameControlName();
            }
        }
    }
}
