/*
 * Backs a property tab that edits the choices of a list-box control. It adds, edits, deletes and
 * reorders ListBoxChoice entries in the current XMLListBoxProfile, and keeps a WPF ListBox's
 * selection in step with each choice's IsSelected flag. The profile is swapped in when the shared
 * BaseControlXMLSettings reports a new BaseControlXML. After that, the input control is rebuilt
 * and the ListBox selection is re-applied from the model. User selection changes flow the other
 * way through ReflectSelectedItem, which writes IsSelected back into the choices. Model edits run
 * inside UndoRedoManager accumulation, and add, edit and delete end by sending a menu-update
 * notification through CommonDataManager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CYBETO.FormDesigner.Common.Const;
using CYBETO.FormDesigner.Common.Interface;
using CYBETO.FormDesigner.Model.CommonDataComponents;
using CYBETO.FormDesigner.Model.InputFormProfiles;
using CYBETO.FormDesigner.Model.InputFormProfiles.ListBox;
using CYBETO.FormDesigner.ViewModel.Manager;
using CYBETO.FormDesigner.ViewModel.Manager.UndoRedo;
using System.Linq;
using CYBETO.FormDesigner.Properties;

namespace CYBETO.FormDesigner.ViewModel.TabProperties
{

    public class ListOptionViewModel : ChoiceListBase
    {
        private XMLListBoxProfile _CurrentXMLProfile;
        public XMLListBoxProfile CurrentXMLProfile
        {
            get => _CurrentXMLProfile;
            // Null assignments are ignored, so once set the profile is never cleared, and the
            // constructor's empty profile stays until a list-box profile arrives.
            set
            {
                if (value != null)
                {
                    SetProperty(ref _CurrentXMLProfile, value);
                }
            }
        }

        #region M-ListBox関連プロパティ

        /// <summary>
        /// ListBoxの内容がまだ登録できるかどうか
        /// </summary>
        private bool _IsContentPresent;
        /// <summary>
        /// Set true by ChangeContentPresentEnable while the choice count is below
        /// CommonConstants.MaxListCount, and forced false by RemoveSelectedListItem once the list
        /// is empty.
        /// </summary>
        public bool IsContentPresent
        {
            get => _IsContentPresent;
            set => SetProperty(ref _IsContentPresent, value);
        }


        #endregion M-ListBox関連プロパティ
        #region M-ListBoxのItem

        private List<string> _SelectedItemNameList;
        /// <summary>
        /// Names of the choices that the up/down sort commands and RemoveSelectedListItem act on;
        /// this class only reads it, so it must be assigned before those commands run.
        /// </summary>
        public List<string> SelectedItemNameList
        {
            get => _SelectedItemNameList;
            set => SetProperty(ref _SelectedItemNameList, value);
        }

        /// <summary>
        /// The ListBox whose SelectedItem, SelectedItems, scrolling and Focusable flag this view
        /// model sets directly.
        /// </summary>
        private ListBox _ListBoxItem;

        #endregion M-ListBoxのItem


        #region M-ListBoxのボタンクリックイベント

        /// <summary>
        /// コンテンツ削除ボタンイベント設定プロパティー
        /// </summary>
        public ICommand RemoveListItemEvent { get; private set; }

        public ICommand SortOptionUpEvent { get; private set; }

        public ICommand SortOptionDwonEvent { get; private set; }

        public ICommand AddItemToListEvent { get; private set; }

        /// <summary>
        /// Replaces the add command with one that ignores its command parameter and runs the given
        /// action; AddItemToListEvent stays null until this is called.
        /// </summary>
        public void CreateCommandAddItemToListEvent(Action action)
        {
            AddItemToListEvent = CreateCommand(obj => { action(); });
        }

        public ICommand EditItemToListEvent { get; private set; }

        /// <summary>
        /// Same pattern as the add command: the command parameter is ignored and
        /// EditItemToListEvent stays null until this is called.
        /// </summary>
        public void CreateCommandEditItemToListEvent(Action action)
        {
            EditItemToListEvent = CreateCommand(obj => { action(); });
        }

        #endregion

        /// <summary>
        /// Overrides the default remove command set in the constructor, which calls
        /// RemoveSelectedListItem, with the given action.
        /// </summary>
        public void CreateCommandRemoveListItemEvent(Action action)
        {
            RemoveListItemEvent = CreateCommand(obj => { action(); });
        }

        #region M-ListBoxのUIコンストラクター

        /// <summary>
        /// コンストラクター
        /// </summary>
        /// <param name="listBoxItem">ListBoxアイテム</param>
        public ListOptionViewModel(ListBox listBoxItem)
        {
            // This subscription is what later swaps in the active control's profile; the empty
            // profile created next only keeps members non-null until then.
            CommonDataManager.Instance.BaseControlXMLSettings.PropertyChanged +=
                BaseControlXMLPropertyChanged;
            CurrentXMLProfile = new XMLListBoxProfile();

            RemoveListItemEvent = CreateCommand(x => RemoveSelectedListItem());
            SortOptionUpEvent = CreateCommand(x => SortOptionUp(SelectedItemNameList));
            SortOptionDwonEvent = CreateCommand(x => SortOptionDown(SelectedItemNameList));

            _ListBoxItem = listBoxItem;
            // -1 starts the list with no choice highlighted.
            ListSelectedIndex = -1;
        }

        /// <summary>
        /// list属性変更プロパティ
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">ev</param>
        private void BaseControlXMLPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            BaseControlXMLSettings settings = sender as BaseControlXMLSettings;
            if (settings == null)
            {
                return;
            }

            // Only a BaseControlXML change replaces the profile; if the new control is not a list
            // box, the cast yields null, the setter ignores it and the previous profile stays.
            if (e.PropertyName.Equals("BaseControlXML"))
            {
                CurrentXMLProfile = settings.BaseControlXML as XMLListBoxProfile;
            }

            if (CurrentXMLProfile == null)
            {
                return;
            }

            // Any property change, not only BaseControlXML, rebuilds the input control from a copy
            // of the choices and then re-applies the model's selection to the ListBox.
            ObservableCollection<IChoice> list =
                new ObservableCollection<IChoice>(CurrentXMLProfile.ListBoxChoices.BoxChoiceList);
            InitializeInputControl(list);

            ReflectListBoxSelectedStatus();
        }

        /// <summary>
        /// Pushes the model's selected choices onto the ListBox. Single-select shows the first
        /// selected choice, or clears the selection if there is none. Multi-select removes items no
        /// longer selected, adds missing ones without duplicating them, then scrolls to the first
        /// selected item. For example, with choices A, B, C where B and C are selected and the
        /// ListBox shows A and B, A is removed and C is added.
        /// </summary>
        private void ReflectListBoxSelectedStatus()
        {
            var selectedChoices = CurrentXMLProfile.GetSelectedChoices();
            if (!CurrentXMLProfile.ListAttr.ListBox.IsMultiSelect)
            {
                if (selectedChoices.Count() <= 0)
                {
                    _ListBoxItem.SelectedItem = null;
                    return;
                }

                //単一選択
                _ListBoxItem.SelectedItem = selectedChoices.ElementAt(0);

                //選択したListBoxItemへ自動スクロールする。
                _ListBoxItem.ScrollIntoView(_ListBoxItem.SelectedItem);
            }
            else
            {
                // Every item in the ListBox's source collection is cast to ListBoxChoice, so the
                // ListBox must be filled only with choices.
                foreach (var removeChoice in _ListBoxItem.Items.SourceCollection
                             .Cast<ListBoxChoice>()
                             .Where(item => !selectedChoices.Contains(item)).ToList())
                {
                    _ListBoxItem.SelectedItems.Remove(removeChoice);
                }

                foreach (var addChoice in selectedChoices)
                {
                    // 複数選択
                    if (!_ListBoxItem.SelectedItems.Contains(addChoice))
                    {
                        _ListBoxItem.SelectedItems.Add(addChoice);
                    }
                }
                // Listboxに自動スクロールさせる。
                if (_ListBoxItem.SelectedItems.Count > 0)
                {
                    _ListBoxItem.ScrollIntoView(_ListBoxItem.SelectedItems[0]);
                }
            }
        }

        /// <summary>
        /// アイテム追加プロパティ
        /// </summary>
        /// <param name="listName">リスト名</param>
        /// <param name="listValue">リスト値</param>
        public string ListItemsAdd(string listName, string listValue)
        {
            // Returns a localized error message when the input is rejected, and null on success or
            // when no profile is loaded.
            if (CurrentXMLProfile == null)
            {
                return null;
            }

            // 入力文字列先頭及び最後尾にスペースが存在するかチェックする。
            if (listName.Length >= CommonConstants.NumberOne &&
                (Char.IsWhiteSpace(listName, CommonConstants.NumberZero) ||
                 Char.IsWhiteSpace(listName, listName.Length - CommonConstants.NumberOne)))
            {
                return Resources.errorMsgLeadingAndTrailingNotWhilteSpace;
            }

            // A null or empty value is allowed and skips the whitespace check, while a non-empty
            // value such as " a" or "a " is rejected.
            if (!string.IsNullOrEmpty(listValue) && listValue.Length >= CommonConstants.NumberOne &&
                !listValue.Equals(CommonConstants.EMPTY_STRING))
            {
                if (Char.IsWhiteSpace(listValue, CommonConstants.NumberZero) ||
                    Char.IsWhiteSpace(listValue, listValue.Length - CommonConstants.NumberOne))
                {
                    return Resources.errorMsgLeadingAndTrailingNotWhilteSpace;
                }
            }

            // Accumulation mode is switched on before the duplicate check, so the error return
            // below must switch it off again.
            UndoRedoManager.Instance.IsAccumulationMode = true;
            // Only the name is passed to the duplicate check, which runs against a copy of the
            // choice list; values are not compared.
            ObservableCollection<IChoice> list =
                new ObservableCollection<IChoice>(CurrentXMLProfile.ListBoxChoices.BoxChoiceList);

            //重複チェック
            if (CheckDuplicationInChoiceList(listName, list))
            {
                UndoRedoManager.Instance.IsAccumulationMode = false;
                return Resources.errorMsgExistSameItemName;
            }

            //選択肢項目追加
            ListBoxChoice newBoxChoice = new ListBoxChoice();
            newBoxChoice.Name = listName;
            newBoxChoice.Value = listValue;
            // The new choice is appended at the end of the profile's list and then passed to
            // SetTextBlockValue.
            CurrentXMLProfile.ListBoxChoices.BoxChoiceList.Add(newBoxChoice);
            SetTextBlockValue(newBoxChoice);

            CommonDataManager.Instance.SendUpdateNotificationGenerateMenu();
            UndoRedoManager.Instance.IsAccumulationMode = false;

            return null;
        }

        /// <summary>
        /// 編集可能チェック
        /// 
        /// </summary>
        /// <param name="listName">リスト名</param>
        /// <param name="listValue">リスト値</param>
        /// <param name="currentListName">現在のリスト名</param>
        /// <returns>編集可能フラグ</returns>
        public string CheckEditable(string listName, string listValue, string currentListName)
        {
            // Unlike ListItemsAdd, success here is string.Empty rather than null; ListItemsEdit
            // tests the result with string.IsNullOrEmpty, so it treats both as success.
            if (CurrentXMLProfile == null)
            {
                return null;
            }

            // 入力文字列先頭及び最後尾にスペースが存在するかチェックする。
            if (listName.Length >= CommonConstants.NumberOne &&
                (Char.IsWhiteSpace(listName, CommonConstants.NumberZero) ||
                 Char.IsWhiteSpace(listName, listName.Length - CommonConstants.NumberOne)))
            {
                return Resources.errorMsgLeadingAndTrailingNotWhilteSpace;
            }

            if (!string.IsNullOrEmpty(listValue) && listValue.Length >= CommonConstants.NumberOne &&
                !listValue.Equals(CommonConstants.EMPTY_STRING))
            {
                if (Char.IsWhiteSpace(listValue, CommonConstants.NumberZero) ||
                    Char.IsWhiteSpace(listValue, listValue.Length - CommonConstants.NumberOne))
                {
                    return Resources.errorMsgLeadingAndTrailingNotWhilteSpace;
                }
            }

            ObservableCollection<IChoice> list =
                new ObservableCollection<IChoice>(CurrentXMLProfile.ListBoxChoices.BoxChoiceList);

            //重複チェック
            if (CheckDuplicationInChoiceList(listName, list) && listName != currentListName)
            {
                return Resources.errorMsgExistSameItemNameEdit;
            }

            return string.Empty;
        }

        /// <summary>
        /// アイテム修正プロパティ
        /// </summary>
        /// <param name="index">選択したindex</param>
        /// <param name="listName">修正したリスト名</param>
        /// <param name="listValue">修正したリスト値</param>
        public string ListItemsEdit(int index, string listName, string listValue)
        {
            // -1 means no row is selected, so nothing is edited and null is returned.
            if (index == -1)
            {
                return null;
            }

            UndoRedoManager.Instance.IsAccumulationMode = true;
            // The index is used directly on the profile's list, so it must be a valid position
            // supplied by the view.
            ListBoxChoice currentChoice = CurrentXMLProfile.ListBoxChoices.BoxChoiceList[index];

            // The choice's current name is passed so that the choice is not reported as a
            // duplicate of itself.
            string checkEditableMessage = CheckEditable(listName, listValue, currentChoice.Name);
            if (!string.IsNullOrEmpty(checkEditableMessage))
            {
                UndoRedoManager.Instance.IsAccumulationMode = false;
                return checkEditableMessage;
            }

            //編集中のリスト反映
            currentChoice.Name = listName;
            // Name and Value are written onto the existing choice object, so its position in the
            // list and its IsSelected flag stay as they were.
            currentChoice.Value = listValue;


            SetTextBlockValue(currentChoice);

            //変更通知
            CommonDataManager.Instance.SendUpdateNotificationGenerateMenu();
            UndoRedoManager.Instance.IsAccumulationMode = false;
            return null;
        }

        /// <summary>
        /// Listboxで選択が変更されたときに呼び出されるイベント
        /// </summary>
        /// <param name="addItems">選択された項目</param>
        /// <param name="removedItems">選択解除された項目</param>
        public void ReflectSelectedItem(IList addItems, IList removedItems)
        {
            if (CurrentXMLProfile == null)
            {
                return;
            }

            // 実行中ボタンと属性編集中のボタンが異なる場合は、選択状態の反映を行わない。
            if (CommonDataManager.Instance.BaseControlXMLSettings.BaseControlXML != CurrentXMLProfile)
            {
                // When the tab's profile is not the active control's profile, the model is left
                // untouched, and a multi-select ListBox also drops its selection.
                if (_ListBoxItem.SelectionMode == SelectionMode.Multiple)
                {
                    _ListBoxItem.SelectedItems.Clear();
                }

                return;
            }

            // The custom command pushed below uses the same action for undo and redo: re-apply the
            // model's selection to the ListBox, so after either step the view follows the
            // IsSelected flags.
            UndoRedoManager.Instance.StartAccumulationMode();


            Action<FrameworkElement> selectedActionItem =
                (v) => { ReflectListBoxSelectedStatus(); };

            UndoRedoManager.Instance.Push(new UndoRedoCustomCommand(
                selectedActionItem, selectedActionItem, null));

            //選択アイテムへ反映
            ReflectSelected(addItems, true);

            //未選択アイテムへ反映
            ReflectSelected(removedItems, false);

            // SetTextBlockValue is called only when exactly one name is listed, once for each
            // choice that the profile marks as selected.
            if (SelectedItemNameList.Count == 1)
            {
                foreach (var item in CurrentXMLProfile.ListBoxChoices.BoxChoiceList.Select((v, i) => new { value = v, i }))
                {
                    if (item.value.IsSelected)
                    {
                        SetTextBlockValue(item.value);
                    }
                }
            }

            UndoRedoManager.Instance.EndAccumulationMode();
        }

        /// <summary>
        /// 変更をxml選択肢へ反映する。
        /// </summary>
        /// <param name="items">変更のあったアイテム</param>
        /// <param name="isSelected">選択の状態 true:選択 false:未選択</param>
        private void ReflectSelected(IList items, bool isSelected)
        {
            if (items == null)
            {
                return;
            }

            // Items that are null or not in the current profile's choice list are skipped, leaving
            // other choices untouched.
            foreach (ListBoxChoice item in items)
            {
                if (item != null && CurrentXMLProfile.ListBoxChoices.BoxChoiceList.Contains(item))
                {
                    item.IsSelected = isSelected;
                }
            }
        }

        #endregion M-ListBoxのUIコンストラクター

        /// <summary>
        /// リストの表示名よりリストを削除する。
        /// </summary>
        /// <param name="name">リストに表示されている名前</param>
        private void DeleteNameFromList(string name)
        {
            if (CurrentXMLProfile == null)
            {
                return;
            }

            // Only the first choice with the given name is removed.
            var delItemList = CurrentXMLProfile.ListBoxChoices.BoxChoiceList.Where(item => item.Name == name);
            if (delItemList.Count() == CommonConstants.NumberZero)
            {
                return;
            }

            ListBoxChoice delItem = delItemList.ElementAt(CommonConstants.NumberZero);
            int index = CurrentXMLProfile.ListBoxChoices.BoxChoiceList.IndexOf(delItem);
            // IsSelected is cleared before removal, so the detached choice object no longer
            // carries a selection.
            delItem.IsSelected = false;
            CurrentXMLProfile.ListBoxChoices.BoxChoiceList.Remove(delItem);

            //要素がなくなり、削除後のlength未満のindexのみ修正する
            int length = CurrentXMLProfile.ListBoxChoices.BoxChoiceList.Count;
            // The removed position becomes the new selection, clamped to the end: deleting index 2
            // of three choices leaves two and selects index 1, while deleting index 0 selects the
            // former second choice, now at 0.
            if (index >= length)
            {
                index = length - CommonConstants.NumberOne;
            }

            //リストが0個のとき、削除の反映、追加ボタンの状態は変えない

            if (CurrentXMLProfile.ListBoxChoices.BoxChoiceList.Count > CommonConstants.NumberZero)
            {
                //ListBoxNameText、ListBoxValueTextが選択した名称・値と異なる可能性があるので強制更新
                //現在選択中の値を更新
                SetTextBlockValue(CurrentXMLProfile.ListBoxChoices.BoxChoiceList[index]);

                ListSelectedIndex = index;
            }
            else
            {
                // With no choices left, the selection becomes -1 and both text fields are emptied.
                ListSelectedIndex = -CommonConstants.NumberOne;
                ListBoxNameText = CommonConstants.EMPTY_STRING;
                ListBoxValueText = CommonConstants.EMPTY_STRING;
            }
        }

        public void SortOptionUp(List<string> nameList)
        {
            _ListBoxItem.Focusable = false;

            if (CurrentXMLProfile == null)
            {
                return;
            }

            List<int> indexList = new List<int>();
            // Every named choice is checked before anything moves; if any name is missing or
            // already at the top, the method returns with the list unchanged.
            foreach (var name in nameList)
            {
                var targetItemList = CurrentXMLProfile.ListBoxChoices.BoxChoiceList.Where(item => item.Name == name);
                if (targetItemList.Count() == CommonConstants.NumberZero)
                {
                    return;
                }

                ListBoxChoice targetItem = targetItemList.ElementAt(CommonConstants.NumberZero);
                int index = CurrentXMLProfile.ListBoxChoices.BoxChoiceList.IndexOf(targetItem);
                if (index == CommonConstants.NumberZero)
                {
                    return; // 最初の要素は上に移動できない
                }

                indexList.Add(index);
            }

            // Ascending order lets adjacent choices move as a block: for [a,b,c,d] with c and d
            // selected, Move(2,1) then Move(3,2) gives [a,c,d,b], whereas starting from index 3
            // would reorder the pair.
            indexList.Sort(); // 昇順に並び替える
            UndoRedoManager.Instance.StartAccumulationMode();
            foreach (var index in indexList)
            {
                int newIndex = index - CommonConstants.NumberOne;
                CurrentXMLProfile.ListBoxChoices.BoxChoiceList.Move(index, newIndex);
            }

            UndoRedoManager.Instance.EndAccumulationMode();
            _ListBoxItem.ScrollIntoView(_ListBoxItem.SelectedItem);
        }

        public void SortOptionDown(List<string> nameList)
        {
            _ListBoxItem.Focusable = false;

            if (CurrentXMLProfile == null)
            {
                return;
            }

            // maxIndex is the last position; a named choice already there stops the whole
            // operation.
            int maxIndex = CurrentXMLProfile.ListBoxChoices.BoxChoiceList.Count - 1;
            List<int> indexList = new List<int>();
            foreach (var name in nameList)
            {
                var targetItemList = CurrentXMLProfile.ListBoxChoices.BoxChoiceList.Where(item => item.Name == name);
                if (targetItemList.Count() == CommonConstants.NumberZero)
                {
                    return;
                }

                ListBoxChoice targetItem = targetItemList.ElementAt(CommonConstants.NumberZero);
                int index = CurrentXMLProfile.ListBoxChoices.BoxChoiceList.IndexOf(targetItem);
                if (index == maxIndex)
                {
                    return; // 最後の要素は下に移動できない
                }

                indexList.Add(index);
            }

            // Descending order mirrors SortOptionUp: for indices 3 and 4 of six choices, 4→5 runs
            // before 3→4, so the pair keeps its order.
            indexList.Sort(); // 昇順に並び替えてから逆順にする
            indexList.Reverse(); // 降順にする
            UndoRedoManager.Instance.StartAccumulationMode();
            foreach (var index in indexList)
            {
                int newIndex = index + CommonConstants.NumberOne;
                CurrentXMLProfile.ListBoxChoices.BoxChoiceList.Move(index, newIndex);
            }

            UndoRedoManager.Instance.EndAccumulationMode();
            _ListBoxItem.ScrollIntoView(_ListBoxItem.SelectedItem);
        }

        /// <summary>
        /// リストから選択されているアイテム名を削除する。
        /// </summary>
        public void RemoveSelectedListItem()
        {
            UndoRedoManager.Instance.IsAccumulationMode = true;
            // DeleteNameFromList also moves ListSelectedIndex to a neighbouring choice after each
            // removal.
            foreach (string name in SelectedItemNameList)
            {
                DeleteNameFromList(name);
            }

            // For an empty list ChangeContentPresentEnable sets IsContentPresent true, so the
            // zero-count check after it overrides that to false.
            ChangeContentPresentEnable();

            //残りが０個のときはEditボタンの状態は強制的にfalse
            if (GetListCount() <= CommonConstants.NumberZero)
            {
                IsContentPresent = false;
            }

            CommonDataManager.Instance.SendUpdateNotificationGenerateMenu();
            UndoRedoManager.Instance.IsAccumulationMode = false;
        }

        /// <summary>
        /// リストの個数を取得する。
        /// </summary>
        /// <returns>リストの格納数</returns>
        public int GetListCount()
        {
            return CurrentXMLProfile.ListBoxChoices.BoxChoiceList.Count;
        }

        /// <summary>
        /// 項目のリスト個数が上限に達していたら、追加ボタンを非活性にする。
        /// </summary>
        public void ChangeContentPresentEnable()
        {
            int count = GetListCount();
            // A count equal to or above MaxListCount disables adding; one below it enables adding
            // again.
            if (CommonConstants.MaxListCount <= count)
            {
                IsContentPresent = false;
            }
            else
            {
                IsContentPresent = true;
            }
        }

        /// <summary>
        /// 選択肢値のイベント
        /// </summary>
        /// <param name="value">Listboxの値</param>
        public void ListBoxValueText_TextChanged(string value)
        {
            // Only copies the text into ListBoxValueText; the choice itself changes only through
            // ListItemsEdit.
            ListBoxValueText = value;
        }

        /// <summary>
        /// 選択されている項目をTextBoxに表示する。
        /// </summary>
        /// <param name="choice">選択肢</param>
        public void ListBoxMouseDownToSelectedItem(ListBoxChoice choice)
        {
            // Shows the given choice's name and value without changing its selection state or the
            // model.
            ListBoxNameText = choice.Name;
            ListBoxValueText = choice.Value;
        }
    }
}
