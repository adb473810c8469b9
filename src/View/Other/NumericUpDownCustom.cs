using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using CYBETO.FormDesigner.Common.Const;

namespace CYBETO.FormDesigner.View.Other
{
    /// <summary>
    /// 増減ボタン付きの数値入力欄(decimal)
    /// </summary>
    /// <remarks>
    /// Valueは既定で双方向バインド。入力(Enter、フォーカス離脱)と増減ボタンの値はMinValue～MaxValueに収める。
    /// </remarks>
    public class NumericUpDownCustom : UserControl
    {
        #region 依存関係プロパティ

        /// <summary>
        /// 値
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(decimal), typeof(NumericUpDownCustom),
                new FrameworkPropertyMetadata(0M, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged));

        /// <summary>
        /// 最大値
        /// </summary>
        public static readonly DependencyProperty MaxValueProperty =
            DependencyProperty.Register("MaxValue", typeof(decimal), typeof(NumericUpDownCustom),
                new FrameworkPropertyMetadata(decimal.MaxValue));

        /// <summary>
        /// 最小値
        /// </summary>
        public static readonly DependencyProperty MinValueProperty =
            DependencyProperty.Register("MinValue", typeof(decimal), typeof(NumericUpDownCustom),
                new FrameworkPropertyMetadata(0M));

        #endregion

        #region フィールド

        /// <summary>
        /// 増減ボタン1回の増減量
        /// </summary>
        private const decimal Increment = 1M;

        /// <summary>
        /// 入力欄とボタンを置くパネル
        /// </summary>
        private readonly Grid _Panel;

        /// <summary>
        /// 値の入力欄
        /// </summary>
        private readonly TextBox _ValueText;

        /// <summary>
        /// モバイルデザイナーで使用するか
        /// </summary>
        private bool _InMobileDesign;

        /// <summary>
        /// 変更できない状態か
        /// </summary>
        private bool _IsUnchangable;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public NumericUpDownCustom()
        {
            // The text box takes the star column (column 0) and the buttons take the auto column.
            // The text is right-aligned like a number field.
            _ValueText = new TextBox
            {
                VerticalContentAlignment = VerticalAlignment.Center,
                HorizontalContentAlignment = HorizontalAlignment.Right,
            };
            _ValueText.PreviewKeyDown += ValueTextPreviewKeyDown;
            // Leaving the field by Tab or by clicking elsewhere applies the typed text, the same
            // as pressing Enter.
            _ValueText.LostFocus += (sender, e) => CommitText();

            // Two rows stack the +Increment button above the -Increment button in a 16-wide
            // column.
            var buttons = new UniformGrid { Rows = 2, Width = 16 };
            buttons.Children.Add(CreateButton("M 0 4 L 3.5 0 L 7 4 Z", Increment));
            buttons.Children.Add(CreateButton("M 0 0 L 3.5 4 L 7 0 Z", -Increment));
            Grid.SetColumn(buttons, 1);

            _Panel = new Grid();
            _Panel.ColumnDefinitions.Add(new ColumnDefinition());
            _Panel.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            _Panel.Children.Add(_ValueText);
            _Panel.Children.Add(buttons);
            Content = _Panel;

            // Shows the default Value of 0 before any binding delivers a value.
            UpdateText();
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// 値
        /// </summary>
        public decimal Value
        {
            get { return (decimal)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        /// <summary>
        /// 最大値
        /// </summary>
        public decimal MaxValue
        {
            get { return (decimal)GetValue(MaxValueProperty); }
            set { SetValue(MaxValueProperty, value); }
        }

        /// <summary>
        /// 最小値
        /// </summary>
        public decimal MinValue
        {
            get { return (decimal)GetValue(MinValueProperty); }
            set { SetValue(MinValueProperty, value); }
        }

        /// <summary>
        /// モバイルデザイナーで使用するか(true:整数で表示、入力する false:小数第<see cref="CommonConstants.MathRoundDigit"/>位まで)
        /// </summary>
        public bool InMobileDesign
        {
            get { return _InMobileDesign; }
            set
            {
                _InMobileDesign = value;
                // Only redraws the text with the new digit count. Value itself is not re-rounded
                // until the next ChangeValue.
                UpdateText();
            }
        }

        /// <summary>
        /// 小数の桁数
        /// </summary>
        private int DecimalPlaces
        {
            get { return _InMobileDesign ? 0 : CommonConstants.MathRoundDigit; }
        }

        #endregion

        #region メソッド

        /// <summary>
        /// 変更できない状態にする(入力欄に変更不可の旨を表示し、操作を無効にする)。次に値が変わると元に戻る。
        /// </summary>
        public void SetUnchangableStatus()
        {
            _IsUnchangable = true;
            // Disabling the panel blocks both the buttons and typing. CommitText and UpdateText
            // also return early while the flag is set, so the message text is never parsed or
            // overwritten.
            _Panel.IsEnabled = false;
            _ValueText.Text = Properties.Resources.PropertyMobileDispStatusUnchangable;
        }

        /// <summary>
        /// 値の変更時処理(表示の更新、変更不可状態の解除)
        /// </summary>
        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var upDown = (NumericUpDownCustom)d;
            if (upDown._IsUnchangable)
            {
                // Any change of Value, whether from the binding or from this control, ends the
                // unchangeable state. The flag is cleared before UpdateText, which would otherwise
                // return without redrawing.
                upDown._IsUnchangable = false;
                upDown._Panel.IsEnabled = true;
            }

            upDown.UpdateText();
        }

        /// <summary>
        /// 増減ボタンを作る
        /// </summary>
        /// <param name="arrow">矢印の図形</param>
        /// <param name="step">押下1回の増減量</param>
        /// <returns>ボタン</returns>
        private RepeatButton CreateButton(string arrow, decimal step)
        {
            var button = new RepeatButton
            {
                Focusable = false,
                Padding = new Thickness(0),
                Content = new Path { Data = Geometry.Parse(arrow), Fill = Brushes.Black },
            };
            // RepeatButton raises Click repeatedly while held. Every step is rounded and clamped
            // by ChangeValue.
            button.Click += (sender, e) => ChangeValue(Value + step);
            return button;
        }

        /// <summary>
        /// Enterキー押下で入力を確定する
        /// </summary>
        private void ValueTextPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                CommitText();
            }
        }

        /// <summary>
        /// 入力欄の文字列を値に反映する(数値でなければ表示を戻す)
        /// </summary>
        private void CommitText()
        {
            if (_IsUnchangable)
            {
                return;
            }

            decimal value;
            // NumberStyles.Number allows a sign, a decimal point and group separators of the
            // current culture, e.g. "1,234.5" under en-US. Exponents and currency symbols do not
            // parse, and the display is restored instead.
            if (decimal.TryParse(_ValueText.Text, NumberStyles.Number, CultureInfo.CurrentCulture, out value))
            {
                ChangeValue(value);
            }
            else
            {
                UpdateText();
            }
        }

        /// <summary>
        /// 値を最小値～最大値に収め、桁数を丸めて設定する
        /// </summary>
        /// <param name="value">新しい値</param>
        private void ChangeValue(decimal value)
        {
            // Rounding comes before clamping, so a bound with more digits still limits the result.
            // With 0 places, 2.5 becomes 3 and -2.5 becomes -3 (away from zero).
            value = Math.Round(value, DecimalPlaces, MidpointRounding.AwayFromZero);
            value = Math.Max(MinValue, Math.Min(MaxValue, value));
            // SetCurrentValue keeps an existing binding in place instead of replacing it with a
            // local value, so the two-way binding still writes back.
            SetCurrentValue(ValueProperty, value);
            // When the clamped value equals the old Value, OnValueChanged does not fire. This call
            // still normalizes the typed text, e.g. "5.000" back to "5".
            UpdateText();
        }

        /// <summary>
        /// 値を入力欄に表示する
        /// </summary>
        private void UpdateText()
        {
            if (_IsUnchangable)
            {
                return;
            }

            // Rounding here affects display only. With 2 decimal places the format is "0.##", so
            // 3.10 shows as "3.1" and 3 shows as "3".
            _ValueText.Text = Math.Round(Value, DecimalPlaces, MidpointRounding.AwayFromZero).ToString("0." + new string('#', DecimalPlaces), CultureInfo.CurrentCulture);
        }

        #endregion
    }
}
