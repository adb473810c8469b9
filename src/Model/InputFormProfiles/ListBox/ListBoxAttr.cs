/*
 * Holds a list box's multi-select and sort switches for XML output, each paired with an
 * XxxSpecified flag that XmlSerializer checks before writing the element. The undoable setters can
 * only raise a flag, while the undo callback and ChangeAllSpecified assign it outright. ListAttr
 * calls ChangeAllSpecified here from its own ChangeAllSpecified, and it watches PropertyChanged to
 * raise its ListBoxSpecified.
 */
using System;
using System.Xml.Serialization;
using CYBETO.FormDesigner.ViewModel;

namespace CYBETO.FormDesigner.Model.InputFormProfiles.ListBox
{
    /// <summary>
    /// リストボックスのリスト属性(&lt;ListBox&gt;)
    /// </summary>
    [Serializable]
    public class ListBoxAttr : NotificationPropertyUndoRedo
    {
        #region インスタンス変数

        /// <summary>
        /// 複数選択を許可するかどうか
        /// </summary>
        private bool _IsMultiSelect;

        /// <summary>
        /// 選択肢を並び替えて表示するかどうか
        /// </summary>
        private bool _IsSort;

        #endregion

        #region プロパティ

        /// <summary>
        /// 'IsMultiSelect'を出力するかどうか
        /// </summary>
        [XmlIgnore]
        public bool IsMultiSelectSpecified { get; set; }

        /// <summary>
        /// 'IsSort'を出力するかどうか
        /// </summary>
        [XmlIgnore]
        public bool IsSortSpecified { get; set; }

        /// <summary>
        /// 複数選択を許可するかどうか
        /// </summary>
        [XmlElement("MultiSelect")]
        public bool IsMultiSelect
        {
            get { return _IsMultiSelect; }
            set
            {
                // The bools start false and construction sets no flag, so neither element is
                // written until a setter or ChangeAllSpecified raises its flag. The callback
                // resets the flag to f together with the value.
                IsMultiSelectSpecified |= SetPropertyWithUndo(
                    (v, c, f) =>
                    {
                        IsMultiSelectSpecified = f;
                        SetProperty(ref _IsMultiSelect, v, nameof(IsMultiSelect));
                    },
                    ref _IsMultiSelect, value, IsMultiSelectSpecified, nameof(IsMultiSelect));
            }
        }

        /// <summary>
        /// 選択肢を並び替えて表示するかどうか
        /// </summary>
        [XmlElement("Sort")]
        public bool IsSort
        {
            get { return _IsSort; }
            set
            {
                IsSortSpecified |= SetPropertyWithUndo(
                    (v, c, f) =>
                    {
                        IsSortSpecified = f;
                        SetProperty(ref _IsSort, v, nameof(IsSort));
                    },
                    ref _IsSort, value, IsSortSpecified, nameof(IsSort));
            }
        }

        #endregion

        /// <summary>
        /// 全てのSpecifiedの設定
        /// </summary>
        /// <param name="changedFlag">設定するフラグ</param>
        public void ChangeAllSpecified(bool changedFlag)
        {
            IsMultiSelectSpecified = changedFlag;
            IsSortSpecified = changedFlag;
        }
    }
}
