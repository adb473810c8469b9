/*
 * Models a combo-box input form item that is serialized as an XML InputForm element holding an
 * item-attribute block (ItemAttr) and a list of choices (Choices). The Specified flags record
 * whether each block has changed, and edits reach them through two paths: the undo-aware property
 * setters, and the change handlers that RegistXMLPropertyChangedEvents attaches to the profile,
 * its attribute block, the block's list box and each choice. Switching the list box's IsAllowEdit
 * flips SubType between Combo and ComboEdit. After loading, LoadXmlAfterCorrection selects the
 * choice matching the default value. ValidationCheck then rejects bad choice lists and multiple
 * selections.
 */
using CYBETO.FormDesigner.Common.Const;
using CYBETO.FormDesigner.Model.InputFormProfiles.ComboBox;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;

namespace CYBETO.FormDesigner.Model.InputFormProfiles
{
    /// <summary>
    /// コンボボックス
    /// </summary>
    [System.Serializable()]
    [XmlRoot(Namespace = CommonConstXML.NamespaceURI, ElementName = "InputForm")]
    public class XMLComboBoxProfile : XMLCommonProfile
    {
        /// <summary>
        /// ComboItemAttr変数
        /// </summary>
        private ComboItemAttr _ComboItemAttr;
        /// <summary>
        /// ComboChoices変数
        /// </summary>
        private ComboChoices _ComboChoices;

        /// <summary>
        /// ComboChoicesSpecified
        /// </summary>
        [XmlIgnore]
        public bool ComboChoicesSpecified { get; set; } = true;

        /// <summary>
        /// ImageSource
        /// </summary>
        [XmlIgnore]
        public override string ImageSource { get; protected set; } = "pack://application:,,,/SPFormDesigner;component/assets/Combobox.png";

        /// <summary>
        /// AddControlType
        /// </summary>
        [XmlIgnore]
        public override CommonConstants.AddControlType AddControlType { get; protected set; } = CommonConstants.AddControlType.Combo;

        /// <summary>
        /// PropertyTitle
        /// </summary>
        [XmlIgnore]
        public override string PropertyTitle { get; protected set; } = Properties.Resources.PropertyCombobox;

        /// <summary>
        /// XMLプロファイルのタイプ
        /// </summary>
        [XmlElement("Type")]
        public override CommonConstXML.ProfileType Type { get; set; } = CommonConstXML.ProfileType.Box;

        /// <summary>
        /// XMLプロファイルのサブフォーマット
        /// </summary>
        [XmlElement("SubType")]
        public override CommonConstXML.SubType SubType { get; set; } = CommonConstXML.SubType.Combo;

        /// <summary>
        /// XMLComboBoxProfileのインスタンスを生成する
        /// </summary>
        public XMLComboBoxProfile()
        {
            // Both blocks start out as empty objects, so the getters and the event registration
            // have instances to work on even before any value is assigned.
            _ComboItemAttr = new ComboItemAttr();
            _ComboChoices = new ComboChoices();
        }

        /// <summary>
        /// ComboItemAttrSpecified
        /// </summary>
        [XmlIgnore]
        public bool ComboItemAttrSpecified { get; set; }

        #region Properties

        /// <summary>
        /// ComboListBox's propertychanged
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void ComboListBoxPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a ComboListBox sender is acted on; any other sender, or a null one, is ignored.
            ComboListBox comboListBox = sender as ComboListBox;
            if (comboListBox == null)
            {
                return;
            }
            if (e.PropertyName == "IsAllowEdit")
            {
                // For example, when IsAllowEdit becomes true the profile's SubType becomes
                // ComboEdit, and when it becomes false SubType returns to Combo.
                SubType = comboListBox.IsAllowEdit ? CommonConstXML.SubType.ComboEdit : CommonConstXML.SubType.Combo;
            }
        }

        /// <summary>
        /// ComboItemAttr
        /// </summary>
        [XmlElement("ItemAttr")]
        public ComboItemAttr ComboItemAttr
        {
            get { return _ComboItemAttr; }

            set
            {
                // The result of SetPropertyWithUndo is OR-ed in, so this line can turn
                // ComboItemAttrSpecified on but never off. Only the lambda, which receives a flag
                // value f, assigns the flag directly before storing the new value through
                // SetProperty.
                ComboItemAttrSpecified |= SetPropertyWithUndo(
                    (v, c, f) =>
                    {
                        ComboItemAttrSpecified = f;
                        SetProperty(ref _ComboItemAttr, v);
                    }, ref _ComboItemAttr, value, ComboItemAttrSpecified
                );
            }
        }

        /// <summary>
        /// ComboChoices
        /// </summary>
        [XmlElement("Choices")]
        public ComboChoices ComboChoices
        {
            get { return _ComboChoices; }

            set
            {
                // Same pattern as ComboItemAttr: the OR keeps ComboChoicesSpecified true once set,
                // and only the lambda's f argument can assign it directly.
                ComboChoicesSpecified |= SetPropertyWithUndo(
                    (v, c, f) =>
                    {
                        ComboChoicesSpecified = f;
                        SetProperty(ref _ComboChoices, v);
                    }, ref _ComboChoices, value, ComboChoicesSpecified
                );
            }
        }
        #endregion

        #region Method

        /// <summary>
        /// Viewerプロパティが有効かどうかを取得します。
        /// </summary>
        public override bool IsEnabledViewer()
        {
            // With no choices the viewer is enabled only when IsUpdate is true; with at least one
            // choice, IsAddNew also enables it.
            if (ComboChoices.ComboChoiceList.Count <= 0)
            {
                return IsUpdate;
            }
            else
            {
                return IsUpdate || IsAddNew;
            }
        }

        /// <summary>
        /// Xmlターゲット特性の値が変更された場合のイベントの登録
        /// </summary>
        public override void RegistXMLPropertyChangedEvents()
        {
            //XMLCommonProfile
            PropertyChanged += XMLPropertyChanged;

            // The nested blocks are wired before base.RegistXMLPropertyChangedEvents, and the
            // undo-recording collection handler is attached only after that base call at the end.
            ComboItemAttr.PropertyChanged += XMLPropertyChanged;
            ComboItemAttr.PropertyChanged += ComboBoxComboItemAttrPropertyChanged;

            ComboItemAttr.RegistXMLPropertyChangedEvents();

            ComboItemAttr.ComboListBox.PropertyChanged += XMLPropertyChanged;
            ComboItemAttr.ComboListBox.PropertyChanged += ComboBoxComboItemAttrPropertyChanged;

            ComboChoices.PropertyChanged += XMLPropertyChanged;
            ComboChoices.PropertyChanged += ComboBoxComboChoicesPropertyChanged;

            ComboChoices.RegistXMLPropertyChangedEvents();


            // Handlers are attached only to the choices present at this moment, and null entries
            // are skipped.
            foreach (ComboChoice comboChoice in ComboChoices.ComboChoiceList)
            {
                if (comboChoice != null)
                {
                    comboChoice.PropertyChanged += ComboBoxComboChoicesPropertyChanged;
                }
            }

            ComboChoices.ComboChoiceList.CollectionChanged += XMLCollectionChanged;
            this.RegistXMLCollectionsPropertyChangedEvents(ComboChoices.ComboChoiceList);

            // Lets IsAllowEdit changes on the list box switch SubType through
            // ComboListBoxPropertyChanged.
            ComboItemAttr.ComboListBox.PropertyChanged += ComboListBoxPropertyChanged;

            //記録開始
            base.RegistXMLPropertyChangedEvents();
            ComboChoices.ComboChoiceList.CollectionChanged += this.XMLCollectionChangedWithRegistUndoRedo<ComboChoice>;
        }

        /// <summary>
        /// 全てのSpecifiedを変更します。
        /// </summary>
        /// <param name="changedFlag">変更状態</param>
        public override void ChangeAllSpecified(bool changedFlag)
        {
            // Whatever value is passed, the attribute flag and both child blocks are set to true;
            // only the base class receives the caller's original value. For example,
            // ChangeAllSpecified(false) still marks ItemAttr and its contents as specified.
            bool oldStatus = changedFlag;
            changedFlag = true;
            ComboItemAttrSpecified = changedFlag;
            ComboItemAttr.ChangeAllSpecified(changedFlag);
            ComboChoices.ChangeAllSpecified(changedFlag);
            changedFlag = oldStatus;
            base.ChangeAllSpecified(changedFlag);
        }

        /// <summary>
        /// 継承クラスの Delete設定用メソッド 
        /// </summary>
        public override void SetAllSpecifiedDelete()
        {
            // After the base reset, only the choices flag and the choices block are cleared here;
            // ComboItemAttrSpecified is not touched by this method.
            base.SetAllSpecifiedDelete();
            ComboChoicesSpecified = false;
            ComboChoices.SetAllSpecifiedDelete();
        }

        /// <summary>
        ///  ComboItemAttr's property has changed, record them.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">e</param>
        protected void ComboBoxComboItemAttrPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any change raised by the attribute block or its list box marks ItemAttr as
            // specified; nothing in this handler resets the flag.
            ComboItemAttrSpecified = true;
        }

        /// <summary>
        /// ComboChoices's property has changed, record them.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">e</param>
        protected void ComboBoxComboChoicesPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Raised by the choices block and by each registered choice, so editing a single
            // choice also marks Choices as specified.
            ComboChoicesSpecified = true;
        }

        /// <summary>
        /// GetSelectedChoices
        /// </summary>
        /// <returns>IEnumerable<ComboChoice></returns>
        public IEnumerable<ComboChoice> GetSelectedChoices()
        {
            // The query is lazy, so each enumeration reads the current IsSelected values of the
            // list.
            return ComboChoices.ComboChoiceList.Where(choice => choice.IsSelected);
        }

        /// <summary>
        ///フォームの項目属性の読み込み後のデータ補正処理
        ///返り値:なし
        /// </summary>
        public override void LoadXmlAfterCorrection()
        {
            base.LoadXmlAfterCorrection();

            // Runs only when nothing is selected. For example, with choices A, B, C, DefaultValue
            // "B" and no selection, B becomes selected. If several choices share that name, only
            // the first is selected.
            if (GetSelectedChoices().Count() <= 0)
            {
                IEnumerable<ComboChoice> comboChoices = ComboChoices.ComboChoiceList.Where(choice => choice.Name == ComboItemAttr.DefaultValue);
                if (comboChoices.Count() > 0)
                {
                    comboChoices.ElementAt(0).IsSelected = true;
                }
            }
        }

        /// <summary>
        /// バリデーションチェック
        /// 返り値:実行結果
        /// </summary>
        public override bool ValidationCheck()
        {
            //編集モードのバリデーションチェック
            if (!base.ValidationCheck())
            {
                // IsReadSuccess is stored alongside the return value so the outcome can be read
                // after the call.
                IsReadSuccess = false;
                return IsReadSuccess;
            }

            //名称チェック
            if (!IsValidationName())
            {
                IsReadSuccess = false;
                return IsReadSuccess;
            }

            //コンボボックス選択肢
            if (GetSelectedChoices().Count() > 1)
            {
                IsReadSuccess = false;
                return IsReadSuccess;
            }

            IsReadSuccess = true;
            return true;
        }

        /// <summary>
        /// コンボボックスの選択肢名称の入力チェック
        /// 返り値:true(値あり)、false(値なし)
        /// </summary>
        private bool IsValidationName()
        {
            //選択肢の入力をチェックする
            int count = ComboChoices.ComboChoiceList.Count;
            // A list longer than CommonConstants.MaxListCount fails before any name is examined.
            if (count > CommonConstants.MaxListCount)
            {
                return false;
            }

            HashSet<string> hashSet = new HashSet<string>();
            foreach (var comboChoice in ComboChoices.ComboChoiceList)
            {
                // A single null entry fails the whole check immediately.
                if (comboChoice == null)
                {
                    return false;
                }

                // A name longer than CommonConstants.MaximumMaxLength fails the check.
                if (comboChoice.Name.Length > CommonConstants.MaximumMaxLength)
                {
                    return false;
                }

                hashSet.Add(comboChoice.Name);
            }

            // Duplicate names collapse in the set, so its size falls below the list count. For
            // example, names A, B, A give a count of 3 but a set of 2, so the check returns false.
            // The default string comparer is case-sensitive, so "a" and "A" count as different
            // names.
            if (hashSet.Count != count)
            {
                return false;
            }

            return true;
        }
        #endregion
    }
}
