/*
 * Resolves folders for the application: the directory of the running assembly, the user's
 * documents folder, and an initial browse folder that follows the PDF path given on the command
 * line. The two folder lookups report failure through a bool, with an empty string as the out
 * value, instead of throwing.
 */
using System;
using System.IO;
using System.Reflection;
using CYBETO.FormDesigner.ViewModel.Manager;

namespace CYBETO.FormDesigner.Common.Utils
{
    /// <summary>
    /// パス関連のUtilsクラス
    /// </summary>
    public static class PathUtils
    {
        /// <summary>
        /// SPFormDesignerの実行ディレクトリのパスを取得する
        /// </summary>
        /// <param name="exePath">SPFormDesignerの実行ディレクトリのパス</param>
        /// <returns>true：取得成功、false:取得出来ない、またはエラ</returns>
        public static bool ExeDirPath(out string exePath)
        {
            try
            {
                FileInfo exeFileInfo = new FileInfo(Assembly.GetExecutingAssembly().Location);
                exePath = exeFileInfo.Directory.FullName;

                return true;
            }
            catch
            {
            }

            exePath = "";

            return false;
        }

        /// <summary>
        /// マイドキュメントディレクトリを探す
        /// </summary>
        /// <param name="myDocumentDir">マイドキュメントディレクトリ</param>
        /// <returns>true：取得成功、false:取得出来ない、またはエラー</returns>
        public static bool MyDocumentDir(out string myDocumentDir)
        {
            try
            {
                myDocumentDir = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

                return true;
            }
            catch
            {
                myDocumentDir = "";
            }

            return false;
        }

        /// <summary>
        /// When set, GetInitialDirectory returns an empty string at once without looking at the
        /// command line.
        /// </summary>
        public static bool isAcquiredInitPath = false;

        public static string GetInitialDirectory()
        {
            string initDirPath = "";

            if (isAcquiredInitPath == true)
            {
                return initDirPath;
            }

            var commandLineInfo = CommonDataManager.Instance.CommandLineInfo;
            var readPDFPath = commandLineInfo.ReadPDFPath;
            // With no PDF path, the documents folder is used, or an empty string if that lookup
            // fails. Otherwise the PDF's own folder is used, e.g. C:\forms\a.pdf gives C:\forms.
            if (string.IsNullOrEmpty(readPDFPath))
            {
                MyDocumentDir(out initDirPath);
            }
            else
            {
                initDirPath = Path.GetDirectoryName(readPDFPath);
            }

            return initDirPath;
        }
    }
}
