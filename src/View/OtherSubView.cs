/*
 * Shows Windows Forms file dialogs that ask for an XML file to open, an XML file to save or a PDF
 * file to open. Each public method clears the caller's path and takes the dialog title and file
 * filter from the resources and the starting folder from PathUtils.GetInitialDirectory. It then
 * passes them to one of two private helpers, one for an open dialog and one for a save dialog.
 * Each helper returns true and writes the chosen path only when the user confirms with OK. A
 * confirmed choice also sets PathUtils.isAcquiredInitPath.
 */
using System.Windows.Forms;
using CYBETO.FormDesigner.Common.Utils;
using CYBETO.FormDesigner.Properties;

namespace CYBETO.FormDesigner.View
{
    /// <summary>
    /// その他のサブビュー
    /// </summary>
    public static class OtherSubView
    {
        /// <summary>
        /// ファイルダイアログを開き、xmlファイルを選択させるメソッド
        /// </summary>
        public static bool ShowSelectOpenXML(ref string xmlPath)
        {
            // Cleared first, so a cancelled dialog leaves the caller with an empty string rather
            // than its earlier value.
            xmlPath = "";

            // 初期表示フォルダ
            var openFolder = PathUtils.GetInitialDirectory();
            // ダイアログのタイトル
            var dialogTitle = Resources.openXMLDlgTitle;
            // ファイルフィルター
            var filterDef = Resources.fileFilterXml;

            return openDialog(dialogTitle, openFolder, filterDef, ref xmlPath);
        }

        /// <summary>
        /// ファイルダイアログを開き、出力先xmlファイルを選択させるメソッド
        /// </summary>
        public static bool ShowSelectSaveXML(ref string xmlPath)
        {
            xmlPath = "";

            // 初期表示フォルダ
            var openFolder = PathUtils.GetInitialDirectory();
            // ダイアログのタイトル
            var dialogTitle = Resources.saveDlgTitle;
            // ファイルフィルター
            var filterDef = Resources.fileFilterXml + "|" + Resources.fileFilterAll;

            // Unlike the open methods, this one goes through the save dialog helper.
            return openSaveDialog(dialogTitle, openFolder, filterDef, ref xmlPath);
        }

        /// <summary>
        /// ファイルダイアログを開き、pdfファイルを選択させるメソッド
        /// </summary>
        public static bool ShowSelectOpenPDF(ref string pdfPath)
        {
            pdfPath = "";

            // 初期表示フォルダ
            var openFolder = PathUtils.GetInitialDirectory();
            // ダイアログのタイトル
            var dialogTitle = Resources.openPDFDlgTitle;
            // ファイルフィルター
            var filterDef = Resources.fileFilterPdf;

            // Reuses the same open helper as XML, differing only in title and filter.
            return openDialog(dialogTitle, openFolder, filterDef, ref pdfPath);
        }

        /// <summary>
        /// ファイルダイアログを開き、ファイルを選択させるメソッド
        /// </summary>
        /// <param name="dialogTitle">ダイアログのタイトル</param>
        /// <param name="openFolder">初期表示フォルダ</param>
        /// <param name="filterDef">ファイルフィルター</param>
        /// <param name="selectedPath">返却値としてファイルパスを格納するための変数</param>
        /// <returns>処理結果</returns>
        private static bool openDialog(
            string dialogTitle, string openFolder, string filterDef, ref string selectedPath)
        {
            // The using block disposes the dialog on every return path, including cancel.
            using (var openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Title = dialogTitle;
                openFileDialog.InitialDirectory = openFolder;
                openFileDialog.Filter = filterDef;

                // Cancel, closing the window or any result other than OK returns false and leaves
                // selectedPath as the caller set it.
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    selectedPath = openFileDialog.FileName;

                    // 初期パスが取得された場合、フラグを立てる
                    PathUtils.isAcquiredInitPath = true;
                    // The flag is set only after a confirmed choice; a cancel never sets it.
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// ファイルダイアログを開き、ファイルを選択させるメソッド
        /// </summary>
        /// <param name="dialogTitle">ダイアログのタイトル</param>
        /// <param name="openFolder">初期表示フォルダ</param>
        /// <param name="filterDef">ファイルフィルター</param>
        /// <param name="selectedPath">返却値としてファイルパスを格納するための変数</param>
        /// <returns>処理結果</returns>
        private static bool openSaveDialog(
            string dialogTitle, string openFolder, string filterDef, ref string selectedPath)
        {
            // Same flow as openDialog, but with a SaveFileDialog.
            using (var saveFileDialog = new SaveFileDialog())
            {
                saveFileDialog.Title = dialogTitle;
                saveFileDialog.InitialDirectory = openFolder;
                saveFileDialog.Filter = filterDef;

                // Only OK counts as a selection; anything else returns false without touching
                // selectedPath or the flag.
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    selectedPath = saveFileDialog.FileName;

                    // 初期パスが取得された場合、フラグを立てる
                    PathUtils.isAcquiredInitPath = true;
                    return true;
                }

                // The dialog is still disposed by the using block when this returns.
                return false;
            }
        }
    }
}
