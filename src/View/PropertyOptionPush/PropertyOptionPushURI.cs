/*
 * Code-behind for a modal dialog that edits a URI button action. On OK it runs the URI check on
 * the current action and then asks the view model to write the action into the XML; the dialog
 * closes only when no error is returned. Cancel closes it with a false result.
 */
using System.Windows;
using CYBETO.FormDesigner.View.Message;
using CYBETO.FormDesigner.ViewModel;
using CYBETO.FormDesigner.ViewModel.PropertyOptionPush.PropertyOptionPush;

namespace CYBETO.FormDesigner.View.PropertyOptionPush
{
    /// <summary>
    /// PropertyOptionPushURI.xaml の相互作用ロジック
    /// </summary>
    public partial class PropertyOptionPushURI
    {
        /// <summary>
        /// PropertyOptionPushURIViewModel
        /// </summary>
        public PropertyOptionPushURIViewModel PropertyOptionPushURIViewModel { get; private set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PropertyOptionPushURI()
        {
            InitializeComponent();
            PropertyOptionPushURIViewModel = new PropertyOptionPushURIViewModel();
            DataContext = PropertyOptionPushURIViewModel;
        }

        /// <summary>
        ///  OKボタン押下時のイベント
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">RoutedEventArgs/param>
        private void OKButtonClickEvent(object sender, RoutedEventArgs e)
        {
            // The check runs before ReflectCurrentXML so the write sees its outcome. The
            // null-conditional skips it when there is no current action.
            PropertyOptionPushURIViewModel.CurrentAction?.CheckWellFormedUriString();
            var error = PropertyOptionPushURIViewModel.ReflectCurrentXML();
            if (error != null)
            {
                // After the error is shown the method returns without setting DialogResult, so the
                // dialog stays open.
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
    }
}
