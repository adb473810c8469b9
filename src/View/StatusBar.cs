/*
 * Code-behind for the status bar, which lets the user type a page number and a magnification. Page
 * input is committed on Enter or when the box loses focus and is passed as text to the view model.
 * If the view model rejects it, an error is shown and the current page is refreshed. Magnification
 * input is committed on Enter, on focus loss, or when the drop-down closes. MagnificationUtils
 * validates it and supplies the text the box shows afterwards.
 */
#region using

using System;
using System.Windows.Controls;
using System.Windows.Input;
using CYBETO.FormDesigner.Sources.Common.Utils;
using CYBETO.FormDesigner.View.Message;
using CYBETO.FormDesigner.ViewModel;

#endregion

namespace CYBETO.FormDesigner.View
{
    public partial class StatusBar
    {
        /// <summary>
        /// StatusBarのViewModel
        /// </summary>
        public StatusBarViewModel StatusBarViewModel { get; private set; }

        /// <summary>
        /// 編集モードかどうか
        /// </summary>
        public bool IsEdit { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public StatusBar()
        {
            InitializeComponent();
            StatusBarViewModel = new StatusBarViewModel();
            // The view model is set on StatusBarControl rather than on the whole control, so
            // bindings are resolved from that element down.
            StatusBarControl.DataContext = StatusBarViewModel;
        }

        /// <summary>
        /// ページ番号入力欄でEnterキー押下時のイベント
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">KeyEventArgs</param>
        void CurrentPageTextPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return))
            {
                // Enter commits the typed page immediately; other keys only edit the text.
                UpdatePageNumView(sender as TextBox);
            }
        }

        /// <summary>
        /// ページ番号入力欄のフォーカス喪失時のイベント
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">RoutedEventArgs</param>
        void CurrentPageTextLostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            // Losing focus also commits, so a page typed without pressing Enter is still applied.
            UpdatePageNumView(sender as TextBox);
        }

        /// <summary>
        /// ページ番号更新メソッド
        /// </summary>
        /// <param name="textBox">TextBox</param>
        void UpdatePageNumView(TextBox textBox)
        {
            if (textBox == null)
            {
                return;
            }

            // UpdatePageNum receives the raw text, and a false result means the text was not
            // accepted.
            bool result = StatusBarViewModel.UpdatePageNum(textBox.Text);
            if (result == false)
            {
                Error.ShowInvalidPageNum();
                // After the error, UpdatePDFCurrentPage is called so the view is refreshed from
                // the view model rather than left showing the rejected entry.
                StatusBarViewModel.UpdatePDFCurrentPage();
            }
        }

        /// <summary>
        /// 表示倍率変更
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">KeyEventArgs</param>
        void MagnificationComboBoxPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return))
            {
                UpdateMagnificationView(sender as ComboBox);
            }
        }

        /// <summary>
        /// Focus loss commits the magnification just as Enter does.
        /// </summary>
        void MagnificationComboBoxLostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            UpdateMagnificationView(sender as ComboBox);
        }

        /// <summary>
        /// Closing the drop-down commits a value picked from the list.
        /// </summary>
        void MagnificationsDropDownClosed(object sender, EventArgs e)
        {
            UpdateMagnificationView(sender as ComboBox);
        }

        /// <summary>
        /// 倍率の更新メソッド
        /// </summary>
        /// <param name="comboBox">ComboBox</param>
        void UpdateMagnificationView(ComboBox comboBox)
        {
            if (comboBox == null)
            {
                return;
            }

            var newMagnification = "";
            // The fit-full-page event from the view model is passed in so the utility can raise
            // it; newMagnification receives the text to display.
            bool result =
                MagnificationUtils.UpdateSelectedControlsMagnification(
                    comboBox.Text, out newMagnification, StatusBarViewModel.FitFullPageSizeEvent);
            if (result == false)
            {
                Error.ShowInvalidMagnification();
            }

            // The box text is replaced even when the update fails, so it always shows the value
            // the utility returned.
            comboBox.Text = newMagnification;
        }
    }
}
