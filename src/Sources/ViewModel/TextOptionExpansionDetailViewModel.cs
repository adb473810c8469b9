/*
 * Holds a custom expression, its explanation and a result flag, and provides a view model that
 * keeps a non-null text-field profile and tests text against a pattern. TextMatching anchors the
 * pattern so the whole input must match, ignores case under ECMAScript rules, and reports match,
 * no match or error as 1, 0 or -1.
 */
using CYBETO.FormDesigner.Model.InputFormProfiles;
using CYBETO.FormDesigner.ViewModel;
using System;
using System.Text.RegularExpressions;

namespace CYBETO.FormDesigner.Sources.ViewModel
{
    /// <summary>
    /// 計算式選択状態管理用クラス
    /// </summary>
    public class TextOptionExpansionDetailInformation
    {
        /// <summary>
        /// カスタム式フィールド
        /// </summary>
        private string _CustomExpression;
        /// <summary>
        /// カスタム式説明フィールド
        /// </summary>
        private string _CustomExplanation;
        /// <summary>
        /// カスタム式結果有フィールド
        /// </summary>
        private bool _hasCustomResult;

        /// <summary>
        /// カスタム式
        /// </summary>
        public string CustomExpression
        {
            get { return _CustomExpression; }
            set { _CustomExpression = value; }
        }
        /// <summary>
        /// カスタム式説明
        /// </summary>
        public string CustomExplanation
        {
            get { return _CustomExplanation; }
            set { _CustomExplanation = value; }
        }
        /// <summary>
        /// カスタム式結果有
        /// </summary>
        public bool HasCustomResult
        {
            get { return _hasCustomResult; }
            set { _hasCustomResult = value; }
        }

        /// <summary>
        /// コンストラクター
        /// </summary>
        public TextOptionExpansionDetailInformation()
        {
            CustomExpression = string.Empty;

            CustomExplanation = string.Empty;

            HasCustomResult = false;
        }
    }

    /// <summary>
    /// テキストオプション拡張詳細のViewModelクラス
    /// </summary>
    public class TextOptionExpansionDetailViewModel : NotificationPropertyBase
    {
        /// <summary>
        /// コンストラクター
        /// </summary>
        public TextOptionExpansionDetailViewModel()
        {
            // Starting with an empty profile, together with the setter ignoring null, keeps
            // CurrentXMLProfile from ever being null.
            CurrentXMLProfile = new XMLTextFieldProfile();
        }

        /// <summary>
        /// 選択属性
        /// </summary>
        private XMLTextFieldProfile _CurrentXMLProfile;
        /// <summary>
        /// 選択属性の参照、更新
        /// </summary>
        public XMLTextFieldProfile CurrentXMLProfile
        {
            get { return _CurrentXMLProfile; }
            set
            {
                // Null assignments are dropped silently and raise no change notification.
                if (value == null) return;

                SetProperty<XMLTextFieldProfile>(ref _CurrentXMLProfile, value, nameof(CurrentXMLProfile));

            }
        }

        /// <summary>
        /// 正規表現判定処理
        /// textMatching内から渡されたパターンとテストデータの内容を
        /// 正規表現判定処理に渡し変換を行う。
        /// </summary>
        /// <param name="target"></param>
        /// <param name="pattern"></param>
        /// <returns></returns>
        public int TextMatching(string target, string pattern)
        {
            try
            {
                //選択肢(|)の全体に^と$がかかるようにまとめる
                pattern = "(?:" + pattern + ")";
                //^を先頭に設定する
                if (!pattern.StartsWith("^"))
                {
                    pattern = "^" + pattern;
                }
                //$を末尾に設定する
                if (!pattern.EndsWith("$"))
                {
                    pattern = pattern + "$";
                }

                //大文字小文字の検査をしない、ECMAScriptの動きをする。
                if (Regex.IsMatch(target, pattern
                        ,
                        RegexOptions.IgnoreCase |
                        RegexOptions.ECMAScript))
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
            catch (ArgumentException)
            {
                return -1;
            }
        }
    }
}
