/*
 * Holds the checkbox form-field profile, serialized as an InputForm element of type Button with
 * subtype Check. Its item attributes sit in CheckBoxItemAttr, whose Specified flag is turned on by
 * the setter, by any change on the attributes or their button, and by ChangeAllSpecified. When the
 * checked state changes, DefaultValue is kept in step with the button's NewValue. Loading swaps
 * the font to ZapfDingbats for display and remembers the loaded font, which CorrectionXMLSerialize
 * restores for profiles that were not newly added. ValidationCheck rejects bad value lengths and
 * unknown captions.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using CYBETO.FormDesigner.Common;
using System.Windows;
using CYBETO.FormDesigner.Model.InputFormProfiles.CheckBox;

namespace CYBETO.FormDesigner.Model.InputFormProfiles
{
    [XmlRoot(ElementName = "InputForm", Namespace = global::CYBETO.FormDesigner.Common.Const.CommonConstXML.NamespaceURI)]
    [Serializable]
    public class XMLCheckBoxProfile : XMLCommonProfile
    {
        /// <summary>
        /// These three properties are display metadata only; XmlIgnore keeps them out of the XML.
        /// </summary>
        [XmlIgnore]
        public override string ImageSource { get; protected set; } = "pack://application:,,,/SPFormDesigner;component/assets/Checkbox.png";

        [XmlIgnore]
        public override global::CYBETO.FormDesigner.Common.Const.CommonConstants.AddControlType AddControlType { get; protected set; } = global::CYBETO.FormDesigner.Common.Const.CommonConstants.AddControlType.Checkbox;

        [XmlIgnore]
        public override string PropertyTitle { get; protected set; } = Properties.Resources.PropertyCheckbox;

        #region プロパティ

        /// <summary>
        /// These fields hold the font name and its Specified flag as read from XML. They are
        /// captured in LoadXmlAfterCorrection before the display font replaces them.
        /// </summary>
        private bool _LoadFontNameSpecified;
        private string _LoadFontName = "";

        /// <summary>
        /// The serialized type is the generic Button; SubType Check is what marks it as a checkbox.
        /// </summary>
        [XmlElement("Type")]
        public override global::CYBETO.FormDesigner.Common.Const.CommonConstXML.ProfileType Type { get; set; } = global::CYBETO.FormDesigner.Common.Const.CommonConstXML.ProfileType.Button;

        [XmlElement("SubType")]
        public override global::CYBETO.FormDesigner.Common.Const.CommonConstXML.SubType SubType { get; set; } = global::CYBETO.FormDesigner.Common.Const.CommonConstXML.SubType.Check;

        private CheckBoxItemAttr _CheckBoxItemAttr;
        [XmlIgnore]
        public bool CheckBoxItemAttrSpecified { get; set; }
        /// <summary>
        /// チェックボックスのアイテム属性
        /// </summary>
        [XmlElement("ItemAttr")]
        public CheckBoxItemAttr CheckBoxItemAttr
        {
            get { return _CheckBoxItemAttr; }
            set
            {
                // The Specified flag is OR-ed with the result of SetPropertyWithUndo, so this
                // setter can turn it on but never off. The callback assigns the flag from f and
                // stores the value.
                this.CheckBoxItemAttrSpecified |= this.SetPropertyWithUndo<CheckBoxItemAttr>((v, c, f) =>
                {
                    this.CheckBoxItemAttrSpecified = f;
                    this.SetProperty(ref this._CheckBoxItemAttr, v);
                }, ref this._CheckBoxItemAttr, value, this.CheckBoxItemAttrSpecified);
            }
        }

        /// <summary>
        /// 枠線表示／非表示のプロパティ
        /// </summary>
        [XmlIgnore]
        public override bool IsVisibleBorder { get; protected set; }
        #endregion

        public XMLCheckBoxProfile() : base()
        {
            // The attributes object is created first so RegistXMLPropertyChangedEvents and
            // ChangeAllSpecified can reach it.
            _CheckBoxItemAttr = new CheckBoxItemAttr();

            // The ZapfDingbats default is assigned while the undo manager is paused, and Resume
            // follows straight after.
            ViewModel.Manager.UndoRedoManager.Instance.Pause();
            this.Font.FontName = Properties.Resources.FontNameZapfDingbats;
            ViewModel.Manager.UndoRedoManager.Instance.Resume();
        }

        /// <summary>
        /// プロパティ、子プロパティの変更イベントを登録する
        /// </summary>
        public override void RegistXMLPropertyChangedEvents()
        {
            // Both the attributes and their button report to XMLPropertyChanged and to the handler
            // that marks CheckBoxItemAttr as specified. Each call adds these subscriptions again,
            // since += does not deduplicate.
            this.PropertyChanged += XMLPropertyChanged;
            this.CheckBoxItemAttr.PropertyChanged += XMLPropertyChanged;
            this.CheckBoxItemAttr.PropertyChanged += CheckBoxCheckBoxItemAttrPropertyChanged;
            this.CheckBoxItemAttr.RegistXMLPropertyChangedEvents();
            this.CheckBoxItemAttr.CheckBoxButton.PropertyChanged += XMLPropertyChanged;
            this.CheckBoxItemAttr.CheckBoxButton.PropertyChanged += CheckBoxCheckBoxItemAttrPropertyChanged;

            base.RegistXMLPropertyChangedEvents();

            // This handler is hooked after the base registration; it mirrors the checked state
            // into DefaultValue.
            this.CheckBoxItemAttr.CheckBoxButton.PropertyChanged += this.CheckBoxButtonPropertyChanged;
        }

        private void CheckBoxButtonPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var checkboxButton = sender as CheckBoxButton;
            if (checkboxButton == null)
            {
                return;
            }
            // For example, with NewValue "On", checking sets DefaultValue to "On" and unchecking
            // clears it to "". Other property names are ignored.
            if (e.PropertyName == "IsCheckBoxChecked")
            {
                if (checkboxButton.IsCheckBoxChecked)
                {
                    this.CheckBoxItemAttr.DefaultValue = checkboxButton.NewValue;
                }
                else
                {
                    this.CheckBoxItemAttr.DefaultValue = "";
                }
            }
        }

        public override void ChangeAllSpecified(bool changedFlag)
        {
            // The flag cascades into the attributes before the base call, so true marks the whole
            // subtree for output through the XmlSerializer Specified pattern.
            this.CheckBoxItemAttrSpecified = changedFlag;
            this.CheckBoxItemAttr.ChangeAllSpecified(changedFlag);
            base.ChangeAllSpecified(changedFlag);
        }

        protected void CheckBoxCheckBoxItemAttrPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any change on the attributes or their button marks the element as present.
            this.CheckBoxItemAttrSpecified = true;
        }

        /// <summary>
        /// チェックの有無バインドテキストを取得
        /// </summary>
        /// <returns></returns>
        public string GetBindingIsCheckBoxChecked()
        {
            // The checkbox placeholder appends this to "DataContext" to form the IsChecked binding
            // path.
            return ".CheckBoxItemAttr.CheckBoxButton.IsCheckBoxChecked";
        }

        public override void LoadXmlAfterCorrection()
        {
            // The loaded font and flag are saved before SetZapfDingbatsAndChangeSpecified replaces
            // them, so CorrectionXMLSerialize can put them back.
            this._LoadFontNameSpecified = this.Font.FontNameSpecified;
            this._LoadFontName = this.Font.FontName;
            this.Font.SetZapfDingbatsAndChangeSpecified(this._LoadFontNameSpecified);

            //Acrobat等で手動で初期値を3種類セットしたチェックボックスでは、IsCheckBoxCheckedが初期化されないため補正をする
            if ((!this.CheckBoxItemAttr.CheckBoxButton.IsCheckBoxCheckedSpecified) &&
                (this.CheckBoxItemAttr.DefaultValue == this.CheckBoxItemAttr.CheckBoxButton.NewValue))
            {
                // This applies only when the XML gave no checked state and DefaultValue equals the
                // on-value, for example both "On". An explicit IsCheckBoxChecked is left as read.
                this.CheckBoxItemAttr.CheckBoxButton.IsCheckBoxChecked = true;
            }
        }

        public override void CorrectionXMLSerialize()
        {
            // Newly added profiles keep their current font. Loaded ones get back the name and
            // Specified flag captured at load, so the display-only font is not what gets written.
            if (!this.IsAddNew)
            {
                this.Font.FontName = this._LoadFontName;
                this.Font.FontNameSpecified = this._LoadFontNameSpecified;
            }
        }

        public override bool ValidationCheck()
        {
            // The checks run in order and stop at the first failure, recording false in
            // IsReadSuccess; IsReadSuccess is true only when every check passes.
            if (!base.ValidationCheck())
            {
                this.IsReadSuccess = false;
                return IsReadSuccess;
            }
            // NewValue is checked only when the value was present. It must then be non-empty and
            // at most MaxInputTextLength characters, so a value one character over the limit
            // fails.
            if (this.CheckBoxItemAttr.CheckBoxButton.ValueSpecified)
            {
                string newValue = this.CheckBoxItemAttr.CheckBoxButton.NewValue;
                if (string.IsNullOrEmpty(newValue) || newValue.Length > global::CYBETO.FormDesigner.Common.Const.CommonConstants.MaxInputTextLength)
                {
                    this.IsReadSuccess = false;
                    return IsReadSuccess;
                }
            }
            // A caption that was read must be one of the six symbols listed in isEnableCaption.
            if (this.CheckBoxItemAttr.CheckBoxButton.CheckBoxCSpecified && !this.isEnableCaption())
            {
                this.IsReadSuccess = false;
                return IsReadSuccess;
            }
            // DefaultValue's length is checked unconditionally, against the same limit as
            // NewValue.
            if (this.CheckBoxItemAttr.DefaultValue.Length > global::CYBETO.FormDesigner.Common.Const.CommonConstants.MaxInputTextLength)
            {
                this.IsReadSuccess = false;
                return IsReadSuccess;
            }
            this.IsReadSuccess = true;
            return IsReadSuccess;
        }

        private bool isEnableCaption()
        {
            // This uses plain string equality, so a match must be exact and case-sensitive; any
            // value outside the six constants returns false.
            string checkBoxC = this.CheckBoxItemAttr.CheckBoxButton.CheckBoxC;
            if (checkBoxC == global::CYBETO.FormDesigner.Common.Const.CommonConstXML.CheckBoxCaption.Check)
            {
                return true;
            }
            if (checkBoxC == global::CYBETO.FormDesigner.Common.Const.CommonConstXML.CheckBoxCaption.Circle)
            {
                return true;
            }
            if (checkBoxC == global::CYBETO.FormDesigner.Common.Const.CommonConstXML.CheckBoxCaption.Cross)
            {
                return true;
            }
            if (checkBoxC == global::CYBETO.FormDesigner.Common.Const.CommonConstXML.CheckBoxCaption.Diamond)
            {
                return true;
            }
            if (checkBoxC == global::CYBETO.FormDesigner.Common.Const.CommonConstXML.CheckBoxCaption.Square)
            {
                return true;
            }
            if (checkBoxC == global::CYBETO.FormDesigner.Common.Const.CommonConstXML.CheckBoxCaption.Star)
            {
                return true;
            }

            return false;
        }
    }
}
