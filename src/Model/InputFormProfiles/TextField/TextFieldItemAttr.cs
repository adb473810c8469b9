/*
 * Groups a text field's EditBox settings and its default value string for XML serialization. Each
 * has a Specified flag that XmlSerializer uses to decide whether the element is written. Setters
 * can only raise their flags through SetPropertyWithUndo. ChangeAllSpecified cascades into
 * EditBox, and RegistXMLPropertyChangedEvents makes any change inside EditBox raise
 * EditBoxSpecified.
 */
using System;
using System.Xml.Serialization;
using CYBETO.FormDesigner.Common.Const;
using CYBETO.FormDesigner.ViewModel;

namespace CYBETO.FormDesigner.Model.InputFormProfiles.TextField
{
    /// <summary>
    /// テキストの表示形式(ItemAttr)
    /// </summary>
    [Serializable()]
    public class TextFieldItemAttr : NotificationPropertyUndoRedo
    {
        /// <summary>
        /// テキストのタイプ バックフィールド
        /// </summary>
        private EditBox _EditBox;

        /// <summary>
        /// デフォルト値フラグバックフィールド
        /// </summary>
        private string _DefaultValue;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TextFieldItemAttr()
        {
            // EditBox is created up front because ChangeAllSpecified and the event registration
            // dereference it directly.
            this._EditBox = new EditBox();
            this._DefaultValue = string.Empty;
        }

        /// <summary>
        /// テキストのタイプ バックフィールドのSpecified
        /// </summary>
        [XmlIgnore]
        public bool EditBoxSpecified { get; set; }

        /// <summary>
        /// デフォルト値フラグバックフィールドのSpecified
        /// </summary>
        [XmlIgnore]
        public bool DefaultValueSpecified { get; set; }

        /// <summary>
        /// 要素プロパティ テキストのタイプ
        /// </summary>
        [XmlElement("EditBox")]
        public EditBox EditBox
        {
            get { return this._EditBox; }
            set
            {
                // Assigning a new EditBox raises EditBoxSpecified through the OR with the undo
                // helper's result. The callback reapplies both the instance and the flag.
                EditBoxSpecified |= this.SetPropertyWithUndo(
                                                (v, c, f) =>
                                                {
                                                    EditBoxSpecified = f;
                                                    this.SetProperty(ref this._EditBox, v);
                                                },
                                                ref this._EditBox,
                                                value,
                                                EditBoxSpecified);
            }
        }

        /// <summary>
        /// 要素プロパティ デフォルト値フラグ
        /// </summary>
        [XmlElement("defaultValue")]
        public string DefaultValue
        {
            get { return this._DefaultValue; }
            set
            {
                // This uses the same pattern for defaultValue. An empty string is still written
                // once the flag is true.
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
        /// 要素プロパティの全てのSpecifiedをfalseにセットする
        /// </summary>
        /// <param name="changedFlag">Specifiedに設定するフラグ</param>
        public void ChangeAllSpecified(bool changedFlag)
        {
            EditBoxSpecified = changedFlag;
            // The nested EditBox receives the same flag for its six element flags.
            EditBox.ChangeAllSpecified(changedFlag);

            this.DefaultValueSpecified = changedFlag;
        }

        /// <summary>
        /// 再帰的にすべてのPropertyChangedにXMLPropertyChangedを登録する(タグ出力プロパティのSpecified対応)
        /// </summary>
        public void RegistXMLPropertyChangedEvents()
        {
            // テキストのフォント色、フォント背景色の表示形式
            EditBox.PropertyChanged += this.TextFieldItemAttrEditBoxPropertyChanged;
        }

        /// <summary>
        /// テキストのフォント色、フォント背景色の表示形式の変更通知
        /// </summary>
        protected void TextFieldItemAttrEditBoxPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // This fires on any property change of the EditBox, such as MaxLength, so the EditBox
            // element is written whenever one of its values is edited.
            EditBoxSpecified = true;
        }

        public bool ValidationCheck()
        {
            // This always returns true; EditBox errors are checked by
            // XMLTextFieldProfile.ValidationCheck instead.
            return true;
        }
    }
}
