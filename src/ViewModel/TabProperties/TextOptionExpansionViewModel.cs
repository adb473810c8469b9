/*
 * Backs the expanded options panel for a text field: input type, allowed pattern with an optional
 * space variant, custom explanation, handwriting mode and the delete flag. When the shared
 * settings announce a new BaseControlXML, the handler drops listeners on the old profile, takes
 * the new text field profile and subscribes to its DataType and TextFieldFormAttribute.
 * ConvertXMLValue2UI then derives the bound indices and check states. The Reset methods write a
 * change back only when the value differs, otherwise they just raise a refresh.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using CYBETO.FormDesigner.Common.Const;
using CYBETO.FormDesigner.Common.Utils;
using CYBETO.FormDesigner.Model.CommonDataComponents;
using CYBETO.FormDesigner.Model.InputFormProfiles;
using CYBETO.FormDesigner.Model.InputFormProfiles.TextField;
using CYBETO.FormDesigner.ViewModel.Manager;

namespace CYBETO.FormDesigner.ViewModel.TabProperties
{
    public class TextOptionExpansionViewModel : NotificationPropertyBase
    {
        private string _TypeCombInsert;
        private string _PatternCombInsert;
        private string _ExpressionCombInsert;
        private string _HandwritingCombInsert;

        #region Bind method
        private XMLTextFieldProfile _CurrentXMLProfile;
        /// <summary>
        /// Maps each space-allowing pattern name (key) to its plain pattern name (value);
        /// ChangeSpacePermission translates in both directions and JudgSpaceStatus tests membership
        /// among the values.
        /// </summary>
        public Dictionary<string, string> SpaceTable = new Dictionary<string, string>
        {
            {Properties.Resources.Pattern_All_Space, Properties.Resources.Pattern_All},
            {Properties.Resources.Pattern_Numbers_Space, Properties.Resources.Pattern_Numbers},
            {Properties.Resources.Pattern_Alphabet_Space, Properties.Resources.Pattern_Alphabet},
            {Properties.Resources.Pattern_Alphanumerical_Space, Properties.Resources.Pattern_Alphanumerical},
            {Properties.Resources.Pattern_Hiragana_Space, Properties.Resources.Pattern_Hiragana},
            {Properties.Resources.Pattern_Katakana_Space, Properties.Resources.Pattern_Katakana},
            {Properties.Resources.Pattern_Integer_Space, Properties.Resources.Pattern_Integer },
            {Properties.Resources.Pattern_Decimal_Space, Properties.Resources.Pattern_Decimal },
        };
        /// <summary>
        /// 入力タイプのリストアイテムを取得するのに、候補インデックスを動的に設定する
        /// List for automatically setting candidate index when getting elements of TypeChoices list.
        /// Move to the next candidate every time you call it from the binded method.
        /// </summary>
        private int TypeChoicesRoop = -1;
        /// <summary>
        /// Read one entry at a time through TypeCombInsert, whose getter advances TypeChoicesRoop.
        /// </summary>
        public List<string> TypeChoices = new List<string> {
            Properties.Resources.PropertyOptionExpansionCustom,
            Properties.Resources.PropertyOptionExpansionString,
            Properties.Resources.PropertyOptionExpansionNumericalValue,
            Properties.Resources.PropertyOptionExpansionDate
        };
        /// <summary>
        /// 許可するパターンのリストアイテムを取得するのに、候補インデックスを動的に設定する
        /// List for automatically setting candidate index when getting elements of PatternChoices list.
        /// Move to the next candidate every time you call it from the binded method.
        /// </summary>
        private int PatternChoicesRoop = -1;
        /// <summary>
        /// Holds 21 entries ending with the hyphen entry; for type 0, ConvertXMLValue2UI and
        /// GetPatternIndex select its last index, 20.
        /// </summary>
        public List<string> PatternChoices = new List<string>
        {
            Properties.Resources.PropertyOptionExpansionAll,
            Properties.Resources.PropertyOptionExpansionNumber,
            Properties.Resources.PropertyOptionExpansionAlphabet,
            Properties.Resources.PropertyOptionExpansionAlphanumeric,
            Properties.Resources.PropertyOptionExpansionHiragana,
            Properties.Resources.PropertyOptionExpansionKatakana,
            Properties.Resources.PropertyOptionExpansionInteger,
            Properties.Resources.PropertyOptionExpansionDecimal,
            Properties.Resources.PropertyOptionExpansionDatedYMD,
            Properties.Resources.PropertyOptionExpansionDatesYMD,
            Properties.Resources.PropertyOptionExpansionDateYMD,
            Properties.Resources.PropertyOptionExpansionDatedYM,
            Properties.Resources.PropertyOptionExpansionDatesYM,
            Properties.Resources.PropertyOptionExpansionDateYM,
            Properties.Resources.PropertyOptionExpansionDatedMD,
            Properties.Resources.PropertyOptionExpansionDatesMD,
            Properties.Resources.PropertyOptionExpansionDateMD,
            Properties.Resources.PropertyOptionExpansionDateY,
            Properties.Resources.PropertyOptionExpansionDateM,
            Properties.Resources.PropertyOptionExpansionDateD,
            Properties.Resources.PropertyOptionExpansionHyphen
        };
        /// <summary>
        /// カスタム説明書きのリストアイテムを取得するのに、候補インデックスを動的に設定する
        /// List for automatically setting candidate index when getting elements of ExpressionChoices list.
        /// Move to the next candidate every time you call it from the binded method.
        /// </summary>
        private int ExpressionChoicesRoop = -1;
        /// <summary>
        /// Lists pattern names in the same order as the labels in PatternChoices and also ends with
        /// the hyphen entry; read one at a time through ExpressionCombInsert.
        /// </summary>
        public List<string> ExpressionChoices = new List<string>
        {
            Properties.Resources.Pattern_All,
            Properties.Resources.Pattern_Numbers,
            Properties.Resources.Pattern_Alphabet,
            Properties.Resources.Pattern_Alphanumerical,
            Properties.Resources.Pattern_Hiragana,
            Properties.Resources.Pattern_Katakana,
            Properties.Resources.Pattern_Integer,
            Properties.Resources.Pattern_Decimal,
            Properties.Resources.Pattern_Date_dYMD,
            Properties.Resources.Pattern_Date_sYMD,
            Properties.Resources.Pattern_Date_YMD,
            Properties.Resources.Pattern_Date_dYM,
            Properties.Resources.Pattern_Date_sYM,
            Properties.Resources.Pattern_Date_YM,
            Properties.Resources.Pattern_Date_dMD,
            Properties.Resources.Pattern_Date_sMD,
            Properties.Resources.Pattern_Date_MD,
            Properties.Resources.Pattern_Date_Y,
            Properties.Resources.Pattern_Date_M,
            Properties.Resources.Pattern_Date_D,
            Properties.Resources.PropertyOptionExpansionHyphen
        };
        /// <summary>
        /// 手書き記入のリストアイテムを取得するのに、候補インデックスを動的に設定する
        /// List for automatically setting candidate index when getting elements of HandwritingChoices list.
        /// Move to the next candidate every time you call it from the binded method.
        /// </summary>
        private int HandwritingChoicesRoop = -1;
        public List<string> HandwritingChoices = new List<string> {
            Properties.Resources.PropertyOptionExpansionNotSpecified,
            Properties.Resources.PropertyOptionExpansionText,
            Properties.Resources.PropertyOptionExpansionImage,
            Properties.Resources.PropertyOptionExpansionPath
        };

        #endregion
        #region Constructor/Destructor
        /// <summary>
        /// Without pattern items ConvertXMLValue2UI returns at once, so an instance built here
        /// never fills its UI fields from a profile.
        /// </summary>
        public TextOptionExpansionViewModel() {
            CommonDataManager.Instance.BaseControlXMLSettings.PropertyChanged += BaseControlXMLPropertyChanged;
            CurrentXMLProfile = new XMLTextFieldProfile();
        }
        public TextOptionExpansionViewModel(ItemCollection PatternItems)
        {
            // _PatternItems is assigned before CurrentXMLProfile so that the setter's call to
            // ConvertXMLValue2UI can look patterns up.
            _PatternItems = PatternItems;
            CommonDataManager.Instance.BaseControlXMLSettings.PropertyChanged += BaseControlXMLPropertyChanged;
            CurrentXMLProfile = new XMLTextFieldProfile();
        }

        #endregion

        #region Property Methods
        public string TypeCombInsert
        {
            get {
                // Each read advances the index before indexing, so the first read returns
                // TypeChoices[0], the second TypeChoices[1], and so on.
                TypeChoicesRoop++;
                return this.TypeChoices[TypeChoicesRoop];
            }
            set { this.SetProperty(ref this._TypeCombInsert, value); }
        }
        public string PatternCombInsert
        {
            get {
                // Same stepping scheme over PatternChoices, starting at index 0.
                PatternChoicesRoop++;
                return this.PatternChoices[PatternChoicesRoop];
            }
            set { this.SetProperty(ref this._PatternCombInsert, value); }
        }
        public string ExpressionCombInsert
        {
            get
            {
                // Same stepping scheme over ExpressionChoices, starting at index 0.
                ExpressionChoicesRoop++;
                return this.ExpressionChoices[ExpressionChoicesRoop];
            }
            set { this.SetProperty(ref this._ExpressionCombInsert, value); }
        }
        public string HandwritingCombInsert
        {
            get {
                // Same stepping scheme over HandwritingChoices, starting at index 0.
                HandwritingChoicesRoop++;
                return this.HandwritingChoices[HandwritingChoicesRoop];
            }
            set { this.SetProperty(ref this._HandwritingCombInsert, value); }
        }

        #endregion

        #region Event handling method
        public EventHandler<System.ComponentModel.DataErrorsChangedEventArgs> DataTypeErrorsChangedHandler { get; set; }
        public EventHandler<System.ComponentModel.DataErrorsChangedEventArgs> TextFieldFormAttributeErrorsChangedHandler { get; set; }
        #endregion
        #region Bind method
        public XMLTextFieldProfile CurrentXMLProfile
        {
            get { return _CurrentXMLProfile; }
            set
            {
                // Null is ignored and the previous profile stays current, which is why
                // BaseControlXMLPropertyChanged compares the result with its source after
                // assigning.
                if (value == null)
                {
                    return;
                }
                this.SetProperty(ref _CurrentXMLProfile, value);
                ConvertXMLValue2UI();
            }
        }

        private System.Windows.Controls.ItemCollection _PatternItems { get; set; }

        /// <summary>
        /// Plain copies of profile values that raise no notifications: ConvertXMLValue2UI sets
        /// Type, Pattern, Handwriting and Delete, while the PropertyChanged handlers update Type,
        /// Pattern, Handwriting and IsDelete.
        /// </summary>
        public CommonConstXML.Type_FormAttribute Type;

        public CommonConstXML.Handwriting Handwriting;
        public string Pattern;
        public bool Delete;
        public bool IsDelete;
        
        private int _TypeIndex;
        private int _PatternIndex;
        private int _HandwritingIndex;
        private bool _IsOnDisplayChk;
        private bool _IsOnSpaceChk;
        private bool _IsOnHandwritingChk;
        private bool _IsOnHandwritingRadio;
        private bool _IsOffHandwritingRadio;
        private bool _IsEnableHandwritingCombo;
        public int TypeIndex
        {
            get { return _TypeIndex; }
            set { this.SetProperty(ref _TypeIndex, value); }
        }
        public int PatternIndex
        {
            get { return _PatternIndex; }
            set { this.SetProperty(ref _PatternIndex, value); }
        }
        public int HandwritingIndex
        {
            get { return _HandwritingIndex; }
            set { this.SetProperty(ref _HandwritingIndex, value); }
        }
        
        public bool IsOnDisplayChk
        {
            get { return this._IsOnDisplayChk; }
            set { this.SetProperty(ref this._IsOnDisplayChk, value); }
        }

        public bool IsOnSpaceChk
        {
            get { return this._IsOnSpaceChk; }
            set { this.SetProperty(ref this._IsOnSpaceChk, value); }
        }

        public bool IsOnHandwritingChk
        {
            get { return this._IsOnHandwritingChk; }
            set { this.SetProperty(ref this._IsOnHandwritingChk, value); }
        }
        public bool IsOnHandwritingRadio
        {
            get { return this._IsOnHandwritingRadio; }
            set { this.SetProperty(ref this._IsOnHandwritingRadio, value); }
        }
        public bool IsOffHandwritingRadio
        {
            get { return this._IsOffHandwritingRadio; }
            set { this.SetProperty(ref this._IsOffHandwritingRadio, value); }
        }
        public bool IsEnableHandwritingCombo
        {
            get { return this._IsEnableHandwritingCombo; }
            set { this.SetProperty(ref this._IsEnableHandwritingCombo, value); }
        }
        /// <summary>
        /// Count the writes made with undo/redo paused; nothing in this class resets them, so the
        /// pause covers only the first changed CustomExplanation write and the first two changed
        /// Handwriting writes of an instance.
        /// </summary>
        private int expInitialCnt = 0;
        private int wrtInitialCnt = 0;
        private void ConvertXMLValue2UI()
        {
            if (CurrentXMLProfile == null || this._PatternItems == null)
            {
                return;
            }
            DataType dataType = GetDataType();

            // Delete is filled here, whereas IsDelete is the field that
            // TextFieldFormAttributePropertyChanged keeps updated.
            Delete = CurrentXMLProfile.TextFieldFormAttribute.IsDelete;
            Type = CurrentXMLProfile.TextFieldFormAttribute.DataType.Type;
            // The enum's numeric value is used directly as the type combo index.
            TypeIndex = (short)Type;


            Pattern = CurrentXMLProfile.TextFieldFormAttribute.DataType.Pattern;
            // IsOnSpaceChk ends up true when the pattern is one of SpaceTable's plain names, or
            // when the type is Date or 0; for other types a space variant, custom text or null
            // pattern clears it.
            if (JudgSpaceStatus(Pattern) || Pattern == null)
            {
                if (Type != CommonConstXML.Type_FormAttribute.Date && (short)Type != 0)
                {
                    IsOnSpaceChk = false;
                }
                else
                {
                    IsOnSpaceChk = true;
                }
            }
            else
            {
                IsOnSpaceChk = true;
            }
            if (Pattern == null)
            {
                PatternIndex = -1;
            }
            else if ((short)Type == 0)
            {
                // Type 0 selects the last PatternChoices entry, index 20, the hyphen item.
                PatternIndex = this.PatternChoices.Count - 1;
            }
            else
            {
                // The stored name is first mapped from its space variant to the plain name, so a
                // stored Pattern_Numbers_Space text finds the item tagged with the Pattern_Numbers
                // text.
                PatternIndex = ListBoxItemUtils.FindIndexFromTag(this._PatternItems, ChangeSpacePermission(dataType.Pattern, true));
            }

            // A missing pattern, or a type of -1, falls back to type index 1 and the first pattern
            // with the display check cleared; while that check is off, ResetPattern stores null.
            if (TypeIndex == -1 || Pattern == null)
            {
                TypeIndex = 1;
                PatternIndex = 0;
                IsOnDisplayChk = false;
            }
            else
                IsOnDisplayChk = true;

            Handwriting = CurrentXMLProfile.TextFieldFormAttribute.Handwriting;

            // Positive handwriting values are shifted down by one, e.g. 2 gives HandwritingIndex
            // 1, and select the on radio; 0 keeps the check but selects the off radio.
            if ((short)Handwriting > 0)
            {
                // Number when there is base data
                HandwritingIndex = (short)Handwriting - 1;
                IsOnHandwritingChk = true;
                IsOffHandwritingRadio = false;
                IsOnHandwritingRadio = true;

            }
            else if ((short)Handwriting == 0)
            {
                // Numbers of standard data
                HandwritingIndex = 0;
                IsOnHandwritingChk = true;
                IsOffHandwritingRadio = true;
                IsOnHandwritingRadio = false;
            }
            else if (Handwriting == CommonConstXML.Handwriting.NONE)
            {
                // Not entered values in XML
                HandwritingIndex = 0;
                IsOnHandwritingChk = false;
                IsOffHandwritingRadio = true;
                IsOnHandwritingRadio = false;

            }
        }
        #endregion

        #region Public method
        public DataType GetDataType()
        {
            return CurrentXMLProfile.TextFieldFormAttribute.DataType;
        }

        public int GetPatternIndex(string pattern)
        {
            // Reads the Type field, kept current by DataTypePropertyChanged, instead of the
            // profile.
            if ((short)Type == 0)
            {
                return this.PatternChoices.Count - 1;
            }

            return ListBoxItemUtils.FindIndexFromTag(this._PatternItems, ChangeSpacePermission(pattern, true));
        }
        /// <summary>
        /// パターンの＊の許認可設定を切り替える
        /// </summary>
        /// <param name="pattern">対象のパターン</param>
        /// <param name="mode">動作選択true:＊を含む、false:＊を削除</param>
        /// <returns>判定後のパターン</returns>
        public string ChangeSpacePermission(string pattern, bool mode)
        {
            // With mode true a space-variant name becomes its plain name, with mode false a plain
            // name becomes its space variant, and anything not in the table comes back unchanged;
            // pattern must not be null when mode is true, since Dictionary.ContainsKey throws on a
            // null key.
            if (mode == true && SpaceTable.ContainsKey(pattern) == true)
            {
                return SpaceTable[pattern];
            }
            else if (mode == false && SpaceTable.ContainsValue(pattern) == true)
            {
                return SpaceTable.FirstOrDefault(x => x.Value.Equals(pattern)).Key;
            }

            return pattern;
        }

        public bool JudgSpaceStatus (string pattern)
        {
            // True only for a non-null pattern that is not a plain name in SpaceTable, so space
            // variants and custom text count while null and plain names do not.
            if(pattern != null && SpaceTable.ContainsValue(pattern) == false)
            {
                return true;
            }
            return false;
        }

        public void ChangeIsHandwritingOffRadio()
        {
            IsOffHandwritingRadio = true;
            IsOnHandwritingRadio = false;
        }
        public void ChangeIsHandwritingOnRadio()
        {
            if (IsOffHandwritingRadio == true && IsOnHandwritingRadio == true)
            {
                IsOffHandwritingRadio = false;
                IsOnHandwritingRadio = true;
            }
        }
        #endregion
        #region Private method

        /// <summary>
        /// BaseControlXML changing event.
        /// To bind ErrorsChanged event of DataType.
        /// </summary>
        private void BaseControlXMLPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            BaseControlXMLSettings instance = sender as BaseControlXMLSettings;
            if (instance == null)
            {
                return;
            }
            if (e.PropertyName.Equals("BaseControlXML"))
            {
                // 前のプロファイルの変更を受け取らない
                if (CurrentXMLProfile != null)
                {
                    // Listeners leave the old profile before it is replaced, so edits to a
                    // deselected profile no longer reach Type, Pattern, Handwriting or IsDelete.
                    CurrentXMLProfile.TextFieldFormAttribute.DataType.PropertyChanged -= DataTypePropertyChanged;
                    CurrentXMLProfile.TextFieldFormAttribute.PropertyChanged -= TextFieldFormAttributePropertyChanged;
                }
                CurrentXMLProfile = instance.BaseControlXML as XMLTextFieldProfile;

                // True only when the cast succeeded, because a null cast leaves the previous
                // profile, already unsubscribed above, in place.
                if (CurrentXMLProfile == instance.BaseControlXML)
                {
                    var datatype = CurrentXMLProfile.TextFieldFormAttribute.DataType;
                    // Each removal before adding keeps a single subscription when the same profile
                    // is selected again.
                    datatype.PropertyChanged -= DataTypePropertyChanged;
                    datatype.PropertyChanged += DataTypePropertyChanged;
                    datatype.ErrorsChanged -= DataTypeErrorsChangedHandler;
                    datatype.ErrorsChanged += DataTypeErrorsChangedHandler;

                    TextFieldFormAttribute TextFieldFormAttribute = CurrentXMLProfile.TextFieldFormAttribute;
                    TextFieldFormAttribute.PropertyChanged -= TextFieldFormAttributePropertyChanged;
                    TextFieldFormAttribute.PropertyChanged += TextFieldFormAttributePropertyChanged;
                    TextFieldFormAttribute.ErrorsChanged -=TextFieldFormAttributeErrorsChangedHandler;
                    TextFieldFormAttribute.ErrorsChanged +=TextFieldFormAttributeErrorsChangedHandler;
                }
            }
        }

        private void DataTypePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            DataType instance = sender as DataType;
            if (instance == null)
            {
                return;
            }
            if(e.PropertyName =="Type")
            {
                // Only the field is updated; ConvertXMLValue2UI is not rerun, so the bound indices
                // keep their values.
                if(Type!=instance.Type)
                    Type = instance.Type;
            }
            if (e.PropertyName == "Pattern")
            {
                if (Pattern != instance.Pattern)
                    Pattern = instance.Pattern;
            }
        }
        private void TextFieldFormAttributePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            TextFieldFormAttribute instance = sender as TextFieldFormAttribute;
            if (instance == null)
            {
                return;
            }
            if (e.PropertyName == "IsDelete")
            {
                if (IsDelete != instance.IsDelete)
                    IsDelete = instance.IsDelete;
            }
            if (e.PropertyName == "Handwriting")
            {
                // Same field-only update as in DataTypePropertyChanged.
                if (Handwriting != instance.Handwriting)
                    Handwriting = instance.Handwriting;
            }
        }

        #endregion
        #region Common Method
        public void ResetType(int newType)
        {
            DataType dataType = CurrentXMLProfile.TextFieldFormAttribute.DataType;

            // Enum.ToObject turns the combo index into the enum member with that numeric value,
            // e.g. 3 into the member whose value is 3; an unchanged type only refreshes, a
            // different one is written.
            if (dataType.Type == (CommonConstXML.Type_FormAttribute)Enum.ToObject(typeof(CommonConstXML.Type_FormAttribute), newType))
            {
                // Refresh to clear any error message.
                InvokePropertyChanged("CurrentXMLProfile");
            }
            else
            {
                dataType.Type = (CommonConstXML.Type_FormAttribute)Enum.ToObject(typeof(CommonConstXML.Type_FormAttribute), newType);
            }
        }

        public void ResetPattern(string newPattern)
        {
            DataType dataType = CurrentXMLProfile.TextFieldFormAttribute.DataType;
            if (dataType.Pattern == newPattern)
            {
                // Refresh to clear any error message.
                InvokePropertyChanged("CurrentXMLProfile");
            }
            else if (newPattern == Properties.Resources.PropertyOptionExpansionHyphen)
            {
                InvokePropertyChanged("CurrentXMLProfile");
            }
            else if(IsOnDisplayChk == false)
            {
                dataType.Pattern = null;
            }
            else
            {
                dataType.Pattern = newPattern;
            }
        }

        public void ResetCustomExplanation(string newCustomExplanation)
        {

            var dataType = CurrentXMLProfile.TextFieldFormAttribute.DataType;
            // A null explanation is treated like an unchanged one and only refreshes.
            if (newCustomExplanation == null || dataType.CustomExplanation == newCustomExplanation)
            {
                // Refresh to clear any error message.
                InvokePropertyChanged("CurrentXMLProfile");
            }
            else
            {
                /* Don't write undo/redo when switch datatype */
                if (this.expInitialCnt == 0)
                {
                    UndoRedoManager.Instance.Pause();
                    dataType.CustomExplanation = newCustomExplanation;
                    UndoRedoManager.Instance.Resume();
                    this.expInitialCnt++;
                }
                else
                {
                    dataType.CustomExplanation = newCustomExplanation;
                }
            }
        }
        public void ResetHandwriting(int newHandwriting)
        {
            if (CurrentXMLProfile.TextFieldFormAttribute.Handwriting == (CommonConstXML.Handwriting)Enum.ToObject(typeof(CommonConstXML.Handwriting), newHandwriting))
            {
                // Refresh to clear any error message.
                InvokePropertyChanged("CurrentXMLProfile");
            }
            else
            {
                /* Don't write undo/redo when switch datatype */
                if(this.wrtInitialCnt < 2 )
                {
                    UndoRedoManager.Instance.Pause();
                    CurrentXMLProfile.TextFieldFormAttribute.Handwriting = (CommonConstXML.Handwriting)Enum.ToObject(typeof(CommonConstXML.Handwriting), newHandwriting);
                    UndoRedoManager.Instance.Resume();
                    this.wrtInitialCnt++;
                }
                else
                {
                    CurrentXMLProfile.TextFieldFormAttribute.Handwriting = (CommonConstXML.Handwriting)Enum.ToObject(typeof(CommonConstXML.Handwriting), newHandwriting);
                }
            }
        }
        public void ResetIsDelete(bool newIsDelete)
        {
            if (CurrentXMLProfile.TextFieldFormAttribute.IsDelete == newIsDelete)
            {
                // Refresh to clear any error message.
                InvokePropertyChanged("CurrentXMLProfile");
            }
            else
            {
                CurrentXMLProfile.TextFieldFormAttribute.IsDelete = newIsDelete;
            }
        }
        #endregion
    }
}
