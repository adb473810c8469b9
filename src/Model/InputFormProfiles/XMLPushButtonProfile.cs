/*
 * Holds a push-button form item whose XML is read and written by hand through IXmlSerializable.
 * ReadXml walks the child elements. It sends Actions to ReadAction, which picks a concrete action
 * class from each Action's ActionType value, and sets every other element on the matching property
 * by reflection. WriteXml walks the public properties, skips those marked XmlIgnore or whose
 * companion flag is false, and writes Actions as a wrapper with one Action element per item. Event
 * handlers and the constructor's collection handler raise the ItemAttr and Actions flags as edits
 * happen, and ValidationCheck covers base rules, each action and the caption length.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using CYBETO.FormDesigner.Common.Const;
using CYBETO.FormDesigner.Common.Helper;
using CYBETO.FormDesigner.Model.InputFormProfiles.PushButton;
using CYBETO.FormDesigner.Properties;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace CYBETO.FormDesigner.Model.InputFormProfiles
{
    [Serializable]
    [XmlRoot(Namespace = CommonConstXML.NamespaceURI, ElementName = "InputForm")]
    public class XMLPushButtonProfile : XMLCommonProfile, IXmlSerializable
    {
        #region private field
        /// <summary>
        /// Backing fields created in the constructor. The collection gets its CollectionChanged
        /// handler there.
        /// </summary>
        private PushButtonItemAttr _PushButtonItemAttr;
        private ObservableCollection<PushActionBase> _Actions;
        #endregion private field

        #region public field
        /// <summary>
        /// 編集時、表示用の画像
        /// </summary>
        [XmlIgnore]
        public override string ImageSource { get; protected set; } = "pack://application:,,,/SPFormDesigner;component/assets/Pushbutton.png";

        /// <summary>
        /// 追加ボタンに割り付けられた
        /// </summary>
        [XmlIgnore]
        public override CommonConstants.AddControlType AddControlType { get; protected set; } = CommonConstants.AddControlType.Push;

        /// <summary>
        /// PropertyViewの枠タイトル
        /// javascriptは先頭が項目名であり、PropertyViewにも表示するのは項目名である。
        /// </summary>
        [XmlIgnore]
        public override string PropertyTitle { get; protected set; } = Resources.PropertyPushbutton;

        /// <summary>
        /// 種類
        /// 0:PushButton
        /// 1:CheckBox
        /// 2:RadioButton
        /// 3:Label
        /// 4:TextBox
        /// 5:ComboBox
        /// 6:兼AddButton
        /// </summary>
        [XmlElement("Type")]
        public override CommonConstXML.ProfileType Type { get; set; } = CommonConstXML.ProfileType.Button;
        #endregion public field

        #region public constructor
        /// <summary>
        /// constructor
        /// </summary>
        public XMLPushButtonProfile()
        {
            this._PushButtonItemAttr = new PushButtonItemAttr();
            this._Actions = new ObservableCollection<PushActionBase>();
            // Attached at construction, so the Clear and Add calls in ReadAction already pass
            // through Actions_CollectionChanged.
            this.Actions.CollectionChanged += this.Actions_CollectionChanged;
        }

        /// <summary>
        /// Keeps ActionsSpecified in line with the collection. It handles a new item and an
        /// existing one differently.
        /// </summary>
        private void Actions_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            var actions = sender as ObservableCollection<PushActionBase>;
            if (actions == null)
            {
                return;
            }
            // For a new item the flag simply follows whether any action exists, so emptying the
            // list lowers it again.
            if (this.IsAddNew == true)
            {
                //新規追加
                this.ActionsSpecified = actions.Count > 0;
            } else
            {
                // For an existing item the flag is raised when any action reports something to
                // output, and it is never lowered here. Example: flag false and one action with
                // output gives true. Removing that action later leaves it true.
                var hasActions = false;
                foreach (var action in actions)
                {
                    hasActions |= action.IsThereElementToOutput();
                }
                if (!this.ActionsSpecified)
                {
                    this.ActionsSpecified = hasActions;
                }
            }
        }
        #endregion public constructor

        #region プロパティ
        #region PushButtonItemAttr
        [XmlIgnore]
        public bool PushButtonItemAttrSpecified { get; set; } = false;
        #endregion PushButtonItemAttr

        /// <summary>
        /// Actionがあるかどうか
        /// javascriptに出力するかどうかのフラグ代わりでもある
        /// </summary>
        [XmlIgnore]
        public bool ActionsSpecified { get; set; } = false;

        #region 項目子types
        /// <summary>
        /// 実際の子タイプ
        /// RadioButtonProfileによって0, 1, 2と数字扱いであり、CheckProfileと違いエイリアス不可
        /// </summary>
        [XmlElement("SubType")]
        public override CommonConstXML.SubType SubType { get; set; }
        #endregion 項目子types

        #region Item
        /// <summary>
        /// GetElementName reads this attribute, so both ReadXml and WriteXml use ItemAttr as the
        /// element name for this property.
        /// </summary>
        [XmlElement("ItemAttr")]
        public PushButtonItemAttr PushButtonItemAttr
        {
            get { return this._PushButtonItemAttr; }
            set
            {
                // The same OR pattern as Actions: an assignment can only raise the flag, while the
                // callback sets it to the flag it is given.
                this.PushButtonItemAttrSpecified |= this.SetPropertyWithUndo(
                    (v, c, flag) =>
                    {
                        this.PushButtonItemAttrSpecified = flag;
                        this.SetProperty(ref this._PushButtonItemAttr, v, "PushButtonItemAttr");
                    }
                    , ref this._PushButtonItemAttr
                    , value
                    , this.PushButtonItemAttrSpecified
                    , "PushButtonItemAttr"
                );
            }
        }
        #endregion Item

        #region Actions
         /// <summary>
        /// Actions
        /// </summary>
        [XmlArray("Actions")]
        [XmlArrayItem("Action")]
        public ObservableCollection<PushActionBase> Actions
        {
            get { return this._Actions; }
            set
            {
                this.ActionsSpecified |= this.SetPropertyWithUndo(
                    (v, c, flag) =>
                    {
                        this.ActionsSpecified = flag;
                        this.SetProperty(ref this._Actions, v, "Actions");
                    }
                    , ref this._Actions
                    , value
                    , this.ActionsSpecified
                    , "Actions"
                );
            }
        }

        #endregion Actions
        #endregion プロパティ

        #region メソッド
        #region IXmlSerializable
        #region IXmlSerializable 読み込み
        /// <summary>
        /// IXmlSerializable, ISerializable, ISerializableを使用する場合はクラスにXmlSerializerAttributeを適用しない。
        /// 適用すると2重構造になり、stackoverflowする。
        /// </summary>
        /// <returns></returns>
        public XmlSchema GetSchema()
        {
            // Returning null is the usual IXmlSerializable answer when no schema is supplied.
            return null;
        }

        #region ReadXml
        /// <param name="reader"></param>
        public void ReadXml(XmlReader reader)
        {
            // Any exception ends the read with IsReadSuccess false instead of propagating to the
            // caller.
            try
            {
                // Captured before ReadStartElement moves the reader. For an empty InputForm
                // element, the loop and ReadEndElement are both skipped.
                var isEmptyElement = reader.IsEmptyElement;
                reader.ReadStartElement();
                // Read once and matched by element name for every child element.
                var properties = this.GetType().GetProperties();
                while (!isEmptyElement && reader.NodeType != XmlNodeType.EndElement)
                {
                    // Whitespace, comments and other non-element nodes are stepped over.
                    if (reader.NodeType != XmlNodeType.Element)
                    {
                        reader.Read();
                        continue;
                    }
                    //以下、リフレクションで設定する
                    var elementName = reader.LocalName;
                    // ReadFrom consumes the whole child element and leaves the reader after it, so
                    // the loop advances without an explicit Read.
                    var xElement = XNode.ReadFrom(reader) as XElement;
                    if (xElement != null)
                    {
                        // Actions holds items of several action classes and cannot be read as one
                        // property type, so it goes to ReadAction.
                        if ("Actions".Equals(elementName))
                        {
                            // A failed Actions read stops the whole read, so elements after
                            // Actions are not applied.
                            if (!this.ReadAction(xElement))
                            {
                                this.IsReadSuccess = false;
                                    return;
                            }
                            continue;
                        }

                        // 通常の項目
                        foreach (var property in properties)
                        {
                            // Every property whose element name matches is set. Elements that
                            // match no property are ignored. A matching property that cannot be
                            // read or written fails the whole read.
                            var tagName = this.GetElementName(property);
                            if (elementName.Equals(tagName) && !this.ReadFromXElement(xElement, tagName, property))
                            {
                                this.IsReadSuccess = false;
                                return;
                            }
                        }
                    }
                }
                // Consumes the closing InputForm tag so the caller's reader continues after this
                // element.
                if (!isEmptyElement)
                {
                    reader.ReadEndElement();
                }
            }
            catch (Exception)
            {
                this.IsReadSuccess = false;
                return;
            }
        }
        #endregion ReadXml
        /// <summary>
        /// Actions内のすべてのActionを読みこむ
        /// </summary>
        /// <param name="xElement"></param>
        /// <returns></returns>
        private bool ReadAction(XElement xElement)
        {
            // An empty or missing Actions element succeeds without clearing, so the current
            // actions are kept.
            if (xElement?.FirstNode == null)
            {
                return true;
            }
            // Loaded actions replace the existing ones rather than being appended.
            this.Actions.Clear();
            // Only Action children in the common namespace are read. Other children are ignored.
            foreach (var actionElement in xElement.Elements(XName.Get("Action", CommonConstXML.NamespaceURI)))
            {
                // An Action whose type cannot be decided fails the read, and the actions already
                // added stay in the collection.
                var actiontype = this.GetActionType(actionElement);
                if (actiontype == null)
                {
                    return false;
                }

                try
                {
                    // The root override lets a serializer for the concrete action class accept an
                    // element named Action in the common namespace, where it would otherwise
                    // expect its type's own root.
                    var root = new XmlRootAttribute();
                    root.ElementName = "Action";
                    root.Namespace = CommonConstXML.NamespaceURI;
                    var xmlSerializer = XMLProfilesHelper.GetXmlSerializer(actiontype, root);
                    using (var stringReader = new StringReader(actionElement.ToString()))
                    {
                        var action = (PushActionBase)xmlSerializer.Deserialize(stringReader);
                        // Adding first raises the collection handler before
                        // ChangeAllSpecified(false) resets the action's flags. LoadedInitialize
                        // then runs last on the fully set up action.
                        this.Actions.Add(action);
                        action.ChangeAllSpecified(false);
                        action.LoadedInitialize();
                    }
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return true;
        }

        private Type GetActionType(XElement actionElement)
        {
            try
            {
                // Reads the text of the ActionType child. A missing child or non-numeric text
                // yields null, as does any value not listed below.
                const string ns = CommonConstXML.NamespaceURI;
                XNamespace namespaces = ns;
                var strActionType = actionElement?.Element(namespaces + "ActionType")?.Value;
                int actionType = 0;

                if (strActionType == null || !Int32.TryParse(strActionType, out actionType))
                {
                    return null;
                }
                // ResetForm and SubmitForm share one class, as do GoTo and GoToR, so two codes can
                // map to the same type.
                if (actionType == (int)CommonConstXML.ButtonActionTypes.ResetForm || actionType == (int)CommonConstXML.ButtonActionTypes.SubmitForm)
                {
                    return typeof(SubmitFormAction);
                }
                if (actionType == (int)CommonConstXML.ButtonActionTypes.GoTo || actionType == (int)CommonConstXML.ButtonActionTypes.GoToR)
                {
                    return typeof(GoToAction);
                }
                if (actionType == (int)CommonConstXML.ButtonActionTypes.URI)
                {
                    return typeof(URIAction);
                }
                if (actionType == (int)CommonConstXML.ButtonActionTypes.Named)
                {
                    return typeof(NamedAction);
                }
            }
            catch
            {
                return null;
            }
            return null;
        }

        /// <summary>
        /// XElementからプロパティを読みこみ
        /// </summary>
        /// <param name="xElement"></param>
        /// <param name="tagName"></param>
        /// <param name="property"></param>
        private bool ReadFromXElement(XElement xElement, string tagName, PropertyInfo property)
        {
            // Null inputs and properties without a setter return false, which aborts ReadXml for
            // the whole profile.
            if (xElement == null || property == null)
            {
                return false;
            }
            if (!property.CanWrite)
            {
                return false;
            }

            try
            {
                // The element is turned back into text and deserialized with a root named after
                // the tag, so the property's type accepts that element name.
                using (var stringReader = new StringReader(xElement.ToString()))
                {
                    var root = new XmlRootAttribute();
                    root.ElementName = tagName;
                    root.Namespace = CommonConstXML.NamespaceURI;
                    var xmlSerializer = XMLProfilesHelper.GetXmlSerializer(property.PropertyType, root);
                    var setValue = xmlSerializer.Deserialize(stringReader);
                    // Assigning through the setter means any logic in it runs, such as raising the
                    // matching Specified flag.
                    property.SetMethod?.Invoke(this, new object[] { setValue });
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion IXmlSerializable 読み込み

        #region IXmlSerializable 書き込み
        #region WriteXml（Profile出力）
        /// <param name="writer"></param>
        public void WriteXml(XmlWriter writer)
        {
            // Every nested write uses prefix sv for the common namespace.
            var xmlSerializerNamespaces = new XmlSerializerNamespaces();
            xmlSerializerNamespaces.Add("sv", CommonConstXML.NamespaceURI);
            foreach (var item in GetType().GetProperties())
            {
                // A property is skipped when marked XmlIgnore or when IsIgnoreSpecified finds a
                // companion flag that is false. The flag properties themselves carry XmlIgnore, so
                // they are never written.
                if (item.IsDefined(typeof(XmlIgnoreAttribute), false) || !this.IsIgnoreSpecified(item))
                {
                    continue;   //出力対象にならない
                }
                // A property named ActionType is never written by this method, even without
                // XmlIgnore.
                if (item.Name.Equals("ActionType"))
                {
                    continue;   //右クリックのメニュー操作でのみ影響してよいプロパティ
                }
                if (item.Name.Equals("Actions"))
                {
                    this.WriteActions(item, writer, xmlSerializerNamespaces);
                    continue;
                }
                    // 通常出力
                XmlRootAttribute root = new XmlRootAttribute();
                // The element name comes from the XmlElement attribute when present, matching what
                // ReadXml expects. The serializer is chosen from the runtime type of the value.
                root.ElementName = this.GetElementName(item);
                root.Namespace = CommonConstXML.NamespaceURI;
                var setValue = item.GetValue(this);
                var xmlSerializer = XMLProfilesHelper.GetXmlSerializer(setValue.GetType(), root);
                xmlSerializer.Serialize(writer, setValue, xmlSerializerNamespaces);
            }
        }

        /// <summary>
        /// IsSpecifiedまたはhasActionにて、出力してもいいのか？をきめる
        /// </summary>
        /// <param name="propertyInfo"></param>
        /// <returns></returns>
        private bool IsIgnoreSpecified(PropertyInfo propertyInfo)
        {
            // Returns true when the property may be written. That holds for null, for names that
            // contain the suffix, and for properties without a bool companion. Otherwise the
            // companion's value decides. Example: PushButtonItemAttr is written only when its
            // companion, named with CommonConstants.XmlIgnoreSuffix appended, is true.
            if (propertyInfo == null)
            {
                return true;
            }
            var vName = propertyInfo.Name;
            if (!vName.Contains(CommonConstants.XmlIgnoreSuffix))
            {
                var specifiedProp = this.GetType().GetProperty(vName + CommonConstants.XmlIgnoreSuffix);
                if (specifiedProp != null && specifiedProp.PropertyType == typeof(bool))
                {
                    return (bool)specifiedProp.GetValue(this);
                }
            }
            return true;
        }

        /// <summary>
        /// PropertyInfoからElementNameを取得する。ついでに現状のXML書き出しで決められている大文字小文字を反映させる。
        /// </summary>
        /// <param name="propertyInfo"></param>
        /// <returns></returns>
        private string GetElementName(PropertyInfo propertyInfo)
        {
            // Returns the name from the first XmlElement attribute found, else the property name.
            // Example: PushButtonItemAttr maps to ItemAttr, and SubType stays SubType.
            if (propertyInfo == null)
            {
                return string.Empty;
            }
            var elementName = propertyInfo.Name;

            object[] attributes = propertyInfo.GetCustomAttributes(false);
            foreach (var attribute in attributes)
            {
                if (attribute is XmlElementAttribute)
                {
                    elementName = (attribute as XmlElementAttribute).ElementName;
                    break;
                }
            }
            return elementName;
        }

        private void WriteActions(PropertyInfo item, XmlWriter writer, XmlSerializerNamespaces xmlSerializerNamespaces)
        {
            String arrayRoot = item.Name;
            String arrayItem = item.Name;
            // Both names are overwritten from the XmlArray and XmlArrayItem attributes. For
            // Actions this gives an Actions wrapper holding Action items.
            this.GetArrayElementName(item, out arrayRoot, out arrayItem);

            writer.WriteStartElement(arrayRoot, CommonConstXML.NamespaceURI);
            var actions = item.GetValue(this) as ObservableCollection<PushActionBase>;
            var root = new XmlRootAttribute();
            root.ElementName = arrayItem;
            root.Namespace = CommonConstXML.NamespaceURI;
            foreach (var action in actions)
            {
                // Each action is serialized with its own runtime class under the shared Action
                // root. ReadAction later tells them apart only by their ActionType child.
                var xmlSerializer = XMLProfilesHelper.GetXmlSerializer(action.GetType(), root);
                xmlSerializer.Serialize(writer, action, xmlSerializerNamespaces);
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Defaults both names to the property name, then lets XmlArray set the wrapper name and
        /// XmlArrayItem set the item name.
        /// </summary>
        private void GetArrayElementName(PropertyInfo item, out string arrayRoot, out string arrayItem)
        {
            // 配列の場合の、rootタグとItemタグをもとめる
            arrayRoot = item.Name;
            arrayItem = item.Name;
            foreach (var attribute in item.GetCustomAttributes(false))
            {
                if (attribute is XmlArrayAttribute)
                {
                    arrayRoot = (attribute as XmlArrayAttribute).ElementName;
                }
                else if (attribute is XmlArrayItemAttribute)
                {
                    arrayItem = (attribute as XmlArrayItemAttribute).ElementName;
                }
            }
        }
        #endregion WriteXml（Profile出力）
        #endregion IXmlSerializable 書き込み
        #endregion IXmlSerializable

        #region init（子インスタンスのイベントリスト設定）
        /// <summary>
        /// Subscribes to the objects present at call time: the item attributes, their PushButton,
        /// the Actions collection and each existing action. It runs after those are in place.
        /// </summary>
        public override void RegistXMLPropertyChangedEvents()
        {
            this.PropertyChanged += this.XMLPropertyChanged;
            // ItemAttr
            this.PushButtonItemAttr.PropertyChanged += this.XMLPropertyChanged;
            // Changes on the item attributes or on their PushButton mark ItemAttr for output.
            this.PushButtonItemAttr.PropertyChanged += this.PushButtonPushButtonItemAttrPropertyChanged;

            this.PushButtonItemAttr.RegistXMLPropertyChangedEvents();
            this.PushButtonItemAttr.PushButton.PropertyChanged += this.XMLPropertyChanged;
            this.PushButtonItemAttr.PushButton.PropertyChanged += this.PushButtonPushButtonItemAttrPropertyChanged;

            // Action(下位のActionが操作された場合)
            this.Actions.CollectionChanged += this.XMLCollectionChanged;

            foreach (var action in this.Actions)
            {
                if (action != null)
                {
                    // Actions present now mark Actions for output whenever one of them changes.
                    action.PropertyChanged += this.PushButtonActionsPropertyChanged;
                }
            }
            this.RegistXMLCollectionsPropertyChangedEvents(this.Actions);
            // base
            base.RegistXMLPropertyChangedEvents();
            // 親Collectionが操作された場合は、Viewerを更新する必要がある
            this._Actions.CollectionChanged += this.XMLCollectionChangedWithRegistUndoRedo<PushActionBase>;
        }
        #endregion init（子インスタンスのイベントリスト設定）

        #region ChangeAllSpecified
        /// <summary>
        /// jsを新たに作るときやjsを編集してjsを作る場合はすべて1にすべきであるが、
        /// javascriptで迷惑かけるのも申し訳ないので、記述必須項目のみspecified = true
        /// </summary>
        /// <param name="changedFlag"></param>
        public override void ChangeAllSpecified(bool changedFlag)
        {
            var backupFlag = changedFlag;
            changedFlag = true; // リストは右クリックで操作するので、集合Elementについては常に出力する。その代わり子要素のspecified属性で抑制する
            // The item attributes are flagged regardless of changedFlag. Actions are flagged only
            // when at least one exists. Example: ChangeAllSpecified(false) with no actions sets
            // PushButtonItemAttrSpecified true and ActionsSpecified false, and passes false to the
            // base.
            this.PushButtonItemAttrSpecified = changedFlag;
            this.PushButtonItemAttr.ChangeAllSpecified(changedFlag);
            this.ActionsSpecified = changedFlag && this.Actions.Count > 0;
            foreach (PushActionBase action in this.Actions)
            {
                action.ChangeAllSpecified(changedFlag);
            }

            // The caller's value is restored so the base class's flags follow changedFlag and not
            // the forced true.
            changedFlag = backupFlag;
            base.ChangeAllSpecified(changedFlag);
            // 親のChangeAllSpacifiedをやると、specifiedが1になってしまうので戻す
        }
        #endregion ChangeAllSpecified
        #endregion メソッド

        #region イベントハンドラ

        #region init
        #region Event Handler

        /// <summary>
        /// ボタンのパラメータを直接操作した場合
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void PushButtonPushButtonItemAttrPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only raises the flag, never clears it.
            this.PushButtonItemAttrSpecified = true;
        }

        /// <summary>
        /// アクションを直接操作した場合
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void PushButtonActionsPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any reported change on a subscribed action flags Actions for output.
            this.ActionsSpecified = true;
        }

        #endregion Event Handler
        #endregion init
        #endregion イベントハンドラ

        /// <summary>
        /// Checks in order the base rules, each action, and then the caption length, stopping at
        /// the first failure. IsReadSuccess always ends up equal to the returned value.
        /// </summary>
        public override bool ValidationCheck()
        {
            if (!base.ValidationCheck())
            {
                this.IsReadSuccess = false;
                return false;
            }
            if (!this.ValidationCheckInActions())
            {
                this.IsReadSuccess = false;
                return false;
            }

            // Captions longer than MaxInputButtonCaptionLength fail validation.
            if (this.PushButtonItemAttr.PushButton.Caption.Length > CommonConstants.MaxInputButtonCaptionLength)
            {
                this.IsReadSuccess = false;
                return false;
            }

            this.IsReadSuccess = true;
            return true;
        }

        /// <summary>
        /// Stops at the first action that fails. An empty collection passes.
        /// </summary>
        private bool ValidationCheckInActions()
        {
            foreach (PushActionBase av in this.Actions)
            {
                if (!av.ValidationCheck())
                {
                    return false;
                }
            }
            return true;
        }

    }
}
