/*
 * Code-behind for a modal dialog that edits a go-to-page button action. The constructor creates
 * the view model, preselects a zoom entry, binds the window to the view model, and limits the page
 * text box to text that RegexUtils.IsPageNumOnly accepts, whether typed or pasted. OK passes the
 * selected zoom item to the view model to write into the current XML. The dialog closes with a
 * true result only when no error comes back, and Cancel closes it with a false result.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CYBETO.FormDesigner.Common.Utils;
using CYBETO.FormDesigner.View.Message;
using CYBETO.FormDesigner.ViewModel;
using CYBETO.FormDesigner.ViewModel.PropertyOptionPush;

namespace CYBETO.FormDesigner.View.PropertyOptionPush
{
    /// <summary>
    /// PropertyOptionPushGoto.xaml の相互作用ロジック
    /// </summary>
    public partial class PropertyOptionPushGoto
    {
        /// <summary>
        /// PropertyOptionPushGotoViewModel
        /// </summary>
        public PropertyOptionPushGotoViewModel PropertyOptionPushGotoViewModel { get; private set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PropertyOptionPushGoto()
        {
            InitializeComponent();
            PropertyOptionPushGotoViewModel = new PropertyOptionPushGotoViewModel();
            // ZoomIndex chooses an index among the items declared for Zooms, so it must run after
            // InitializeComponent has created those items.
            Zooms.SelectedIndex = PropertyOptionPushGotoViewModel.ZoomIndex(Zooms.Items);
            DataContext = PropertyOptionPushGotoViewModel;
            // Pasting does not raise PreviewTextInput, so the same page-number check needs its own
            // pasting handler.
            DataObject.AddPastingHandler(PageTextBox, PageTextBoxPastingEventHandler);
        }

        /// <summary>
        ///  OKボタン押下時のイベント
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">RoutedEventArgs/param>
        private void OKButtonClickEvent(object sender, RoutedEventArgs e)
        {
            // A non-null return is an error to show. The method then returns without setting
            // DialogResult, so the dialog stays open for correction.
            var error = PropertyOptionPushGotoViewModel.ReflectCurrentXML(Zooms.SelectedItem as ListBoxItem);
            if (error != null)
            {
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
        /// PageTextBoxのPreviewTextInput
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">TextCompositionEventArgs/param>
        private void PageTextBoxPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Setting Handled to true drops the typed characters, so a keystroke whose text fails
            // the check never reaches the box.
            e.Handled = !RegexUtils.IsPageNumOnly(e.Text);
        }

        /// <summary>
        /// PageTextBoxのペーストを無効
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">DataObjectPastingEventArgs/param>
        private static void PageTextBoxPastingEventHandler(object sender, DataObjectPastingEventArgs e)
        {
            var pasteText = e.DataObject.GetData(typeof(string)) as string;
            // Non-text clipboard data gives null here. An empty or null paste is let through
            // unchanged.
            if (string.IsNullOrEmpty(pasteText))
            {
                return;
            }

            if (!RegexUtils.IsPageNumOnly(pasteText))
            {
                // Cancelling the command and marking it handled refuses the whole paste; invalid
                // characters are not filtered out one by one.
                e.CancelCommand();
                e.Handled = true;
            }
        }
    }
}
