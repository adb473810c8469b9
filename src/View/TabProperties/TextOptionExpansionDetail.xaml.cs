/*
 * Shows a dialog that describes a text field's input restriction (data type, chosen pattern and
 * space setting) and lets the user edit a custom regular expression and its explanation. The user
 * can test the expression against a sample value before applying it. The view model's TextMatching
 * result drives both buttons: 1 means the value matches, 0 means it does not, and any other value
 * means the expression is invalid. Apply writes into DetailInformation, so the caller must assign
 * that property before showing the window.
 */
using System.Windows;
using CYBETO.FormDesigner.Model.InputFormProfiles.TextField;
using CYBETO.FormDesigner.Sources.ViewModel;
using CYBETO.FormDesigner.View.Message;

namespace CYBETO.FormDesigner.View.TabProperties
{
    /// <summary>
    /// TextOptionExpansionDetail.xaml の相互作用ロジック
    /// 入力制限(カスタムの正規表現)とその説明を入力し、テスト値で確認する画面
    /// </summary>
    public partial class TextOptionExpansionDetail : Window
    {
        #region フィールド

        /// <summary>
        /// 属性の型の表示名(Type_FormAttributeの値の順)
        /// </summary>
        private static readonly string[] DataTypeNames =
        {
            Properties.Resources.PropertyOptionExpansionCustom,
            Properties.Resources.PropertyOptionExpansionString,
            Properties.Resources.PropertyOptionExpansionNumericalValue,
            Properties.Resources.PropertyOptionExpansionDate,
        };

        /// <summary>
        /// 正規表現の判定に使うViewModel
        /// </summary>
        private readonly TextOptionExpansionDetailViewModel _ViewModel = new TextOptionExpansionDetailViewModel();

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="isSpaceAllowed">スペースを許可しているか</param>
        /// <param name="patternText">選択中のパターンの表示名</param>
        /// <param name="dataType">対象フィールドの属性</param>
        public TextOptionExpansionDetail(bool isSpaceAllowed, string patternText, DataType dataType)
        {
            InitializeComponent();

            // The enum value is used directly as an index into DataTypeNames, so its order must
            // follow the enum's order. For example, value 2 shows the numeric-value name, and any
            // value outside 0 to 3 shows an empty label instead of throwing.
            int typeIndex = (int)dataType.Type;
            DataTypeText.Text = (0 <= typeIndex && typeIndex < DataTypeNames.Length) ? DataTypeNames[typeIndex] : string.Empty;
            PatternText.Text = patternText;
            SpaceText.Text = isSpaceAllowed ? Properties.Resources.AllowSpaceInput : Properties.Resources.ProhibitSpaceInput;
            RegularExpressionText.Text = dataType.Pattern;
            CustomExplanationText.Text = dataType.CustomExplanation;
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// 入力結果(適用時にカスタム式、説明、結果有を設定する)
        /// </summary>
        public TextOptionExpansionDetailInformation DetailInformation { get; set; }

        #endregion

        #region イベント

        /// <summary>
        /// テストボタン押下時、テスト値が正規表現に一致するかを表示する
        /// </summary>
        /// <param name="sender">イベント発行元</param>
        /// <param name="e">イベント引数</param>
        private void CheckButtonClick(object sender, RoutedEventArgs e)
        {
            // The sample text is tested against the expression as currently typed, not against the
            // value the dialog was opened with.
            switch (_ViewModel.TextMatching(TestText.Text, RegularExpressionText.Text))
            {
                case 1:
                    ResultText.Text = Properties.Resources.MessageRegularExpressionsMatch;
                    break;
                case 0:
                    ResultText.Text = Properties.Resources.MessageRegularExpressionsUnMatch;
                    break;
                default:
                    ResultText.Text = Properties.Resources.MessageRegularExpressionsIllegal;
                    break;
            }
        }

        /// <summary>
        /// 適用ボタン押下時、正規表現が正しければ入力結果に設定して閉じる
        /// </summary>
        /// <param name="sender">イベント発行元</param>
        /// <param name="e">イベント引数</param>
        private void AdaptationButtonClick(object sender, RoutedEventArgs e)
        {
            // Matching an empty string here only checks whether the expression is valid. A result
            // of 0 is still accepted. On a negative result the dialog stays open and
            // DetailInformation is left untouched.
            if (_ViewModel.TextMatching(string.Empty, RegularExpressionText.Text) < 0)
            {
                Error.ShowErrorMsg(Properties.Resources.MessageRegularExpressionsIllegal);
                return;
            }

            // DetailInformation is never created in this class, so it must already be set by the
            // caller when Apply is pressed.
            DetailInformation.CustomExpression = RegularExpressionText.Text;
            DetailInformation.CustomExplanation = CustomExplanationText.Text;
            DetailInformation.HasCustomResult = true;
            // Setting DialogResult closes the window and makes ShowDialog return true.
            // HasCustomResult above tells the caller that these values were entered.
            DialogResult = true;
        }

        #endregion
    }
}
