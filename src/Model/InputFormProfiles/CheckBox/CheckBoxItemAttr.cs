/*
 * Holds a check-box item's button settings, default value and value, and reads and writes them as
 * XML elements in the form namespace through reflection. Each setter calls SetPropertyWithUndo and
 * ORs the result into its matching Specified flag. WriteXml emits a property only when its flag is
 * true. ReadXml matches child element names to properties by their XmlElement names and assigns
 * the deserialized values through the setters, so values that are read also set their flags. After
 * RegistXMLPropertyChangedEvents, changes on the button keep DefaultValue in step with the checked
 * state, and that change is folded into the last undo step.
 */
using CYBETO.FormDesigner.Common.Helper;
using CYBETO.FormDesigner.ViewModel;
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace CYBETO.FormDesigner.Model.InputFormProfiles.CheckBox
{
    [Serializable]
    public class CheckBoxItemAttr : NotificationPropertyUndoRedo, IXmlSerializable
    {
        /// フォームXMLの名前空間
        private const string FormNamespace = CYBETO.FormDesigner.Common.Const.CommonConstXML.NamespaceURI;


        #region 公開プロパティ
        /// <summary>
        /// Cleared when ReadXml fails or when an element cannot be assigned. Nothing here sets it
        /// back to true.
        /// </summary>
        [XmlIgnore]
        public bool IsReadSuccess { get; protected set; } = true;

        /// チェックボタン関連属性
        private CheckBoxButton _CheckBoxButton;

        /// デフォルトの値関連属性
        private string _DefaultValue;

        /// 値
        private string _Value;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CheckBoxItemAttr()
        {
            // Starts with a new button, empty strings and all Specified flags false, so nothing is
            // written until a value is assigned or ChangeAllSpecified is called.
            _CheckBoxButton = new CheckBoxButton();
            _DefaultValue = "";
            _Value = "";
            ValueSpecified = false;
        }

        /// <summary>
        /// Valueタグ指定フラグ
        /// </summary>
        [XmlIgnore]
        public bool ValueSpecified { get; set; } = false;

        /// <summary>
        /// CheckBoxタグ指定フラグ
        /// </summary>
        [XmlIgnore]
        public bool CheckBoxButtonSpecified { get; set; } = false;

        /// <summary>
        /// defaultValueタグ指定フラグ
        /// </summary>
        [XmlIgnore]
        public bool DefaultValueSpecified { get; set; } = false;

        /// <summary>
        /// プロパティ:[CheckBox属性]
        /// </summary>
        [XmlElement("Button")]
        public CheckBoxButton CheckBoxButton
        {
            get
            {
                return _CheckBoxButton;
            }
            set
            {
                // SetPropertyWithUndo receives an action that restores both the value and the flag
                // on undo and redo. Because its result is OR'ed in, a flag that is already true is
                // never cleared through this setter.
                CheckBoxButtonSpecified |= SetPropertyWithUndo(
                    (v, c, f) =>
                    {
                        CheckBoxButtonSpecified = f;
                        SetProperty(ref _CheckBoxButton, v);
                    },
                    ref _CheckBoxButton, value, CheckBoxButtonSpecified);
            }
        }

        /// <summary>
        /// プロパティ:[CheckBoxデフォルトの値]
        /// </summary>
        [XmlElement("defaultValue")]
        public string DefaultValue
        {
            get
            {
                return _DefaultValue;
            }
            set
            {
                // Same undo and flag pattern as CheckBoxButton.
                DefaultValueSpecified |= SetPropertyWithUndo(
                    (v, c, f) =>
                    {
                        DefaultValueSpecified = f;
                        SetProperty(ref _DefaultValue, v);
                    },
                    ref _DefaultValue, value, DefaultValueSpecified);
            }
        }
        /// <summary>
        /// プロパティ:値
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
                ValueSpecified |= SetPropertyWithUndo(
                    (v, c, f) =>
                    {
                        ValueSpecified = f;
                        SetProperty(ref _Value, v);
                    },
                    ref _Value, value, ValueSpecified);
            }
        }
        #endregion

        #region 公開メソッド
        /// XML出力(指定した要素のみを出力する)
        public void WriteXml(XmlWriter writer)
        {
            // The "sv" prefix is bound to the form namespace for every element written.
            XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
            ns.Add("sv", FormNamespace);
            // Walks all public properties, including inherited ones. It skips properties marked
            // [XmlIgnore], those whose companion flag is false, and Value, so of this class's own
            // properties only Button and defaultValue can be written.
            foreach (var property in GetType().GetProperties())
            {
                if (property.IsDefined(typeof(XmlIgnoreAttribute), false))
                {
                    continue;
                }
                if (!IsIgnoreSpecified(property))
                {
                    continue;
                }
                if (property.Name == this.GetPropertyName(() => this.Value))
                {
                    continue;
                }
                // Each value is written under its XmlElement name in the form namespace, with a
                // serializer from XMLProfilesHelper for the value's runtime type.
                XmlRootAttribute root = new XmlRootAttribute();
                root.ElementName = GetElementName(property);
                root.Namespace = FormNamespace;
                // A property that is written must not hold null, because its runtime type selects
                // the serializer.
                var propertyValue = property.GetValue(this);
                XmlSerializer xs = XMLProfilesHelper.GetXmlSerializer(propertyValue.GetType(), root);
                xs.Serialize(writer, propertyValue, ns);
            }
        }

        /// <summary>
        /// プロパティに指定タグ指定フラグが設定されているかどうか
        /// </summary>
        private bool IsIgnoreSpecified(PropertyInfo propertyInfo)
        {
            // Returns true when the property should be written. It looks for a bool property named
            // after this property plus CommonConstants.XmlIgnoreSuffix and returns that flag. A
            // property whose own name contains the suffix, or that has no bool companion, always
            // counts as writable.
            if (propertyInfo == null)
            {
                return true;
            }
            string changedElementSuffix = CYBETO.FormDesigner.Common.Const.CommonConstants.XmlIgnoreSuffix;
            if (!propertyInfo.Name.Contains(changedElementSuffix))
            {
                PropertyInfo changedElementInfo = GetType().GetProperty(propertyInfo.Name + changedElementSuffix);
                if (changedElementInfo != null && changedElementInfo.PropertyType == typeof(bool))
                {
                    return (bool)changedElementInfo.GetValue(this);
                }
            }
            return true;
        }

        /// <summary>
        /// プロパティよりXMLタグを取得する
        /// </summary>
        private string GetElementName(PropertyInfo propertyInfo)
        {
            if (propertyInfo == null)
            {
                return string.Empty;
            }
            // Falls back to the property name when there is no XmlElementAttribute, and the first
            // such attribute found wins.
            string result = propertyInfo.Name;
            foreach (object attribute in propertyInfo.GetCustomAttributes(false))
            {
                XmlElementAttribute element = attribute as XmlElementAttribute;
                if (element != null)
                {
                    result = element.ElementName;
                    break;
                }
            }
            return result;
        }

        /// XMLスキーマ取得
        public XmlSchema GetSchema()
        {
            // Returning null is the usual IXmlSerializable answer when no schema is supplied.
            return null;
        }

        /// XML読み込み
        public void ReadXml(XmlReader reader)
        {
            try
            {
                // Emptiness is captured before ReadStartElement moves past the start tag. An empty
                // element then skips both the loop and ReadEndElement.
                bool isEmptyElement = reader.IsEmptyElement;
                reader.ReadStartElement();
                PropertyInfo[] readablePropertyInfo = GetType().GetProperties();
                while (!isEmptyElement && reader.NodeType != XmlNodeType.EndElement)
                {
                    // Text, whitespace and comments between elements are stepped over one node at
                    // a time.
                    if (reader.NodeType != XmlNodeType.Element)
                    {
                        reader.Read();
                        continue;
                    }
                    var tagName = reader.LocalName;
                    // XElement.ReadFrom consumes the whole element and leaves the reader on the
                    // next node, so no extra Read is needed.
                    XElement xElement = XElement.ReadFrom(reader) as XElement;
                    if (xElement == null)
                    {
                        continue;
                    }
                    // Every property whose element name equals the tag is assigned, including
                    // Value, which WriteXml never writes. Tags that match no property are dropped.
                    // A failed assignment stops reading at once, skips ReadEndElement and marks
                    // the read as unsuccessful.
                    foreach (PropertyInfo propertyInfo in readablePropertyInfo)
                    {
                        var attributeName = GetElementName(propertyInfo);
                        if (!tagName.Equals(attributeName))
                        {
                            continue;
                        }
                        if (!ReadFromXElement(xElement, attributeName, propertyInfo))
                        {
                            IsReadSuccess = false;
                            return;
                        }
                    }
                }
                if (!isEmptyElement)
                {
                    reader.ReadEndElement();
                }
            }
            catch
            {
                // An exception from the reader only clears IsReadSuccess and is not rethrown.
                IsReadSuccess = false;
            }
        }

        /// <summary>
        /// XMLを読み込み属性を更新する
        /// </summary>
        private bool ReadFromXElement(XElement xElement, string tagName, PropertyInfo property)
        {
            if (xElement == null || property == null)
            {
                return false;
            }
            // A property without a setter counts as a failure, which stops the whole ReadXml.
            if (!property.CanWrite)
            {
                return false;
            }
            try
            {
                // The element is turned back into text and deserialized into the property type,
                // using a root with the same name and namespace. The result goes through the
                // public setter, so it takes the undo and Specified-flag path.
                using (StringReader reader = new StringReader(xElement.ToString()))
                {
                    XmlRootAttribute root = new XmlRootAttribute();
                    root.ElementName = tagName;
                    root.Namespace = FormNamespace;
                    XmlSerializer xs = XMLProfilesHelper.GetXmlSerializer(property.PropertyType, root);
                    var result = xs.Deserialize(reader);
                    property.SetMethod?.Invoke(this, new[] { result });
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 指定要素出力フラグを操作する
        /// </summary>
        public void ChangeAllSpecified(bool changedFlag)
        {
            // ValueSpecified is always cleared, whatever changedFlag is, which matches WriteXml
            // leaving Value out. The button's own flags are then set by its ChangeAllSpecified.
            ValueSpecified = false;
            this.CheckBoxButtonSpecified = changedFlag;
            this.DefaultValueSpecified = changedFlag;
            this.CheckBoxButton.ChangeAllSpecified(changedFlag);
        }

        /// XML指定要素関連の通知プロパティ
        public void RegistXMLPropertyChangedEvents()
        {
            // Subscribes only to the button held at the time of the call. A button assigned later
            // through CheckBoxButton is not subscribed by this call.
            this.CheckBoxButton.PropertyChanged += CheckBoxItemAttrCheckBoxButtonPropertyChanged;
        }
        #endregion


        #region 自クラス用プライベート関数
        /// CheckBoxのボタン状態変更時の規定値の書き換え
        protected void CheckBoxItemAttrCheckBoxButtonPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any change on the button marks it as specified, even one that leaves DefaultValue
            // alone.
            CheckBoxButtonSpecified = true;
            CheckBoxButton attr = sender as CheckBoxButton;
            if (attr == null)
            {
                return;
            }
            // Checking sets DefaultValue to the button's NewValue, and unchecking sets it to "".
            // With NewValue "Yes", checking gives "Yes" and unchecking gives "".
            if (e.PropertyName == GetPropertyName(() => attr.IsCheckBoxChecked))
            {
                string v = "";
                if (attr.IsCheckBoxChecked)
                {
                    v = attr.NewValue;
                }
                // The undo command is pushed while _DefaultValue still holds the old value, and it
                // joins the last undo step so one undo reverts both the check and the default. The
                // direct SetProperty that follows adds no undo entry of its own.
                this.PushCommandAsPartOfLastUndo<string>(
                    (_v, c, f) => { DefaultValueSpecified |= SetProperty(ref _DefaultValue, _v); }, _DefaultValue, v);
                DefaultValueSpecified |= this.SetProperty(ref _DefaultValue, v);
            }

            // A new NewValue updates DefaultValue only while the box is checked. When the box is
            // unchecked, DefaultValue is left unchanged.
            if (e.PropertyName == GetPropertyName(() => attr.NewValue))
            {
                string v = attr.NewValue;
                if (attr.IsCheckBoxChecked)
                {
                    this.PushCommandAsPartOfLastUndo<string>(
                        (_v, c, f) => { DefaultValueSpecified |= SetProperty(ref _DefaultValue, _v); }, _DefaultValue, v);
                    DefaultValueSpecified |= this.SetProperty(ref _DefaultValue, v);
                }
            }
        }

        /// <summary>
        /// Always returns true, and no rules are checked.
        /// </summary>
        public bool ValidationCheck()
        {
            return true;
        }
        #endregion
    }
}
