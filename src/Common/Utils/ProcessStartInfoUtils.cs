/*
 * Starts the viewer executable from the same folder as this assembly, passing the given argument
 * string.
 */
using System.Diagnostics;
using System.IO;

namespace CYBETO.FormDesigner.Common.Utils
{
    /// <summary>
    /// プロセス系スタート時系のUtilsクラス
    /// </summary>
    public static class ProcessStartInfoUtils
    {
        static readonly string ViewerExeName = @"SPViewer.exe";

        /// <summary>
        /// Viewerを起動する
        /// </summary>
        /// <param name="args">引数</param>
        /// <returns>true:成功した false:失敗した </returns>
        public static bool Viewer(string args)
        {
            string exePath = "";
            if (false == PathUtils.ExeDirPath(out exePath))
            {
                return false;
            }

            try
            {
                // The Process handle is released at once, with ?. because Start can return null. A
                // true result only means starting didn't throw, not that the viewer ran without
                // error.
                Process.Start(new ProcessStartInfo()
                {
                    FileName = Path.Combine(exePath, ViewerExeName),
                    Arguments = args
                })?.Dispose();

                return true;
            }
            catch { };

            return false;
        }
    }
}
