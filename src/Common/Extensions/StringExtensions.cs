/*
 * Validation helpers for user-entered strings. The URI and field-name checks each reject over-long
 * input and any string holding a line break, found through the shared newline test, before any
 * further check. The URI check then defers to Uri.IsWellFormedUriString.
 */
using CYBETO.FormDesigner.Common.Const;
using System;

namespace CYBETO.FormDesigner.Common.Extensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// 文字列に改行を含むか判定する
        /// </summary>
        /// <param name="targetStr">判定対象の文字列</param>
        /// <returns>判定結果(true：含む/false：含まない)</returns>
        public static bool IsIncludeNewLine(this string targetStr)
        {
            // The caller must pass a non-null string, since Contains throws on null. A CRLF pair
            // is caught here, and the next test also catches a lone CR or LF.
            if (targetStr.Contains("\r\n"))
            {
                return true;
            }

            // 特定できないOS上で記述されていた場合でも対応できるように判定する
            if (targetStr.Contains("\r") || targetStr.Contains("\n"))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 指定された文字列がURI構文に沿っている
        /// </summary>
        /// <param name="targetStr">判定したい文字列</param>
        /// <returns>判定結果（true：URI構文に沿っている/false：URI構文に従っていないない）</returns>
        public static bool IsFormatURI(this string targetStr)
        {

            // Unlike the newline test, null is accepted here and reported as not a URI.
            if (targetStr == null)
            {
                return false;
            }

            // 最大長を超えていたら
            if (targetStr.Length > CommonConstants.MaxInputURLLength)
            {
                // 最大長を超えるので処理しない
                return false;
            }

            // 改行が含まれているかを判定する
            if (IsIncludeNewLine(targetStr) == true)
            {
                return false;
            }

            // ユーザーが入力した文字列が有効なURIかどうかのチェック
            if (!Uri.IsWellFormedUriString(targetStr, UriKind.RelativeOrAbsolute))
            {
                return false;
            }
            // Reached only when the string is within MaxInputURLLength, has no CR or LF, and is a
            // well-formed URI, so relative references pass as well as absolute ones.
            return true;
        }

        /// <summary>
        /// 指定された文字列がフィールド名として有効か判定する
        /// </summary>
        /// <param name="targetStr">判定したい文字列</param>
        /// <returns>判定結果（true：フィールド名として有効/false：フィールド名として無効）</returns>
        public static bool IsFormatFieldName(this string targetStr)
        {
            // Null and empty are rejected up front. After the length and newline checks no
            // character rules apply, so a name with spaces or symbols, such as "a b#", passes.
            if (string.IsNullOrEmpty(targetStr) == true)
            {
                // nullまたは空文字
                return false;
            }

            // 最大長を超えていたら
            if (targetStr.Length > CommonConstants.MaxInputFieldLength)
            {
                // 最大長を超えるので処理しない
                return false;
            }

            // 改行が含まれているかを判定する
            if (IsIncludeNewLine(targetStr) == true)
            {
                return false;
            }

            return true;
        }
    }
}
