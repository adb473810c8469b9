/*
 * Regular-expression checks on URL and page-number input.
 */
using System.Text.RegularExpressions;
using System.Windows.Controls;

namespace CYBETO.FormDesigner.Common.Utils
{
    /// <summary>
    /// 正規表現関係のUtilsクラス
    /// </summary>
    public static class RegexUtils
    {
        static readonly string URLCheck = "https?://[\\w/:%#\\$&\\?\\(\\)~\\.=\\+\\-]*";
        static readonly string PageNumOnly = @"\A\d+\z";
        static readonly string PageFieldNameRegex = @"\d+$";
        
        /// <summary>
        /// URLかどうか判定する
        /// </summary>
        /// <param name="target">判定対象</param>
        /// <returns>判定結果</returns>
        public static bool IsURL(string target)
        {
            var regex = new Regex(URLCheck, RegexOptions.IgnoreCase);
            Match m = regex.Match(target);
            if (m.Success)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 数字だけ入力できるかを判定する
        /// </summary>
        /// <param name="target">判定対象</param>
        /// <returns>判定結果</returns>
        public static bool IsPageNumOnly(string target)
        {
            // \A and \z require the whole string to be digits: "12" matches, while "12a" and "" do
            // not. The .NET \d also accepts other Unicode digits, such as full-width ones.
            var regex = new Regex(PageNumOnly, RegexOptions.IgnoreCase);
            Match m = regex.Match(target);
            return m.Success;
        }

        /// <summary>
        /// テキストボックスの文字列から数字だけを会得
        /// </summary>
        /// <param name="pageFieldName">テキストボックスの文字列</param>
        /// <returns>フィールド名の頭に必ずつけるページ項目名</returns>
        public static string PageNumber(string pageFieldName)
        {
            // Returns the trailing run of digits, e.g. "Page12" gives "12", or an empty string
            // when the text doesn't end in a digit.
            return Regex.Match(pageFieldName, PageFieldNameRegex).Value;
        }
    }
}
