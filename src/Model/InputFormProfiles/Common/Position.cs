/*
 * Keeps a form item's page, position and size in two linked unit systems: serialized point values
 * (page, sx, sy, width, height) and display pixel values scaled by the magnification. Each setter
 * records its change through SetPropertyWithUndo, then writes its counterpart in the other system,
 * which converts back. The inequality checks at the top of the setters end that exchange once the
 * round trip reproduces the stored value. Undo callbacks for pixel values rescale by the
 * magnification captured at record time. ValidationCheck pulls the box onto its page and enforces
 * a minimum size.
 */
using CYBETO.FormDesigner.Common.Const;
using CYBETO.FormDesigner.Common.Utils;
using CYBETO.FormDesigner.Sources.Common.Interface;
using CYBETO.FormDesigner.ViewModel;
using CYBETO.FormDesigner.ViewModel.Manager;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;

namespace CYBETO.FormDesigner.Model.InputFormProfiles.Common
{
    /// <summary>
    /// 入力フォーム位置クラス
    /// </summary>
    [Serializable]
    public class Position : NotificationPropertyUndoRedo, Iposition
    {
        #region インスタンス変数

        /// <summary>
        /// ページ
        /// </summary>
        private int _Page;

        /// <summary>
        /// 倍率
        /// </summary>
        private float _Magnification;

        /// <summary>
        /// X座標(PixelSX)
        /// </summary>
        private double _PixelSX;

        /// <summary>
        /// X座標(PointSX)
        /// </summary>
        private double _PointSX;

        /// <summary>
        /// Y座標(PixelSY)
        /// </summary>
        private double _PixelSY;

        /// <summary>
        /// Y座標(PointSY)
        /// </summary>
        private double _PointSY;

        /// <summary>
        /// 幅 pt
        /// </summary>
        private double _ProfileWidth;

        /// <summary>
        /// 幅 
        /// </summary>
        private double _ActualWidth;

        /// <summary>
        /// 高さ pt
        /// </summary>
        private double _ProfileHeight;

        /// <summary>
        /// 高さ 
        /// </summary>
        private double _ActualHeight;

        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Position()
        {
            // Fields are written directly, so construction records nothing and runs no unit
            // conversion. The values still agree because every coordinate starts at 0.
            _Page = 0;
            _PointSX = 0;
            _PixelSX = 0;
            _PointSY = 0;
            _PixelSY = 0;
            _ProfileWidth = 0;
            _ProfileHeight = 0;
            // Magnification starts at 1 because every pixel-to-point conversion divides by it.
            _Magnification = 1;
        }
        #endregion

        #region プロパティ

        /// <summary>
        /// Gets or sets a value of 'Page'
        /// </summary>
        /// <value>
        /// The 'Page' of value.
        /// </value>
        [XmlIgnore]
        public bool PageSpecified { get; set; }

        /// <summary>
        /// Gets or sets a value of 'PointSX'
        /// </summary>
        /// <value>
        /// The 'PointSX' of value.
        /// </value>
        [XmlIgnore]
        public bool PointSXSpecified { get; set; }

        /// <summary>
        /// Gets or sets a value of 'PointSY'
        /// </summary>
        /// <value>
        /// The 'PointSY' of value.
        /// </value>
        [XmlIgnore]
        public bool PointSYSpecified { get; set; }

        /// <summary>
        /// Gets or sets a value of 'Width'
        /// </summary>
        /// <value>
        /// The 'Width' of value.
        /// </value>
        [XmlIgnore]
        public bool WidthSpecified { get; set; }

        /// <summary>
        /// Gets or sets a value of 'Height'
        /// </summary>
        /// <value>
        /// The 'Height' of value.
        /// </value>
        [XmlIgnore]
        public bool HeightSpecified { get; set; }

        /// <summary>
        /// ページ
        /// </summary>
        [XmlElement("page")]
        public int Page
        {
            get
            {
                return _Page;
            }
            set
            {
                // Page has no pixel counterpart, so only the value and PageSpecified change.
                PageSpecified |= SetPropertyWithUndo(
                    (v, c, f) =>
                    {
                        PageSpecified = f;
                        SetProperty(ref this._Page, v, nameof(Page));
                    },
                    ref this._Page, value, PageSpecified, nameof(Page));
            }
        }
        
        /// <summary>
        /// 倍率
        /// </summary>
        [XmlIgnore]
        public float Magnification
        {
            get
            {
                return _Magnification;
            }
            set
            {
                // Only a real change triggers the recomputation below.
                if (_Magnification != value)
                {
                    // The zoom change and the four pixel updates it causes all run between Pause
                    // and Resume on the undo manager. Each pixel setter still opens its own
                    // accumulation bracket inside that span.
                    UndoRedoManager.Instance.Pause();
                    SetPropertyWithUndo(
                        (v, c, f) =>
                        {
                            SetProperty(ref this._Magnification, v, nameof(Magnification));
                        },
                        ref this._Magnification, value, false, nameof(Magnification));
                    // Pixel values are derived from the stored points, not rescaled from the old
                    // pixels. For example, with PointSX 10 and a new magnification of 2, PixelSX
                    // becomes PointToPixel(20).
                    PixelSX = UnitConversionUtils.PointToPixel(PointSX * _Magnification);
                    PixelSY = UnitConversionUtils.PointToPixel(PointSY * _Magnification);
                    ActualWidth = UnitConversionUtils.PointToPixel(ProfileWidth * _Magnification);
                    ActualHeight = UnitConversionUtils.PointToPixel(ProfileHeight * _Magnification);
                    UndoRedoManager.Instance.Resume();
                }
            }
        }

        /// <summary>
        /// X座標(Pixcel)
        /// </summary>
        [XmlIgnore]
        public double PixelSX
        {
            get
            {
                return _PixelSX;
            }
            set
            {
                // Pixel values are not rounded, so any difference counts as a change.
                if (_PixelSX != value)
                {
                    UndoRedoManager.Instance.StartAccumulationMode();
                    // 記録時の倍率(Undo/Redo時の倍率が違えば換算する)
                    float magnification = _Magnification;
                    // On replay the recorded pixel is scaled to the magnification in effect at
                    // that moment: 100 recorded at magnification 1 and replayed at 2 becomes 200.
                    // PixelSXWithControl then sets PixelSX and moves the control passed as the
                    // callback's second argument.
                    SetPropertyWithUndo(
                        (v, c, f) =>
                        {
                            PixelSXWithControl(v * _Magnification / magnification, c);
                        },
                        ref this._PixelSX, value, false, nameof(PixelSX));
                    // The point value is derived from the new pixel value divided by the
                    // magnification. The PointSX setter rounds it and stops if it matches the
                    // stored value; otherwise it writes PixelSX again.
                    PointSX = UnitConversionUtils.PixelToPoint(_PixelSX / _Magnification);
                    UndoRedoManager.Instance.EndAccumulationMode();
                }
            }
        }

        /// <summary>
        /// X座標(Pixcel)に倍率をかけない値の取得
        /// </summary>
        /// <returns></returns>
        public double GetPixelSXEqualTimes()
        {
            // Gives the pixel position at magnification 1: PixelSX 300 at magnification 1.5 gives
            // 200. No conversion to points is done.
            return (_PixelSX / _Magnification);
        }

        /// <summary>
        /// X座標
        /// </summary>
        [XmlElement("sx")]
        public double PointSX
        {
            get
            {
                return _PointSX;
            }
            set
            {
                // Rounding to CommonConstants.MathRoundDigit digits, halves away from zero,
                // happens before the comparison. Values that differ only beyond that precision
                // therefore record nothing.
                double round = Math.Round(value, CommonConstants.MathRoundDigit, MidpointRounding.AwayFromZero);
                if (_PointSX != round)
                {
                    UndoRedoManager.Instance.StartAccumulationMode();
                    PointSXSpecified |= SetPropertyWithUndo(
                        (v, c, f) =>
                        {
                            PointSXSpecified = f;
                            SetProperty(ref this._PointSX, v, nameof(PointSX));
                        },
                        ref this._PointSX, round, PointSXSpecified, nameof(PointSX));
                    // Setting the pixel value makes its setter convert back to points. Comparing
                    // that rounded result with the stored value is what stops the exchange.
                    PixelSX = UnitConversionUtils.PointToPixel(_PointSX * _Magnification);
                    UndoRedoManager.Instance.EndAccumulationMode();
                }
            }
        }

        /// <summary>
        /// X座標と0位置のControlの設定
        /// 移動中の際、アクティブのcontrolのみ移動
        /// [ 移動停止の際、すべてのcontrolを移動 ] はここに入っていない。
        /// </summary>
        public void PixelSXWithControl(double x, FrameworkElement control)
        {
            // The value goes through the PixelSX setter, so the point value and undo history
            // update as for any other pixel assignment.
            PixelSX = x;
            if (control != null)
            {
                // 設定した値をUIに反映させる
                Canvas.SetLeft(control, PixelSX);
            }
        }

        /// <summary>
        /// X座標
        /// </summary>
        /// <param name="x"></param>
        /// <param name="control"></param>
        public void PointSXWithControl(double x, FrameworkElement control)
        {
            // The control is placed at the PixelSX derived from the new point value, not at x
            // itself.
            PointSX = x;
            if (control != null)
            {
                // 設定した値をUIに反映させる
                Canvas.SetLeft(control, PixelSX);
            }
        }
        
        /// <summary>
        /// Y座標(Pixcel)
        /// </summary>
        [XmlIgnore]
        public double PixelSY
        {
            get
            {
                return _PixelSY;
            }
            set
            {
                if (_PixelSY != value)
                {
                    UndoRedoManager.Instance.StartAccumulationMode();
                    // 記録時の倍率(Undo/Redo時の倍率が違えば換算する)
                    float magnification = _Magnification;
                    // Replay rescales as for PixelSX and moves the control vertically through
                    // PixelSYWithControl.
                    SetPropertyWithUndo(
                        (v, c, f) =>
                        {
                            PixelSYWithControl(v * _Magnification / magnification, c);
                        },
                        ref this._PixelSY, value, false, nameof(PixelSY));
                    // Converted back to points just as for X, with the same stop rule in the
                    // PointSY setter.
                    PointSY = UnitConversionUtils.PixelToPoint(_PixelSY / _Magnification);
                    UndoRedoManager.Instance.EndAccumulationMode();
                }
            }
        }

        /// <summary>
        /// Y座標(Pixcel)に倍率をかけない値の取得
        /// </summary>
        /// <returns></returns>
        public double GetPixelSYEqualTimes()
        {
            // The Y counterpart of GetPixelSXEqualTimes: the pixel position at magnification 1.
            return (_PixelSY / _Magnification);
        }

        /// <summary>
        /// Y座標
        /// </summary>
        [XmlElement("sy")]
        public double PointSY
        {
            get
            {
                return _PointSY;
            }
            set
            {
                // Rounded the same way as PointSX before the change check.
                double round = Math.Round(value, CommonConstants.MathRoundDigit, MidpointRounding.AwayFromZero);
                if (_PointSY != round)
                {
                    UndoRedoManager.Instance.StartAccumulationMode();
                    PointSYSpecified |= SetPropertyWithUndo(
                        (v, c, f) =>
                        {
                            PointSYSpecified = f;
                            SetProperty(ref this._PointSY, v, nameof(PointSY));
                        },
                        ref this._PointSY, round, PointSYSpecified, nameof(PointSY));
                    PixelSY = UnitConversionUtils.PointToPixel(_PointSY * _Magnification);
                    UndoRedoManager.Instance.EndAccumulationMode();
                }
            }
        }

        /// <summary>
        /// Y座標と0位置のControlの設定
        /// 移動中の際、アクティブのcontrolのみ移動
        /// [ 移動停止の際、すべてのcontrolを移動 ] はここに入っていない。
        /// </summary>
        public void PixelSYWithControl(double x, FrameworkElement control)
        {
            PixelSY = x;
            if (control != null)
            {
                // 設定した値をUIに反映させる
                Canvas.SetTop(control, PixelSY);
            }
        }

        /// <summary>
        /// Y座標
        /// </summary>
        /// <param name="x"></param>
        /// <param name="control"></param>
        public void PointSYWithControl(double x, FrameworkElement control)
        {
            // As with PointSXWithControl, the control's top comes from the derived PixelSY.
            PointSY = x;
            if (control != null)
            {
                // 設定した値をUIに反映させる
                Canvas.SetTop(control, PixelSY);
            }
        }

        /// <summary>
        /// 幅
        /// </summary>
        [XmlElement("width")]
        public double ProfileWidth
        {
            get
            {
                return _ProfileWidth;
            }
            set
            {
                // Width is rounded before the comparison. The derived ActualWidth below rounds its
                // own value and converts back, so both widths settle at their rounded forms.
                double round = Math.Round(value, CommonConstants.MathRoundDigit, MidpointRounding.AwayFromZero);
                if (_ProfileWidth != round)
                {
                    UndoRedoManager.Instance.StartAccumulationMode();
                    WidthSpecified |= SetPropertyWithUndo(
                        (v, c, f) =>
                        {
                            WidthSpecified = f;
                            SetProperty(ref this._ProfileWidth, v, nameof(ProfileWidth));
                        },
                        ref this._ProfileWidth, round, WidthSpecified, nameof(ProfileWidth));
                    // Uses the rounded width times the magnification: width 50 at magnification 2
                    // gives PointToPixel(100).
                    ActualWidth = UnitConversionUtils.PointToPixel(round * _Magnification);
                    UndoRedoManager.Instance.EndAccumulationMode();
                }
            }
        }

        /// <summary>
        /// 幅（表示用）
        /// </summary>
        [XmlIgnore]
        public double ActualWidth
        {
            get
            {
                return _ActualWidth;
            }
            set
            {
                // The display width is rounded before the change check, unlike PixelSX and
                // PixelSY.
                value = Math.Round(value, CommonConstants.MathRoundDigit, MidpointRounding.AwayFromZero);
                if (_ActualWidth != value)
                {
                    UndoRedoManager.Instance.StartAccumulationMode();
                    // 記録時の倍率(Undo/Redo時の倍率が違えば換算する)
                    float magnification = _Magnification;
                    // A display width change also raises WidthSpecified, although the flag
                    // argument is false and the callback does not restore it. The callback
                    // rescales the recorded width to the current magnification and writes only
                    // _ActualWidth.
                    WidthSpecified |= SetPropertyWithUndo(
                        (v, c, f) =>
                        {
                            SetProperty(ref this._ActualWidth, v * _Magnification / magnification, nameof(ActualWidth));
                        },
                        ref this._ActualWidth, value, false, nameof(ActualWidth));
                    // ProfileWidth is recomputed from the display width divided by the
                    // magnification.
                    ProfileWidth = UnitConversionUtils.PixelToPoint(_ActualWidth / _Magnification);
                    UndoRedoManager.Instance.EndAccumulationMode();
                }
            }
        }

        /// <summary>
        /// 幅（表示用）とControlの設定
        /// 移動中の際、アクティブのcontrolのみ移動
        /// [ 移動停止の際、すべてのcontrolを移動 ] はここに入っていない。
        /// </summary>
        public void WidthWithControl(double x, FrameworkElement control)
        {
            // Only the control is resized; the model's widths stay unchanged. A null control makes
            // the call do nothing.
            double round = Math.Round(x, CommonConstants.MathRoundDigit, MidpointRounding.AwayFromZero);
            if (control != null)
            {
                // 設定した値をUIに反映させる
                control.Width = round;
            }
        }

        /// <summary>
        /// 高さ
        /// </summary>
        [XmlElement("height")]
        public double ProfileHeight
        {
            get
            {
                return _ProfileHeight;
            }
            set
            {
                double round = Math.Round(value, CommonConstants.MathRoundDigit, MidpointRounding.AwayFromZero);
                if (_ProfileHeight != round)
                {
                    UndoRedoManager.Instance.StartAccumulationMode();
                    // Height follows the same rules as ProfileWidth: round, compare, record, then
                    // derive ActualHeight.
                    HeightSpecified |= SetPropertyWithUndo(
                        (v, c, f) =>
                        {
                            HeightSpecified = f;
                            SetProperty(ref this._ProfileHeight, v, nameof(ProfileHeight));
                        },
                        ref this._ProfileHeight, round, HeightSpecified, nameof(ProfileHeight));
                    ActualHeight = UnitConversionUtils.PointToPixel(round * _Magnification);
                    UndoRedoManager.Instance.EndAccumulationMode();
                }
            }
        }

        /// <summary>
        /// 高さ（表示用）
        /// </summary>
        [XmlIgnore]
        public double ActualHeight
        {
            get
            {
                return _ActualHeight;
            }
            set
            {
                value = Math.Round(value, CommonConstants.MathRoundDigit, MidpointRounding.AwayFromZero);
                if (_ActualHeight != value)
                {
                    UndoRedoManager.Instance.StartAccumulationMode();
                    // 記録時の倍率(Undo/Redo時の倍率が違えば換算する)
                    float magnification = _Magnification;
                    // As for ActualWidth, HeightSpecified is raised, and the replay writes only
                    // _ActualHeight, rescaled to the current magnification.
                    HeightSpecified |= SetPropertyWithUndo(
                        (v, c, f) =>
                        {
                            SetProperty(ref this._ActualHeight, v * _Magnification / magnification, nameof(ActualHeight));
                        },
                        ref this._ActualHeight, value, false, nameof(ActualHeight));
                    ProfileHeight = UnitConversionUtils.PixelToPoint(_ActualHeight / _Magnification);
                    UndoRedoManager.Instance.EndAccumulationMode();
                }
            }
        }

        /// <summary>
        /// 高さ（表示用）とControlの設定
        /// 移動中の際、アクティブのcontrolのみ移動
        /// [ 移動停止の際、すべてのcontrolを移動 ] はここに入っていない。
        /// </summary>
        public void HeightWithControl(double x, FrameworkElement control)
        {
            // Like WidthWithControl, this touches only the control's Height.
            double round = Math.Round(x, CommonConstants.MathRoundDigit, MidpointRounding.AwayFromZero);
            if (control != null)
            {
                // 設定した値をUIに反映させる
                control.Height = round;
            }
        }

        /// <summary>
        /// 全てのSpecifiedの設定
        /// </summary>
        public void ChangeAllSpecified(bool changedFlag)
        {
            // Covers the five serialized values. Magnification and the pixel values are not
            // serialized and have no flags.
            this.PageSpecified = changedFlag;
            this.PointSXSpecified = changedFlag;
            this.PointSYSpecified = changedFlag;
            this.WidthSpecified = changedFlag;
            this.HeightSpecified = changedFlag;
        }

        /// <summary>
        /// 整合性チェック
        /// </summary>
        /// <returns>常に true</returns>
        public bool ValidationCheck()
        {
            // X,Y座標が0以下にならないように 0にする
            if (PixelSX < 0)
            {
                // Clamping goes through the pixel setter, so PointSX is recomputed as well.
                PixelSX = 0;
            }
            if (PixelSY < 0)
            {
                PixelSY = 0;
            }

            double pageWidth = 0;
            double pageHeight = 0;
            // The page size comes from the PDF page with this item's page number. When no page
            // info is returned, the width and height of the image being edited, converted from
            // pixels to points, are used instead.
            bool retPage = PDFFileManager.Instance.GetPageInfo(Page, out pageWidth, out pageHeight);
            // 幅
            double right = ProfileWidth + PointSX;
            double pdfWidth;
            if (retPage)
            {
                // ページ情報があれば標準のページ
                pdfWidth = pageWidth;
            }
            else
            {
                // ページ情報がなければ編集中のPDF
                pdfWidth = UnitConversionUtils.PixelToPoint(PDFFileManager.Instance.ImageEqualTimesWidth);
            }
            // With a page 600 wide, PointSX 550 and width 100 give right 650 and an overflow of
            // 50, so PointSX becomes 500. PointSX minus the overflow equals the page width minus
            // ProfileWidth, so the shift is used exactly when the box fits the page. Otherwise,
            // for example PointSX 20 and width 700, X becomes 0 and the width is cut to 600.
            if (right > pdfWidth)
            {
                double improper = right - pdfWidth;
                if (PointSX - improper >= 0)
                {
                    // 0以上の場合、即時に値を設定
                    PointSX -= improper;
                }
                else
                {
                    // 0未満の場合、X座標を0にし、
                    PointSX = 0;
                    // 必要であれば横幅も修正
                    if (ProfileWidth > pdfWidth)
                    {
                        ProfileWidth = pdfWidth;
                    }
                }
            }
            // 高さ
            double bottom = ProfileHeight + PointSY;
            double pdfHeight;
            if (retPage)
            {
                pdfHeight = pageHeight;
            }
            else
            {
                pdfHeight = UnitConversionUtils.PixelToPoint(PDFFileManager.Instance.ImageEqualTimesHeight);
            }
            // Height follows the same rule as width: shift up when the box fits, otherwise set Y
            // to 0 and cut the height to the page height.
            if (bottom > pdfHeight)
            {
                double improper = bottom - pdfHeight;
                if (PointSY - improper >= 0)
                {
                    // 0以上の場合、即時に値を設定
                    PointSY -= improper;
                }
                else
                {
                    // 0未満の場合、Y座標を0にし、
                    PointSY = 0;
                    // 必要であれば高さも修正
                    if (ProfileHeight > pdfHeight)
                    {
                        ProfileHeight = pdfHeight;
                    }
                }
            }
            
            // 幅＆高さが最小リサイズコーナーサイズより小さい場合は、最小リサイズコーナーサイズを設定
            if (ProfileWidth < CommonConstants.MinResizeCornerSize)
            {
                // This runs after the page fitting, so the minimum size wins over the page limit
                // when the two disagree.
                ProfileWidth = CommonConstants.MinResizeCornerSize;
            }
            if (ProfileHeight < CommonConstants.MinResizeCornerSize)
            {
                ProfileHeight = CommonConstants.MinResizeCornerSize;
            }

            // Returns true in every case, so callers get no sign of whether anything was moved or
            // resized.
            return true;
        }
        
        #endregion
    }
}
