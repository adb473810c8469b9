using System.Windows;
using CYBETO.FormDesigner.Properties;

namespace CYBETO.FormDesigner.View.Message
{
    /// <summary>
    /// 警告メッセージ表示
    /// </summary>
    public static class Warn
    {
        /// <summary>
        /// パスワード付きPDFの警告を表示する
        /// </summary>
        public static void ShowPDFWithPassword()
        {
            // Modal with only an OK button; the caller stays blocked until the user dismisses the
            // warning.
            MessageBox.Show(Resources.warnMsgPDFWithPassword, Resources.warnMsgCaption, MessageBoxButton.OK, MessageBoxImage.Warning);
        }
    }
}
