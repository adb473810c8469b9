/*
 * Code-behind for a user control that edits the list of choices of a combo box. The constructor
 * creates a ComboOptionViewModel over the ListBoxItems list box and hands it three callbacks, for
 * add, remove and edit, which the view model's commands run. Each callback reads the name and
 * value text boxes or the list selection, calls the view model, and shows any error message it
 * returns. Selection, mouse-down and text-change events are passed to the view model, so it can
 * track the selected choice and whether the entered content can be committed. When the panel gets
 * focus, the list scrolls to the current selection.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CYBETO.FormDesigner.Model.InputFormProfiles.ComboBox;
using CYBETO.FormDesigner.View.Message;
using CYBETO.FormDesigner.ViewModel.TabProperties;

namespace CYBETO.FormDesigner.View.TabProperties
{
    /// <summary>
    /// ComboBoxのViewModelを保持するツールバー
    /// </summary>
    public partial class ComboOption : UserControl
    {
        /// <summary>
        /// ComboBoxのViewModel
        /// </summary>
        public ComboOptionViewModel ComboOptionViewModel { get; private set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ComboOption()
        {
            InitializeComponent();

            // ListBoxItems only exists after InitializeComponent, so the view model is created
            // after it.
            ComboOptionViewModel = new ComboOptionViewModel(ListBoxItems);
            // These callbacks run code that needs the named text boxes and the list selection,
            // which live in this view.
            ComboOptionViewModel.CreateCommandAddItemToListEvent(ExecuteAddToList);
            ComboOptionViewModel.CreateCommandRemoveListItemEvent(RemoveSelectedListItem);
            ComboOptionViewModel.CreateCommandEditItemToListEvent(ExecuteEditToList);
            this.DataContext = ComboOptionViewModel;
        }

        /// <summary>
        /// 追加ボタンのコマンド実行処理
        /// </summary>
        private void ExecuteAddToList()
        {
            string name = ListBoxNameText.Text;
            string value = ListBoxValueText.Text;
            // An error message is returned on failure; null or empty means the choice was added.
            string errorMessage = ComboOptionViewModel.ListItemsAdd(name, value);

            if (!string.IsNullOrEmpty(errorMessage))
            {
                Error.ShowErrorMsg(errorMessage);
            }

            // The enable state is refreshed whether or not the add succeeded.
            ComboOptionViewModel.ChangeContentPresentEnable();
        }

        /// <summary>
        /// 入力内容で変更実行
        /// </summary>
        private void ExecuteEditToList()
        {
            string name = ListBoxNameText.Text;
            string value = ListBoxValueText.Text;
            // The edit targets the item at the list box's SelectedIndex; that index is passed on
            // unchecked, including -1 when nothing is selected.
            string errorMessage = ComboOptionViewModel.ListItemsEdit(ListBoxItems.SelectedIndex, name, value);

            if (!string.IsNullOrEmpty(errorMessage))
            {
                Error.ShowErrorMsg(errorMessage);
                // On failure, focus goes back to the name box so the user can correct the input;
                // the enable state is refreshed only when the edit succeeds.
                ListBoxNameText.Focus();
            }
            else
            {
                ComboOptionViewModel.ChangeContentPresentEnable();
            }
        }

        /// <summary>
        /// ComboBoxのアイテムを削除する
        /// </summary>
        private void RemoveSelectedListItem()
        {
            //リスト内の個数が1の状態で削除すると、再度新規追加を促すアラートを表示する
            if (ComboOptionViewModel.GetListCount() == 1)
            {
                // Deleting the last remaining choice needs confirmation, and declining leaves the
                // list unchanged; with two or more choices, the item is deleted without asking.
                if (!Confirm.ShowLastChoicesDeleteing())
                {
                    return;
                }
            }
            //削除
            ComboOptionViewModel.RemoveListItem();
        }

        /// <summary>
        /// リストボックスの選択状態変更対応
        /// </summary>
        /// <param name="sender">イベント発行元</param>
        /// <param name="e">イベント</param>
        private void ListBoxItems_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Both added and removed items are passed, so the view model can update the newly
            // selected choices and the deselected ones.
            ComboOptionViewModel.ReflectSelectedItem(e.AddedItems, e.RemovedItems);
        }

        /// <summary>
        /// リストボックスのリストボックスアイテムに対してのみマウスの右・左クリックに反応し、選択処理をする
        /// </summary>
        /// <param name="sender">イベント発行元</param>
        /// <param name="e">イベント</param>
        private void ListBoxPreviewMouseDownToSelectHandler(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ListBoxItem item = sender as ListBoxItem;
            // At preview time IsSelected still shows the state before the click, so this reacts
            // only to clicks on an item that is already selected. SelectionChanged does not fire
            // for such clicks.
            if ((null != item) && item.IsSelected)
            {
                // If the item's DataContext is not a ComboChoice, null is passed on.
                ComboChoice comboChoice = item.DataContext as ComboChoice;
                ComboOptionViewModel.ListBoxMouseDownToSelectedItem(comboChoice);
            }
        }

        /// <summary>
        /// ListBoxNameTextのテキスト入力時
        /// </summary>
        /// <param name="sender">イベント発行元</param>
        /// <param name="e">TextChangedEventArgs</param>
        private void ListBoxNameText_TextChanged(object sender, TextChangedEventArgs e)
        {
            string text = (sender as TextBox).Text;
            if (!string.IsNullOrEmpty(text))
            {
                //入力容認の変更
                ComboOptionViewModel.ChangeContentPresentEnable();
            }
            else
            {
                // An empty name marks the content as not present, so nothing can be committed.
                ComboOptionViewModel.IsContentPresent = false;
            }

            //編集ボタン非活性時は編集対象選択時にテキスト設定をするためスルー
            if (!EditToList.IsEnabled)
            {
                // While the edit button is disabled, any change of name clears the value box.
                // While it is enabled, the value box holds text set from the selected item and is
                // kept.
                ListBoxValueText.Text = "";
            }
        }

        /// <summary>
        /// ListBoxValueTextのテキスト入力時
        /// </summary>
        /// <param name="sender">イベント発行元</param>
        /// <param name="e">TextChangedEventArgs</param>
        private void ListBoxValueText_TextChanged(object sender, TextChangedEventArgs e)
        {
            string text = (sender as TextBox).Text;
            // Each change of the value text is passed on as it is typed.
            ComboOptionViewModel.ListBoxValueText_TextChanged(text);
        }

        /// <summary>
        /// 選択アイテムまでスクロールする
        /// </summary>
        /// <param name="sender">イベント発行元</param>
        /// <param name="e">イベント引数</param>
        private void StackPanel_GotFocus(object sender, RoutedEventArgs e)
        {
            // In single selection mode the list scrolls to SelectedItem. In other modes it scrolls
            // to the first of SelectedItems, and does nothing when that list is empty.
            if (ListBoxItems.SelectionMode == SelectionMode.Single)
            {
                ListBoxItems.ScrollIntoView(ListBoxItems.SelectedItem);
            }
            else
            {
                if (ListBoxItems.SelectedItems.Count > 0)
                {
                    ListBoxItems.ScrollIntoView(ListBoxItems.SelectedItems[0]);
                }
            }
        }
    }
}
