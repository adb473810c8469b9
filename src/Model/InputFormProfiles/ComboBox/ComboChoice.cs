/*
 * Models one selectable entry of a combo box: a display name, a value and a selected state, each
 * changed through SetPropertyWithUndo. Value and IsSelected carry Specified flags that
 * XmlSerializer reads to decide whether to write their elements. Name has no such flag gating it.
 */
using CYBETO.FormDesigner.Common.Const;
using System;
using System.Xml.Serialization;
using CYBETO.FormDesigner.ViewModel;
using CYBETO.FormDesigner.Common.Interface;

namespace CYBETO.FormDesigner.Model.InputFormProfiles.ComboBox
{
    /// <summary>
    /// コンボボックスの選択クラス
    /// </summary>
    [Serializable]
    public class ComboChoice : NotificationPropertyUndoRedo, IChoice
    {
        #region インスタンス変数

        /// <summary>
        /// 名称
        /// </summary>
        private string _Name;

        /// <summary>
        /// 値
        /// </summary>
        private string _Value;

        /// <summary>
        /// 選択状態管理フラグ
        /// </summary>
        private bool _IsSelected;

        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ComboChoice()
        {
            // These direct field writes bypass the Name setter, so a new choice has an empty Name
            // rather than the single space the setter would substitute.
            _Name = "";
            _Value = "";
            _IsSelected = false;
        }
        #endregion

        #region プロパティ

        /// <summary>
        /// Gets or sets a value of 'ValueSpecified'
        /// </summary>
        /// <value>
        /// The 'ValueSpecified' of value.
        /// </value>
        [XmlIgnore]
        public bool ValueSpecified { get; set; }

        /// <summary>
        /// Gets or sets a value of 'IsSelectedSpecified'
        /// </summary>
        /// <value>
        /// The 'IsSelectedSpecified' of value.
        /// </value>
        [XmlIgnore]
        public bool IsSelectedSpecified { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        [XmlElement("Name")]
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                // 名称にString.Emptyがセットされた場合、" "をセットする（表示用）。
                if (value != null && value.Length == 0)
                {
                    value = " ";
                }
                // Null passes through unchanged. The flag argument is false and the callback
                // ignores it, and the return value is discarded because Name has no Specified
                // flag.
                SetPropertyWithUndo(
                    (v, c, f) =>
                    {
                        SetProperty(ref this._Name, v, nameof(Name));
                    },
                    ref this._Name, value, false, nameof(Name));
            }
        }

        /// <summary>
        /// 値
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
                // The setter only ever raises ValueSpecified. Unlike CheckBoxButton.Value, an
                // empty string is accepted here.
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
        /// 選択状態管理フラグ
        /// </summary>
        [XmlElement("Selected")]
        public bool IsSelected
        {
            get
            {
                return _IsSelected;
            }
            set
            {
                IsSelectedSpecified |= SetPropertyWithUndo(
                    (v, c, f) =>
                    {
                        IsSelectedSpecified = f;
                        SetProperty(ref this._IsSelected, v, nameof(IsSelected));
                    },
                    ref this._IsSelected, value, IsSelectedSpecified, nameof(IsSelected));
            }

        }

        /// <summary>
        /// 全てのSpecifiedの設定
        /// </summary>
        public void ChangeAllSpecified(bool changedFlag)
        {
            // Name is left out because it has no flag of its own.
            ValueSpecified = changedFlag;
            IsSelectedSpecified = changedFlag;
        }

        /// <summary>
        /// 整合性チェック
        /// </summary>
        /// <returns></returns>
        public bool ValidationCheck()
        {
            // Always passes; nothing is checked.
            return true;
        }
        #endregion
    }
}
