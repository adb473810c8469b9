/*
 * Holds three on/off settings of a combo box's list: sort order, whether the entry is editable,
 * and whether a selection is committed immediately. Each is changed through SetPropertyWithUndo.
 * Its Specified flag, which XmlSerializer reads to decide whether to write the Sort, AllowEdit or
 * CommitOnSelChange element, is only ever raised by the setters. ComboItemAttr calls
 * ChangeAllSpecified here and can subscribe to this object's PropertyChanged to raise its own
 * flag.
 */
using System;
using System.Xml.Serialization;
using CYBETO.FormDesigner.Common.Const;
using CYBETO.FormDesigner.ViewModel;

namespace CYBETO.FormDesigner.Model.InputFormProfiles.ComboBox
{
    /// <summary>
    /// コンボボックスのリストボックスクラス
    /// </summary>
    [Serializable]
    public class ComboListBox : NotificationPropertyUndoRedo
    {
        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ComboListBox()
        {
            // All settings start false with their flags unset, so a fresh instance writes none of
            // the three elements.
            _IsSort = false;
            _IsAllowEdit = false;
            _IsCommitOnSelChange = false;
        }
        #endregion

        #region インスタンス変数
        /// <summary>
        /// 選択可能項目の表示順序
        /// </summary>
        private bool _IsSort;

        /// <summary>
        /// リストボックスの編集可能属性
        /// </summary>
        private bool _IsAllowEdit;

        /// <summary>
        /// リストボックスの選択項目の即時反映
        /// </summary>
        private bool _IsCommitOnSelChange;

        #endregion

        #region プロパティ

        /// <summary>
        /// Gets or sets a value of 'IsSortSpecified'
        /// </summary>
        /// <value>
        /// The 'IsSortSpecified' of value.
        /// </value>
        [XmlIgnore]
        public bool IsSortSpecified { get; set; }

        /// <summary>
        /// Gets or sets a value of 'IsAllowEditSpecified'
        /// </summary>
        /// <value>
        /// The 'IsAllowEditSpecified' of value.
        /// </value>
        [XmlIgnore]
        public bool IsAllowEditSpecified { get; set; }

        /// <summary>
        /// Gets or sets a value of 'IsCommitOnSelChangeSpecified'
        /// </summary>
        /// <value>
        /// The 'IsCommitOnSelChangeSpecified' of value.
        /// </value>
        [XmlIgnore]
        public bool IsCommitOnSelChangeSpecified { get; set; }

        /// <summary>
        /// 選択可能項目の表示順序
        /// </summary>
        [XmlElement("Sort")]
        public bool IsSort
        {
            get
            {
                return _IsSort;
            }
            set
            {
                // The callback restores IsSortSpecified from its third argument, so replaying the
                // change can lower the flag again. The setter itself only ORs the result in.
                IsSortSpecified |= SetPropertyWithUndo(
                    (v, c, f) =>
                    {
                        IsSortSpecified = f;
                        SetProperty(ref this._IsSort, v, nameof(IsSort));
                    },
                    ref this._IsSort, value, IsSortSpecified, nameof(IsSort));
            }
        }

        /// <summary>
        /// リストボックスの編集可能属性
        /// </summary>
        [XmlElement("AllowEdit")]
        public bool IsAllowEdit
        {
            get
            {
                return _IsAllowEdit;
            }
            set
            {
                // This follows the same pattern as IsSort: the result of SetPropertyWithUndo is
                // ORed into the flag and never cleared here.
                IsAllowEditSpecified |= SetPropertyWithUndo(
                    (v, c, f) =>
                    {
                        IsAllowEditSpecified = f;
                        SetProperty(ref this._IsAllowEdit, v, nameof(IsAllowEdit));
                    },
                    ref this._IsAllowEdit, value, IsAllowEditSpecified, nameof(IsAllowEdit));
            }
        }

        /// <summary>
        /// リストボックスの選択項目の即時反映
        /// </summary>
        [XmlElement("CommitOnSelChange")]
        public bool IsCommitOnSelChange
        {
            get
            {
                return _IsCommitOnSelChange;
            }
            set
            {
                // The immediate-commit flag likewise only rises in the setter; only the callback
                // or ChangeAllSpecified can lower it.
                IsCommitOnSelChangeSpecified |= SetPropertyWithUndo(
                    (v, c, f) =>
                    {
                        IsCommitOnSelChangeSpecified = f;
                        SetProperty(ref this._IsCommitOnSelChange, v, nameof(IsCommitOnSelChange));
                    },
                    ref this._IsCommitOnSelChange, value, IsCommitOnSelChangeSpecified, nameof(IsCommitOnSelChange));
            }
        }

        /// <summary>
        /// 全てのSpecifiedの設定
        /// </summary>
        public void ChangeAllSpecified(bool changedFlag)
        {
            // Called from ComboItemAttr.ChangeAllSpecified. True forces all three elements out,
            // and false suppresses them.
            this.IsSortSpecified = changedFlag;
            this.IsAllowEditSpecified = changedFlag;
            this.IsCommitOnSelChangeSpecified = changedFlag;
        }
        #endregion

        /// <summary>
        /// 整合性チェック
        /// </summary>
        /// <returns></returns>
        public bool ValidationCheck()
        {
            // Always passes; no setting is inspected.
            return true;
        }
    }
}
