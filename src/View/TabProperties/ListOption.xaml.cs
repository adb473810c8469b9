/*
 * Code-behind for a panel that edits a list of name/value choices. The constructor builds a view
 * model over the ListBoxItems control, passes it the add, edit and remove callbacks through its
 * Create...Event methods, and then makes it the DataContext. The add and edit callbacks read the
 * name and value text boxes and let the view model validate and apply the change. When the view
 * model returns a message, they show it as an error. Selection changes push the selected names
 * into the view model and enable the edit button only while exactly one item is selected.
 */
using CYBETO.FormDesigner.Model.InputFormProfiles.ListBox;
using CYBETO.FormDesigner.ViewModel.TabProperties;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CYBETO.FormDesigner.View.TabProperties
{
    /// <summary>
    /// ListOption.xaml の相互作用ロジック
    /// </summary>
    public partial class ListOption : UserControl
    {
        public ListOptionViewModel ListOptionlViewModel { get; private set; }

        public ListOption()
        {
            // Must run before the view model is built, because ListBoxItems only exists after the
            // XAML is loaded.
            this.InitializeComponent();

            // ViewModelインスタンスを設定
            this.ListOptionlViewModel = new ListOptionViewModel(ListBoxItems);

            ListOptionlViewModel.CreateCommandAddItemToListEvent(ExecuteAddToList);
            ListOptionlViewModel.CreateCommandRemoveListItemEvent(RemoveSelectedListItem);
            ListOptionlViewModel.CreateCommandEditItemToListEvent(ExecuteEditToList);
            this.DataContext = this.ListOptionlViewModel;
        }

        /// <summary>リストに追加ボタン処理</summary>
        private void ExecuteAddToList()
        {
            string addName = ListBoxNameText.Text;
            string addValue = ListBoxValueText.Text;
            // An empty or null result means the item was added. Any other text is an error to
            // show. The content-area state below is refreshed whether or not the add succeeded.
            string errorMsg = ListOptionlViewModel.ListItemsAdd(addName, addValue);
            if (!string.IsNullOrEmpty(errorMsg))
            {
                Message.Error.ShowErrorMsg(errorMsg);
            }
            // コンテンツエリアのenable制御
            ListOptionlViewModel.ChangeContentPresentEnable();
        }

        private void ExecuteEditToList()
        {
            string name = ListBoxNameText.Text;
            string value = ListBoxValueText.Text;
            // The edit targets ListBoxItems.SelectedIndex. On an error, focus goes back to the
            // name box and, unlike add, the content-area refresh is skipped.
            string errorMsg = ListOptionlViewModel.ListItemsEdit(ListBoxItems.SelectedIndex, name, value);
            if (!string.IsNullOrEmpty(errorMsg))
            {
                Message.Error.ShowErrorMsg(errorMsg);
                ListBoxNameText.Focus();
                return;
            }
            ListOptionlViewModel.ChangeContentPresentEnable();
        }

        /// <summary>リスト削除ボタン処理</summary>
        private void RemoveSelectedListItem()
        {
            // A confirmation is asked only when exactly one item remains. If the user declines,
            // the list is left untouched. With two or more items, removal happens without a
            // prompt.
            if (ListOptionlViewModel.GetListCount() == 1)
            {
                if (!Message.Confirm.ShowLastChoicesDeleteing()) return;
            }
            ListOptionlViewModel.RemoveSelectedListItem();
        }

        /// <summary>リスト選択変更通知処理</summary>
        private void ListBoxItems_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The name list is rebuilt from the whole current selection on every change, not
            // patched from the added and removed items.
            ListOptionlViewModel.SelectedItemNameList = this.GetSelectedItemNameList();
            if (this.ListBoxItems.SelectedItems.Count == 1)
            {
                this.EditToList.IsEnabled = true;
            }
            else
            {
                this.EditToList.IsEnabled = false;
            }

            ListOptionlViewModel.ReflectSelectedItem(e.AddedItems, e.RemovedItems);
        }

        private void ListBoxPreviewMouseDownToSelectHandler(object sender, MouseButtonEventArgs e)
        {
            ListBoxItem item = sender as ListBoxItem;

            // シングル選択モード時のみ以下の処理を行う
            if (this.ListBoxItems.SelectionMode == SelectionMode.Multiple)
            {
                return;
            }

            // The `is` test also covers a sender that is not a ListBoxItem, because the `as` cast
            // above yields null. Only a press on an item that is already selected reaches the view
            // model.
            if (item is ListBoxItem && item.IsSelected)
            {
                ListBoxChoice choice = item.DataContext as ListBoxChoice;
                ListOptionlViewModel.ListBoxMouseDownToSelectedItem(choice);
            }
        }

        /// <summary>項目名変更処理</summary>
        private void ListBoxNameText_TextChanged(object sender, TextChangedEventArgs e)
        {
            string str = (sender as TextBox).Text;

            // An empty name always disables the content area. A non-empty name leaves the decision
            // to the view model.
            if (String.IsNullOrEmpty(str))
            {
                // コンテンツエリアのenable制御
                ListOptionlViewModel.IsContentPresent = false;
            }
            else
            {
                // コンテンツエリアのenable制御
                ListOptionlViewModel.ChangeContentPresentEnable();
            }

            // The edit button is disabled unless exactly one item is selected. In that case each
            // change to the name clears the value box, for example while a new item is typed with
            // nothing or several items selected.
            if (this.EditToList.IsEnabled == false)
            {
                this.ListBoxValueText.Text = "";
            }
        }

        /// <summary>選択された項目名のリストを取得</summary>
        private List<string> GetSelectedItemNameList()
        {
            List<string> itemNameList = new List<string>();
            // The foreach casts each selected entry to ListBoxChoice. The names keep the order of
            // SelectedItems.
            foreach (ListBoxChoice choice in this.ListBoxItems.SelectedItems)
            {
                itemNameList.Add(choice.Name);
            }

            return itemNameList;
        }

        /// <summary>項目値変更処理</summary>
        private void ListBoxValueText_TextChanged(object sender, TextChangedEventArgs e)
        {
            string elementValue = (sender as TextBox).Text;
            ListOptionlViewModel.ListBoxValueText_TextChanged(elementValue);
        }

        private void StackPanel_GotFocus(object sender, RoutedEventArgs e)
        {
            // In single mode the one selected item is scrolled into view. Otherwise the first
            // entry of SelectedItems is used, and only when something is selected, so an empty
            // selection is never indexed.
            if (this.ListBoxItems.SelectionMode == SelectionMode.Single)
                this.ListBoxItems.ScrollIntoView(this.ListBoxItems.SelectedItem);
            else
            {
                if (this.ListBoxItems.SelectedItems.Count > 0)
                {
                    //push to head
                    this.ListBoxItems.ScrollIntoView(this.ListBoxItems.SelectedItems[0]);
                }
            }
        }
    }
}
