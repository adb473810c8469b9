/*
 * Keeps the list box's initially selected values as a string collection written as repeated value
 * elements. UpdateValueList adds or removes an entry as a choice is selected or deselected.
 */
using CYBETO.FormDesigner.ViewModel;
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace CYBETO.FormDesigner.Model.InputFormProfiles.ListBox
{
    /// <summary>
    /// リストボックスの初期値のクラス
    /// </summary>
    [System.Serializable()]
    public class ListDefaultValue : NotificationPropertyUndoRedo
    {
        /// <summary>
        /// リストボックスの初期値リスト
        /// </summary>
        private ObservableCollection<string> _ValueList;

        /// <summary>
        ///  コンストラクタ
        /// </summary>
        public ListDefaultValue()
        {
            _ValueList = new ObservableCollection<string>();
        }

        /// <summary>
        /// リストボックスの初期値リスト
        /// </summary>
        [XmlElement("value")]
        public ObservableCollection<string> ValueList
        {
            get { return _ValueList; }
            set { SetPropertyWithUndo((set, control, specified) => SetProperty(ref _ValueList, set), ref _ValueList, value, false); }
        }

        /// <summary>
        /// リストボックスの初期値リストを更新する
        /// </summary>
        /// <param name="value">値</param>
        /// <param name="isSelected">選択したかどうか True:選択 false:未選択</param>
        public void UpdateValueList(string value, bool isSelected)
        {
            // 選択された場合
            if (isSelected)
            {
                // Selecting always appends, so selecting "a" twice leaves two "a" entries. The
                // change goes to the collection, not through the ValueList setter.
                ValueList.Add(value);
                return;
            }

            // 選択解除された場合
            if (ValueList.Contains(value))
            {
                // Remove deletes only the first match. For example, ["a", "a"] becomes ["a"].
                // Deselecting a value that is not in the list does nothing.
                ValueList.Remove(value);
            }
        }
    }
}
