/*
 * Holds a list box's item attributes, a ListBoxAttr and a ListDefaultValue, for XML output. Each
 * one is paired with a bool XxxSpecified flag that XmlSerializer checks before writing the
 * element. A flag is raised by the undoable setter, by the change handlers once
 * RegistXMLPropertyChangedEvents has attached them, or all at once by ChangeAllSpecified, which
 * also passes the same flag down into ListBox. The handlers stay attached to whichever child
 * instances existed when that call was made.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Xml.Serialization;
using CYBETO.FormDesigner.ViewModel;

namespace CYBETO.FormDesigner.Model.InputFormProfiles.ListBox
{
    /// <summary>
    /// リストボックスの属性クラス(&lt;ItemAttr&gt;)
    /// </summary>
    [Serializable]
    public class ListAttr : NotificationPropertyUndoRedo
    {
        #region インスタンス変数

        /// <summary>
        /// リスト属性
        /// </summary>
        private ListBoxAttr _ListBox;

        /// <summary>
        /// 初期値(選択されている選択肢の名前)
        /// </summary>
        private ListDefaultValue _DefaultValue;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ListAttr()
        {
            // Both children are created here so the getters never return null on a fresh instance,
            // since RegistXMLPropertyChangedEvents and ChangeAllSpecified use them without checks.
            // Assigning the fields directly leaves both Specified flags false.
            _ListBox = new ListBoxAttr();
            _DefaultValue = new ListDefaultValue();
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// 'ListBox'を出力するかどうか
        /// </summary>
        [XmlIgnore]
        public bool ListBoxSpecified { get; set; }

        /// <summary>
        /// 'DefaultValue'を出力するかどうか
        /// </summary>
        [XmlIgnore]
        public bool DefaultValueSpecified { get; set; }

        /// <summary>
        /// リスト属性
        /// </summary>
        [XmlElement("ListBox")]
        public ListBoxAttr ListBox
        {
            get { return _ListBox; }
            set
            {
                // The result is OR-ed into the flag, so this setter can raise ListBoxSpecified but
                // never lower it. The callback instead assigns the f it is handed outright, so it
                // can set the flag back to false as well as true.
                ListBoxSpecified |= SetPropertyWithUndo(
                    (v, c, f) =>
                    {
                        ListBoxSpecified = f;
                        SetProperty(ref _ListBox, v, nameof(ListBox));
                    },
                    ref _ListBox, value, ListBoxSpecified, nameof(ListBox));
            }
        }

        /// <summary>
        /// 初期値(選択されている選択肢の名前)
        /// </summary>
        [XmlElement("defaultValue")]
        public ListDefaultValue DefaultValue
        {
            get { return _DefaultValue; }
            set
            {
                DefaultValueSpecified |= SetPropertyWithUndo(
                    (v, c, f) =>
                    {
                        DefaultValueSpecified = f;
                        SetProperty(ref _DefaultValue, v, nameof(DefaultValue));
                    },
                    ref _DefaultValue, value, DefaultValueSpecified, nameof(DefaultValue));
            }
        }

        #endregion

        #region メソッド

        /// <summary>
        /// 全てのSpecifiedの設定
        /// </summary>
        /// <param name="changedFlag">設定するフラグ</param>
        public void ChangeAllSpecified(bool changedFlag)
        {
            ListBoxSpecified = changedFlag;
            DefaultValueSpecified = changedFlag;
            ListBox.ChangeAllSpecified(changedFlag);
        }

        /// <summary>
        /// XMLへ出力する為のプロパティ変更のモニタ開始
        /// </summary>
        public void RegistXMLPropertyChangedEvents()
        {
            // Handlers attach to the objects held right now. If ListBox or DefaultValue is later
            // replaced through its setter, changes in the new object no longer raise the flags
            // here. A second call attaches the handlers twice, which only repeats the same true
            // assignment.
            ListBox.PropertyChanged += ListAttrListBoxPropertyChanged;
            DefaultValue.ValueList.CollectionChanged += ListAttrDefaultValueCollectionChanged;
        }

        /// <summary>
        /// リスト属性の変更検知(XML出力用)
        /// </summary>
        protected void ListAttrListBoxPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ListBoxSpecified = true;
        }

        /// <summary>
        /// 初期値の変更検知(XML出力用)
        /// </summary>
        protected void ListAttrDefaultValueCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            DefaultValueSpecified = true;
        }

        #endregion
    }
}
