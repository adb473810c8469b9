/*
 * Code-behind for a text-field attribute panel that turns user actions on the type, pattern, space
 * and handwriting controls into calls on a TextOptionExpansionViewModel, which is built over the
 * pattern combo box items and serves as DataContext. Most handlers read the stored DataType
 * through GetDataType, then write back through ResetType, ResetPattern, ResetCustomExplanation,
 * ResetHandwriting and ResetIsDelete while setting control states directly.
 * Set_PatternCombVisibility collapses every pattern item, reveals only those for the chosen type
 * and picks a matching or default item. The CustomExplanation field carries the explanation across
 * an uncheck and recheck of the attribute box.
 */
using CYBETO.FormDesigner.Common.Const;
using CYBETO.FormDesigner.Model.InputFormProfiles.TextField;
using CYBETO.FormDesigner.Sources.View;
using CYBETO.FormDesigner.Sources.ViewModel;
using CYBETO.FormDesigner.View.Message;
using CYBETO.FormDesigner.ViewModel.TabProperties;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using CommonConstXML = CYBETO.FormDesigner.Common.Const.CommonConstXML;
using Resources = CYBETO.FormDesigner.Properties.Resources;

namespace CYBETO.FormDesigner.View.TabProperties
{
    /// <summary>
    /// TextOptionExpansion.xaml の相互作用ロジック
    /// </summary>
    public partial class TextOptionExpansion : UserControl
    {
        /// <summary>
        /// Explanation saved by DisplayCheckBox_UnChecked just before it clears the stored one;
        /// DisplayCheckBox_Checked puts it back when the hyphen item is selected and the saved
        /// value is not the empty string.
        /// </summary>
        private string _CustomExplanation;
        public string CustomExplanation
        {
            get { return _CustomExplanation; }
            set { this._CustomExplanation = value; }
        }
        /// <summary>
        /// Created once in the constructor and also set as DataContext, so bindings and these
        /// handlers act on the same instance.
        /// </summary>
        public TextOptionExpansionViewModel TextOptionExpansionViewModel { get; private set; }

        /// <summary>
        /// Set_PatternCombVisibility tests the stored pattern against this list to decide whether
        /// it already belongs to the string type; each plain entry is followed by its space
        /// variant.
        /// </summary>
        public List<string> StringList = new List<string>
        {
            CYBETO.FormDesigner.Properties.Resources.Pattern_All,
            CYBETO.FormDesigner.Properties.Resources.Pattern_All_Space,
            CYBETO.FormDesigner.Properties.Resources.Pattern_Numbers,
            CYBETO.FormDesigner.Properties.Resources.Pattern_Numbers_Space,
            CYBETO.FormDesigner.Properties.Resources.Pattern_Alphabet,
            CYBETO.FormDesigner.Properties.Resources.Pattern_Alphabet_Space,
            CYBETO.FormDesigner.Properties.Resources.Pattern_Alphanumerical,
            CYBETO.FormDesigner.Properties.Resources.Pattern_Alphanumerical_Space,
            CYBETO.FormDesigner.Properties.Resources.Pattern_Hiragana,
            CYBETO.FormDesigner.Properties.Resources.Pattern_Hiragana_Space,
            CYBETO.FormDesigner.Properties.Resources.Pattern_Katakana,
            CYBETO.FormDesigner.Properties.Resources.Pattern_Katakana_Space
        };
        /// <summary>
        /// Number-type patterns with the same plain and space pairing, used the same way when the
        /// number type is chosen.
        /// </summary>
        public List<string> NumberList = new List<string>
        {
            CYBETO.FormDesigner.Properties.Resources.Pattern_Integer,
            CYBETO.FormDesigner.Properties.Resources.Pattern_Integer_Space,
            CYBETO.FormDesigner.Properties.Resources.Pattern_Decimal,
            CYBETO.FormDesigner.Properties.Resources.Pattern_Decimal_Space
        };
        /// <summary>
        /// Date-type patterns; a stored pattern found here keeps its selection when the date type
        /// is chosen, otherwise the first date item is selected.
        /// </summary>
        public List<string> DateList = new List<string>
        {
            CYBETO.FormDesigner.Properties.Resources.Pattern_Date_dYMD,
            CYBETO.FormDesigner.Properties.Resources.Pattern_Date_sYMD,
            CYBETO.FormDesigner.Properties.Resources.Pattern_Date_YMD,
            CYBETO.FormDesigner.Properties.Resources.Pattern_Date_dYM,
            CYBETO.FormDesigner.Properties.Resources.Pattern_Date_sYM,
            CYBETO.FormDesigner.Properties.Resources.Pattern_Date_YM,
            CYBETO.FormDesigner.Properties.Resources.Pattern_Date_dMD,
            CYBETO.FormDesigner.Properties.Resources.Pattern_Date_sMD,
            CYBETO.FormDesigner.Properties.Resources.Pattern_Date_MD,
            CYBETO.FormDesigner.Properties.Resources.Pattern_Date_Y,
            CYBETO.FormDesigner.Properties.Resources.Pattern_Date_M,
            CYBETO.FormDesigner.Properties.Resources.Pattern_Date_D
        };

        public TextOptionExpansion()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because PatternComb and its Items exist only after
            // the XAML is loaded.
            this.TextOptionExpansionViewModel = new TextOptionExpansionViewModel(PatternComb.Items);
            // Errors raised by the view model are routed to DataTypeErrorsChangedHandler below.
            this.TextOptionExpansionViewModel.DataTypeErrorsChangedHandler = new System.EventHandler<DataErrorsChangedEventArgs>(DataTypeErrorsChangedHandler);
            this.DataContext = TextOptionExpansionViewModel;
        }

        #region イベント
        /// <summary>
        /// 属性詳細画面のエラーハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataTypeErrorsChangedHandler(object sender, DataErrorsChangedEventArgs e)
        {

            // Only a DataType sender produces a message; any other sender, or null, is ignored.
            DataType dataType = sender as DataType;
            if (dataType == null) return;
            // ユーザにエラーメッセージを表示する
            Error.ShowPropertyErrorMsg(dataType);
        }

        #region 種類コンボボックス切替イベント
        /// <summary>
        /// 種類コンボボックス切替ハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TypeComb_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The type combo index is used directly as a Type_FormAttribute value, with -1 meaning
            // no selection.
            int tmpSelectTypeVal = (sender as ComboBox).SelectedIndex;
            int tmpTypeCnt = System.Enum.GetNames(typeof(CommonConstXML.Type_FormAttribute)).Length;
            // Accepts -1 through the name count minus 2; if the enum had five names, indices 4 and
            // above, or below -1, would return without changes.
            if (tmpSelectTypeVal < -1 || tmpTypeCnt-1 <= tmpSelectTypeVal) return;

            // Type and pattern list are rewritten only while the attribute box is checked, so
            // changing the type with it unchecked leaves the stored type untouched.
            if (DispCheckBox.IsChecked == true)
            {
                this.TextOptionExpansionViewModel.ResetType(tmpSelectTypeVal);
                this.Set_PatternCombVisibility(tmpSelectTypeVal);
            }
            // Index 0, the type CreateDetailWindow selects for a custom hyphen pattern, keeps the
            // explanation; every other index, including -1, clears it.
            if (tmpSelectTypeVal != 0)
            {
                this.TextOptionExpansionViewModel.ResetCustomExplanation(string.Empty);
            }
        }

        /// <summary>
        /// パターンコンボボックスの表示状態を変更するメソッド
        /// </summary>
        /// <param name="Type">属性の型</param>
        private void Set_PatternCombVisibility(int Type)
        {
            // Starts from a fully collapsed list, Custom included, so items from a previous type
            // never stay visible; no branch here makes Custom visible again.
            this.ReSet_PatternCombVisibility();
            // The stored pattern decides below whether the current selection can be kept or a
            // default must be chosen.
            DataType dataType = this.TextOptionExpansionViewModel.GetDataType();
           
            // -1 leaves every item collapsed and the selection untouched.
            if (Type == -1)
            {   // 属性を使用するのチェックをつけた瞬間
                // 何もしない
            }
            else if (Type == (int)CommonConstXML.Type_FormAttribute.String)
            {   // 属性の型が文字列の場合
                // 文字列のパターンを表示
                this.All.Visibility = Visibility.Visible;
                this.Number.Visibility = Visibility.Visible;
                this.Alphabet.Visibility = Visibility.Visible;
                this.Alphanumeric.Visibility = Visibility.Visible;
                this.Hiragana.Visibility = Visibility.Visible;
                this.Katakana.Visibility = Visibility.Visible;

                // A stored string pattern is reselected by its index; otherwise All becomes the
                // default, but only while the type combo is enabled. A null pattern is not
                // contained, so it takes the default path.
                if (this.StringList.Contains(dataType.Pattern))
                {   // パターンが文字列の場合
                    this.PatternComb.SelectedIndex = this.TextOptionExpansionViewModel.GetPatternIndex(dataType.Pattern);
                }
                else
                {   // パターンが文字列以外の場合
                    if (this.TypeComb.IsEnabled)
                    {
                        this.PatternComb.SelectedItem = this.All;
                    }
                }
                // スペース許可チェック欄の押下を許可する。
                this.SpaceCheckBox.IsEnabled = true;
            }
            else if (Type == (int)CommonConstXML.Type_FormAttribute.Number)
            {   // 属性の型が数値の場合
                // 数値のパターンを表示する
                this.Integer.Visibility = Visibility.Visible;
                this.Decimal.Visibility = Visibility.Visible;

                // Same rule as the string branch, with Integer as the default.
                if (this.NumberList.Contains(dataType.Pattern))
                {   // パターンが数値の場合
                    this.PatternComb.SelectedIndex = this.TextOptionExpansionViewModel.GetPatternIndex(dataType.Pattern);
                }
                else
                {   // パターンが数値以外の場合
                    if (this.TypeComb.IsEnabled)
                    {
                        this.PatternComb.SelectedItem = this.Integer;
                    }
                }
                // スペース許可欄の押下を許可する。
                this.SpaceCheckBox.IsEnabled = true;
            }
            else if (Type == (int)CommonConstXML.Type_FormAttribute.Date)
            {   // 属性の型が日付の場合
                // 日付のパターンを表示する
                this.DatedYMD.Visibility = Visibility.Visible;
                this.DatesYMD.Visibility = Visibility.Visible;
                this.DateYMD.Visibility = Visibility.Visible;
                this.DatedYM.Visibility = Visibility.Visible;
                this.DatesYM.Visibility = Visibility.Visible;
                this.DateYM.Visibility = Visibility.Visible;
                this.DatedMD.Visibility = Visibility.Visible;
                this.DatesMD.Visibility = Visibility.Visible;
                this.DateMD.Visibility = Visibility.Visible;
                this.DateY.Visibility = Visibility.Visible;
                this.DateM.Visibility = Visibility.Visible;
                this.DateD.Visibility = Visibility.Visible;

                // Same rule, defaulting to the first date item; the date type then forces the
                // space box checked and disabled.
                if (this.DateList.Contains(dataType.Pattern))
                {   // パターンが日付の場合
                    this.PatternComb.SelectedIndex = this.TextOptionExpansionViewModel.GetPatternIndex(dataType.Pattern);
                }
                else
                {   // パターンが日付以外の場合
                    if (this.TypeComb.IsEnabled)
                    {
                        this.PatternComb.SelectedItem = this.DatedYMD;
                    }
                }
                // 属性の型が日付の場合、
                // スペース許可欄の押下を禁止
                this.SpaceCheckBox.IsEnabled = false;
                // スペース許可欄を押下状態にする
                this.SpaceCheckBox.IsChecked = true;
            }
            else
            {   // 属性の型が未設定の場合
                // ハイフンのパターンを表示する
                this.Hyphen.Visibility = Visibility.Visible;
                // 属性の型が未設定の場合
                // パターンで左の選択肢を設定
                this.PatternComb.SelectedItem = this.Hyphen;
                // 属性の型が未設定の場合、
                // スペース許可欄の押下を禁止
                this.SpaceCheckBox.IsEnabled = false;
                // スペース許可欄を押下状態にする
                this.SpaceCheckBox.IsChecked = true;
            }
        }

        /// <summary>
        /// パターンコンボボックスを元の表示状態に戻すメソッド
        /// </summary>
        private void ReSet_PatternCombVisibility()
        {
            // Hides every item this control toggles; Set_PatternCombVisibility relies on this
            // before it reveals one type's items.
            this.Custom.Visibility = Visibility.Collapsed;
            this.Hyphen.Visibility = Visibility.Collapsed;
            this.All.Visibility = Visibility.Collapsed;
            this.Number.Visibility = Visibility.Collapsed;
            this.Alphabet.Visibility = Visibility.Collapsed;
            this.Alphanumeric.Visibility = Visibility.Collapsed;
            this.Hiragana.Visibility = Visibility.Collapsed;
            this.Katakana.Visibility = Visibility.Collapsed;
            this.Integer.Visibility = Visibility.Collapsed;
            this.Decimal.Visibility = Visibility.Collapsed;
            this.DatedYMD.Visibility = Visibility.Collapsed;
            this.DatesYMD.Visibility = Visibility.Collapsed;
            this.DateYMD.Visibility = Visibility.Collapsed;
            this.DatedYM.Visibility = Visibility.Collapsed;
            this.DatesYM.Visibility = Visibility.Collapsed;
            this.DateYM.Visibility = Visibility.Collapsed;
            this.DatedMD.Visibility = Visibility.Collapsed;
            this.DatesMD.Visibility = Visibility.Collapsed;
            this.DateMD.Visibility = Visibility.Collapsed;
            this.DateY.Visibility = Visibility.Collapsed;
            this.DateM.Visibility = Visibility.Collapsed;
            this.DateD.Visibility = Visibility.Collapsed;
        }
        #endregion

        #region パターンコンボボックス切替イベント
        /// <summary>
        /// パターンコンボボックス切替ハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void KindsComb_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // With no selected item there is no Tag to read, so the handler stops here.
            if ((sender as System.Windows.Controls.ComboBox).SelectedItem == null)
            {   // パターンコンボボックスでパターンが選択されていない場合
                // 何もしない
                return;
            }
            // The item's Tag holds the pattern string; for the hyphen item CreateDetailWindow
            // replaces it with the custom expression.
            string tmpValue = (string)((sender as System.Windows.Controls.ComboBox).SelectedItem as System.Windows.Controls.ComboBoxItem).Tag;
            // Read before any reset, so the comparisons below use the previous pattern and type.
            DataType tmpDataType = this.TextOptionExpansionViewModel.GetDataType();
            // When the selected tag, passed through ChangeSpacePermission with false, equals the
            // stored pattern, the two differ only in their space form, so that converted form is
            // kept and the space box is left alone.
            if (this.TextOptionExpansionViewModel.ChangeSpacePermission(tmpValue, false) == tmpDataType.Pattern)
            {   // 元のパターンと選択したパターンは、
                // スペースの有無以外変更がないので、
                // 入力制限欄のスペースを除去して取得する。
                tmpValue = this.TextOptionExpansionViewModel.ChangeSpacePermission(tmpValue, false);
            }
            else if (tmpValue != tmpDataType.Pattern)
            {   // 元のパターンと選択したパターンが違う場合
                // For a different pattern: if JudgSpaceStatus is true for the stored pattern and
                // the type is neither Date nor 0, the tag is converted with false and space is
                // turned off in both the view model and the box; a null stored pattern also turns
                // it off; any other case turns it on.
                if (this.TextOptionExpansionViewModel.JudgSpaceStatus(tmpDataType.Pattern) && tmpDataType.Type != CommonConstXML.Type_FormAttribute.Date && tmpDataType.Type != 0)
                {   // 入力制限にスペースが含まれている場合 ＋ 属性の型が日付以外の場合 ＋ 属性の型が未設定以外
                    // 入力制限欄のスペースを除去して取得する。
                    tmpValue = this.TextOptionExpansionViewModel.ChangeSpacePermission(tmpValue, false);
                    // スペース許可の状態をOFFにする
                    this.TextOptionExpansionViewModel.IsOnSpaceChk = false;
                    this.SpaceCheckBox.IsChecked = false;
                }
                else if (tmpDataType.Pattern == null)
                {   // 入力制限が設定されていない場合
                    // スペース許可の状態をOFFにする
                    this.TextOptionExpansionViewModel.IsOnSpaceChk = false;
                    this.SpaceCheckBox.IsChecked = false;
                }
                else
                {   // スペース許可の状態をONにする
                    this.TextOptionExpansionViewModel.IsOnSpaceChk = true;
                    this.SpaceCheckBox.IsChecked = true;
                }
            }
            // A null stored pattern is never overwritten here, so selecting an item while none is
            // stored changes only the space state.
            if (tmpDataType.Pattern != null)
            {   // 属性が存在する場合
                // 変更したパターンをResetする。
                this.TextOptionExpansionViewModel.ResetPattern(tmpValue);
            }
            // Compares the item's visible text with the hyphen resource string; selecting any
            // other item drops the custom explanation.
            if ((string)((sender as System.Windows.Controls.ComboBox).SelectedItem as System.Windows.Controls.ComboBoxItem).Content != CYBETO.FormDesigner.Properties.Resources.PropertyOptionExpansionHyphen)
            {   // 入力制限＝ハイフン以外の場合
                this.TextOptionExpansionViewModel.ResetCustomExplanation(string.Empty);
            }
        }
        #endregion
        #region 文字認識の形式コンボボックス切替イベント
        /// <summary>
        /// 文字認識の形式コンボボックス切替ハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InkTypeComb_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Combo index i maps to handwriting value i + 1, while 0 means off and -1 means not
            // used elsewhere; for example, index 2 stores 3.
            int tmpSelectTypeVal = (sender as System.Windows.Controls.ComboBox).SelectedIndex;
            int tmpTypeCnt = System.Enum.GetNames(typeof(CommonConstXML.Handwriting)).Length;
            // Same bound as the type combo but over Handwriting; an index of -1 still passes,
            // checks the on radio and stores 0.
            if (tmpSelectTypeVal < -1 || tmpTypeCnt - 1 <= tmpSelectTypeVal) return;

            // 文字認識の形式を選択したら、自動で文字認識の属性を使用チェック
            if (tmpSelectTypeVal != -1)
            {   // パターン２はインクは文字認識の形式で選択していないのでスルー
                // Choosing a real format turns the handwriting attribute on if it was off.
                if (InkCheckBox.IsChecked == false)
                {   // 文字認識の属性を使用がチェックされていない場合
                    InkCheckBox.IsChecked = true;
                }
            }
            // Choosing a format always switches to the on radio, whichever radio was set before.
            InkOn.IsChecked = true;
            this.TextOptionExpansionViewModel.ResetHandwriting(tmpSelectTypeVal + 1);
        }
        #endregion
        #region チェック関連のイベント
        /// <summary>
        /// 属性を使用するのチェックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DisplayCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            // With no type chosen, String is stored and selected; unlike the else branch, the
            // pattern list is not rebuilt directly here.
            if (TypeComb.SelectedIndex == -1)
            {   // 属性の型が未設定の場合
                // 属性の型を文字列に設定する
                // ResetTypeで属性の型の変更の際にイベントが飛んでしまうので、
                // コードビハインドでResetする。
                this.TextOptionExpansionViewModel.ResetType((int)CommonConstXML.Type_FormAttribute.String);
                // 属性の型のコンボボックスの状態を文字列に設定する
                TypeComb.SelectedIndex = (int)CommonConstXML.Type_FormAttribute.String;
            }
            else
            {
                // 属性の型を属性の型のコンボボックスのSelectedIndexと同じ値に設定する
                this.TextOptionExpansionViewModel.ResetType(TypeComb.SelectedIndex);
                // パターンコンボボックスの表示状態を属性の型を基準に切り替え
                this.Set_PatternCombVisibility(TypeComb.SelectedIndex);
            }
            // SelectedIndex is read again after the branch above; Date and 0 force the space box
            // checked and disabled.
            if (TypeComb.SelectedIndex == (int)CommonConstXML.Type_FormAttribute.Date || TypeComb.SelectedIndex == 0)
            {   // 属性の型が日付 ＋ 属性の型が未設定の場合
                // スペース許可欄の押下を禁止
                SpaceCheckBox.IsEnabled = false;
                // スペース許可欄を押下状態にする
                SpaceCheckBox.IsChecked = true;
            }
            // With no pattern selected, Pattern_All_Space is stored, All selected and the
            // explanation cleared, so the attribute starts from All with its space variant.
            if (PatternComb.SelectedItem == null)
            {   // パターンが選択されていない場合
                // 入力制限を全てに設定する
                this.TextOptionExpansionViewModel.ResetPattern(CYBETO.FormDesigner.Properties.Resources.Pattern_All_Space);
                // パターンの左の選択肢を全てに設定する
                PatternComb.SelectedItem = this.All;
                // 入力制限の説明を空で登録する。
                this.TextOptionExpansionViewModel.ResetCustomExplanation(string.Empty);
            }
            else
            {   // パターンが選択されている場合
                // パターンの左の選択肢で選択された値を入力制限に設定する
                object Pattern = (this.PatternComb.SelectedItem as ComboBoxItem).Tag;
                // With spaces off, the tag is converted by ChangeSpacePermission with false before
                // it is stored; with spaces on, it is stored as is.
                if (!SpaceCheckBox.IsChecked.Value)
                {   // スペースが許可されていない場合
                    // スペース制限にスペースが含まれているかを判定し、ない場合はつける、ある場合は無視
                    Pattern = this.TextOptionExpansionViewModel.ChangeSpacePermission((string)Pattern, false);
                    this.TextOptionExpansionViewModel.ResetPattern((string)Pattern);
                }
                else
                {   // スペースが許可されている場合
                    this.TextOptionExpansionViewModel.ResetPattern((string)Pattern);
                }
                // Any item but hyphen clears the explanation; the hyphen item restores the one
                // saved when the box was unchecked, unless that is the empty string.
                if ((string)(this.PatternComb.SelectedItem as ComboBoxItem).Content != CYBETO.FormDesigner.Properties.Resources.PropertyOptionExpansionHyphen)
                {   // 入力制限＝ハイフン以外の場合
                    // 属性の説明欄を空で登録
                    this.TextOptionExpansionViewModel.ResetCustomExplanation(string.Empty);
                }
                else if (CustomExplanation != string.Empty)
                {   // 追加した属性を更新し、元の属性の入力制限がハイフンに対し、
                    // 入力制限の説明が記録されていた場合
                    // 入力制限の説明を復元する
                    this.TextOptionExpansionViewModel.ResetCustomExplanation(CustomExplanation);
                }
            }
            // Runs last, so the delete flag sees the final checkbox states.
            this.JudgeDeleteFlg();
        }
        /// <summary>
        /// 属性を使用するのチェックを外した場合のイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DisplayCheckBox_UnChecked(object sender, RoutedEventArgs e)
        {
            // 属性の型をリセットする
            this.TextOptionExpansionViewModel.ResetType(-1);
            // 入力制限を空欄でリセットする
            this.TextOptionExpansionViewModel.ResetPattern(string.Empty);

            // チェックを外した場合
            // 入力制限の説明欄のデータはDataTypeModelに格納されているので、
            // 一度CustomExplanationで退避する。
            DataType tmpDataType = this.TextOptionExpansionViewModel.GetDataType();
            // Must be read before ResetCustomExplanation below clears it, or the explanation could
            // not be restored on recheck.
            this.CustomExplanation = tmpDataType.CustomExplanation;

            // 入力制限の説明欄を使用しないのでそちらは空でResetする。
            this.TextOptionExpansionViewModel.ResetCustomExplanation(string.Empty);
            // スペース許可欄の押下を禁止
            SpaceCheckBox.IsEnabled = false;
            // スペース許可欄の押下状態を解除する
            SpaceCheckBox.IsChecked = false;

            // Recomputed after the box is cleared; if the handwriting box is also off, the
            // attribute becomes deletable.
            this.JudgeDeleteFlg();
        }
        /// <summary>
        /// スペースの許可を許可するのチェックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SpaceCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            DataType dataType = this.TextOptionExpansionViewModel.GetDataType();
            // Acts only when JudgSpaceStatus is true for the stored pattern; an empty pattern is
            // stored unchanged, and any other is passed through ChangeSpacePermission with true.
            if (this.TextOptionExpansionViewModel.JudgSpaceStatus(dataType.Pattern))
            {   // スペース状態の判定が真の場合
                string tmpPattern = dataType.Pattern;
                if (dataType.Pattern != string.Empty)
                {   // 入力制限の情報が取得できた場合、スペース制限をつける
                    tmpPattern = this.TextOptionExpansionViewModel.ChangeSpacePermission(dataType.Pattern, true);
                }
                this.TextOptionExpansionViewModel.ResetPattern(tmpPattern);
            }
        }
        /// <summary>
        /// スペースの許可を許可するのチェックを外した場合のイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SpaceCheckBox_UnChecked(object sender, RoutedEventArgs e)
        {
            DataType dataType = this.TextOptionExpansionViewModel.GetDataType();
            // Mirror of SpaceCheckBox_Checked: acts when JudgSpaceStatus is false and converts
            // with false instead.
            if (!this.TextOptionExpansionViewModel.JudgSpaceStatus(dataType.Pattern))
            {   // スペース状態の判定が偽の場合
                string tmpPattern = dataType.Pattern;
                if (dataType.Pattern != string.Empty)
                {   // 入力制限の情報が取得できた場合、スペース制限をとる
                    tmpPattern = this.TextOptionExpansionViewModel.ChangeSpacePermission(dataType.Pattern, false);
                }
                this.TextOptionExpansionViewModel.ResetPattern(tmpPattern);
            }
        }
        #endregion

        #region 文字認識の属性使用のイベント
        /// <summary>
        /// 文字認識の属性を使用するのチェックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InkCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            // Stores 0 while the off radio is set, otherwise the combo index plus one; for
            // example, index 0 stores 1.
            if (InkOff.IsChecked == true)
            {
                this.TextOptionExpansionViewModel.ResetHandwriting(0);
            }
            else
            {
                this.TextOptionExpansionViewModel.ResetHandwriting(InkComb.SelectedIndex + 1);
            }
            // Enables the format combo only when the on radio and this box are both checked.
            this.JudgeInkCmbEnable();

            this.JudgeDeleteFlg();
        }

        /// <summary>
        /// 文字認識の属性を使用するのチェックを外した場合のイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InkCheckBox_UnChecked(object sender, RoutedEventArgs e)
        {
            // -1 marks handwriting as not used.
            this.TextOptionExpansionViewModel.ResetHandwriting(-1);
            this.JudgeInkCmbEnable();

            this.JudgeDeleteFlg();
        }

        /// <summary>
        /// 個人情報チェック無効ラジオボックスのチェックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InkOffRadioBox_Checked(object sender, RoutedEventArgs e)
        {
            // ここで格納するプロパティも書き換えておかないと画面遷移で読み込んだ際に、存在しない情報が出来てしまう
            this.TextOptionExpansionViewModel.ChangeIsHandwritingOffRadio();
            // The off radio stores -1 while the handwriting box is unchecked and 0 while it is
            // checked.
            if (InkCheckBox.IsChecked == false)
            {   // 設定なしの場合は、OFFにすると「設定なし」になる
                this.TextOptionExpansionViewModel.ResetHandwriting(-1);
            }
            else
            {
                this.TextOptionExpansionViewModel.ResetHandwriting(0);
            }
            this.JudgeInkCmbEnable();
        }
        /// <summary>
        /// 個人情報チェック有効ラジオボックスのチェックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InkOnRadioBox_Checked(object sender, RoutedEventArgs e)
        {
            // ここで格納するプロパティも書き換えておかないと画面遷移で読み込んだ際に、存在しない情報が出来てしまう
            this.TextOptionExpansionViewModel.ChangeIsHandwritingOnRadio();
            // With no format chosen, value 1 is stored and the combo is moved to index 0, so the
            // control and the stored value agree.
            if (this.InkComb.SelectedIndex == -1)
            {   // インクのコンボボックスを使用しない場合は空文字になるのでその時は、１でリセットする
                this.TextOptionExpansionViewModel.ResetHandwriting(1);
                this.InkComb.SelectedIndex = 0;
            }
            else
            {
                this.TextOptionExpansionViewModel.ResetHandwriting(InkComb.SelectedIndex + 1);
            }
            this.JudgeInkCmbEnable();
        }

        /// <summary>
        /// 個人情報チェック方式のコンボボックスの有効／無効判定
        /// </summary>
        private void JudgeInkCmbEnable()
        {
            // Both must be exactly true; an unchecked or null state on either disables the combo.
            if (this.InkOn.IsChecked == true && this.InkCheckBox.IsChecked == true)
            {   
                this.TextOptionExpansionViewModel.IsEnableHandwritingCombo = true;
            }
            else
            {
                this.TextOptionExpansionViewModel.IsEnableHandwritingCombo = false;
            }
        }
        /// <summary>
        /// 削除できるかどうかの判定
        /// </summary>
        private void JudgeDeleteFlg()
        {
            // Deletable only when both boxes are exactly false; a null three-state value counts as
            // in use.
            if (this.DispCheckBox.IsChecked == false && this.InkCheckBox.IsChecked == false)
            {   // 「属性を使用する」のチェックと「文字認識を使用する」のチェックが両方外れている場合
                this.TextOptionExpansionViewModel.ResetIsDelete(true);
            }
            else
            {
                this.TextOptionExpansionViewModel.ResetIsDelete(false);
            }
        }
        #endregion

        #region 説明欄の詳細ボタン押下時
        private void CreateDetailWindow(object sender, RoutedEventArgs e)
        {
            // The dialog writes its result into this object, which is read after ShowDialog
            // returns instead of relying on DialogResult.
            TextOptionExpansionDetailInformation tmpTextOptionExpansionDetailInformation = new TextOptionExpansionDetailInformation();
            DataType dataType = this.TextOptionExpansionViewModel.GetDataType();
            // Passes the current space state, the pattern combo text and the stored DataType;
            // Owner with CenterOwner centres the dialog over the main window.
            TextOptionExpansionDetail tmpTextOptionExpansionDetail = new TextOptionExpansionDetail(this.SpaceCheckBox.IsChecked.Value, this.PatternComb.Text, dataType)
            {
                Owner = System.Windows.Application.Current.MainWindow,//オーナーウィンドウ設定
                WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner,//画面中央表示
                ShowInTaskbar = false,//タスクバーに表示しない
                DetailInformation = tmpTextOptionExpansionDetailInformation
            };
            tmpTextOptionExpansionDetail.ShowDialog();
            // An empty CustomExpression means nothing was registered, so nothing changes.
            if (tmpTextOptionExpansionDetailInformation.CustomExpression != string.Empty)
            {   // 詳細ボタンから入力先の登録に成功した場合
                // Updates happen only when the expression or the explanation differs from what is
                // stored and HasCustomResult is set.
                if (tmpTextOptionExpansionDetailInformation.CustomExpression != dataType.Pattern ||
                    tmpTextOptionExpansionDetailInformation.CustomExplanation != dataType.CustomExplanation)
                {
                    // Switches the type combo to index 0, stores the expression and explanation,
                    // then rebuilds the list for type 0.
                    if (tmpTextOptionExpansionDetailInformation.HasCustomResult)
                    {   // 登録があり、パターンが変わった場合
                        // パターンでハイフンをリセットする
                        this.TypeComb.SelectedIndex = 0;
                        this.TextOptionExpansionViewModel.ResetPattern(tmpTextOptionExpansionDetailInformation.CustomExpression);
                        // Writing the expression into the hyphen item's Tag makes
                        // KindsComb_SelectionChanged read it back whenever that item is selected.
                        Hyphen.Tag = tmpTextOptionExpansionDetailInformation.CustomExpression;
                        this.TextOptionExpansionViewModel.ResetCustomExplanation(tmpTextOptionExpansionDetailInformation.CustomExplanation);
                        // パターンコンボボックスの表示状態を変える
                        this.Set_PatternCombVisibility(0);
                    }
                }
            }
        }
        #endregion
        #endregion
    }
}
