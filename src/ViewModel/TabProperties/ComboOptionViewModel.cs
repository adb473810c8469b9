/*
 * Maintains the choice list of the combo box profile selected in the shared CommonDataManager
 * settings and keeps it in step with a ListBox handed in by the view. Settings changes rebuild the
 * input control from the profile's ComboChoiceList and restore the ListBox selection from each
 * choice's IsSelected flag. ReflectSelectedItem works the other way, writing the ListBox selection
 * back into those flags and the default value. Add, edit and remove change ComboChoiceList inside
 * undo/redo accumulation mode and notify the menu afterwards. Delete and reorder act on the
 * position in ListSelectedIndex.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using CYBETO.FormDesigner.Common.Const;
using CYBETO.FormDesigner.Common.Interface;
using CYBETO.FormDesigner.Common.Utils;
using CYBETO.FormDesigner.Model.CommonDataComponents;
using CYBETO.FormDesigner.Model.InputFormProfiles;
using CYBETO.FormDesigner.Model.InputFormProfiles.ComboBox;
using CYBETO.FormDesigner.ViewModel.Manager;
using CYBETO.FormDesigner.ViewModel.Manager.UndoRedo;
using System.Collections;

namespace CYBETO.FormDesigner.ViewModel.TabProperties
{
    /// <summary>
    /// 入力選択肢(Combobox)ViewModel
    /// </summary>
    public class ComboOptionViewModel : ChoiceListBase
    {
        #region プロパティ

        /// <summary>カレントXML</summary>
        private XMLComboBoxProfile _CurrentXMLProfile;
        /// <summary>
        /// カレントXML
        /// </summary>
        public XMLComboBoxProfile CurrentXMLProfile
        {
            get { return this._CurrentXMLProfile; }
            set
            {
                // Null is ignored, so after construction the property keeps the last accepted
                // profile; a cast that fails on a non-combo control leaves the previous one in
                // place.
                if (value != null)
                {
                    this.SetProperty(ref this._CurrentXMLProfile, value);
                }
            }
        }

        /// <summary>データ追加可能フラグ</summary>
        private Boolean _IsContentPresent;
        /// <summary>
        /// データ追加可能フラグ
        /// </summary>
        public Boolean IsContentPresent
        {
            get { return this._IsContentPresent; }
            set { this.SetProperty(ref this._IsContentPresent, value); }
        }

        /// <summary>
        /// リストから削除ボタンイベント
        /// </summary>
        public System.Windows.Input.ICommand RemoveListItemEvent { get; private set; }

        /// <summary>リストを1つ上に並び替え更新</summary>
        public System.Windows.Input.ICommand SortOptionUpEvent { get; private set; }
        /// <summary>リストを1つ下に並び替え更新</summary>
        public System.Windows.Input.ICommand SortOptionDwonEvent { get; private set; }

        /// <summary>
        /// リストに選択肢追加ボタンイベント
        /// </summary>
        public System.Windows.Input.ICommand AddItemToListEvent { get; private set; }

        /// <summary>
        /// Create Command For AddItemToListEvent
        /// </summary>
        /// <param name="action">action</param>
        public void CreateCommandAddItemToListEvent(Action action)
        {
            // The command ignores its parameter and runs the supplied action; AddItemToListEvent
            // stays null until this is called, as nothing else in this class sets it.
            this.AddItemToListEvent = this.CreateCommand((v) => { action(); }, null);
        }

        /// <summary>
        /// リストに選択肢編集ボタンイベント
        /// </summary>
        public System.Windows.Input.ICommand EditItemToListEvent { get; private set; }

        /// <summary>
        /// Create Command For EditItemToListEvent
        /// </summary>
        /// <param name="action">action</param>
        public void CreateCommandEditItemToListEvent(Action action)
        {
            // Same wrapping as for the add command; EditItemToListEvent is set only here.
            this.EditItemToListEvent = this.CreateCommand((v) => { action(); }, null);
        }

        /// <summary>
        /// Create Command For RemoveListItemEvent
        /// </summary>
        /// <param name="action">action</param>
        public void CreateCommandRemoveListItemEvent(Action action)
        {
            // Replaces the command built in the constructor, which calls RemoveListItem, with the
            // supplied action.
            this.RemoveListItemEvent = this.CreateCommand((v) => { action(); }, null);
        }

        /// <summary>リスト選択肢名</summary>
        System.Windows.Controls.ListBox listBoxItems;
        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ComboOptionViewModel(ListBox listBoxItem)
        {
            // The shared settings object holds a reference to this instance through this handler.
            CommonDataManager.Instance.BaseControlXMLSettings.PropertyChanged += this.BaseControlXMLPropertyChanged;
            // Starts with a new default profile so CurrentXMLProfile is non-null before any
            // control is selected.
            this.CurrentXMLProfile = new XMLComboBoxProfile();
            this.RemoveListItemEvent = this.CreateCommand((v) => { this.RemoveListItem(); }, null);
            this.SortOptionUpEvent = this.CreateCommand((v) => { this.SortOptionUp(); }, null);
            this.SortOptionDwonEvent = this.CreateCommand((v) => { this.SortOptionDown(); }, null);
            // Kept so selection sync, scrolling and focus changes can act on the view's ListBox
            // directly.
            this.listBoxItems = listBoxItem;
            // -1 means no choice is selected.
            this.ListSelectedIndex = -1;
        }

        /// <summary>
        /// プロパティ変化時処理
        /// </summary>
        /// <param name="sender">BaseControlXMLSettings</param>
        /// <param name="e">イベントパラメータ</param>
        private void BaseControlXMLPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!(sender is BaseControlXMLSettings settings))
            {
                return;
            }
            // Any other property change on the settings object still re-initializes the list below
            // from the current profile.
            if (e.PropertyName.Equals("BaseControlXML"))
            {
                // When the selected control is not a combo box, the cast yields null, the setter
                // ignores it and the rebuild below runs on the previous profile;
                // ReflectSelectedItem avoids editing such a stale profile by comparing it with
                // BaseControlXML.
                this.CurrentXMLProfile = settings.BaseControlXML as XMLComboBoxProfile;
            }

            if (this.CurrentXMLProfile == null)
            {
                return;
            }

            // Hands InitializeInputControl a new collection holding the same choice objects, so
            // adding or removing items in that collection leaves ComboChoiceList unchanged.
            var choiceList = new ObservableCollection<IChoice>(this.CurrentXMLProfile.ComboChoices.ComboChoiceList);
            this.InitializeInputControl(choiceList);

            // Selection is restored from the IsSelected flags on the profile, not from the
            // ListBox.
            this.ReflectListBoxSelectedStatus();
        }

        #region テキストボックス入力制御メソッド
        /// <summary>
        /// リストに選択肢を登録
        /// ボタンイベント
        /// </summary>
        /// <param name="listName">選択肢名</param>
        /// <param name="listValue">選択肢値</param>
        /// <returns>エラーメッセージ</returns>        
        public string ListItemsAdd(string listName, string listValue)
        {
            // Returns null both on success and when there is no profile; any other result is an
            // error message to show.
            if (this.CurrentXMLProfile == null)
            {
                return null;
            }

            // 選択肢項目（名称、値）にスペースが先頭か最後に入力された場合 
            if (listName.Length >= 1)
            {
                // A name such as " Red" or "Red " is rejected; an empty name skips this check and
                // goes on to the duplicate test.
                if (Char.IsWhiteSpace(listName, 0) || Char.IsWhiteSpace(listName, (listName.Length) - 1))
                {
                    return Properties.Resources.errorMsgLeadingAndTrailingNotWhilteSpace;
                }
            }
            // An empty or null value is allowed; only a non-empty value is checked for edge
            // whitespace.
            if (!String.IsNullOrEmpty(listValue) && listValue.Length >= 1)
            {
                if (Char.IsWhiteSpace(listValue, 0) || Char.IsWhiteSpace(listValue, (listValue.Length) - 1))
                {
                    return Properties.Resources.errorMsgLeadingAndTrailingNotWhilteSpace;
                }
            }

            // Undropredo accumulation mode
            UndoRedoManager.Instance.IsAccumulationMode = true;

            var currentList = new ObservableCollection<IChoice>(this.CurrentXMLProfile.ComboChoices.ComboChoiceList);
            // リストに同じ選択肢名が存在しているかチェック
            if (CheckDuplicationInChoiceList(listName, currentList))
            {
                // Accumulation mode is cleared on this early exit as well as after a successful
                // add.
                UndoRedoManager.Instance.IsAccumulationMode = false;
                return Properties.Resources.errorMsgExistSameControlName;
            }

            // リストに選択肢を追加
            ComboChoice newComboChoice = new ComboChoice();
            newComboChoice.Name = listName;
            newComboChoice.Value = listValue;
            // The new choice is appended at the end of ComboChoiceList.
            this.CurrentXMLProfile.ComboChoices.ComboChoiceList.Add(newComboChoice);
            this.SetTextBlockValue(newComboChoice);
            CommonDataManager.Instance.SendUpdateNotificationGenerateMenu();

            // Undropredo accumulation mode
            UndoRedoManager.Instance.IsAccumulationMode = false;
            return null;
        }

        /// <summary>
        /// リストを編集する前にエラーを確認する
        /// </summary>
        /// <param name="listName">名称</param>
        /// <param name="listValue">値</param>
        /// <param name="currentListName">編集前の名称</param>
        /// <returns>返しエラー状況</returns>
        public string CheckEditable(string listName, string listValue, string currentListName)
        {
            // Returns null with no profile, an error message on failure and string.Empty when the
            // edit may go ahead; ListItemsEdit treats both null and empty as success.
            if (this.CurrentXMLProfile == null)
            {
                return null;
            }

            if (listName.Length >= 1)
            {
                if (Char.IsWhiteSpace(listName, 0) || Char.IsWhiteSpace(listName, (listName.Length) - 1))
                {
                    return Properties.Resources.errorMsgLeadingAndTrailingNotWhilteSpace;
                }
            }

            if (!String.IsNullOrEmpty(listValue) && listValue.Length >= 1 && listValue != "")
            {
                if (Char.IsWhiteSpace(listValue, 0) || Char.IsWhiteSpace(listValue, (listValue.Length) - 1))
                {
                    return Properties.Resources.errorMsgLeadingAndTrailingNotWhilteSpace;
                }
            }
            var currentChoiceList = new ObservableCollection<IChoice>(this.CurrentXMLProfile.ComboChoices.ComboChoiceList);
            // リストに同じ選択肢名が存在しているかチェック
            if (CheckDuplicationInChoiceList(listName, currentChoiceList) && listName != currentListName)
            {
                return Properties.Resources.errorMsgExistSameItemNameEdit;
            }
            return string.Empty;
        }

        /// <summary>
        /// 選択肢を編集する
        /// </summary>
        /// <param name="index">対象選択肢Index</param>
        /// <param name="listName">選択肢-項目</param>
        /// <param name="listValue">選択肢-ボタン値</param>
        /// <returns>エラーメッセージ</returns>
        public string ListItemsEdit(int index, string listName, string listValue)
        {
            // Undropredo accumulation mode
            UndoRedoManager.Instance.IsAccumulationMode = true;

            // index must be a valid position in ComboChoiceList; the choice is edited in place, so
            // its position does not change.
            ComboChoice target = this.CurrentXMLProfile.ComboChoices.ComboChoiceList[index];
            // The target's current name is passed so the duplicate check allows keeping it.
            string result = this.CheckEditable(listName, listValue, target.Name);
            if (!string.IsNullOrEmpty(result))
            {
                // Accumulation mode is switched off before returning the error, as on the success
                // path.
                UndoRedoManager.Instance.IsAccumulationMode = false;
                return result;
            }
            target.Name = listName;
            target.Value = listValue;
            this.SetTextBlockValue(target);
            CommonDataManager.Instance.SendUpdateNotificationGenerateMenu();

            // Undropredo accumulation mode
            UndoRedoManager.Instance.IsAccumulationMode = false;
            return null;
        }
        #endregion

        #region ListBox更新処理

        /// <summary>
        /// Refresh selection status for each choices items.
        /// </summary>
        /// <param name="addItems">added items</param>
        /// <param name="removedItems">removed items</param>
        public void ReflectSelectedItem(IList addItems, IList removedItems)
        {
            if (this.CurrentXMLProfile == null)
            {
                return;
            }

            // CurrentXMLProfile is not current target.
            if (CommonDataManager.Instance.BaseControlXMLSettings.BaseControlXML != this.CurrentXMLProfile)
            {
                return;
            }

            // Start and End bracket the selection edits on both exits below.
            UndoRedoManager.Instance.StartAccumulationMode();
            // Undo and redo both re-sync the ListBox from the profile's IsSelected flags, so the
            // view follows whatever selection the profile holds after the step.
            Action<System.Windows.FrameworkElement> undoRedoAction = v => this.ReflectListBoxSelectedStatus();
            UndoRedoManager.Instance.Push(new UndoRedoCustomCommand(undoRedoAction, undoRedoAction));

            if (removedItems.Count > 0)
            {
                foreach (ComboChoice i in removedItems)
                {
                    if (i is null)
                    {
                        continue;
                    }
                    // Only choices still in the profile are cleared; removed items no longer in
                    // the list are skipped.
                    if (this.CurrentXMLProfile.ComboChoices.ComboChoiceList.Contains(i))
                    {
                        i.IsSelected = false;
                    }
                }

                // Any deselection clears the default; the loop below sets it again if a new item
                // was selected.
                this.CurrentXMLProfile.ComboItemAttr.DefaultValue = "";
            }

            if (addItems.Count <= 0)
            {
                UndoRedoManager.Instance.EndAccumulationMode();
                return;
            }

            // Only the first added item counts, keeping a single selection.
            var addComboChoice = addItems[0] as ComboChoice;

            var defaultValue = "";

            // Worked case: with choices A, B and C and A selected, clicking B gives removed [A]
            // and added [B]. A is cleared, the loop marks only B and shows it in the edit fields,
            // and DefaultValue becomes "B".
            foreach (var cc in this.CurrentXMLProfile.ComboChoices.ComboChoiceList.Select((v, i) => new { value = v, index = i }))
            {
                cc.value.IsSelected = cc.value.Equals(addComboChoice);

                if (cc.value.IsSelected)
                {
                    this.SetTextBlockValue(cc.value);
                    defaultValue = cc.value.Name;
                }
            }

            this.CurrentXMLProfile.ComboItemAttr.DefaultValue = defaultValue;
            UndoRedoManager.Instance.EndAccumulationMode();
        }

        /// <summary>
        /// Refresh UI selection item
        /// </summary>
        private void ReflectListBoxSelectedStatus()
        {
            // Only the first selected choice is shown in the ListBox; with none, the ListBox
            // selection is cleared.
            var list = this.CurrentXMLProfile.GetSelectedChoices();

            if (list.Count() <= 0)
            {
                this.listBoxItems.SelectedItem = null;
            }
            else
            {
                this.listBoxItems.SelectedItem = list.ElementAt(0);
                // Keeps the selected choice visible after a settings change, undo or redo.
                this.listBoxItems.ScrollIntoView(this.listBoxItems.SelectedItem);
            }
        }

        /// <summary>
        /// リストから選択肢を削除する
        /// </summary>
        private void DeleteNameFromList()
        {
            if (this.CurrentXMLProfile == null)
            {
                return;
            }
            // Requires a valid ListSelectedIndex; the item at that position is removed.
            int currentListItemIndex = ListSelectedIndex;

            this.CurrentXMLProfile.ComboChoices.ComboChoiceList.RemoveAt(currentListItemIndex);

            int selectAfterIndex = currentListItemIndex;
            int cnt = this.CurrentXMLProfile.ComboChoices.ComboChoiceList.Count;
            // Keeps the same position selected, clamped to the new last item: with three choices,
            // deleting index 2 selects index 1, while deleting index 0 selects the former second
            // choice, now at index 0.
            if (selectAfterIndex >= cnt)
            {
                selectAfterIndex = cnt - 1;
            }
            if (this.CurrentXMLProfile.ComboChoices.ComboChoiceList.Count > 0)
            {
                this.SetTextBlockValue(this.CurrentXMLProfile.ComboChoices.ComboChoiceList[selectAfterIndex]);
                ListSelectedIndex = selectAfterIndex;
            }
            else
            {
                // With the list empty, the selection and both edit fields are cleared.
                ListSelectedIndex = -1;
                this.ListBoxNameText = "";
                this.ListBoxValueText = "";
            }
        }

        /// <summary>
        /// リストを1つ上に並び替え更新
        /// </summary>
        public void SortOptionUp()
        {
            // Focusable is set to false even when the method then returns for lack of a profile.
            listBoxItems.Focusable = false;
            if (this.CurrentXMLProfile == null)
            {
                return;
            }
     
            // Moves the selected choice up by one, clamped at the top: index 2 becomes 1, and
            // index 0 stays 0, making the Move a no-op.
            int upSelectIndex = ListSelectedIndex - 1;
            if (upSelectIndex < 0)
            {
                upSelectIndex = 0;
            }
            this.CurrentXMLProfile.ComboChoices.ComboChoiceList.Move(ListSelectedIndex, upSelectIndex);
            ListSelectedIndex = upSelectIndex;
            this.SetTextBlockValue(this.CurrentXMLProfile.ComboChoices.ComboChoiceList[ListSelectedIndex]);

            listBoxItems.ScrollIntoView(this.listBoxItems.SelectedItem);
        }

        /// <summary>
        /// リストを1つ下に並び替え更新
        /// </summary>
        public void SortOptionDown()
        {
            listBoxItems.Focusable = false;
            if (this.CurrentXMLProfile == null)
            {
                return;
            }

            // Mirror of SortOptionUp, clamped at the bottom: with three choices index 0 becomes 1,
            // and index 2 stays 2 because index 3 is past the end.
            int downSelectIndex = ListSelectedIndex + 1;
            int count = this.CurrentXMLProfile.ComboChoices.ComboChoiceList.Count;
            if (downSelectIndex >= count)
            {
                downSelectIndex = ListSelectedIndex;
            }
            this.CurrentXMLProfile.ComboChoices.ComboChoiceList.Move(ListSelectedIndex, downSelectIndex);
            ListSelectedIndex = downSelectIndex;
            this.SetTextBlockValue(this.CurrentXMLProfile.ComboChoices.ComboChoiceList[ListSelectedIndex]);

            listBoxItems.ScrollIntoView(this.listBoxItems.SelectedItem);
        }

        /// <summary>
        /// リスト項目数取得
        /// </summary>
        /// <returns>項目数</returns>
        public int GetListCount()
        {
            // Used by RemoveListItem and ChangeContentPresentEnable; expects a non-null profile.
            return this.CurrentXMLProfile.ComboChoices.ComboChoiceList.Count;
        }

        /// <summary>
        /// リストから削除ボタンイベント
        /// </summary>
        public void RemoveListItem()
        {
            // Undropredo accumulation mode
            UndoRedoManager.Instance.IsAccumulationMode = true;
            DeleteNameFromList();
            // Removal can bring the count back under MaxListCount, which re-enables adding.
            this.ChangeContentPresentEnable();
            // An empty list also sets IsContentPresent to false, overriding the value just
            // computed.
            if (GetListCount() <= 0)
            {
                IsContentPresent = false;
            }
            // As after adds and edits, the menu is told that the choices changed.
            CommonDataManager.Instance.SendUpdateNotificationGenerateMenu();           

            // Undropredo accumulation mode
            UndoRedoManager.Instance.IsAccumulationMode = false;
        }

        /// <summary>
        /// リスト追加編集は最大件数までに制限し、それ以降の追加は不可とする
        /// </summary>
        public void ChangeContentPresentEnable()
        {
            int count = GetListCount();
            // Adding is disabled once the count reaches MaxListCount, so a list at exactly the
            // maximum cannot grow; any smaller count enables it.
            if (CommonConstants.MaxListCount <= count)
            {
                IsContentPresent = false;
                return;
            }
            IsContentPresent = true;            
        }

        /// <summary>
        /// raise TextChanged event of the TextBox control of ListBoxValueText
        /// </summary>
        /// <param name="value">value</param>
        public void ListBoxValueText_TextChanged(string value)
        {
            this.ListBoxValueText = value;
        }

        /// <summary>
        /// Mouse down on ListBoxItem
        /// </summary>
        /// <param name="choice">item</param>
        public void ListBoxMouseDownToSelectedItem(ComboChoice choice)
        {
            // Copies the clicked choice's name and value into the edit fields.
            this.ListBoxNameText = choice.Name;
            this.ListBoxValueText = choice.Value;
        }
        #endregion
    }
}
