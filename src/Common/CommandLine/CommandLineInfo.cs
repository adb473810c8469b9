/*
 * Parses the designer's startup arguments. The second argument is taken as the background PDF
 * path. When the total count is even and at least four, the remaining arguments are scanned for
 * the finf, mfinf and pw options, each written with a "/" or "-" prefix and optionally followed by
 * a value. Unrecognised arguments after the last consumed one are joined into a single string for
 * the viewer. The pw value is handed to EncryptionPassword, and its decrypted text becomes
 * PlainTextPassword. Every property is set once in the constructor, and options that are absent
 * leave empty strings.
 */
using System;
using System.Collections.Generic;

namespace CYBETO.FormDesigner.Common.CommandLine
{
    /// <summary>
    /// コマンドライン引数情報クラス
    /// </summary>
    public class CommandLineInfo
    {
        /// <summary>
        /// 背景PDF読み込み位置取得プロパティ
        /// </summary>
        public string ReadPDFPath { get; set; } = "";

        /// <summary>
        /// PDF復号化パスワード取得プロパティ
        /// </summary>
        public string PlainTextPassword { get; private set; } = "";

        /// <summary>
        /// 入力フォーム設定読込部xml読み込み位置取得プロパティ
        /// </summary>
        public string ReadXMLPath { get; private set; } = "";

        /// <summary>
        /// モバイルレイアウト設定読込部xml読み込み位置取得プロパティ
        /// </summary>
        public string ReadMobileLayoutXMLPath { get; private set; } = "";

        /// <summary>
        /// SKYPDFViewer引き渡し用引数文字列取得プロパティ
        /// </summary>
        public string ViewerPresentParam { get; private set; } = "";

        /// <summary>
        /// コマンドライン引数情報クラスのコンストラクタ
        /// </summary>
        /// <param name="args"></param>
        public CommandLineInfo(string[] args)
        {
            // Index of the last argument consumed by a recognised option or its value. It stays 0
            // when nothing matches, so the pass-through loop below then starts at index 1 and
            // includes the PDF path.
            int lastindex = 0;
            string other = "";

            //パラメータがない場合は動作なし
            if (args.Length < 2)
            {
                return;
            }
            //パス指定必須
            ReadPDFPath = args[1];
            //それ以外のの指定は終了 またはi奇数パラメータは不正ため終了
            if (args.Length <= 2 || args.Length % 2 != 0)
            {
                // An odd count, or a count of exactly two, stops before any option is parsed. For
                // example, 3 arguments return here and 4 continue.
                return;
            }

            Dictionary<string, string> param = new Dictionary<string, string>();

            #region 値の抜き出し
            for (int i = 2; i < args.Length; i++)
            {
                // Lowercased so option names match regardless of case; values are still read from
                // args in their original casing.
                string current = args[i].ToLower();
                if (args.Length - 1 > i)
                {
                    // An option directly followed by another prefixed argument gets an empty value
                    // and consumes only itself.
                    if (IsEnableParam(current) && IsInitialCorrect(current) && IsInitialCorrect(args[i + 1]))
                    {
                        param[RemoveInitial(current)] = "";
                        lastindex = i;
                    }
                    else if (IsEnableParam(current) && IsInitialCorrect(current) && !IsInitialCorrect(args[i + 1]))
                    {
                        // Otherwise the next argument is the value. The loop does not skip that
                        // argument; on the next pass it is ignored unless it is itself an option
                        // name. A repeated option overwrites the earlier value.
                        param[RemoveInitial(current)] = args[i + 1];
                        lastindex = (i + 1);
                    }
                }
                else if (IsEnableParam(current)) //最終引数が加工対象なら加える
                {
                    // The final argument, when it is an option name, is stored with an empty value
                    // under the lowercased name, prefix included.
                    param[current] = "";
                }
            }

            #region そのまま加える
            // Example: {"x","a.pdf","-finf","f.xml","/v","1"}. Here "-finf" takes "f.xml" and sets
            // lastindex to 3, while "/v" and "1" are not option names, so Other becomes "/v 1".
            for (int i = lastindex + 1; i < args.Length; i++)
            {
                if (!IsEnableParam(args[i]))
                {
                    other += (other.Length == 0 ? "" : " ") + args[i];
                }
            }
            // Other is always added, possibly as an empty string, so reading param["Other"] below
            // cannot miss.
            param.Add("Other", other);
            #endregion
            #endregion

            //指定文字列ごとに逐一指定
            //入力フォーム定義XMLパス指定
            ReadXMLPath = GetDictValue(param, _ParamXmlPathWithoutInitial);
            //モバイルレイアウト定義XMLパス指定
            ReadMobileLayoutXMLPath = GetDictValue(param, _ParamMobileLayoutXmlPathWithoutInitial);
            //viewer引き渡し
            ViewerPresentParam = param["Other"];
            //パスワード指定
            var enp = new EncryptionPassword(GetDictValue(param, _ParamPasswordWithoutInitial));
            // A missing pw option, or one that cannot be decrypted, yields an empty password.
            PlainTextPassword = enp.PlainTextPassword;
        }

        /// <summary>
        /// パラメータ初期値が有効の場合true
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        private bool IsInitialCorrect(string param)
        {
            foreach (string initial in _ParamInitial)
            {
                // Any argument starting with "/" or "-" counts as prefixed, whether or not it is a
                // known option name.
                if (param.StartsWith(initial))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// パラメータ名が有効の場合true
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        private bool IsEnableParam(string param)
        {
            foreach (string initial in _ParamInitial)
            {
                var pwparam = initial + _ParamPasswordWithoutInitial;
                var xmlparam = initial + _ParamXmlPathWithoutInitial;
                var mXmlparam = initial + _ParamMobileLayoutXmlPathWithoutInitial;
                // Requires an exact, case-sensitive match against all six combinations of the two
                // prefixes and three names.
                if (param.Equals(xmlparam) || param.Equals(pwparam) || param.Equals(mXmlparam))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 初期値の文字を除去し文字列返却
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        private string RemoveInitial(string param)
        {
            // Each prefix is one character, so dropping the first character turns "/finf" into
            // "finf".
            return param.Remove(0, 1);
        }

        /// <summary>
        /// ディクショナリ値取得
        /// </summary>
        /// <param name="paramDict"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        private string GetDictValue(Dictionary<string, string> paramDict, string key)
        {
            if (!paramDict.ContainsKey(key))
            {
                // A missing option reads as an empty string rather than throwing.
                return String.Empty;
            }
            return paramDict[key];
        }

        /// <summary>
        /// SKYPDFViewerへ渡す文字列返却
        /// </summary>
        /// <param name="pdfPath"></param>
        /// <param name="xmlPath"></param>
        /// <returns></returns>
        public string CreateViewerArgs(string pdfPath, string xmlPath)
        {
            // Example: ("a.pdf", "f.xml") gives " a.pdf finf f.xml", with a leading space and the
            // option name written without a prefix.
            return $" { pdfPath } { _ParamXmlPathWithoutInitial } { xmlPath }";
        }

        #region 文字列定数
        private static readonly string _ParamPasswordWithoutInitial = "pw";
        private static readonly string _ParamXmlPathWithoutInitial = "finf";
        private static readonly string _ParamMobileLayoutXmlPathWithoutInitial = "mfinf"; 
        /// <summary>
        /// Single-character prefixes; RemoveInitial relies on each one being exactly one character
        /// long.
        /// </summary>
        private static readonly string[] _ParamInitial = { "/", "-" };
        #endregion

    }
}
