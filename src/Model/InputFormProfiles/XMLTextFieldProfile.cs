/*
 * Defines the text-field profile that XmlSerializer reads and writes as the input-form root
 * element. On top of the common profile, it holds an ItemAttr part (EditBox and default value) and
 * an ExtendedAttribute part (OCR settings). Specified flags decide which elements are written.
 * RegistXMLPropertyChangedEvents chains PropertyChanged handlers from the nested objects up to
 * this class, so an edit deep inside raises every enclosing flag. ChangeAllSpecified sets all the
 * flags at once. ValidationCheck combines the base checks with EditBox errors and the MaxLength
 * range, and stores the outcome in IsReadSuccess.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

using CYBETO.FormDesigner.Common.Const;
using CYBETO.FormDesigner.Model.InputFormProfiles.TextField;
using CYBETO.FormDesigner.ViewModel;
using CYBETO.FormDesigner.ViewModel.Manager;

namespace CYBETO.FormDesigner.Model.InputFormProfiles
{
    /// <summary>
    /// 入力フォーム定義XMLのItemPorfileのTextfield設定
    /// </summary>
    [Serializable()]
    [XmlRoot(Namespace = CommonConstXML.NamespaceURI, ElementName = CommonConstXML.InputFormElementName)]
    public class XMLTextFieldProfile : XMLCommonProfile
    {
        /// <summary>
        /// フォント等設定バックフィールド
        /// </summary>
        private TextFieldItemAttr _TextFieldItemAttr;

        /// <summary>
        /// コントロール独自属性項目クラス
        /// </summary>
        private TextFieldFormAttribute _TextFieldFormAttribute;

        /// <summary>
        /// イメージソース
        /// </summary>
        [XmlIgnore()]
        public override string ImageSource { get; protected set; } = "pack://application:,,,/SPFormDesigner;component/assets/Textbox.png";

        /// <summary>
        /// プロパティタイトル
        /// </summary>
        [XmlIgnore()]
        public override string PropertyTitle { get; protected set; } = Properties.Resources.PropertyTextbox;

        /// <summary>
        /// フォントノードタイプ
        /// </summary>
        [XmlElement("Type")]
        public override CommonConstXML.ProfileType Type { get; set; } = CommonConstXML.ProfileType.Text;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public XMLTextFieldProfile()
        {
            // textFieldExAttributeプロパティの初期化
            this._TextFieldItemAttr = new TextFieldItemAttr();

            // formExAttributeプロパティの初期化
            this._TextFieldFormAttribute = new TextFieldFormAttribute();
        }


        /// <summary>
        /// 要素プロパティ TextフィールドのSpecified(ItemAttr)
        /// </summary>
        [XmlIgnore]
        public bool TextFieldItemAttrSpecified { get; set; }


        /// <summary>
        /// 要素プロパティ TextフィールドのSpecified(ExtendedAttribute)
        /// </summary>
        [XmlIgnore]
        public bool TextFieldFormAttributeSpecified { get; set; }

        /// <summary>
        /// コントロール追加タイプ
        /// </summary>
        [XmlIgnore()]
        public override CommonConstants.AddControlType AddControlType { get; protected set; }

        /// <summary>
        /// テキストサブタイプ
        /// </summary>
        [XmlElement("SubType")]
        public override CommonConstXML.SubType SubType { get; set; }

        /// <summary>
        /// テキストの表示形式(ItemAttr)
        /// </summary>
        [XmlElement("ItemAttr")]
        public TextFieldItemAttr TextFieldItemAttr
        {
            get { return this._TextFieldItemAttr; }
            set
            {
                // The flag is OR-ed with the undo helper's result, so assigning a new ItemAttr can
                // raise it but not clear it.
                TextFieldItemAttrSpecified |= this.SetPropertyWithUndo(
                                                (v, c, f) =>
                                                {
                                                    TextFieldItemAttrSpecified = f;
                                                    this.SetProperty(ref this._TextFieldItemAttr, v);
                                                },
                                                ref this._TextFieldItemAttr,
                                                value,
                                                TextFieldItemAttrSpecified);
            }
        }

        /// <summary>
        /// テキストのOCR情報(ExtendedAttribute)
        /// </summary>
        [XmlElement("ExtendedAttribute")]
        public TextFieldFormAttribute TextFieldFormAttribute
        {
            get { return this._TextFieldFormAttribute; }
            set
            {
                // The same OR pattern applies to the ExtendedAttribute object. The callback
                // restores both the instance and the flag.
                TextFieldFormAttributeSpecified |= this.SetPropertyWithUndo(
                                                (v, c, f) =>
                                                {
                                                    TextFieldFormAttributeSpecified = f;
                                                    this.SetProperty(ref this._TextFieldFormAttribute, v);
                                                },
                                                ref this._TextFieldFormAttribute,
                                                value,
                                                TextFieldFormAttributeSpecified);
            }
        }

        /// <summary>
        /// 再帰的にすべてのPropertyChangedにXMLPropertyChangedを登録する(タグ出力プロパティのSpecified対応)
        /// </summary>
        public override void RegistXMLPropertyChangedEvents()
        {
            // 自身のイベント
            PropertyChanged += this.XMLPropertyChanged;

            // テキストのフォント色、フォント背景色の表示形式
            TextFieldItemAttr.PropertyChanged += this.XMLPropertyChanged;
            // ItemAttr and its EditBox both feed the same two handlers. For example, editing
            // EditBox.MaxLength raises MaxLengthSpecified inside EditBox, EditBoxSpecified through
            // the handler that TextFieldItemAttr registers below, and TextFieldItemAttrSpecified
            // here. XmlSerializer therefore writes ItemAttr, EditBox and MaxLength, instead of
            // losing the change under an unwritten parent element.
            TextFieldItemAttr.PropertyChanged += this.TextFieldTextFieldItemAttrPropertyChanged;

            TextFieldItemAttr.EditBox.PropertyChanged += this.XMLPropertyChanged;
            TextFieldItemAttr.EditBox.PropertyChanged += this.TextFieldTextFieldItemAttrPropertyChanged;


            // This adds the ItemAttr-level handler that raises EditBoxSpecified.
            TextFieldItemAttr.RegistXMLPropertyChangedEvents();

            // テキストのOCR情報
            TextFieldFormAttribute.PropertyChanged += this.XMLPropertyChanged;
            // The same chain applies to the OCR part. Changes in the ExtendedAttribute object or
            // its DataType raise TextFieldFormAttributeSpecified, and the nested registration
            // below raises DataTypeSpecified.
            TextFieldFormAttribute.PropertyChanged += this.TextFieldFormAttributePropertyChanged;

            TextFieldFormAttribute.DataType.PropertyChanged += this.XMLPropertyChanged;
            TextFieldFormAttribute.DataType.PropertyChanged += this.TextFieldFormAttributePropertyChanged;

            TextFieldFormAttribute.RegistXMLPropertyChangedEvents();

            // 基底クラスのイベント呼び出し
            base.RegistXMLPropertyChangedEvents();
        }

        /// <summary>
        /// 要素プロパティの全てのSpecifiedをfalseにセットする
        /// </summary>
        /// <param name="changedFlag">Specifiedに設定するフラグ</param>
        public override void ChangeAllSpecified(bool changedFlag)
        {
            // Flags are set from the outside in, each parent before its children, and then the
            // common profile's flags through the base call.
            TextFieldItemAttrSpecified = changedFlag;
            TextFieldItemAttr.ChangeAllSpecified(changedFlag);

            TextFieldFormAttributeSpecified = changedFlag;
            TextFieldFormAttribute.ChangeAllSpecified(changedFlag);

            base.ChangeAllSpecified(changedFlag);
        }

        /// <summary>
        /// テキストのフォント色、フォント背景色の表示形式の変更通知
        /// </summary>
        protected void TextFieldTextFieldItemAttrPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The changed property's name is ignored, so any change under ItemAttr or its EditBox
            // marks ItemAttr for output.
            TextFieldItemAttrSpecified = true;
        }

        /// <summary>
        /// テキストのOCR情報の変更通知
        /// </summary>
        protected void TextFieldFormAttributePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Any change in the ExtendedAttribute object or its DataType marks ExtendedAttribute
            // for output.
            TextFieldFormAttributeSpecified = true;
        }

        public override bool ValidationCheck()
        {
            // A failing base check ends validation at once and records the failure in
            // IsReadSuccess.
            if (!base.ValidationCheck())
            {
                this.IsReadSuccess = false;
                return this.IsReadSuccess;
            }

            // Errors recorded on EditBox fail validation. An example is an out-of-range MaxLength
            // that its setter rejected, even though the stored length stayed unchanged.
            if (this.TextFieldItemAttr.EditBox.HasErrors)
            {
                this.IsReadSuccess = false;
                return this.IsReadSuccess;
            }

            // The stored MaxLength is checked against the same bounds as in its setter, again with
            // 0 meaning no limit.
            short maxLength = this.TextFieldItemAttr.EditBox.MaxLength;

            if (maxLength != 0)
            {
                if ((maxLength < CommonConstants.MinimumMaxLength) ||
                    (maxLength > CommonConstants.MaximumMaxLength))
                {
                    this.IsReadSuccess = false;
                    return this.IsReadSuccess;
                }
            }

            // IsReadSuccess is assigned on every path, so it reflects the outcome of the most
            // recent call.
            this.IsReadSuccess = true;
            return this.IsReadSuccess;
        }
    }
}
