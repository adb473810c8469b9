/*
 * Code-behind for a modal dialog that edits a named button action. The constructor preselects the
 * list entry that the view model matches to the current action and then binds the view model as
 * data context. OK writes the selected entry through the view model and closes with a true result
 * only if no error is returned; Cancel closes with false.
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
    /// PropertyOptionPushNamed.xaml の相互作用ロジック
    /// </summary>
    public partial class PropertyOptionPushNamed
    {
        /// <summary>
        /// PropertyOptionPushNamedViewModel
        /// </summary>
        public PropertyOptionPushNamedViewModel PropertyOptionPushNamedViewModel { get; private set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PropertyOptionPushNamed()
        {
            InitializeComponent();
            PropertyOptionPushNamedViewModel = new PropertyOptionPushNamedViewModel();
            // NamedActionIndex chooses a position among the XAML-declared NamedActions items, so
            // it runs after InitializeComponent.
            NamedActions.SelectedIndex = PropertyOptionPushNamedViewModel.NamedActionIndex(NamedActions.Items);
            DataContext = PropertyOptionPushNamedViewModel;
        }

        /// <summary>
        ///  OKボタン押下時のイベント
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">RoutedEventArgs/param>
        private void OKButtonClickEvent(object sender, RoutedEventArgs e)
        {
            // The selected item is passed as ListBoxItem. A returned error is shown and the dialog
            // stays open.
            var error = PropertyOptionPushNamedViewModel.ReflectCurrentXML(NamedActions.SelectedItem as ListBoxItem);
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
    }
}
