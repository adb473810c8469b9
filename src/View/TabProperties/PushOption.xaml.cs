/*
 * Code-behind for a push-button action panel. The constructor gives the view model the item
 * collections of the SubActionName and ActionName combo boxes, makes it the DataContext, and
 * subscribes to changes of its ActionTypeList. Each such change may clear the tree selection and
 * shows the add button only while the list is empty. Clicking add maps the chosen sub-action to a
 * ButtonActionTypes value and opens the matching dialog as a modal over the main window. Submit
 * and reset dialogs are first seeded with the form's field names. The caption is committed on
 * Enter or on lost focus. Choosing an action name writes its tag to the shared
 * CommonDataManager.TriggerValue.
 */
using CYBETO.FormDesigner.Common.Const;
using CYBETO.FormDesigner.Common.Utils;
using CYBETO.FormDesigner.View.PropertyOptionPush;
using CYBETO.FormDesigner.ViewModel;
using CYBETO.FormDesigner.ViewModel.Manager;
using CYBETO.FormDesigner.ViewModel.PropertyOptionPush;
using CYBETO.FormDesigner.ViewModel.TabProperties;
using System;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ButtonActionTypes = CYBETO.FormDesigner.Common.Const.CommonConstXML.ButtonActionTypes;

namespace CYBETO.FormDesigner.View.TabProperties
{
    /// <summary>
    /// PushOption.xaml の相互作用ロジック
    /// </summary>
    public partial class PushOption : UserControl
    {
        public PushOptionViewModel PushOptionViewModel { get; private set; }

        public PushOption()
        {
            InitializeComponent();

            // ViewModelインスタンスを設定
            PushOptionViewModel = new PushOptionViewModel(this.SubActionName.Items, this.ActionName.Items);
            // The ActionTypeList handler is registered after the DataContext is set.
            this.DataContext = PushOptionViewModel;
            // アクション条件リストの変更を監視
            PushOptionViewModel.RegistActionTypeListCollectionChanged(ActionTypeListCollectionChanged);
        }

        /// <summary>ActionTypeListのCollectionChanged時の処理</summary>
        private void ActionTypeListCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Reset and Remove clear the tree item's selection only when the list ends up empty.
            // Add always clears it. Other actions, such as Replace or Move, change only the add
            // button's visibility.
            if (e.Action == NotifyCollectionChangedAction.Reset ||
                        e.Action == NotifyCollectionChangedAction.Remove)
            {
                if (PushOptionViewModel.ActionTypeList.Count <= 0)
                {
                    this.ActionTypeListItems.IsSelected = false;
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Add)
            {
                this.ActionTypeListItems.IsSelected = false;
            }

            this.AddToListButtonVisible();
        }

        private void ActionTreeViewSelectedItemChanged(object sender,
            RoutedPropertyChangedEventArgs<object> e)
        {
            TreeView tree = sender as TreeView;
            if (tree == null) return;

            // The flag is true whenever the tree has any selected item.
            this.PushOptionViewModel.IsSelectedItem = (tree.SelectedItem != null);
        }

        private void AddToListButtonVisible()
        {
            //リスト0件の時にボタン表示
            if (PushOptionViewModel.ActionTypeList.Count == 0)
            {
                this.AddToList.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                // Hidden keeps the button's layout space, unlike Collapsed.
                this.AddToList.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        /*******************************************************/
        /***              action option create               ***/
        /*******************************************************/

        /// <summary>追加ボタンクリックイベント</summary>
        private void AddClickEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                // The Tag of the selected sub-action item becomes a ButtonActionTypes value. With
                // no ComboBoxItem selected, the cast yields null and reading Tag throws, which the
                // catch below absorbs, so the click does nothing.
                var actionType = EnumUtils.ConvertEnum<ButtonActionTypes>(
                    (this.SubActionName.SelectedItem as ComboBoxItem).Tag
                    );
                // Types without a case in actionType2Window give null. The first use of window
                // then throws, and the catch ends the click silently.
                var window = this.actionType2Window(actionType);

                if (actionType == ButtonActionTypes.SubmitForm ||
                    actionType == ButtonActionTypes.ResetForm)
                {
                    // The field list is fetched once and assigned to the CurrentAction of the
                    // dialog's view model. This relies on the submit and reset dialogs having
                    // those view model types as their DataContext.
                    var fieldNameList = this.PushOptionViewModel.GetFieldNameList();
                    if (actionType == ButtonActionTypes.SubmitForm)
                    {
                        (window.DataContext as PropertyOptionPushSubmitViewModel).CurrentAction.FieldList = fieldNameList;
                    }
                    else if (actionType == ButtonActionTypes.ResetForm)
                    {
                        (window.DataContext as PropertyOptionPushResetViewModel).CurrentAction.FieldList = fieldNameList;
                    }
                }
                // The dialog is owned by and centered over the main window, stays out of the
                // taskbar, and ShowDialog blocks until it closes.
                window.Owner = Application.Current.MainWindow;
                window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                window.ShowInTaskbar = false;
                window.ShowDialog();
            }
            catch (Exception)
            {//exceptionは無視
            }
        }

        /// <summary>actionタイプから、対応するウインドを返す</summary>
        private Window actionType2Window(ButtonActionTypes actionType)
        {
            // Six action types have dialogs. Each call creates a new window.
            switch (actionType)
            {
                case ButtonActionTypes.SubmitForm:
                    return new PropertyOptionPushSubmit();
                case ButtonActionTypes.ResetForm:
                    return new PropertyOptionPushReset();
                case ButtonActionTypes.GoTo:
                    return new PropertyOptionPushGoto();
                case ButtonActionTypes.GoToR:
                    return new PropertyOptionPushGotoR();
                case ButtonActionTypes.URI:
                    return new PropertyOptionPushURI();
                case ButtonActionTypes.Named:
                    return new PropertyOptionPushNamed();
                default:
                    return null;
            }
        }

        /// <summary>Enterキー押下時に表示ラベルを更新</summary>
        private void CaptionTextKeyDown(object sender, KeyEventArgs e)
        {
            TextBox textboxCaption = sender as TextBox;

            // Only the Return key commits the caption, and other keys pass through. Losing focus
            // afterwards commits the same text again.
            if (e.Key.Equals(Key.Return))
            {
                UpdateCaptionView(textboxCaption);
            }
        }

        /// <summary>表示ラベルからLostFocusしたときは表示を再描画</summary>
        private void CaptionLostFocus(object sender, RoutedEventArgs e)
        {
            this.UpdateCaptionView(sender as TextBox);
        }

        private void UpdateCaptionView(TextBox textBox)
        {
            // A null guard is needed because both callers get the text box through an `as` cast on
            // the sender.
            if (textBox == null) { return; }

            PushOptionViewModel.UpdateCaption(textBox.Text);
        }

        /// <summary>アクション名の選択変更時にトリガー値を設定</summary>
        private void ActionName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox actionName = sender as ComboBox;
            if (actionName != null)
            {
                // The Tag of the newly selected item is stored as text in the shared
                // CommonDataManager instance.
                string selectedVal = ((ComboBoxItem)actionName.SelectedItem).Tag.ToString();
                CommonDataManager.Instance.TriggerValue = selectedVal;
            }
        }
    }
}
