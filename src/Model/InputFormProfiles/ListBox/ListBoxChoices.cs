/*
 * Models the choices of a list box and their XML output. ListBoxChoice holds a display name, a
 * value and a selected state, and records changes for undo and redo. Value and Selected have
 * Specified flags that XmlSerializer checks. ListBoxChoices owns an ObservableCollection of
 * choices, written as repeated Choice elements, plus one flag for the list as a whole. After
 * RegistXMLPropertyChangedEvents has subscribed to the items, any property change of a choice sets
 * that list flag back to true.
 */
using CYBETO.FormDesigner.Common.Interface;
using CYBETO.FormDesigner.ViewModel;
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace CYBETO.FormDesigner.Model.InputFormProfiles.ListBox
{
    /// <summary>
    /// リストボックスの選択肢のクラス
    /// </summary>
    [System.Serializable()]
    public class ListBoxChoice : NotificationPropertyUndoRedo, IChoice
    {
        /// <summary>
        ///  名前
        /// </summary>
        private string _Name;
        /// <summary>
        ///  値
        /// </summary>
        private string _Value;
        /// <summary>
        ///  選択状態
        /// </summary>
        private bool _IsSelected;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ListBoxChoice()
        {
            // A new choice has empty name and value. The Name setter maps empty to a space, but
            // the constructor sets the field directly and so keeps "".
            _Name = string.Empty;
            _Value = string.Empty;
            _IsSelected = false;
        }

        /// <summary>
        /// 値属性の有効確認フラグ
        /// </summary>
        [XmlIgnore()]
        public bool ValueSpecified { get; set; }

        /// <summary>
        /// 選択属性の有効確認フラグ
        /// </summary>
        [XmlIgnore()]
        public bool IsSelectedSpecified { get; set; }

        /// <summary>
        /// 名前
        /// </summary>
        [XmlElement("Name")]
        public string Name
        {
            get { return _Name; }
            set
            {
                // An empty name becomes a single space, while null is passed through unchanged.
                // For example, "" is stored as " ".
                if(value != null && value.Length == 0) value = " "; // 空だったらスペースにする。
                // Name has no Specified companion, so false is passed and the result of
                // SetPropertyWithUndo is discarded.
                SetPropertyWithUndo((set, control, specified) => SetProperty(ref _Name, set), ref _Name, value, false);
            }
        }

        /// <summary>
        /// 値
        /// </summary>
        [XmlElement("Value")]
        public string Value
        {
            get { return _Value; }
            set
            {
                // A real change of Value marks it for XML output through the OR. The callback
                // restores both the value and its flag on undo and redo.
                ValueSpecified |= SetPropertyWithUndo((set, control, specified) =>
                                                        {
                                                            ValueSpecified = specified;
                                                            SetProperty(ref _Value, set);
                                                        }, ref _Value, value, ValueSpecified);
            }
        }

        /// <summary>
        /// 選択状態
        /// </summary>
        [XmlElement("Selected")]
        public bool IsSelected
        {
            get { return _IsSelected; }
            set
            {
                // Same pattern as Value: the Selected element is flagged once the state actually
                // changes.
                IsSelectedSpecified |= SetPropertyWithUndo((set, control, specified) =>
                                                            {
                                                                IsSelectedSpecified = specified;
                                                                SetProperty(ref _IsSelected, set);
                                                            }, ref _IsSelected, value, IsSelectedSpecified);
            }
        }

        /// <summary>
        /// 属性の有効情報を変更する
        /// </summary>
        /// <param name="changedFlag">true:有効 false:無効</param>
        public void ChangeAllSpecified(bool changedFlag)
        {
            // Name is not included because it has no Specified flag.
            ValueSpecified = changedFlag;
            IsSelectedSpecified = changedFlag;
        }

        /// <summary>
        /// 入力チェック
        /// </summary>
        /// <returns>true:異常無し false:異常有り</returns>
        public bool ValidationCheck()
        {
            //今の所はチェック無し
            return true;
        }
    }

    /// <summary>
    /// リストボックス選択肢のリストのクラス
    /// </summary>
    [System.Serializable()]
    public class ListBoxChoices : NotificationPropertyUndoRedo
    {
        /// <summary>
        /// 選択肢
        /// </summary>
        private ObservableCollection<ListBoxChoice> _BoxChoiceList;

        /// <summary>
        /// 選択肢情報の有効確認フラグ
        /// </summary>
        [XmlIgnore()]
        public bool BoxChoiceListSpecified { get; set; } = true;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ListBoxChoices()
        {
            // The list starts empty, and BoxChoiceListSpecified is true by its initializer, so
            // even an empty list is marked for output.
            _BoxChoiceList = new ObservableCollection<ListBoxChoice>();
        }

        /// <summary>
        /// 選択肢のリスト
        /// </summary>
        [XmlElement("Choice")]
        public ObservableCollection<ListBoxChoice> BoxChoiceList
        {
            get { return _BoxChoiceList; }
            set
            {
                // Replacing the collection does not move event subscriptions; items of the new
                // collection are not watched until RegistXMLPropertyChangedEvents runs again.
                BoxChoiceListSpecified |= SetPropertyWithUndo((set, control, specified) =>
                                                            {
                                                                BoxChoiceListSpecified = specified;
                                                                SetProperty(ref _BoxChoiceList, set);
                                                            }, ref _BoxChoiceList, value, BoxChoiceListSpecified);
            }
        }

        /// <summary>
        /// 属性の有効情報を変更する
        /// </summary>
        /// <param name="changedFlag">true:有効 false:無効</param>
        public void ChangeAllSpecified(bool changedFlag)
        {
            // Only the flags of each choice change. The list's own BoxChoiceListSpecified is left
            // as it is.
            foreach (ListBoxChoice choice in BoxChoiceList)
            {
                choice.ChangeAllSpecified(changedFlag);
            }
        }

        /// <summary>
        ///  選択肢のSpecifiedを無効にする
        /// </summary>
        public void SetAllSpecifiedDelete()
        {
            // Clears only the list-level flag. Once subscribed items are changed,
            // ListBoxChoicesBoxChoiceListPropertyChanged sets it back to true.
            BoxChoiceListSpecified = false;
        }

        /// <summary>
        /// XMLの要素変更を登録する
        /// </summary>
        public void RegistXMLPropertyChangedEvents()
        {
            foreach (var item in BoxChoiceList)
            {
                // null entries are skipped. Each call adds another subscription per item, so
                // calling twice makes the handler run twice, which has no extra effect because it
                // only sets a flag to true.
                if (item != null)
                    item.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(ListBoxChoicesBoxChoiceListPropertyChanged);
            }
        }

        /// <summary>
        /// 変更通知イベント
        /// ※リストに対するAdd/Removeでは呼ばれない。
        /// ※Itemが全体的に入れ替わる場合のみ呼ばれる。
        /// </summary>
        /// <param name="sender">引数</param>
        /// <param name="e">引数</param>
        protected void ListBoxChoicesBoxChoiceListPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Any property change of a subscribed choice marks the whole list for XML output
            // again.
            BoxChoiceListSpecified = true;
        }

        /// <summary>
        /// 入力チェック
        /// </summary>
        /// <returns>true:異常無し false:異常有り</returns>
        public bool ValidationCheck()
        {
            //今の所はチェック無し
            return true;
        }
    }
}
