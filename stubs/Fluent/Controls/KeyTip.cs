// Stand-in for the Fluent.Ribbon control library, written for SPFormDesigner (not the vendor's code).
// Fluent.Ribbon の代用品（本プロジェクト用に作成）

using System.Windows;

namespace Fluent
{
    /// <summary>
    /// キーチップ（アクセスキー）の添付プロパティ
    /// </summary>
    /// <remarks>
    /// 値を保持するだけで、キーチップの表示やキー操作は行わない。
    /// キー操作は利用側（RibbonMenu）が MainWindow.KeyDown で処理している。
    /// </remarks>
    public static class KeyTip
    {
        #region Keys

        /// <summary>
        /// キーチップのキー文字列
        /// </summary>
        public static readonly DependencyProperty KeysProperty =
            DependencyProperty.RegisterAttached("Keys", typeof(string), typeof(KeyTip),
                new PropertyMetadata(null));

        /// <summary>
        /// キーチップのキー文字列を取得する
        /// </summary>
        public static string GetKeys(DependencyObject element)
        {
            return (string)element.GetValue(KeysProperty);
        }

        /// <summary>
        /// キーチップのキー文字列を設定する
        /// </summary>
        public static void SetKeys(DependencyObject element, string value)
        {
            element.SetValue(KeysProperty, value);
        }

        #endregion
    }
}
