/*
 * Defines the XML shape of a page's tab order for XmlSerializer. A TabOrder root carries a Page
 * attribute and holds one Field element per field, each with a Name attribute and Values groups
 * that hold Value strings.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;

namespace CYBETO.FormDesigner.Sources.Model.InputFormProfiles
{
    /// <summary>
    /// ラジオボタンクラスとして使用する
    /// </summary>
    [Serializable]
    public class XMLRadioValue
    {
        /// <summary>
        /// XmlElement on a collection writes each item as its own Value element with no wrapping
        /// element. The same applies to Values and Field below.
        /// </summary>
        [XmlElement("Value")]
        public ObservableCollection<string> xmlTabOrderListValueList;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public XMLRadioValue()
        {
            xmlTabOrderListValueList = new ObservableCollection<string>();
        }
    }

    /// <summary>
    /// コントロールのタブオーダーのクラス
    /// </summary>
    [Serializable]
    public class XMLTabOrder
    {
        /// <summary>
        /// The constructor leaves this list null, unlike the other two collections, so it stays
        /// null until it is assigned or created when Values elements are deserialized.
        /// </summary>
        [XmlElement("Values")]
        public ObservableCollection<XMLRadioValue> xmlTabOrderListValuesList;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public XMLTabOrder()
        {
        }

        [XmlAttribute("Name")]
        public String TabFieldName { get; set; }
    }

    /// <summary>
    /// タブオーダーのプロファイルクラス
    /// </summary>
    [XmlRoot(Namespace = global::CYBETO.FormDesigner.Common.Const.CommonConstXML.TabOrderNamespaceURI, ElementName = "TabOrder")]
    [Serializable]
    public class XMLTabOrderProfile
    {
        [XmlElement("Field")]
        public ObservableCollection<XMLTabOrder> xmlTabOrderList;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public XMLTabOrderProfile()
        {
            xmlTabOrderList = new ObservableCollection<XMLTabOrder>();
        }

        [XmlAttribute]
        public int Page { get; set; }
    }
}
