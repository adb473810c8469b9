/*
 * Holds the border line of a form element (style, on/off, color and width) as a serializable model
 * that records changes for undo and redo. It follows the same pattern as the background model.
 * Short R, G and B channels are what XmlSerializer writes. A cached WPF Color and a Visibility
 * serve the UI, are excluded from binary serialization, and are rebuilt by RestoreBorderColor
 * after a copy. The Color setter and SetBorderColorRGB feed the channel setters, which keep the
 * cached Color in step and set the channel Specified flags. IsStroke ties the visibility and the
 * color Specified flags to the stroke switch. ValidationCheck limits the width to the range given
 * by CommonConstants.
 */
using CYBETO.FormDesigner.Common.Const;
using CYBETO.FormDesigner.Common.Utils;
using CYBETO.FormDesigner.ViewModel;
using CYBETO.FormDesigner.ViewModel.Manager;
using System;
using System.Windows;
using System.Windows.Media;
using System.Xml.Serialization;

namespace CYBETO.FormDesigner.Model.InputFormProfiles.Common
{
    /// <summary>
    /// 背景色、線のクラス
    /// </summary>
    [System.Serializable()]
    public class Border : NotificationPropertyUndoRedo
    {
        /// <summary>
        /// 枠線の有無
        /// </summary>
        private string _BorderStyle;

        /// <summary>
        /// 線を描く
        /// </summary>
        private bool _IsStroke;

        /// <summary>
        /// 境界線カラー表示
        /// </summary>
        [System.NonSerialized()]
        private Visibility _BorderColorVisiblity;

        /// <summary>
        /// 枠線の色R
        /// </summary>
        private short _BorderColorR;

        /// <summary>
        /// 枠線の色G
        /// </summary>
        private short _BorderColorG;

        /// <summary>
        /// 枠線の色B
        /// </summary>
        private short _BorderColorB;

        /// <summary>
        /// 枠の色
        /// </summary>
        [System.NonSerialized()]
        private Color _BorderColor;

        /// <summary>
        /// 枠線の太さ
        /// </summary>
        private double _BorderWidth;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Border()
        {
            // A new border is a solid black line, switched on, one unit wide, with its color
            // control visible.
            _IsStroke = true;
            _BorderStyle = CommonConstXML.BorderStyle.SolidLine;
            _BorderColorR = 0;
            _BorderColorG = 0;
            _BorderColorB = 0;
            _BorderColor = Colors.Black;
            _BorderWidth = 1d;
            _BorderColorVisiblity = Visibility.Visible;
        }

        /// <summary>
        /// デシリアライズ(コピー)後、保持しているR、G、Bと線の有無から枠の色と境界線カラー表示を復元する
        /// </summary>
        [System.Runtime.Serialization.OnDeserialized()]
        private void RestoreBorderColor(System.Runtime.Serialization.StreamingContext context)
        {
            // _BorderColor is NonSerialized, so after a binary copy it is rebuilt from the stored
            // shorts. Channels in 0–255 come through the byte cast unchanged.
            _BorderColor = Color.FromRgb((byte)_BorderColorR, (byte)_BorderColorG, (byte)_BorderColorB);
            // The visibility is derived from the restored stroke flag, using the same rule as the
            // IsStroke setter.
            _BorderColorVisiblity = _IsStroke ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// 線のスタイル属性の有効確認フラグ
        /// </summary>
        [XmlIgnore()]
        public bool BorderStyleSpecified { get; set; }

        /// <summary>
        /// 境界線のスタイル属性の有効確認フラグ
        /// </summary>
        [XmlIgnore()]
        public bool IsStrokeSpecified { get; set; }

        /// <summary>
        /// 枠線の色R位置属性の有効確認フラグ
        /// </summary>
        [XmlIgnore()]
        public bool BorderColorRSpecified { get; set; }

        /// <summary>
        /// 枠線の色G位置属性の有効確認フラグ
        /// </summary>
        [XmlIgnore()]
        public bool BorderColorGSpecified { get; set; }

        /// <summary>
        /// 枠線の色B位置属性の有効確認フラグ
        /// </summary>
        [XmlIgnore()]
        public bool BorderColorBSpecified { get; set; }

        /// <summary>
        /// 枠線の太さ属性の有効確認フラグ
        /// </summary>
        [XmlIgnore()]
        public bool BorderWidthSpecified { get; set; }

        /// <summary>
        /// 枠線の有無
        /// </summary>
        [XmlElement("borderStyle")]
        public string BorderStyle
        {
            get { return _BorderStyle; }
            set
            {
                // The Specified flag is OR-ed with the result of SetPropertyWithUndo, so a real
                // change marks borderStyle for XML output. Assigning the same style never clears
                // the flag. The callback restores both the value and the flag.
                BorderStyleSpecified |= SetPropertyWithUndo((set, control, specified) =>
                                                            {
                                                                BorderStyleSpecified = specified;
                                                                SetProperty(ref _BorderStyle, set);
                                                            }, ref _BorderStyle, value, BorderStyleSpecified);
            }
        }

        /// <summary>
        /// 線を描く有無
        /// </summary>
        [XmlElement("Stroke")]
        public bool IsStroke
        {
            get { return _IsStroke; }
            set
            {
                // 境界線の色設定にしたがって背景色や下部分線の色が変更されるので
                // Undo.Redo対象パラメータの操作を累積モードにする
                UndoRedoManager.Instance.IsAccumulationMode = true;

                // The same OR pattern as BorderStyle. It runs while accumulation mode is on, so
                // the stroke change and the visibility change below are recorded together.
                IsStrokeSpecified |= SetPropertyWithUndo((set, control, specified) =>
                                                        {
                                                            IsStrokeSpecified = specified;
                                                            SetProperty(ref _IsStroke, set);
                                                        }, ref _IsStroke, value, IsStrokeSpecified);
                // Switching the stroke off clears the R, G and B Specified flags, so the color
                // elements are left out of the XML. Switching it on marks all three, whatever
                // values they hold.
                SetBorderColorSpecified(_IsStroke);

                // 境界線カラー表示
                if (_IsStroke)
                {
                    // The visibility is changed through SetPropertyWithUndo too, so it is recorded
                    // before accumulation mode is turned off.
                    BorderColorVisiblity = Visibility.Visible;
                }
                else
                {
                    BorderColorVisiblity = Visibility.Collapsed;
                }

                // 累積モードを解除
                UndoRedoManager.Instance.IsAccumulationMode = false;
            }
        }

        /// <summary>
        /// 境界線カラー
        /// </summary>
        [XmlIgnore()]
        public Visibility BorderColorVisiblity
        {
            get { return _BorderColorVisiblity; }
            set
            {
                // This XmlIgnore property has no Specified flag, so false is passed and the result
                // of SetPropertyWithUndo is discarded.
                SetPropertyWithUndo((set, control, specified) => SetProperty(ref _BorderColorVisiblity, set), ref _BorderColorVisiblity, value, false);
            }
        }

        /// <summary>
        /// 枠線の色R
        /// </summary>
        [XmlElement("borderColor_R")]
        public short BorderColorR
        {
            get { return _BorderColorR; }
            set
            {
                // The channel is flagged and copied into the cached Color only when SetProperty
                // returns true. This setter uses SetProperty, not SetPropertyWithUndo.
                if (SetProperty(ref _BorderColorR, value))
                {
                    BorderColorRSpecified = true;
                    // If ColorUtil.CheckColorValue rejects the value, the short is still stored
                    // and marked specified, but the cached Color keeps its old R.
                    if (ColorUtil.CheckColorValue(value))
                    {
                        _BorderColor.R = (byte)value;
                    }
                }
            }
        }

        /// <summary>
        /// 枠線の色G
        /// </summary>
        [XmlElement("borderColor_G")]
        public short BorderColorG
        {
            get { return _BorderColorG; }
            set
            {
                if (SetProperty(ref _BorderColorG, value))
                {
                    BorderColorGSpecified = true;
                    if (ColorUtil.CheckColorValue(value))
                    {
                        _BorderColor.G = (byte)value;
                    }
                }
            }
        }

        /// <summary>
        /// 枠線の色B
        /// </summary>
        [XmlElement("borderColor_B")]
        public short BorderColorB
        {
            get { return _BorderColorB; }
            set
            {
                if (SetProperty(ref _BorderColorB, value))
                {
                    BorderColorBSpecified = true;
                    if (ColorUtil.CheckColorValue(value))
                    {
                        _BorderColor.B = (byte)value;
                    }
                }
            }
        }

        /// <summary>
        /// 枠の色
        /// </summary>
        [XmlIgnore()]
        public Color BorderColor
        {
            get { return _BorderColor; }
            set
            {
                // A transparent color turns the stroke off and leaves the stored channels
                // untouched, so switching the stroke on again shows the previous color.
                if (value == Colors.Transparent)
                {
                    IsStroke = false;
                }
                else
                {
                    // After a reported change, UpdateBorderColor writes R, G and B through their
                    // setters, which flag only the channels that differ. The callback repeats
                    // this, so undo and redo restore the Color and the shorts together.
                    if (SetPropertyWithUndo((set, control, specified) =>
                                            {
                                                SetProperty(ref _BorderColor, set);
                                                UpdateBorderColor(set); // UndoRedo登録用に、以下のようにメソッドを分けた
                                            }
                                            , ref _BorderColor, value, false))
                    {
                        UpdateBorderColor(value);
                    }
                }
            }
        }

        /// <summary>
        /// 枠線の色R、G、Bの値を更新する
        /// </summary>
        /// <param name="color">色</param>
        private void UpdateBorderColor(Color color)
        {
            BorderColorR = color.R;
            BorderColorG = color.G;
            BorderColorB = color.B;
        }

        /// <summary>
        /// 枠線の太さ
        /// </summary>
        [XmlElement("borderWidth")]
        public double BorderWidth
        {
            get { return _BorderWidth; }
            set
            {
                // The width is rounded before comparison and storage. For example, with
                // MathRoundDigit set to 1, 1.25 becomes 1.3 (midpoints move away from zero). A
                // value that rounds to the current width then counts as no change.
                double borderWidth = Math.Round(value, CommonConstants.MathRoundDigit, MidpointRounding.AwayFromZero);
                // Like the other flagged properties, a real change marks borderWidth for output,
                // and the callback restores both the width and its flag.
                BorderWidthSpecified |= SetPropertyWithUndo((set, control, specified) =>
                                                            {
                                                                BorderWidthSpecified = specified;
                                                                SetProperty(ref _BorderWidth, set);
                                                            }, ref _BorderWidth, borderWidth, BorderWidthSpecified);
            }
        }

        /// <summary>
        /// 色をセットする
        /// </summary>
        /// <param name="r">R</param>
        /// <param name="g">G</param>
        /// <param name="b">B</param>
        public void SetBorderColorRGB(byte r, byte g, byte b)
        {
            // byte parameters guarantee channels in 0–255. Each assignment goes through its
            // setter, so unchanged channels keep their Specified state.
            BorderColorR = r;
            BorderColorG = g;
            BorderColorB = b;
        }

        /// <summary>
        /// 枠線の色の属性を有効にする
        /// </summary>
        /// <param name="specifiled">true:有効にする false:無効にする</param>
        private void SetBorderColorSpecified(bool specifiled)
        {
            // Called only from the IsStroke setter. It keeps the XML output of the three color
            // channels in line with whether a line is drawn.
            BorderColorRSpecified = specifiled;
            BorderColorGSpecified = specifiled;
            BorderColorBSpecified = specifiled;
        }

        /// <summary>
        /// 属性の有効情報を変更する
        /// </summary>
        /// <param name="changedFlag">true:有効 false:無効</param>
        public void ChangeAllSpecified(bool changedFlag)
        {
            // Sets all six Specified flags to the same value. With false, XmlSerializer writes
            // none of this border's elements.
            BorderStyleSpecified = changedFlag;
            IsStrokeSpecified = changedFlag;
            BorderColorRSpecified = changedFlag;
            BorderColorGSpecified = changedFlag;
            BorderColorBSpecified = changedFlag;
            BorderWidthSpecified = changedFlag;
        }

        /// <summary>
        /// 入力チェック
        /// </summary>
        /// <returns>true:異常無し false:異常有り</returns>
        public bool ValidationCheck()
        {
            // 枠の太さをチェック
            if ((BorderWidth < CommonConstants.MinBorderStyleWidth) || (BorderWidth > CommonConstants.MaxBorderStyleWidth))
                return false;
            // Reached only when MinBorderStyleWidth <= BorderWidth <= MaxBorderStyleWidth. Both
            // limits are inclusive, so a width equal to either limit passes.
            return true;
        }
    }
}
