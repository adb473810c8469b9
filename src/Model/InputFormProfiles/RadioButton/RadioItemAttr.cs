/*
 * Carries the settings of one radio-button item for XML serialization: the selected index and the
 * default value as strings, and a bool mapped to the NoToggleToOff element. Each value has a
 * matching Specified flag that XmlSerializer reads to decide whether the element is written. Every
 * setter goes through SetPropertyWithUndo and can only raise its flag. ChangeAllSpecified sets all
 * three flags to one value at once.
 */
using System;
using System.Xml.Serialization;
using CYBETO.FormDesigner.ViewModel;

namespace CYBETO.FormDesigner.Model.InputFormProfiles.RadioButton
{
    /// <summary>
    /// 注目位置選択肢決定子クラス
    /// </summary>
    [Serializable()]
    public class RadioItemAttr : NotificationPropertyUndoRedo
    {
        /// <summary>
        /// 注目位置選択肢　バックフィールド
        /// </summary>
        private string _SelectedIndex;

        /// <summary>
        /// チェック表示フラグ バックフィールド
        /// </summary>
        private string _DefaultValue;

        /// <summary>
        /// 解除可能フラグ バックフィールド
        /// </summary>
        private bool _IsNoToggleToOff;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public RadioItemAttr()
        {
            // 要素プロパティの初期化
            this._SelectedIndex = string.Empty;
            // The constructor writes the backing fields directly, so the Specified flags keep
            // their default of false and a newly built item writes none of these elements.
            this._DefaultValue = string.Empty;
                        
            this._IsNoToggleToOff = false;
        }

        /// <summary>
        /// 注目位置選択肢　要素プロパティのSpecified
        /// </summary>
        [XmlIgnore]
        public bool SelectedIndexSpecified { get; set; }

        /// <summary>
        /// チェック表示フラグ バックフィールドのSpecified
        /// </summary>
        [XmlIgnore]
        public bool DefaultValueSpecified { get; set; }

        /// <summary>
        /// 解除可能フラグ バックフィールドのSpecified
        /// </summary>
        [XmlIgnore]
        public bool IsNoToggleToOffSpecified { get; set; }

        /// <summary>
        /// 注目位置選択肢　要素プロパティ
        /// </summary>
        [XmlElement("SelectedIndex")]
        public string SelectedIndex
        {
            get { return this._SelectedIndex; }
            set
            {
                // The returned bool is OR-ed into SelectedIndexSpecified, so an assignment here
                // can set the flag but not clear it. The callback writes both the value v and the
                // flag f back, so the flag is reapplied along with the value.
                SelectedIndexSpecified |= this.SetPropertyWithUndo(
                                                (v, c, f) =>
                                                {
                                                    SelectedIndexSpecified = f;
                                                    this.SetProperty(ref this._SelectedIndex, v);
                                                },
                                                ref this._SelectedIndex,
                                                value,
                                                SelectedIndexSpecified);
            }
        }

        /// <summary>
        /// チェック表示フラグ バックフィールド
        /// </summary>
        [XmlElement("defaultValue")]
        public string DefaultValue
        {
            get { return this._DefaultValue; }
            set
            {
                // This follows the same pattern as SelectedIndex. The defaultValue element is
                // emitted once this flag turns true, and only ChangeAllSpecified can turn it off
                // again.
                DefaultValueSpecified |= this.SetPropertyWithUndo(
                                                (v, c, f) =>
                                                {
                                                    DefaultValueSpecified = f;
                                                    this.SetProperty(ref this._DefaultValue, v);
                                                },
                                                ref this._DefaultValue,
                                                value,
                                                DefaultValueSpecified);
            }
        }

        /// <summary>
        /// 解除可能フラグ バックフィールド
        /// </summary>
        [XmlElement("NoToggleToOff")]
        public bool IsNoToggleToOff
        {
            get { return this._IsNoToggleToOff; }
            set
            {
                // The flag, not the value, controls output, so a false value is still written as a
                // NoToggleToOff element whenever IsNoToggleToOffSpecified is true.
                IsNoToggleToOffSpecified |= this.SetPropertyWithUndo(
                                                (v, c, f) =>
                                                {
                                                    IsNoToggleToOffSpecified = f;
                                                    this.SetProperty(ref this._IsNoToggleToOff, v);
                                                },
                                                ref this._IsNoToggleToOff,
                                                value,
                                                IsNoToggleToOffSpecified);
            }
        }

        /// <summary>
        /// 要素プロパティの全てのSpecifiedをfalseにセットする
        /// </summary>
        /// <param name="changedFlag">Specifiedに設定するフラグ</param>
        public void ChangeAllSpecified(bool changedFlag)
        {
            // The same flag goes to all three Specified properties. Passing false makes the
            // serializer omit every element of this item.
            SelectedIndexSpecified = changedFlag;
            DefaultValueSpecified = changedFlag;

            IsNoToggleToOffSpecified = changedFlag;
        }

        public bool ValidationCheck()
        {
            // Nothing is validated for this item, and true is returned whatever the field values
            // are.
            return true;
        }
    }
}
