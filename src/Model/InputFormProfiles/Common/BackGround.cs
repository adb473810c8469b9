/*
 * Holds the background fill of a form element as a serializable model whose changes are recorded
 * for undo and redo: a fill on/off flag, the color as three short channels that XmlSerializer
 * writes, and a WPF Color plus a Visibility used only by the UI and excluded from binary
 * serialization. The Color setter and SetBackGroundColorRGB both go through the R, G and B
 * setters, which keep the cached Color in step and mark each channel as specified. Each serialized
 * property has an XmlIgnore XxxSpecified companion that XmlSerializer checks to decide whether to
 * write the element. After a binary copy, RestoreBackGroundColor rebuilds the two non-serialized
 * fields from the stored ones.
 */
using CYBETO.FormDesigner.Common.Utils;
using CYBETO.FormDesigner.ViewModel;
using CYBETO.FormDesigner.ViewModel.Manager;
using System.Xml.Serialization;
using System.Windows;
using System.Windows.Media;

namespace CYBETO.FormDesigner.Model.InputFormProfiles.Common
{
    /// <summary>
    /// 背景色のクラス
    /// </summary>
    [System.Serializable()]
    public class BackGround : NotificationPropertyUndoRedo
    {
        /// <summary>
        /// 背景色の有効・無効
        /// </summary>
        private bool _IsFill;

        /// <summary>
        /// 塗詰めカラー表示
        /// </summary>
        [System.NonSerialized()] private Visibility _FillColorVisiblity;

        /// <summary>
        /// 背景色のR値
        /// </summary>
        private short _BackGroundColorR;

        /// <summary>
        /// 背景色のG値
        /// </summary>
        private short _BackGroundColorG;

        /// <summary>
        /// 背景色のB値
        /// </summary>
        private short _BackGroundColorB;

        /// <summary>
        /// 背景色カラーウィジェット
        /// </summary>
        [System.NonSerialized()]
        private Color _BackGroundColor;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public BackGround()
        {
            // The fill starts switched on in white. _FillColorVisiblity keeps the default value of
            // Visibility, which is Visible, so it already matches _IsFill being true.
            _IsFill = true;
            _BackGroundColorR = 255;
            _BackGroundColorG = 255;
            _BackGroundColorB = 255;
            _BackGroundColor = Colors.White;
        }

        /// <summary>
        /// デシリアライズ(コピー)後、保持しているR、G、Bと塗詰の有無から背景色と塗詰めカラー表示を復元する
        /// </summary>
        [System.Runtime.Serialization.OnDeserialized()]
        private void RestoreBackGroundColor(System.Runtime.Serialization.StreamingContext context)
        {
            // _BackGroundColor is NonSerialized, so it has to be rebuilt from the stored shorts. A
            // byte cast leaves any channel already in 0–255 unchanged.
            _BackGroundColor = Color.FromRgb((byte)_BackGroundColorR, (byte)_BackGroundColorG, (byte)_BackGroundColorB);
            // The visibility is not serialized either, so it is derived from the restored fill
            // flag in the same way the IsFill setter derives it.
            _FillColorVisiblity = _IsFill ? Visibility.Visible : Visibility.Collapsed;
        }

        #region 背景色
        /// <summary>
        /// 背景属性の有効確認フラグ
        /// </summary>
        [XmlIgnore()]
        public bool IsFillSpecified { get; set; }

        /// <summary>
        /// 背景色のR位置属性の有効確認フラグ
        /// </summary>
        [XmlIgnore()]
        public bool BackGroundColorRSpecified { get; set; }

        /// <summary>
        /// 背景色のG位置属性の有効確認フラグ
        /// </summary>
        [XmlIgnore()]
        public bool BackGroundColorGSpecified { get; set; }

        /// <summary>
        /// 背景色のB位置属性の有効確認フラグ
        /// </summary>
        [XmlIgnore()]
        public bool BackGroundColorBSpecified { get; set; }

        /// <summary>
        /// 塗詰の有効・無効
        /// </summary>
        [XmlElement("Fill")]
        public bool IsFill
        {
            get { return _IsFill; }
            set
            {
                // 塗りと色の設定が対になっているので
                // Undo.Redo対象パラメータの操作を累積モードにする
                UndoRedoManager.Instance.IsAccumulationMode = true;

                // SetPropertyWithUndo gets a callback that writes both the value and its Specified
                // flag. Its boolean result is OR-ed into IsFillSpecified, so this line can set the
                // flag but never clears it.
                IsFillSpecified |= SetPropertyWithUndo((set, control, specified) =>
                                                        {
                                                            IsFillSpecified = specified;
                                                            SetProperty(ref _IsFill, set);
                                                        }, ref _IsFill, value, IsFillSpecified);
                // Turning the fill off clears the R, G and B Specified flags, so XmlSerializer
                // leaves out the color elements. Turning it on marks all three for output, even
                // when they still hold the white default.
                SetBackGroundColorSpecified(_IsFill);

                // 塗詰めカラー表示
                if (_IsFill)
                {
                    // The visibility is also set through SetPropertyWithUndo, so it is recorded
                    // while accumulation mode is still on, next to the fill change.
                    FillColorVisiblity = Visibility.Visible;
                }
                else
                {
                    FillColorVisiblity = Visibility.Collapsed;
                }

                // 累積モードを解除
                UndoRedoManager.Instance.IsAccumulationMode = false;
            }
        }

        /// <summary>
        /// 塗詰カラー
        /// </summary>
        [XmlIgnore()]
        public Visibility FillColorVisiblity
        {
            get { return _FillColorVisiblity; }
            set
            {
                // This XmlIgnore property has no Specified flag, so false is passed and the result
                // is discarded.
                SetPropertyWithUndo((set, control, specified) => SetProperty(ref _FillColorVisiblity, set), ref _FillColorVisiblity, value, false);
            }
        }

        /// <summary>
        /// 背景色R
        /// </summary>
        [XmlElement("backGroundColor_R")]
        public short BackGroundColorR
        {
            get { return _BackGroundColorR; }
            set
            {
                // The channel is flagged and copied into the cached Color only when SetProperty
                // returns true. Assigning the current value leaves the Specified flag as it is.
                // This setter calls SetProperty directly, not SetPropertyWithUndo.
                if (SetProperty(ref _BackGroundColorR, value))
                {
                    BackGroundColorRSpecified = true;
                    // If ColorUtil.CheckColorValue rejects the value, the short is still stored
                    // and flagged, but the cached Color keeps its previous R.
                    if (ColorUtil.CheckColorValue(value))
                    {
                        _BackGroundColor.R = (byte)value;
                    }
                }
            }
        }

        /// <summary>
        /// 背景色G
        /// </summary>
        [XmlElement("backGroundColor_G")]
        public short BackGroundColorG
        {
            get { return _BackGroundColorG; }
            set
            {
                if (SetProperty(ref _BackGroundColorG, value))
                {
                    BackGroundColorGSpecified = true;
                    if (ColorUtil.CheckColorValue(value))
                    {
                        _BackGroundColor.G = (byte)value;
                    }
                }
            }
        }

        /// <summary>
        /// 背景色B
        /// </summary>
        [XmlElement("backGroundColor_B")]
        public short BackGroundColorB
        {
            get { return _BackGroundColorB; }
            set
            {
                if (SetProperty(ref _BackGroundColorB, value))
                {
                    BackGroundColorBSpecified = true;
                    if (ColorUtil.CheckColorValue(value))
                    {
                        _BackGroundColor.B = (byte)value;
                    }
                }
            }
        }

        /// <summary>
        /// 背景色
        /// </summary>
        [XmlIgnore()]
        public Color BackGroundColor
        {
            get { return _BackGroundColor; }
            set
            {
                // A transparent color is never stored. Instead it switches the fill off and leaves
                // the R, G, B shorts and the cached Color as they were.
                if (value == Colors.Transparent)
                {
                    IsFill = false;

                }
                else
                {
                    // When SetPropertyWithUndo reports a change, UpdateBackGroundColor pushes the
                    // channels into the short properties. The callback does the same, so undo and
                    // redo restore both the Color and its R, G and B. Example: setting (255, 0, 0)
                    // over white leaves R as it is and unflagged, while G and B change to 0 and
                    // are marked specified.
                    if (SetPropertyWithUndo((set, control, specified) =>
                                            {
                                                SetProperty(ref _BackGroundColor, set);
                                                UpdateBackGroundColor(set); // UndoRedo登録用に、以下のようにメソッドを分けた
                                            }
                                            , ref _BackGroundColor, value, false))
                    {
                        UpdateBackGroundColor(value);
                    }
                }
            }
        }

        /// <summary>
        /// 背景色のR、G、Bの値を更新する
        /// </summary>
        /// <param name="color">値</param>
        private void UpdateBackGroundColor(Color color)
        {
            BackGroundColorR = color.R;
            BackGroundColorG = color.G;
            BackGroundColorB = color.B;
        }

        /// <summary>
        /// 色をセットする
        /// </summary>
        /// <param name="r">R</param>
        /// <param name="g">G</param>
        /// <param name="b">B</param>
        public void SetBackGroundColorRGB(byte r, byte g, byte b)
        {
            // The byte arguments widen to short, so every channel set here lies in 0–255. Each one
            // goes through its setter, so only the channels that actually change get flagged.
            BackGroundColorR = r;
            BackGroundColorG = g;
            BackGroundColorB = b;
        }

        /// <summary>
        /// 背景色の属性を有効にする
        /// </summary>
        /// <param name="specifiled">true:有効にする false:無効にする</param>
        private void SetBackGroundColorSpecified(bool specifiled)
        {
            BackGroundColorRSpecified = specifiled;
            BackGroundColorGSpecified = specifiled;
            BackGroundColorBSpecified = specifiled;
        }
        #endregion

        /// <summary>
        /// 属性の有効情報を変更する
        /// </summary>
        /// <param name="changedFlag">true:有効 false:無効</param>
        public void ChangeAllSpecified(bool changedFlag)
        {
            // One flag value is applied to all four Specified flags. Passing false makes
            // XmlSerializer write none of Fill, backGroundColor_R, _G or _B.
            IsFillSpecified = changedFlag;
            BackGroundColorRSpecified = changedFlag;
            BackGroundColorGSpecified = changedFlag;
            BackGroundColorBSpecified = changedFlag;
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
