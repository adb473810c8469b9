/*
 * Holds the list-box item of a form and maps it to and from XML through XmlSerializer attributes.
 * It owns two child objects: the item attributes (ListAttr) and the list of choices
 * (ListBoxChoices). Each has a companion Specified flag that decides whether it is written.
 * RegistXMLPropertyChangedEvents wires change notifications from both children and from each
 * choice. Edits then mark ItemAttr for output, and toggling a choice's selection is copied into
 * the default value list. After loading, LoadXmlAfterCorrection rebuilds the selection from that
 * list, and ValidationCheck applies the count, name and single-selection rules.
 */
using CYBETO.FormDesigner.Common.Const;
using CYBETO.FormDesigner.Model.InputFormProfiles.ListBox;
using CYBETO.FormDesigner.Properties;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;

namespace CYBETO.FormDesigner.Model.InputFormProfiles
{
    [Serializable]
    [XmlRoot(Namespace = CommonConstXML.NamespaceURI, ElementName = "InputForm")]
    public class XMLListBoxProfile : XMLCommonProfile
    {
        #region private field
        /// <summary>
        /// Backing fields, both created in the constructor, so a new profile starts with non-null
        /// attributes and choices.
        /// </summary>
        private ListAttr _ListAttr;
        private ListBoxChoices _ListBoxChoices;
        #endregion private field

        #region public field
        /// <summary>
        /// 編集時、表示用の画像
        /// </summary>
        [XmlIgnore]
        public override string ImageSource { get; protected set; } = "pack://application:,,,/SPFormDesigner;component/assets/Listbox.png";

        /// <summary>
        /// 追加ボタンに割り付けられた
        /// </summary>
        [XmlIgnore]
        public override CommonConstants.AddControlType AddControlType { get; protected set; } = CommonConstants.AddControlType.List;

        /// <summary>
        /// PropertyViewの枠タイトル
        /// javascriptは先頭が項目名であり、PropertyViewにも表示するのは項目名である。
        /// </summary>
        [XmlIgnore]
        public override string PropertyTitle { get; protected set; } = Resources.PropertyListbox;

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
        public override CommonConstXML.ProfileType Type { get; set; } = CommonConstXML.ProfileType.Box;
        #endregion public field

        #region public constructor
        /// <summary>
        /// constructor
        /// </summary>
        public XMLListBoxProfile()
        {
            this._ListAttr = new ListAttr();
            this._ListBoxChoices = new ListBoxChoices();
        }
        #endregion public constructor

        #region プロパティ
        #region ItemAttr
        /// <summary>
        /// XmlSerializer checks this flag before writing ListAttr as ItemAttr. It starts false and
        /// is raised by the setter, by ChangeAllSpecified and by ListBoxListAttrPropertyChanged.
        /// </summary>
        [XmlIgnore]
        public bool ListAttrSpecified { get; set; } = false;
        #endregion ItemAttr

        #region 項目子types
        /// <summary>
        /// 実際の子タイプ
        /// RadioButtonProfileによって0, 1, 2と数字扱いであり、CheckProfileと違いエイリアス不可
        /// </summary>
        [XmlElement("SubType")]
        public override CommonConstXML.SubType SubType { get; set; }
        #endregion 項目子types

        #region ListAttr
        /// <summary>
        /// ListAttr
        /// </summary>
        [XmlElement("ItemAttr")]
        public ListAttr ListAttr
        {
            get { return this._ListAttr; }
            set
            {
                // The returned bool is OR-ed in, so an assignment can raise ListAttrSpecified but
                // never lower it. The callback assigns the flag it is handed directly, so only
                // that path can set it back to false.
                this.ListAttrSpecified |= this.SetPropertyWithUndo(
                    (v, c, flag) =>
                    {
                        this.ListAttrSpecified = flag;
                        this.SetProperty(ref this._ListAttr, v, "ListAttr");
                    }
                    , ref this._ListAttr
                    , value
                    , this.ListAttrSpecified
                    , "ListAttr"
                );
            }
        }
        #endregion ListAttr

        #region 項目選択肢Items
        /// <summary>
        /// Starts true, so Choices is written by default. Only SetAllSpecifiedDelete sets it to
        /// false.
        /// </summary>
        [XmlIgnore]
        public bool ListBoxChoicesSpecified { get; set; } = true;

        /// <summary>
        /// 項目選択肢
        /// </summary>
        [XmlElement("Choices")]
        public ListBoxChoices ListBoxChoices
        {
            get { return this._ListBoxChoices; }
            set
            {
                // Passes false as the flag and drops the result, so replacing the choices never
                // touches ListBoxChoicesSpecified.
                this.SetPropertyWithUndo(
                    (v, c, flag) =>
                    {
                        this.SetProperty(ref this._ListBoxChoices, v, "ListBoxChoices");
                    }
                    , ref this._ListBoxChoices
                    , value
                    , false
                    , "ListBoxChoices"
                );
            }
        }

        #endregion 項目選択肢Items
        #endregion プロパティ

        #region メソッド
        #region 編集で使用する
        /// <summary>
        /// With no choices the result follows IsUpdate alone. With choices it is true when IsUpdate
        /// or IsAddNew is true. Example: IsAddNew true and IsUpdate false gives false on an empty
        /// list and true with one choice.
        /// </summary>
        public override bool IsEnabledViewer()
        {
            if (this.ListBoxChoices.BoxChoiceList.Count <= 0)
            {
                if (!this.IsUpdate)
                {
                    return false;
                }
                return true;
            }
            return this.IsUpdate == true || this.IsAddNew == true;
        }
        #endregion 編集で使用する

        #region init（子インスタンスのイベントリスト設定）
        /// <summary>
        /// Subscribes to the objects present at call time: ListAttr, its ListBox, ListBoxChoices
        /// and each existing choice. It therefore runs once the children are in place.
        /// </summary>
        public override void RegistXMLPropertyChangedEvents()
        {
            this.PropertyChanged += this.XMLPropertyChanged;
            // ItemAttr
            this.ListAttr.PropertyChanged += this.XMLPropertyChanged;
            this.ListAttr.PropertyChanged += this.ListBoxListAttrPropertyChanged;
            this.ListAttr.RegistXMLPropertyChangedEvents();
            this.ListAttr.ListBox.PropertyChanged += this.XMLPropertyChanged;
            this.ListAttr.ListBox.PropertyChanged += this.ListBoxListAttrPropertyChanged;

            // Action(下位のActionが操作された場合)
            this.ListBoxChoices.PropertyChanged += this.XMLPropertyChanged;
            this.ListBoxChoices.RegistXMLPropertyChangedEvents();
            foreach (var boxChoice in this.ListBoxChoices.BoxChoiceList)
            {
                if (boxChoice != null)
                {
                    // Removing before adding keeps each choice subscribed to
                    // ListChoicePropertyChanged at most once, even when
                    // BoxChoiceListCollectionChanged has already attached it.
                    boxChoice.PropertyChanged -= this.ListChoicePropertyChanged;
                    boxChoice.PropertyChanged += this.ListChoicePropertyChanged;
                }
            }
            this.ListBoxChoices.BoxChoiceList.CollectionChanged += this.BoxChoiceListCollectionChanged;
            this.ListBoxChoices.BoxChoiceList.CollectionChanged += this.XMLCollectionChanged;
            this.RegistXMLCollectionsPropertyChangedEvents(this.ListBoxChoices.BoxChoiceList);
            // base
            base.RegistXMLPropertyChangedEvents();
            // 親Collectionが操作された場合は、Viewerを更新する必要がある
            this.ListBoxChoices.BoxChoiceList.CollectionChanged += this.XMLCollectionChangedWithRegistUndoRedo<ListBoxChoice>;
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
            // List elements are flagged for output whatever changedFlag is, and their children's
            // flags limit what is written. Example: ChangeAllSpecified(false) still sets
            // ListAttrSpecified and the children's flags to true. ListBoxChoicesSpecified is left
            // as it is.
            var backupFlag = changedFlag;
            changedFlag = true; // リストは右クリックで操作するので、集合Elementについては常に出力する。その代わり子要素のspecified属性で抑制する
            this.ListAttrSpecified = changedFlag;
            this.ListAttr.ChangeAllSpecified(changedFlag);
            this.ListBoxChoices.ChangeAllSpecified(changedFlag);

            // The caller's value is restored so the base class's flags follow changedFlag and not
            // the forced true.
            changedFlag = backupFlag;
            base.ChangeAllSpecified(changedFlag);
            // 親のChangeAllSpacifiedをやると、specifiedが1になってしまうので戻す
        }
        #endregion ChangeAllSpecified

        #region SetAllSpecifiedDelete
        /// <summary>
        /// Clears the base flags, then the Choices flag and the flags inside the choices. A later
        /// write then omits the Choices element.
        /// </summary>
        public override void SetAllSpecifiedDelete()
        {
            base.SetAllSpecifiedDelete();
            this.ListBoxChoicesSpecified = false;
            this.ListBoxChoices.SetAllSpecifiedDelete();
        }
        #endregion SetAllSpecifiedDelete
        #endregion メソッド

        #region イベントハンドラ

        #region init
        #region Event Handler

        /// <summary>
        /// リストAttrの操作時にリストが変更された
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ListBoxListAttrPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Raised for changes on ListAttr and on its ListBox. It only ever sets the flag, never
            // clears it.
            this.ListAttrSpecified = true;
        }
        #endregion Event Handler
        #endregion init

        #region リストの要素が追加された
        /// <summary>
        /// Detaches the selection handler from removed choices and attaches it to added ones,
        /// skipping entries that are not ListBoxChoice. A Move reports the item in both lists and
        /// ends with one subscription.
        /// </summary>
        private void BoxChoiceListCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // 削除
            if (e.OldItems != null)
            {
                foreach (var old in e.OldItems)
                {
                    var boxChoice = old as ListBoxChoice;
                    if (boxChoice != null)
                    {
                        boxChoice.PropertyChanged -= this.ListChoicePropertyChanged;
                    }
                }
            }

            // 追加
            if (e.NewItems != null)
            {
                foreach (var add in e.NewItems)
                {
                    var boxChoice = add as ListBoxChoice;
                    if (boxChoice != null)
                    {
                        boxChoice.PropertyChanged += this.ListChoicePropertyChanged;
                    }
                }
            }
        }

        /// <summary>
        /// Reacts only to IsSelected. It passes the choice's Name and new state to
        /// DefaultValue.UpdateValueList, so ListAttr's default value follows the selection.
        /// </summary>
        private void ListChoicePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var boxChoice = sender as ListBoxChoice;
            if (boxChoice == null)
            {
                return;
            }
            else
            {
                if (e.PropertyName == "IsSelected")
                {
                    // jsファイルの項目を更新
                    this.ListAttr.DefaultValue.UpdateValueList(boxChoice.Name, boxChoice.IsSelected);
                }
            }
        }
        #endregion リストの要素が追加された

        /// <summary>
        /// 選択状態のボックスを取ってくる
        /// </summary>
        public IEnumerable<ListBoxChoice> GetSelectedChoices()
        {
            // A deferred query, so each Count() call re-reads the current selection.
            return this.ListBoxChoices.BoxChoiceList.Where((choice) => choice.IsSelected);
        }

        /// <summary>
        /// xmlを読んだ状態では表示が復元できないので、さらに情報を復元する
        /// </summary>
        public override void LoadXmlAfterCorrection()
        {
            // Only when no choice is selected after loading, each choice whose Name is in
            // DefaultValue.ValueList is marked selected. Example: for choices A, B, C with
            // ValueList holding B, only B becomes selected.
            base.LoadXmlAfterCorrection();
            if (this.GetSelectedChoices().Count() <= 0)
            {
                // xmlのValueからBoxChoiceを検索する
                var choices = this.ListBoxChoices.BoxChoiceList.Where((choice) => this.ListAttr.DefaultValue.ValueList.Contains(choice.Name));
                if (choices.Count() > 0)
                {
                    foreach (var c in choices)
                    {
                        c.IsSelected = true;
                    }
                }
            }
        }

        /// <summary>
        /// Checks base rules, then names, then selection, and stops at the first failure.
        /// IsReadSuccess is set to the returned value.
        /// </summary>
        public override bool ValidationCheck()
        {
            if (!base.ValidationCheck())
            {
                this.IsReadSuccess = false;
                return this.IsReadSuccess;
            }
            if (!this.IsValidationName())
            {
                this.IsReadSuccess = false;
                return this.IsReadSuccess;
            }
            // More than one selected choice fails unless the list box is multi-select.
            if (this.GetSelectedChoices().Count() > 1 && this.ListAttr.ListBox.IsMultiSelect == false)
            {
                this.IsReadSuccess = false;
                return this.IsReadSuccess;
            }
            this.IsReadSuccess = true;
            return true;
        }

        /// <summary>
        /// Fails on more than MaxListCount choices, on a null entry, on a name longer than
        /// MaximumMaxLength, or on repeated names.
        /// </summary>
        private bool IsValidationName()
        {
            var listCount = this.ListBoxChoices.BoxChoiceList.Count;
            if (listCount > CommonConstants.MaxListCount)
            {
                return false;
            }
            var boxnames = new HashSet<string>();
            foreach (var choice in this.ListBoxChoices.BoxChoiceList)
            {
                if (choice == null)
                {
                    return false;
                }

                if (choice.Name.Length > CommonConstants.MaximumMaxLength)
                {
                    return false;
                }
                boxnames.Add(choice.Name);
            }
            // Example: names A, B, A give a set of 2 against a count of 3, so the check fails.
            if (boxnames.Count != listCount)
            {
                return false;
            }
            return true;
        }
        #endregion イベントハンドラ
    }
}
