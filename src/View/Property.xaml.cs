/*
 * Runs the property window: its main TabControl is bound to a PropertyViewModel, and a second tab
 * control takes over when the mobile preview is shown. Two event sources drive tab selection. View
 * model property changes move the selection off a collapsed tab onto the highest-priority option
 * tab that is visible. View connector flags request a specific tab; once handled, each flag is set
 * back to false so the request can be raised again. Field name text boxes found in each tab commit
 * edits on Enter or on losing focus. A failed commit shows an error message chosen by the first
 * matching rule and restores the previous name.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using CYBETO.FormDesigner.Common.Const;
using CYBETO.FormDesigner.Model.CommonDataComponents;
using CYBETO.FormDesigner.View.Message;
using CYBETO.FormDesigner.ViewModel;
using System.Text.RegularExpressions;
using CYBETO.FormDesigner.View.TabProperties;

namespace CYBETO.FormDesigner.View
{
    /// <summary>
    /// Property.xaml の相互作用ロジック
    /// </summary>
    public partial class Property : UserControl
    {
        /// <summary>
        /// プロパティウィンドウのvm
        /// </summary>
        public PropertyViewModel PropertyViewModel { get; private set; }

        /// <summary>
        /// フィールド名を編集中かどうか
        /// </summary>
        private bool _IsEdited = false;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Property()
        {
            this.InitializeComponent();

            // View-VM間のデータバインド設定
            this.PropertyViewModel = new PropertyViewModel();
            // Only the main TabControl gets the view model as DataContext; the mobile tab control
            // is not given it here.
            this.TabControl.DataContext = this.PropertyViewModel;

            // プロパティの変更を受け取りたい
            // 表示ラベル、選択肢等のオプション、ラベル表示、コントロール表示
            // のタブの変更を受けて選択を更新したい
            this.PropertyViewModel.PropertyChanged += ViewModelPropertyChanged;

            // ビューコネクタの更新を受け取り、再表示が必要なとき自立ビューを再表示する
            this.PropertyViewModel.AddViewConnectorChangedEvent(ViewConnectorChanged);

            // フィールド名のイベントハンドラの登録
            foreach (TabItem tabItem in this.TabControl.Items)
            {
                // Null entries and tabs holding a MobileDesignerOption are skipped, so these get
                // no field name handlers.
                if (tabItem == null || tabItem.Content is MobileDesignerOption)
                {
                    continue;
                }

                StackPanel tabStackPanel = (tabItem.Content as ContentControl).Content as StackPanel;
                // The text box is looked up by name in the tab's StackPanel; a tab without a
                // control of that name gets no handlers.
                TextBox fieldNameTextBox = tabStackPanel?.FindName(CommonConstants.FieldName) as TextBox;
                if (fieldNameTextBox != null)
                {
                    // フィールド名テキストボックスに対して、エンターキィ押下時の制御を登録
                    fieldNameTextBox.PreviewKeyDown += FieldNameTextKeyDown;

                    // フィールド名テキストボックスに対して、キーフォーカス外れた時の制御を登録
                    fieldNameTextBox.LostFocus += FieldNameLostFocus;

                    // フィールド名テキストボックスに対して、テキスト全選択制御を登録
                    fieldNameTextBox.GotFocus += (object sender, RoutedEventArgs e) =>
                    {
                        // Selecting all on focus lets the user overwrite the whole name by typing.
                        fieldNameTextBox.SelectAll();
                    };

                    // フィールド名テキストボックスに対して、フォーカス未取得時のマウスクリック動作を無効化
                    fieldNameTextBox.PreviewMouseDown += (object sender, MouseButtonEventArgs e) =>
                    {
                        // 何もしない(フォーカス取得後の場合は処理しない)
                        if (fieldNameTextBox.IsFocused)
                        {
                            return;
                        }

                        // The first click on an unfocused box is swallowed and focus is given
                        // directly, so the mouse does not place a caret and undo the SelectAll
                        // done in GotFocus; later clicks behave normally.
                        e.Handled = true;
                        fieldNameTextBox.Focus();
                    };
                }
            }
        }

        /// <summary>
        /// ビューコネクタの変更時
        /// </summary>
        private void ViewConnectorChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only ViewConnector senders are handled; any other sender is ignored.
            ViewConnector viewConnector = sender as ViewConnector;
            if (viewConnector == null)
            {
                return;
            }

            // 「IsShowGeneralPropertyTab」が変更された場合
            if (e.PropertyName == "IsShowGeneralPropertyTab" && viewConnector.IsShowGeneralPropertyTab == true)
            {
                this.TabGeneral.IsSelected = true;
                // Setting the flag back to false makes each request one-shot; the change event
                // this raises is ignored because the flag is then false.
                viewConnector.IsShowGeneralPropertyTab = false;
            }

            // 「IsShowDispPropertyTab」が変更された場合
            if (e.PropertyName == "IsShowDispPropertyTab" && viewConnector.IsShowDispPropertyTab == true)
            {
                this.TabDisp.IsSelected = true;
                viewConnector.IsShowDispPropertyTab = false;
            }

            // 「IsShowOptionPropertyTab」が変更された場合
            if (e.PropertyName == "IsShowOptionPropertyTab" && viewConnector.IsShowOptionPropertyTab == true)
            {
                // 選択肢が表示されているタブを取得し、選択状態にする。
                TabItem tabItem = null;
                // The option flag is cleared only when a visible option tab exists; otherwise it
                // stays true.
                if(GetVisibleOptionTab(this.PropertyViewModel, ref tabItem) == true)
                {
                    tabItem.IsSelected = true;
                    viewConnector.IsShowOptionPropertyTab = false;
                }
            }

            // 「IsShowSkyPDFExpansionPropertyTab」が変更された場合
            if (e.PropertyName == "IsShowSkyPDFExpansionPropertyTab" &&
                viewConnector.IsShowSkyPDFExpansionPropertyTab == true)
            {
                this.TabTextOptionExpansion.IsSelected = true;
                viewConnector.IsShowSkyPDFExpansionPropertyTab = false;
            }

            // モバイルデザイナー表示に変更された場合
            if (e.PropertyName == "IsCheckedShowMobilePreview")
            {
                // The two tab controls always get opposite visibility, so exactly one of them
                // shows.
                this.TabControl.Visibility = viewConnector.IsCheckedShowMobilePreview ? 
                    Visibility.Collapsed : Visibility.Visible;
                this.MobileDesignerTabControl.Visibility = viewConnector.IsCheckedShowMobilePreview ?
                    Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// vmのプロパティ変更した際のイベントハンドラ
        /// </summary>
        /// <param name="sender">イベント元</param>
        /// <param name="e">イベント</param>
        private void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Stays null unless GetVisibleOptionTab finds a visible option tab.
            TabItem visibleTabItem = null;
            // The sender is passed on, so only changes raised by a PropertyViewModel can change
            // the selection.
            if (this.GetVisibleOptionTab(sender, ref visibleTabItem) == true)
            {
                this.UpdateSelectedTabIndex(visibleTabItem);
            }
        }

        /// <summary>
        /// Optionタブで表示すべきタブを取得する
        /// </summary>
        /// <param name="obj">イベント発生元オブジェクト</param>
        /// <param name="tabItem">返却値用</param>
        /// <returns>処理結果</returns>
        private bool GetVisibleOptionTab(object obj, ref TabItem tabItem)
        {
            // Checks run in a fixed order: text, list, combo, checkbox, radio, then push, so the
            // first visible option tab wins if several are visible.
            PropertyViewModel viewModel = obj as PropertyViewModel;
            if (viewModel == null)
            {
                return false;
            }

            // 表示ラベルタブの設定
            if (viewModel.IsVisibleTextOption == Visibility.Visible)
            {
                tabItem = this.TabTextOption;
                return true;
            }

            // リスト選択タブの設定
            if (viewModel.IsVisibleListOption == Visibility.Visible)
            {
                tabItem = this.TabListOption;
                return true;
            }

            // コンボ選択タブの設定
            if (viewModel.IsVisibleComboOption == Visibility.Visible)
            {
                tabItem = this.TabComboOption;
                return true;
            }

            // チェックタブの設定
            if (viewModel.IsVisibleCheckboxOption == Visibility.Visible)
            {
                tabItem = this.TabCheckboxOption;
                return true;
            }

            // ラジオタブの設定
            if (viewModel.IsVisibleRadioOption == Visibility.Visible)
            {
                tabItem = this.TabRadioOption;
                return true;
            }

            // プッシュタブの設定
            if (viewModel.IsVisiblePushOption == Visibility.Visible)
            {
                tabItem = this.TabPushOption;
                return true;
            }

            // On false, tabItem keeps whatever the caller passed in.
            return false;
        }

        /// <summary>
        /// 選択中のオプションが非表示になった時にサブタブの表示状態を
        /// 先頭の表示可能なタブを表示するように変更
        /// </summary>
        /// <param name="tabItem">表示するタブ</param>
        private void UpdateSelectedTabIndex(TabItem tabItem)
        {
            // 表示を切り替える必要があるか確認
            if (this.TabControl.SelectedIndex < 0)
            {
                // A negative index means no tab is selected, so there is nothing to move away
                // from.
                return;
            }
            FrameworkElement selectedTab = this.TabControl.Items[this.TabControl.SelectedIndex] as FrameworkElement;
            if (selectedTab == null)
            {
                return;
            }
            // Switching happens only when the selected tab has become Collapsed; a visible or
            // merely Hidden tab keeps the selection.
            if (selectedTab.Visibility != Visibility.Collapsed)
            {
                return;
            }

            if (tabItem == null)
            {
                // Without a target tab, the selection falls back to the first tab.
                this.TabControl.SelectedIndex = 0;
                return;
            }

            tabItem.IsSelected = true;
        }

        /// <summary>
        /// タブ変更イベントのイベントハンドラ
        /// </summary>
        /// <param name="sender">イベント元オブジェクト</param>
        /// <param name="e">イベント</param>
        private void TabControlSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // タブ切替時のみチェック
            if (e.Source is TabControl == false)
            {
                // SelectionChanged bubbles up from nested selectors such as combo boxes or list
                // boxes inside the tabs; only events whose source is a TabControl pass.
                return;
            }

            // プロパティウィンドウのタブが変更されたときのイベントでなければ何もしない
            if (e.RoutedEvent != Selector.SelectionChangedEvent)
            {
                return;
            }

            // An event that only removes items carries no new tab to report.
            if (e.AddedItems.Count == 0)
            {
                return;
            }

            // Only the first added item is passed on; it becomes null if that item is not a
            // TabItem.
            this.PropertyViewModel.UpdateSelectedTabItem(e.AddedItems[0] as TabItem);
        }

        /// <summary>
        /// フィールド名テキストボックスでキーが押下された際の処理
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        private void FieldNameTextKeyDown(object sender, KeyEventArgs e)
        {
            // Any key, including navigation keys, marks the name as edited, so Enter or a later
            // loss of focus will try to commit it.
            _IsEdited = true;
            TextBox fieldNameTextBox = sender as TextBox;
            if (e.Key.Equals(Key.Return))
            {
                // After an Enter commit the flag is cleared, so the following loss of focus does
                // not commit or report errors a second time.
                UpdateFieldNameView(fieldNameTextBox);
            }
        }

        /// <summary>
        /// フィールド名テキストボックスでキーフォーカスが外れた際の処理
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        private void FieldNameLostFocus(object sender, RoutedEventArgs e)
        {
            // Commits through the same path as Enter, but only if a key was pressed since the last
            // commit.
            UpdateFieldNameView(sender as TextBox);
        }

        /// <summary>
        /// フィールド名表示邸を該当コントロールのフィールド名へ更新する
        /// </summary>
        /// <param name="textBox">フィールド名テキストボックス</param>
        private void UpdateFieldNameView(TextBox textBox)
        {
            if(textBox == null)
            {
                _IsEdited = false;
                // A non-TextBox sender just clears the edit flag.
                return;
            }

            // フィールド名未編集状態の場合、処理しない
            if (_IsEdited == false)
            {
                // Nothing was typed since the last commit, so the view model is not called.
                _IsEdited = false;
                return;
            }

            string oldFieldName = "";
            // フィールド名の更新処理を試して成功したら処理を終了
            if (this.PropertyViewModel.UpdateFieldName(textBox.Text, out oldFieldName) == true)
            {
                _IsEdited = false;
                return;
            }

            // フィールド名の更新に失敗したため、エラー表示
            if (string.IsNullOrEmpty(textBox.Text))
            {
                // フィールド名に空を登録できない
                Error.ShowCanNotRegistEmpty();
            }
            else if (char.IsWhiteSpace(textBox.Text, 0))
            {
                // 先頭および末尾にスペースを使用できない
                Error.ShowLeadingAndTrailingNotWhilteSpace();
            }
            else if (char.IsWhiteSpace(textBox.Text, textBox.Text.Length - 1))
            {
                // 先頭及び末尾空白が使えない
                Error.ShowLeadingAndTrailingNotWhilteSpace();
            }
            else if (Char.IsNumber(textBox.Text, 0))
            {
                // アンダースコア始まりが使えない、数値始まりが使えない
                Error.ShowFirstCharacterIsNumberOrUnderscore();
            }
            else if (textBox.Text.StartsWith("_"))
            {
                // アンダースコア始まりが使えない、数値始まりが使えない
                Error.ShowFirstCharacterIsNumberOrUnderscore();
            }
            else if (Regex.IsMatch(textBox.Text, @"[\uFF61-\uFF9F]"))
            {
                // 半角カナが使えない。
                Error.ShowIsHankakuKatakana();
            }
            else if (Regex.IsMatch(textBox.Text, @"[０-９Ａ-Ｚａ-ｚ：－　]"))
            {
                // 全角英数字が使えない。
                Error.ShowIsDoublebyteAlphanumericCharacters();
            }
            else if (string.Compare(textBox.Text, "XML", true) == 0)
            {
                // 値として"XMLが使えない。"
                Error.ShowStringXMLCanNotUsed();
            }
            else
            {
                // Reached when the update failed but none of the format checks above matched.
                Error.ShowExistSameControlName();
            }

            // テキストボックスの表示をフィールド名更新前の値に戻す
            textBox.Text = oldFieldName;

            // Cleared after a failure too, so a further loss of focus does not show the same error
            // again.
            _IsEdited = false;
        }
    }
}
