/*
 * Holds the font settings of a form element as a serializable model that records changes for undo
 * and redo: name, size, automatic-size flag and color. A FontSize of 0 means automatic sizing. The
 * FontSize setter keeps DisplayFontSize and FontSizeAuto consistent with it, and FontSizeConverter
 * maps between that size and the text shown in the UI. The color follows the same pattern as the
 * other style models: short channels are serialized, while a cached WPF Color is rebuilt by
 * RestoreFontColor after a binary copy. IsFontCheck switches the color Specified flags and the
 * color visibility together. After loading from XML, LoadXmlAfterCorrection fills in an empty font
 * name.
 */
using CYBETO.FormDesigner.Common.Const;
using CYBETO.FormDesigner.Common.Utils;
using CYBETO.FormDesigner.ViewModel;
using CYBETO.FormDesigner.Properties;
using System.Xml.Serialization;
using System.Windows.Media;
using System;
using CYBETO.FormDesigner.ViewModel.Manager;
using System.Windows;

namespace CYBETO.FormDesigner.Model.InputFormProfiles.Common
{
    /// <summary>
    /// フォントのクラス
    /// </summary>
    [System.Serializable()]
    public class Font : NotificationPropertyUndoRedo
    {
        /// <summary>
        /// フォント使用有無チェックボックスの値(使用フラグ)
        /// </summary>
        private bool _IsFontCheck;

        /// <summary>
        /// フォントカラー表示
        /// </summary>
        [System.NonSerialized()]
        private Visibility _FontColorVisiblity;

        /// <summary>
        /// フォント
        /// </summary>
        private string _FontName;

        /// <summary>
        /// フォントサイズ
        /// </summary>
        private double _FontSize;

        /// <summary>
        /// UI表示用のフォントサイズ
        /// </summary>
        private double _DisplayFontSize;

        /// <summary>
        /// フォントサイズ自動
        /// </summary>
        private bool _FontSizeAuto = true;

        /// <summary>
        /// フォント色R
        /// </summary>
        private short _FontColorR;

        /// <summary>
        /// フォント色G
        /// </summary>
        private short _FontColorG;

        /// <summary>
        /// フォント色B
        /// </summary>
        private short _FontColorB;

        /// <summary>
        /// フォント色カラーウィジェット
        /// </summary>
        [System.NonSerialized()]
        private Color _FontColor;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Font()
        {
            // The default state is automatic sizing: FontSize is 0, _FontSizeAuto is initialized
            // to true, and the UI shows FontAutoSizeDefault instead of 0.
            _IsFontCheck = true;
            _FontName = Resources.DefaultFontName;
            _FontSize = 0d;
            _DisplayFontSize = CommonConstants.FontAutoSizeDefault;
            _FontColorR = 0;
            _FontColorG = 0;
            _FontColorB = 0;
            _FontColor = Colors.Black;
        }

        /// <summary>
        /// デシリアライズ(コピー)後、保持しているR、G、Bからフォント色を復元する
        /// </summary>
        [System.Runtime.Serialization.OnDeserialized()]
        private void RestoreFontColor(System.Runtime.Serialization.StreamingContext context)
        {
            // Only the Color is rebuilt here. _FontColorVisiblity is NonSerialized and keeps its
            // default value, Visible, after a copy.
            _FontColor = Color.FromRgb((byte)_FontColorR, (byte)_FontColorG, (byte)_FontColorB);
        }

        /// <summary>
        /// フォント属性の有効確認フラグ
        /// </summary>
        [XmlIgnore()]
        public bool FontNameSpecified { get; set; }
        /// <summary>
        /// フォントサイズ属性の有効確認フラグ
        /// </summary>
        [XmlIgnore()]
        public bool FontSizeSpecified { get; set; }
        /// <summary>
        /// フォントサイズ自動属性の有効確認フラグ
        /// </summary>
        [XmlIgnore()]
        public bool FontSizeAutoSpecified { get; set; }
        /// <summary>
        /// フォント色R位置属性の有効確認フラグ
        /// </summary>
        [XmlIgnore()]
        public bool FontColorRSpecified { get; set; }
        /// <summary>
        /// フォント色G位置属性の有効確認フラグ
        /// </summary>
        [XmlIgnore()]
        public bool FontColorGSpecified { get; set; }
        /// <summary>
        /// フォント色B位置属性の有効確認フラグ
        /// </summary>
        [XmlIgnore()]
        public bool FontColorBSpecified { get; set; }

        /// <summary>
        /// フォントサイズプロパティ
        /// </summary>
        [XmlIgnore()]
        public string FontSizeConverter
        {
            get
            {
                // フォントサイズが「自動」ならstring化した「自動」
                if (FontSize.ToString() == "0")
                {
                    // Comparing the text "0" catches exactly the automatic size 0, and the UI
                    // shows the localized automatic label instead of a number.
                    return Resources.ribbonMenuHomeFontAutomatic;
                }
                // それ以外は入っている値と同じのstring
                return FontSize.ToString();
            }
            set
            {
                double tmpFontSize = 0d;
                // double.TryParse uses the current culture. For example, "12" gives 12, while the
                // automatic label or any other non-number fails and is stored as 0, which means
                // automatic.
                if (double.TryParse(value, out tmpFontSize))
                {
                    FontSize = tmpFontSize;
                }
                else
                {
                    // stringから変換に失敗したら0になる
                    FontSize = 0d;
                }
            }
        }

        /// <summary>
        /// フォント使用有無チェックボックスの値
        /// </summary>
        [XmlIgnore()]
        public bool IsFontCheck
        {
            get { return _IsFontCheck; }
            set
            {
                // フォント設定項目の色設定にしたがって背景色や下部分線の色が変更されるので
                // Undo.Redo対象パラメータの操作を累積モードにする
                UndoRedoManager.Instance.IsAccumulationMode = true;

                // IsFontCheck is XmlIgnore and has no Specified flag, so false is passed and the
                // result is discarded.
                SetPropertyWithUndo((set, control, specified) => SetProperty(ref _IsFontCheck, set), ref _IsFontCheck, value, false);
                // Unchecking clears the R, G and B Specified flags so the font color is not
                // written to XML. Checking marks all three for output.
                SetFontColorSpecified(_IsFontCheck);

                // フォントカラー表示
                if (_IsFontCheck)
                {
                    // The visibility goes through SetPropertyWithUndo while accumulation mode is
                    // on, so it is recorded along with the check change.
                    FontColorVisiblity = Visibility.Visible;
                }
                else
                {
                    FontColorVisiblity = Visibility.Collapsed;
                }

                // 累積モードを解除
                UndoRedoManager.Instance.IsAccumulationMode = false;
            }
        }

        /// <summary>
        /// フォントカラー
        /// </summary>
        [XmlIgnore()]
        public Visibility FontColorVisiblity
        {
            get { return _FontColorVisiblity; }
            set
            {
                // No Specified flag exists for this XmlIgnore property, so false is passed and the
                // result is ignored.
                SetPropertyWithUndo((set, control, specified) => SetProperty(ref _FontColorVisiblity, set), ref _FontColorVisiblity, value, false);
            }
        }

        /// <summary>
        /// フォント
        /// </summary>
        [XmlElement("FontName")]
        public string FontName
        {
            get { return _FontName; }
            set
            {
                // The result of SetPropertyWithUndo is OR-ed into FontNameSpecified, so a real
                // change marks FontName for output and a repeated value never clears it.
                FontNameSpecified |= SetPropertyWithUndo((set, control, specified) =>
                                                            {
                                                                FontNameSpecified = specified;
                                                                SetProperty(ref _FontName, set);
                                                            }, ref _FontName, value, FontNameSpecified);
            }
        }

        /// <summary>
        /// フォントサイズ
        /// </summary>
        [XmlElement("FontSize")]
        public double FontSize
        {
            get { return _FontSize; }
            set
            {
                // The size is rounded to CommonConstants.MathRoundDigit places, midpoints away
                // from zero, before comparison and storage.
                double fontSize = Math.Round(value, CommonConstants.MathRoundDigit, MidpointRounding.AwayFromZero);
                FontSizeSpecified |= SetPropertyWithUndo((set, control, specified) =>
                                                            {
                                                                FontSizeSpecified = specified;
                                                                SetProperty(ref _FontSize, set);
                                                            }, ref _FontSize, fontSize, FontSizeSpecified);

                // DisplayFontSize and FontSizeAuto are updated even when the rounded size did not
                // change. Example: 10.5 gives DisplayFontSize 10.5 and FontSizeAuto false, while 0
                // gives FontAutoSizeDefault and true.
                DisplayFontSize = fontSize;
                // Because FontSizeAuto is assigned before its own SetProperty stores the flag, the
                // FontSize setter can be re-entered from FontSizeAuto. That setter only calls back
                // here when FontSize is not 0.
                FontSizeAuto = (fontSize == 0d) ? true : false;
            }
        }

        /// <summary>
        /// UI表示用のフォントサイズ
        /// フォントサイズが 0 だった場合は、Resや定数の既定値を入れる
        /// </summary>
        [XmlIgnore()]
        public double DisplayFontSize
        {
            get { return _DisplayFontSize; }
            set
            {
                // 値を設定する
                if (value == 0d) // 0
                {
                    // 0 stands for automatic sizing, so the UI gets the default automatic size
                    // instead of a zero-size font.
                    SetProperty(ref _DisplayFontSize, CommonConstants.FontAutoSizeDefault);
                }
                else // 普通の値
                {
                    SetProperty(ref _DisplayFontSize, value);
                }
            }
        }

        /// <summary>
        /// フォントサイズ自動
        /// </summary>
        [XmlElement("FontSizeAuto")]
        public bool FontSizeAuto
        {
            get { return _FontSizeAuto; }
            set
            {
                // FontSizeAuto が「変更された」時だけ「仕様に沿う」変化をする。
                if (FontSizeAuto != value)
                {
                    // Being flagged as specified only depends on the value differing from the
                    // current one. Switching to false with a non-zero FontSize changes nothing
                    // else.
                    FontSizeAutoSpecified = true;
                    if (value ==true)  // Automatic 時
                    {
                        // Switching to automatic forces FontSize to 0. The FontSize setter then
                        // assigns FontSizeAuto = true again before the SetProperty below has
                        // stored the new flag.
                        if (FontSize != 0d)
                        {
                            FontSize = 0d;
                        }
                    }
                }

                // The flag is stored last, so during the nested FontSize call the getter still
                // returns the old value.
                SetProperty(ref _FontSizeAuto, value);
            }
        }

        /// <summary>
        /// フォントの色R
        /// </summary>
        [XmlElement("FontColor_R")]
        public short FontColorR
        {
            get { return _FontColorR; }
            set
            {
                // The channel is flagged and copied into the cached Color only when SetProperty
                // returns true. This setter uses SetProperty, not SetPropertyWithUndo.
                if (SetProperty(ref _FontColorR, value))
                {
                    FontColorRSpecified = true;
                    // If ColorUtil.CheckColorValue rejects the value, the short is kept and
                    // flagged while the cached Color keeps its previous R.
                    if (ColorUtil.CheckColorValue(value))
                    {
                        _FontColor.R = (byte)value;
                    }
                }
            }
        }

        /// <summary>
        /// フォントの色G
        /// </summary>
        [XmlElement("FontColor_G")]
        public short FontColorG
        {
            get { return _FontColorG; }
            set
            {
                if (SetProperty(ref _FontColorG, value))
                {
                    FontColorGSpecified = true;
                    if (ColorUtil.CheckColorValue(value))
                    {
                        _FontColor.G = (byte)value;
                    }
                }
            }
        }

        /// <summary>
        /// フォントの色B
        /// </summary>
        [XmlElement("FontColor_B")]
        public short FontColorB
        {
            get { return _FontColorB; }
            set
            {
                if (SetProperty(ref _FontColorB, value))
                {
                    FontColorBSpecified = true;
                    if (ColorUtil.CheckColorValue(value))
                    {
                        _FontColor.B = (byte)value;
                    }
                }
            }
        }

        /// <summary>
        /// フォント色
        /// </summary>
        [XmlIgnore()]
        public Color FontColor
        {
            get { return _FontColor; }
            set
            {
                // Unlike the background and border setters, every color, transparent included, is
                // stored. After a reported change, UpdateFontColor writes the channels, and the
                // callback does the same so undo and redo restore Color and shorts together.
                if (SetPropertyWithUndo((set, control, specified) =>
                {
                    SetProperty(ref _FontColor, set);
                    UpdateFontColor(set);// UndoRedo登録用に、以下のようにメソッドを分けた
                }
                , ref _FontColor, value, false))
                {
                    UpdateFontColor(value);
                }
            }
        }

        /// <summary>
        /// フォントの色R、G、Bの値を更新する
        /// </summary>
        /// <param name="color">値</param>
        private void UpdateFontColor(Color color)
        {
            FontColorR = color.R;
            FontColorG = color.G;
            FontColorB = color.B;
        }

        /// <summary>
        /// 色をセットする
        /// </summary>
        /// <param name="r">R</param>
        /// <param name="g">G</param>
        /// <param name="b">B</param>
        public void SetFontColorRGB(byte r, byte g, byte b)
        {
            // byte arguments keep each channel in 0–255, and only channels that actually change
            // become specified.
            FontColorR = r;
            FontColorG = g;
            FontColorB = b;
        }
        /// <summary>
        /// フォントの色の属性を有効にする
        /// </summary>
        /// <param name="specifiled">true:有効にする false:無効にする</param>
        private void SetFontColorSpecified(bool specifiled)
        {
            // Called only from the IsFontCheck setter, so the XML output of the color follows the
            // font check box.
            FontColorRSpecified = specifiled;
            FontColorGSpecified = specifiled;
            FontColorBSpecified = specifiled;
        }
        /// <summary>
        /// 属性の有効情報を変更する
        /// </summary>
        /// <param name="changedFlag">true:有効 false:無効</param>
        public void ChangeAllSpecified(bool changedFlag)
        {
            // IsFontCheck has no flag here because it is XmlIgnore and is never written to XML.
            FontNameSpecified = changedFlag;
            FontSizeSpecified = changedFlag;
            FontSizeAutoSpecified = changedFlag;
            FontColorRSpecified = changedFlag;
            FontColorGSpecified = changedFlag;
            FontColorBSpecified = changedFlag;
        }

        /// <summary>
        /// フォント名をZapf Dingbatsに変更する
        /// </summary>
        /// <param name="fontNameSpacefied">true:有効にする false:無効にする</param>
        public void SetZapfDingbatsAndChangeSpecified(bool fontNameSpacefied)
        {
            // Writes the field directly instead of using the FontName setter, so neither
            // SetPropertyWithUndo nor SetProperty runs for this change. The caller decides the
            // Specified flag.
            _FontName = Resources.FontNameZapfDingbats;
            FontNameSpecified = fontNameSpacefied;
        }

        /// <summary>
        /// Load読み込み後の補正処理
        /// </summary>
        public void LoadXmlAfterCorrection()
        {
            // FontName の補正
            LoadXmlAfterCorrectionInFontName();
        }

        /// <summary>
        /// LoadXmlAfterCorrection の補正の中の FontName 補正処理
        /// </summary>
        private void LoadXmlAfterCorrectionInFontName()
        {
            // FontName が空の場合は既定値で埋める
            if (string.IsNullOrEmpty(FontName))
            {
                // null or "" is replaced with the default name through the field, which leaves
                // FontNameSpecified as it was and records no undo step.
                _FontName = Resources.DefaultFontName;
            }
        }

        /// <summary>
        /// 入力チェック
        /// </summary>
        /// <returns>true:異常無し false:異常有り</returns>
        public bool ValidationCheck()
        {
            //今の所はチェック無し
            return true;
        }
    }
}
