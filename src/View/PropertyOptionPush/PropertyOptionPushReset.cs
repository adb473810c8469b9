/*
 * Code-behind for a modal dialog that edits a reset-form button action. A combo box chooses how
 * fields are selected, and a list holds the field names. The constructor restores the stored
 * selection type. After the first render, the fields saved in a previous reset action are selected
 * again. On OK the field list is rebuilt from the current selection and type, and the result is
 * written into the XML. If that fails, the field list is restored so a later attempt starts from
 * the earlier state.
 */
using System.Windows;
using System.Windows.Controls;
using CYBETO.FormDesigner.Common.Const;
using CYBETO.FormDesigner.View.Message;
using CYBETO.FormDesigner.ViewModel;
using CYBETO.FormDesigner.ViewModel.PropertyOptionPush;

namespace CYBETO.FormDesigner.View.PropertyOptionPush
{
    /// <summary>
    /// PropertyOptionPushReset.xaml の相互作用ロジック
    /// </summary>
    public partial class PropertyOptionPushReset
    {
        /// <summary>
        /// PropertyOptionPushResetViewModel
        /// </summary>
        public PropertyOptionPushResetViewModel PropertyOptionPushResetViewModel { get; private set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PropertyOptionPushReset()
        {
            InitializeComponent();
            PropertyOptionPushResetViewModel = new PropertyOptionPushResetViewModel();
            DataContext = PropertyOptionPushResetViewModel;

            // The enum value is used directly as the combo box index, so the combo items must be
            // declared in the same order as FieldsSelectTypes. Setting it after the view model
            // exists lets SelectionFields_SelectionChanged act on it.
            SelectionFields.SelectedIndex = (int)PropertyOptionPushResetViewModel.GetSelectedType();
        }

        /// <summary>
        ///  OKボタン押下時のイベント
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">RoutedEventArgs/param>
        private void OKButtonClickEvent(object sender, RoutedEventArgs e)
        {
            // Each combo item's Tag holds a FieldsSelectTypes value, and the cast depends on that.
            var selectedType = (CommonConstXML.FieldsSelectTypes)(SelectionFields.SelectedItem as ComboBoxItem).Tag;
            // The field list is rebuilt before SetSelectedType and ReflectCurrentXML, because the
            // XML write reads the updated list and type.
            PropertyOptionPushResetViewModel.RemakeFieldList(FieldNameList.SelectedItems, selectedType);
            PropertyOptionPushResetViewModel.SetSelectedType(selectedType);

            var error = PropertyOptionPushResetViewModel.ReflectCurrentXML();
            if (error != null)
            {
                // RestoreFieldList undoes RemakeFieldList, so the rejected selection does not stay
                // in the view model while the dialog remains open.
                PropertyOptionPushResetViewModel.RestoreFieldList();
                Error.ShowPropertyErrorMsg(error);
                return;
            }
            DialogResult = true;
        }

        /// <summary>
        /// キャンセルボタン押下時のイベント
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">RoutedEventArgs/param>
        private void CancelButtonClickEvent(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        /// <summary>
        /// 全て選択ボタン押下時のイベント
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">RoutedEventArgs/param>
        private void SelectAllClickEvent(object sender, RoutedEventArgs e)
        {
            FieldNameList.SelectAll();
            FieldNameList.Focus();
        }

        /// <summary>
        /// 選択解除ボタン押下時のイベント
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">RoutedEventArgs/param>
        private void UnselectClickEvent(object sender, RoutedEventArgs e)
        {
            FieldNameList.UnselectAll();
        }

        /// <summary>
        /// 選択フィールドコンボボックスが変更された時のイベント
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">RoutedEventArgs/param>
        private void SelectionFields_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged can fire during InitializeComponent, before the view model is
            // assigned; this guard skips that early call.
            if (PropertyOptionPushResetViewModel == null)
            {
                return;
            }
            // The chosen type is read from the sender's Tag, so the list's enabled state follows
            // the combo box.
            var selectedType = (CommonConstXML.FieldsSelectTypes)((sender as ComboBox).SelectedItem as ComboBoxItem).Tag;
            PropertyOptionPushResetViewModel.SwitchListEnabledInFieldSelect(selectedType);
        }

        /// <summary>
        /// フィールドリストが選択変更された時のイベント
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">RoutedEventArgs/param>
        private void FieldNameList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var listView = sender as ListView;
            // The view model is given the whole ListView so it can work out, from the current
            // selection, whether unselecting is possible.
            PropertyOptionPushResetViewModel.SetUnselectEnabled(listView);
        }

        /// <summary>
        /// ダイアログ描画完了後の処理
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs/param>
        private void Window_ContentRendered(object sender, System.EventArgs e)
        {
            // Selection is restored only after rendering, because ListView item containers exist
            // only once layout has run. An empty list needs no restore.
            if (FieldNameList.Items.Count == 0)
            {
                return;
            }

            var lastAction = PropertyOptionPushResetViewModel.GetLastActionProfile();
            // Field names are restored only when the saved action is itself a reset action with a
            // field list; otherwise the list starts unselected.
            if (lastAction.ButtonActionType != CommonConstXML.ButtonActionTypes.ResetForm || lastAction.FieldList == null)
            {
                return;
            }

            foreach (string fieldName in lastAction.FieldList)
            {
                // Names that are no longer in the list are skipped.
                if (FieldNameList.Items.IndexOf(fieldName) == -1)
                {
                    continue;
                }

                var listViewItem = FieldNameList.ItemContainerGenerator.ContainerFromItem(fieldName) as ListViewItem;
                // With virtualization, items that are off screen have no container yet. Scrolling
                // the item into view and forcing a layout pass creates the container so it can be
                // selected.
                if (listViewItem == null)
                {
                    FieldNameList.ScrollIntoView(fieldName);
                    FieldNameList.UpdateLayout();
                    listViewItem = FieldNameList.ItemContainerGenerator.ContainerFromItem(fieldName) as ListViewItem;
                }

                listViewItem.IsSelected = true;
            }

            // The restore loop may have scrolled to a later item, so the view is moved back to the
            // first entry.
            FieldNameList.ScrollIntoView(FieldNameList.Items[0]);
        }
    }
}
