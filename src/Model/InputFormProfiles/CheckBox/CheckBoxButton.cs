/*
 * Holds the caption, output value, original value and checked state of one check box in a form
 * profile. Each of these is changed through SetPropertyWithUndo, so edits go through the undo/redo
 * machinery and raise change notifications. Every serialized property has a companion Specified
 * flag that XmlSerializer reads to decide whether to write the element. A setter ORs the undo
 * call's result into that flag, so a setter never lowers it; only ChangeAllSpecified and the undo
 * callback, which assigns its third argument, can. The checked state also honours a shared
 * one-shot flag on CommonDataManager that swallows a single assignment.
 */
using CYBETO.FormDesigner.Common.Const;
using CYBETO.FormDesigner.Properties;
using CYBETO.FormDesigner.ViewModel;
using CYBETO.FormDesigner.ViewModel.Manager;
using System;
using System.Xml.Serialization;

namespace CYBETO.FormDesigner.Model.InputFormProfiles.CheckBox
{
    /// <summary>
    /// チェックボックスのボタンクラス
    /// </summary>
    [Serializable]
    public class CheckBoxButton : NotificationPropertyUndoRedo
    {
        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CheckBoxButton()
        {
            // Fields are written directly, so construction records no undo step and leaves all
            // four Specified flags false. None of these elements is written until something raises
            // its flag.
            _CheckBoxC = CommonConstXML.CheckBoxCaption.Check;
            // Value and NewValue start equal, both taken from the same resource default.
            _Value = _NewValue = Resources.checkBoxDefalutValue;
            _IsCheckBoxChecked = false;
        }
        #endregion

        #region インスタンス変数

        /// <summary>
        /// チェックボックスのﾀｲﾄﾙ
        /// </summary>
        private string _CheckBoxC;

        /// <summary>
        /// チェックボックスの値 書き出し時の値
        /// </summary>
        private string _Value;

        /// <summary>
        /// チェックボックスの値 元の値
        /// </summary>
        private string _NewValue;

        /// <summary>
        /// チェックボックスの状態
        /// </summary>
        private bool _IsCheckBoxChecked;

        #endregion

        #region プロパティ

        /// <summary>
        /// Gets or sets a value of 'CheckBoxCSpecified'
        /// </summary>
        /// <value>
        /// The 'CheckBoxCSpecified' of value.
        /// </value>
        [XmlIgnore]
        public bool CheckBoxCSpecified { get; set; }

        /// <summary>
        /// Gets or sets a value of 'ValueSpecified'
        /// </summary>
        /// <value>
        /// The 'ValueSpecified' of value.
        /// </value>
        [XmlIgnore]
        public bool ValueSpecified { get; set; }

        /// <summary>
        /// Gets or sets a value of 'NewValueSpecified'
        /// </summary>
        /// <value>
        /// The 'NewValueSpecified' of value.
        /// </value>
        [XmlIgnore]
        public bool NewValueSpecified { get; set; }

        /// <summary>
        /// Gets or sets a value of 'IsCheckBoxCheckedSpecified'
        /// </summary>
        /// <value>
        /// The 'IsCheckBoxCheckedSpecified' of value.
        /// </value>
        [XmlIgnore]
        public bool IsCheckBoxCheckedSpecified { get; set; }

        /// <summary>
        /// チェックボックスのﾀｲﾄﾙ
        /// </summary>
        [XmlElement("Caption")]
        public string CheckBoxC
        {
            get
            {
                return _CheckBoxC;
            }
            set
            {
                // The callback given to SetPropertyWithUndo receives a value, a control and a
                // flag. It restores the Specified flag from its third argument before writing the
                // field through SetProperty.
                CheckBoxCSpecified |= SetPropertyWithUndo(
                    (v, c, f) =>
                    {
                        CheckBoxCSpecified = f;
                        SetProperty(ref this._CheckBoxC, v, nameof(CheckBoxC));
                    },
                    ref this._CheckBoxC, value, CheckBoxCSpecified, nameof(CheckBoxC));
            }
        }

        /// <summary>
        /// チェックボックスの値 書き出し時の値
        /// </summary>
        [XmlElement("Value")]
        public string Value
        {
            get
            {
                return _Value;
            }
            set
            {
                // An empty string is rejected: an error is registered against Value, and the
                // field, its flag and the undo history stay unchanged. A null value fails on the
                // Length read itself.
                if (value.Length == 0)
                {
                    AddError(Resources.errorMsgCanNotRegistEmpty, nameof(Value));
                    return;
                }
                ValueSpecified |= SetPropertyWithUndo(
                    (v, c, f) =>
                    {
                        ValueSpecified = f;
                        SetProperty(ref this._Value, v, nameof(Value));
                    },
                    ref this._Value, value, ValueSpecified, nameof(Value));
            }
        }

        /// <summary>
        /// チェックボックスの値 元の値
        /// </summary>
        [XmlElement("NewValue")]
        public string NewValue
        {
            get
            {
                return _NewValue;
            }
            set
            {
                if (value.Length == 0)
                {
                    AddError(Resources.errorMsgCanNotRegistEmpty, nameof(NewValue));
                    return;
                }
                NewValueSpecified |= SetPropertyWithUndo(
                    (v, c, f) =>
                    {
                        NewValueSpecified = f;
                        SetProperty(ref this._NewValue, v, nameof(NewValue));
                    },
                    ref this._NewValue, value, NewValueSpecified, nameof(NewValue));

                // A non-empty NewValue also forces Value to be written, even when NewValue did not
                // change. This flag is set outside the undo callback, so undoing the edit leaves
                // it raised.
                ValueSpecified = true;
            }
        }

        /// <summary>
        /// チェックボックスの状態
        /// </summary>
        [XmlElement("Checked")]
        public bool IsCheckBoxChecked
        {
            get
            {
                return _IsCheckBoxChecked;
            }
            set
            {
                // IsMovedControl acts as a one-shot latch: while it is set, exactly one assignment
                // is dropped and the latch is cleared, so the next assignment goes through
                // normally.
                if (CommonDataManager.Instance.IsMovedControl)
                {
                    // 値を更新しない（スペックの仕様）
                    CommonDataManager.Instance.IsMovedControl = false;
                    return;
                }

                // アンドゥ・リドゥの記録の直列化
                UndoRedoManager.Instance.StartAccumulationMode();
                IsCheckBoxCheckedSpecified |= SetPropertyWithUndo(
                    (v, c, f) =>
                    {
                        IsCheckBoxCheckedSpecified = f;
                        SetProperty(ref this._IsCheckBoxChecked, v, nameof(IsCheckBoxChecked));
                    },
                    ref this._IsCheckBoxChecked, value, IsCheckBoxCheckedSpecified, nameof(IsCheckBoxChecked));
                UndoRedoManager.Instance.EndAccumulationMode();
            }
        }

        /// <summary>
        /// 全てのSpecifiedの設定
        /// </summary>
        public void ChangeAllSpecified(bool changedFlag)
        {
            // Passing true makes all four elements serialize, and passing false suppresses them,
            // whatever their values.
            this.CheckBoxCSpecified = changedFlag;
            this.ValueSpecified = changedFlag;
            this.NewValueSpecified = changedFlag;
            this.IsCheckBoxCheckedSpecified = changedFlag;
        }

        /// <summary>
        /// 整合性チェック
        /// </summary>
        /// <returns></returns>
        public bool ValidationCheck()
        {
            // No condition is checked; every instance passes.
            return true;
        }
        #endregion
    }
}
