/*
 * Modal password prompt owned by the main window. OK copies the box text into Password and sets
 * DialogResult true, which closes a ShowDialog call, while Cancel sets it false.
 */
using System.Windows;
using System.Windows.Controls;

namespace CYBETO.FormDesigner.View.Other
{
    /// <summary>
    /// InputPassword.xaml の相互作用ロジック
    /// </summary>
    public partial class InputPassword : Window
    {
        public string Password { get; private set; }

        public InputPassword()
        {
            InitializeComponent();
            Owner = Application.Current.MainWindow;
            // Starts empty so that a cancelled dialog still yields a non-null Password.
            Password = "";
        }

        /// <summary>
        /// ＯＫボタンクリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OKButtonClickEvent(object sender, RoutedEventArgs e)
        {
            Password = passwordBox.Password;
            DialogResult = true;
        }

        /// <summary>
        /// キャンセルボタンクリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CancelButtonClickEvent(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
