/*
 * Holds the OCR-related settings of a text field: a flag mapped to the Delete element, a nested
 * DataType object and a handwriting setting. Each is paired with a Specified flag that
 * XmlSerializer reads to decide whether the element is written. Setters go through
 * SetPropertyWithUndo and only raise their flags. ChangeAllSpecified also cascades into DataType.
 * RegistXMLPropertyChangedEvents makes any property change inside DataType mark DataTypeSpecified,
 * so edits to the nested object reach the output.
 */
using System;
using System.Xml.Serialization;
using CYBETO.FormDesigner.Common.Const;
using CYBETO.FormDesigner.ViewModel;

namespace CYBETO.FormDesigner.Model.InputFormProfiles.TextField
{
    /// <summary>
    /// テキストのOCR情報(ExtendedAttribute)
    /// </summary>
    [Serializable()]
    public class TextFieldFormAttribute : NotificationPropertyUndoRedo
    {
        /// <summary>
        /// 帳票読取対象外バックフィールド
        /// </summary>
        private bool _IsDelete;

        /// <summary>
        /// 詳細設定バックフィールド
        /// </summary>
        private DataType _DataType;

        /// <summary>
        /// 手書き入力欄バックフィールド
        /// </summary>
        private CommonConstXML.Handwriting _Handwriting;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TextFieldFormAttribute()
        {
            this._IsDelete = false;

            // DataType is created up front because ChangeAllSpecified and
            // RegistXMLPropertyChangedEvents dereference it without a null check.
            this._DataType = new DataType();

            this._Handwriting = CommonConstXML.Handwriting.NONE;
        }

        /// <summary>
        /// 帳票読取対象外バックフィールドのSpecified
        /// </summary>
        [XmlIgnore]
        public bool IsDeleteSpecified { get; set; }

        /// <summary>
        /// 要素プロパティ 帳票読取対象外
        /// </summary>
        [XmlElement("Delete")]
        public bool IsDelete
        {
            get { return this._IsDelete; }
            set
            {
                // The flag is OR-ed with the setter's result, so it can be raised here but is
                // cleared only by ChangeAllSpecified.
                IsDeleteSpecified |= this.SetPropertyWithUndo(
                                                (v, c, f) =>
                                                {
                                                    IsDeleteSpecified = f;
                                                    this.SetProperty(ref this._IsDelete, v);
                                                },
                                                ref this._IsDelete,
                                                value,
                                                IsDeleteSpecified);
            }
        }

        /// <summary>
        /// 要素プロパティ 詳細設定バックフィールドのSpecified
        /// </summary>
        [XmlIgnore]
        public bool DataTypeSpecified { get; set; }

        /// <summary>
        /// 要素プロパティ 詳細設定
        /// </summary>
        [XmlElement("DataType")]
        public DataType DataType
        {
            get { return this._DataType; }
            set
            {
                // Replacing the whole DataType object uses the same undoable pattern. The callback
                // restores both the instance and the flag.
                DataTypeSpecified |= this.SetPropertyWithUndo(
                                                (v, c, f) =>
                                                {
                                                    DataTypeSpecified = f;
                                                    this.SetProperty(ref this._DataType, v);
                                                },
                                                ref this._DataType,
                                                value,
                                                DataTypeSpecified);
            }
        }

        /// <summary>
        /// 要素プロパティ 手書き入力欄のSpecified
        /// </summary>
        [XmlIgnore]
        public bool HandwritingSpecified { get; set; }

        /// <summary>
        /// 要素プロパティ 手書き入力欄
        /// </summary>
        [XmlElement("Handwriting")]
        public CommonConstXML.Handwriting Handwriting
        {
            get { return this._Handwriting; }
            set
            {
                HandwritingSpecified |= this.SetPropertyWithUndo(
                                                (v, c, f) =>
                                                {
                                                    HandwritingSpecified = f;
                                                    this.SetProperty(ref this._Handwriting, v);
                                                },
                                                ref this._Handwriting,
                                                value,
                                                HandwritingSpecified);
            }
        }

        /// <summary>
        /// 要素プロパティの全てのSpecifiedをfalseにセットする
        /// </summary>
        /// <param name="changedFlag">Specifiedに設定するフラグ</param>
        public void ChangeAllSpecified(bool changedFlag)
        {
            IsDeleteSpecified = changedFlag;

            DataTypeSpecified = changedFlag;
            // The nested DataType is dereferenced directly and gets the same flag for its own
            // elements.
            DataType.ChangeAllSpecified(changedFlag);

            HandwritingSpecified = changedFlag;
        }

        /// <summary>
        /// 再帰的にすべてのPropertyChangedにXMLPropertyChangedを登録する(タグ出力プロパティのSpecified対応)
        /// </summary>
        public void RegistXMLPropertyChangedEvents()
        {
            // テキスト属性情報表示形式
            DataType.PropertyChanged += this.TextFieldFormAttributeDataTypePropertyChanged;
        }

        /// <summary>
        /// テキスト属性情報表示形式の変更通知
        /// </summary>
        protected void TextFieldFormAttributeDataTypePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The flag is raised for any property name that DataType reports, not only for
            // particular ones.
            DataTypeSpecified = true;
        }

        public bool ValidationCheck()
        {
            // This always returns true; DataType is not validated from here.
            return true;
        }
    }
}
