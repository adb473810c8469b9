/*
 * Models one radio button in a form profile. It is read from and written to XML through
 * XmlSerializer, and it keeps its position and size twice: as zoom-independent points for the
 * profile and as zoomed pixels for the canvas. Point and pixel setters update each other: a pixel
 * write divides by Magnification to get points, and a point write rounds, then multiplies to get
 * pixels; the equality guards stop the cycle once both agree. Magnification follows the shared
 * Position object and recomputes every pixel value when it changes. The *Specified flags choose
 * which elements get written, and the reset methods switch them so that only changed fields, or
 * only the delete marker, reach the profile. ValidationCheck rejects a missing or overlong value
 * and pulls the box back onto its page, recording the outcome in IsReadSuccess.
 */
using CYBETO.FormDesigner.Common.Const;
using CYBETO.FormDesigner.Common.Utils;
using CYBETO.FormDesigner.Model.InputFormProfiles.Common;
using CYBETO.FormDesigner.Properties;
using CYBETO.FormDesigner.Sources.Common.Interface;
using CYBETO.FormDesigner.ViewModel.Manager;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using static CYBETO.FormDesigner.Common.Const.CommonConstants;
using static CYBETO.FormDesigner.Common.Const.CommonConstXML;
using static CYBETO.FormDesigner.Common.Utils.UnitConversionUtils;

namespace CYBETO.FormDesigner.Model.InputFormProfiles
{
    /// <summary>
    /// ラジオボタンプロファイル
    /// </summary>
    [Serializable()]
    [XmlRoot(Namespace = CommonConstXML.NamespaceURI, ElementName = "InputForm")]
    public class XMLRadioChoice : XMLCommonProfile, Iposition
    {
        /// <summary>
        /// コントロールツリー位置（Radio子）
        /// </summary>
        [XmlIgnore()]
        private int _ControlTreePositionRadioChild;

        /// <summary>
        /// 拡大率
        /// </summary>
        private float _Magnification;

        /// <summary>
        /// 座標x（ピクセル） - 比を考えた値(ズーム拡大縮小、印刷拡大縮小比など）での出力
        /// </summary>
        private double _PixelSX;

        /// <summary>
        /// 座標x（ポイント） - プロファイルに出力する値
        /// </summary>
        private double _PointSX;

        /// <summary>
        /// 座標y（ピクセル） - 比を考えた値(ズーム拡大縮小、印刷拡大縮小比など）での出力
        /// </summary>
        private double _PixelSY;

        /// <summary>
        /// 座標y（ポイント） - プロファイルに出力する値
        /// </summary>
        private double _PointSY;

        /// <summary>
        /// 幅
        /// </summary>
        private double _Width;

        /// <summary>
        /// 幅 実幅（ピクセル）
        /// </summary>
        private double _ActualWidth;

        /// <summary>
        /// 高さ
        /// </summary>
        private double _Height;

        /// <summary>
        /// 高さ 実高（ピクセル）
        /// </summary>
        private double _ActualHeight;

        /// <summary>
        /// 連番
        /// </summary>
        private Int16 _Index;

        /// <summary>
        /// チェックマーク形状
        /// </summary>
        private string _Caption;

        /// <summary>
        /// 値
        /// </summary>
        private string _DisplayValue;

        /// <summary>
        /// 入力不備があり正常範囲に戻す処理を行った場合、NewValueを直接書き換えて戻した場合、保存用NewValue
        /// </summary>
        private string _LastEndEditValue;

        /// <summary>
        /// 値 - プロファイルに格納されている値
        /// </summary>
        private string _Value;

        /// <summary>
        /// 値（NewValue属性出力用）
        /// </summary>
        private string _NewValue;

        /// <summary>
        /// 選択中のラジオボタン判定フラグ
        /// </summary>
        private bool _IsSelected;

        /// <summary>
        /// page
        /// </summary>
        private int _page;

        /// <summary>
        /// This follows the XmlSerializer convention where a public bool named after a member plus
        /// Specified decides whether that member is written. The NewValue setter sets it true, and
        /// UpdateIsAddNew and LoadedResetInfo clear it, so NewValue is written for an existing
        /// button whose value has changed.
        /// </summary>
        [XmlIgnore()]
        public Boolean NewValueSpecified { get; set; }

        /// <summary>
        /// Raises a change notification through SetProperty, but is neither serialized nor recorded
        /// for undo.
        /// </summary>
        [XmlIgnore()]
        public int ControlTreePositionRadioChild {
            get { return _ControlTreePositionRadioChild; }
            set { SetProperty(ref _ControlTreePositionRadioChild, value); }
        }

        [XmlIgnore()]
        public int TabOrderAfterXmlReadRadioChild { get; set; }

        [XmlIgnore()]
        public override bool IsVisibleBorder { get; protected set; }

        [XmlIgnore()]
        public override string ImageSource { get; protected set; } = "pack://application:,,,/SPFormDesigner;component/assets/Radiobutton.png";

        [XmlIgnore()]
        public override CommonConstants.AddControlType AddControlType { get; protected set; } = CommonConstants.AddControlType.Radio;

        [XmlIgnore()]
        public override string PropertyTitle { get; protected set; } = Resources.PropertyRadiobutton;

        /// <summary>
        /// Written as the Type element; a radio button is stored as ProfileType.Button and is told
        /// apart by SubType.Radio below.
        /// </summary>
        [XmlElement("Type")]
        public override ProfileType Type { get; set; } = ProfileType.Button;

        [XmlElement("SubType")]
        public override SubType SubType { get; set; } = SubType.Radio;

        [XmlIgnore()]
        public override bool IsEnableGroup { get; protected set; } = true;

        /// <summary>
        /// Starts true, so Value is written by default; nothing in this class sets it false, and
        /// SetAllSpecifiedDelete sets it true again.
        /// </summary>
        [XmlIgnore()]
        public Boolean ValueSpecified { get; set; } = true;

        /// <summary>
        /// 初期化
        /// </summary>
        public XMLRadioChoice() : base()
        {
            // The backing fields are assigned directly rather than through the setters.
            // Construction therefore records no undo entries, sets no *Specified flags and
            // bypasses the DisplayValue check that refuses an empty string.
            _Magnification = 1;                              // 拡大率

            _PointSX = 0;                                    // 実データ プロファイル保存用 x点（ポイント）
            _PixelSX = 0;                                    // 実データ 例： 72dpi x = 38の場合、アプリ上のx座標は 38 * 正味拡大率（この場合は 100 / 72） = 52.777778（ピクセル）

            _PointSY = 0;                                    // 実データ プロファイル保存用 y点（ポイント）
            _PixelSY = 0;                                    // 実データ 例： 72dpi y = 27の場合、アプリ上のy座標は 27 * 正味拡大率（この場合は 100 / 72） = 37.5（ピクセル）

            _Width = 0;                                      // 実データ プロファイル保存用 幅（ポイント）

            _Height = 0;                                     // 実データ プロファイル保存用 高さ（ポイント）
            _Index = 0;
            // Caption defaults to the circle mark. Value, NewValue and the last edit value all
            // start equal to the display value, so LoadedResetInfo sees Value equal to NewValue
            // until one of them is assigned.
            _Caption = CheckBoxCaption.Circle;
            _DisplayValue = "";
            _Value = DisplayValue;
            _NewValue = DisplayValue;
            _IsSelected = false;
            _LastEndEditValue = Value;

            // Set through the property, so unlike the field assignments above this one raises a
            // change notification.
            ControlTreePositionRadioChild = 0;
            TabOrderAfterXmlReadRadioChild = 0;

            // ドキュメント座標関係のハンドラを登録
            Position.PropertyChanged += PositionPropertyChanged;
        }

        /// <summary>
        /// Output flags for the serialized elements below, following the same Specified convention:
        /// the setters OR their undo results into them, and the reset methods clear them.
        /// </summary>
        [XmlIgnore()]
        public Boolean PointSXSpecified { get; set; }

        [XmlIgnore()]
        public Boolean PointSYSpecified { get; set; }

        [XmlIgnore()]
        public Boolean ProfileWidthSpecified { get; set; }

        [XmlIgnore()]
        public Boolean ProfileHeightSpecified { get; set; }

        [XmlIgnore()]
        public Boolean IndexSpecified { get; set; }

        [XmlIgnore()]
        public Boolean CaptionSpecified { get; set; }

        [XmlIgnore()]
        public Boolean IsSelectedSpecified { get; set; }

        #region - 位置・サイズ関係

        /// <summary>
        /// Handler registered in the constructor on this profile's Position object; events from a
        /// sender that is not a Position are ignored.
        /// </summary>
        private void PositionPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var position = sender as Position;
            if (position == null) return;

            // Only a Magnification change is handled. Assigning through the Magnification property
            // rather than the field triggers the pixel recomputation in its setter.
            if (e.PropertyName.Equals("Magnification"))
            {
                Magnification = position.Magnification;
                return;
            }
        }

        /// <summary>
        /// 拡大率
        /// </summary>
        [XmlIgnore()]
        public float Magnification
        {
            get
            {
                return _Magnification;
            }
            set
            {
                // When the magnification is unchanged everything is skipped, so repeated
                // notifications at the same zoom change nothing and record nothing.
                if (_Magnification != value)
                {

                    // Undo recording is paused for the whole block, so a zoom change and the pixel
                    // updates it causes are kept out of the undo history. The Resume call at the
                    // end must pair with this one.
                    UndoRedoManager.Instance.Pause();

                    // Undo/Redo登録処理は行っているが使っている箇所がない
                    // 拡大率のプロパティはいろいろなプロフィールプロパティに継承され
                    // 拡大率（Magnification）プロパティの変更が発生すると変更されたオブジェクトの
                    // すべてのプロフィールプロパティにUndo/Redo登録を行っていた
                    this.SetPropertyWithUndo((v, c, f) =>
                    {
                        SetProperty(ref _Magnification, v);
                    }, ref _Magnification, value, false, nameof(Magnification));

                    // ドキュメント内の座標値は拡大率に捉われない72dpiでのポイントを使用する。
                    // 拡大率による変換に合わせpixel座標値も変換する
                    PixelSX = PointToPixel(PointSX * _Magnification);
                    // Pixels are rebuilt from the stored points. For example, PointSX 40 going
                    // from magnification 1 to 2 gives PixelSX = PointToPixel(80). The PixelSX
                    // setter then divides by the new magnification to derive PointSX again, and
                    // the rounded equality check in PointSX ends the chain.
                    PixelSY = PointToPixel(PointSY * _Magnification);

                    ActualWidth = PointToPixel(ProfileWidth * _Magnification);
                    // The box size is rebuilt the same way, from ProfileWidth and ProfileHeight
                    // times the new magnification.
                    ActualHeight = PointToPixel(ProfileHeight * _Magnification);


                    UndoRedoManager.Instance.Resume();
                }
            }
        }

        /// <summary>
        /// 座標x（ピクセル）
        /// </summary>
        [XmlIgnore()]
        public double PixelSX
        {
            get
            {
                return _PixelSX;
            }
            set
            {
                // Exact comparison: an equal value returns without touching undo or PointSX, which
                // is what ends the pixel/point round trip.
                if (_PixelSX != value)
                {
                    // Start and EndAccumulationMode bracket this pixel change and the PointSX
                    // change it triggers, so both are recorded inside one accumulation.
                    UndoRedoManager.Instance.StartAccumulationMode();

                    // 記録時の倍率(Undo/Redo時の倍率が違えば換算する)
                    float magnification = _Magnification;
                    // The callback rescales by the magnification captured above. A value v
                    // recorded at zoom 1.0 and applied at zoom 2.0 becomes v * 2.0 / 1.0, so 50
                    // becomes 100 pixels. The callback goes through PixelSXWithControl, so the
                    // bound control's Canvas.Left moves too.
                    this.SetPropertyWithUndo((v, c, f) =>
                    {
                        PixelSXWithControl(v * _Magnification / magnification, c);
                    }, ref _PixelSX, value, false, nameof(PixelSX));

                    // プロファイルへの保存、座標の調整、画面映りこみは本処理で行い、
                    // プロパティ変更をしている箇所は座標値は拡大率に捉われない72dpiでの値を使用したほうが良いので、Pointプロパティを更新する
                    PointSX = PixelToPoint(_PixelSX / Magnification);

                    // Closes the accumulation opened above; the nested PointSX setter opens and
                    // closes its own pair inside this one.
                    UndoRedoManager.Instance.EndAccumulationMode();
                }
            }
        }

        /// <summary>
        /// _PixelSX を写像比で割ったものを返す
        /// PDF表示されている場合は元サイズに戻した値、ページ変更で戻ってきた場合などズームしていない値
        /// </summary>
        public double GetPixelSXEqualTimes()
        {
            // Removes the zoom from the current pixel coordinate: PixelSX 120 at magnification 1.5
            // returns 80. RegistUndoRedoPosition stores this value as the "after" state.
            return _PixelSX / _Magnification;
        }

        /// <summary>
        /// 座標x（ポイント）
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
                // XMLの出力時にDouble型→Float型に変換された際や計算過程で誤差が発生してしまっている。
                // RoundとMidpointRounding.AwayFromZeroの2つをセットで使うことで誤差を減らす
                var newValue = Math.Round(value, MathRoundDigit, MidpointRounding.AwayFromZero);

                // The comparison is made after rounding to MathRoundDigit places. A value that
                // differs only beyond that precision counts as unchanged, which stops the
                // pixel/point cycle.
                if (_PointSX != newValue)
                {
                    UndoRedoManager.Instance.StartAccumulationMode();

                    // The result of SetPropertyWithUndo is OR-ed in, so once PointSX is marked for
                    // output this line never unmarks it. The callback instead assigns its f
                    // argument directly, so when it is invoked it can also turn the flag off.
                    PointSXSpecified |= this.SetPropertyWithUndo((v, c, f) =>
                    {
                        PointSXSpecified = f;
                        SetProperty(ref _PointSX, v);
                    }, ref _PointSX, newValue, PointSXSpecified, nameof(PointSX));

                    // プロファイルへの保存、座標の調整、画面映りこみは本処理で行い、
                    // プロパティ変更をしている箇所は座標値は拡大率に捉われない72dpiでの値を使用したほうが良いので
                    // Pointプロパティを更新し、Pointプロパティ変更によるpixelプロパティの更新を誘発して
                    // プロファイルへの保存、座標の調整、画面映りこみを行う
                    PixelSX = PointToPixel(_PointSX * _Magnification);

                    UndoRedoManager.Instance.EndAccumulationMode();
                }
            }
        }

        /// <summary>
        /// for バインド - 座標値をXBindに反映を実施するメソッド
        /// プロファイルへの保存もここの処理に依存
        /// </summary>
        /// <param name="x">設定する座標x</param>
        /// <param name="control">バインドしているXBindControl</param>
        /// <returns></returns>
        public void PixelSXWithControl(double x, FrameworkElement control)
        {
            // The model is updated first. The PixelSX setter also rewrites PointSX, so _PixelSX
            // read afterwards is the value actually stored. With a null control only the model
            // changes.
            PixelSX = x;

            if (control != null)
            {
                // XMLに保存される値はPixel座標値を拡大率で割ったものだが、各Bindingの値はZoomロジックの内部で計算した値とxBindのPixel座標値が一致するように位置を調整したPixel座標値を設定する
                control.SetValue(Canvas.LeftProperty, _PixelSX);
            }
        }

        /// <summary>
        /// for バインド - 座標値をXBindに反映を実施するメソッド
        /// プロファイルへの保存もここの処理に依存
        /// </summary>
        /// <param name="x">設定する座標x</param>
        /// <param name="control">バインドしているXBindControl</param>
        /// <returns></returns>
        public void PointSXWithControl(double x, FrameworkElement control)
        {
            // 先にPointSXを計算して各Pixel座標値を計算させる必要があるのでLeftプロパティに渡していた引数を先にPixelSXプロパティに渡してPointSのプロパティ変更とPixelSのプロパティ変更の両方の処理を行う
            PointSX = x;

            // Here x is in points, so Canvas.Left receives the pixel value derived from the
            // rounded point, not the raw argument.
            if (control != null)
            {
                // XMLに保存される値はPixel座標値を拡大率で割ったものだが、各Bindingの値はZoomロジックの内部で計算した値とxBindのPixel座標値が一致するように位置を調整したPixel座標値を設定する
                control.SetValue(Canvas.LeftProperty, _PixelSX);
            }
        }

        /// <summary>
        /// 座標y（ピクセル）
        /// </summary>
        [XmlIgnore()]
        public double PixelSY
        {
            get
            {
                return _PixelSY;
            }
            set
            {
                // Vertical counterpart of PixelSX: the same guard, the same accumulation bracket
                // and the same zoom-rescaling callback, ending with an update of PointSY.
                if (_PixelSY != value)
                {
                    UndoRedoManager.Instance.StartAccumulationMode();

                    // 記録時の倍率(Undo/Redo時の倍率が違えば換算する)
                    float magnification = _Magnification;
                    this.SetPropertyWithUndo((v, c, f) =>
                    {
                        PixelSYWithControl(v * _Magnification / magnification, c);
                    }, ref _PixelSY, value, false, nameof(PixelSY));

                    // プロファイルへの保存、座標の調整、画面映りこみは本処理で行い、
                    // プロパティ変更をしている箇所は座標値は拡大率に捉われない72dpiでの値を使用したほうが良いので、Pointプロパティを更新する
                    PointSY = PixelToPoint(_PixelSY / Magnification);

                    UndoRedoManager.Instance.EndAccumulationMode();
                }
            }
        }

        /// <summary>
        /// _PixelSY を写像比で割ったものを返す
        /// PDF表示されている場合は元サイズに戻した値、ページ変更で戻ってきた場合などズームしていない値
        /// </summary>
        public double GetPixelSYEqualTimes()
        {
            // Vertical counterpart of GetPixelSXEqualTimes: PixelSY 90 at magnification 1.5
            // returns 60.
            return _PixelSY / _Magnification;
        }

        /// <summary>
        /// 座標y（ポイント）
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
                // XMLの出力時にDouble型→Float型に変換された際や計算過程で誤差が発生してしまっている。
                // RoundとMidpointRounding.AwayFromZeroの2つをセットで使うことで誤差を減らす
                var newValue = Math.Round(value, MathRoundDigit, MidpointRounding.AwayFromZero);

                // Uses the same rounding guard and the same sticky OR of the output flag as
                // PointSX, then rebuilds PixelSY from the rounded point times the current
                // magnification.
                if (_PointSY != newValue)
                {
                    UndoRedoManager.Instance.StartAccumulationMode();

                    PointSYSpecified |= this.SetPropertyWithUndo((v, c, f) =>
                    {
                        PointSYSpecified = f;
                        SetProperty(ref _PointSY, v);
                    }, ref _PointSY, newValue, PointSYSpecified, nameof(PointSY));

                    // プロファイルへの保存、座標の調整、画面映りこみは本処理で行い、
                    // プロパティ変更をしている箇所は座標値は拡大率に捉われない72dpiでの値を使用したほうが良いので
                    // Pointプロパティを更新し、Pointプロパティ変更によるpixelプロパティの更新を誘発して
                    // プロファイルへの保存、座標の調整、画面映りこみを行う
                    PixelSY = PointToPixel(_PointSY * _Magnification);

                    UndoRedoManager.Instance.EndAccumulationMode();
                }
            }
        }

        /// <summary>
        /// for バインド - 座標値をXBindに反映を実施するメソッド
        /// プロファイルへの保存もここの処理に依存
        /// </summary>
        /// <param name="x">設定する座標x</param>
        /// <param name="control">バインドしているXBindControl</param>
        /// <returns></returns>
        public void PixelSYWithControl(double x, FrameworkElement control)
        {
            // Sets PixelSY, which in turn rewrites PointSY, before moving the control's
            // Canvas.Top.
            PixelSY = x;

            if (control != null)
            {
                // XMLに保存される値はPixel座標値を拡大率で割ったものだが、xBindの値はZoomロジックの内部で計算した値とxBindのPixel座標値が一致するように位置を調整したPixel座標値を設定する
                control.SetValue(Canvas.TopProperty, _PixelSY);
            }
        }

        /// <summary>
        /// for バインド - 座標値をXBindに反映を実施するメソッド
        /// プロファイルへの保存もここの処理に依存
        /// </summary>
        /// <param name="x">設定する座標x</param>
        /// <param name="control">バインドしているXBindControl</param>
        /// <returns></returns>
        public void PointSYWithControl(double x, FrameworkElement control)
        {
            // 先にPointSYを計算して各Pixel座標値を計算させる必要があるので引数を先にPointSYプロパティに渡してPointSのプロパティ変更とPixelSのプロパティ変更の両方の処理を行う
            PointSY = x;

            // Here x is a point value; Canvas.Top gets the pixel value derived from it.
            if (control != null)
            {
                // XMLに保存される値はPixel座標値を拡大率で割ったものだが、xBindの値はZoomロジックの内部で計算した値とxBindのPixel座標値が一致するように位置を調整したPixel座標値を設定する
                control.SetValue(Canvas.TopProperty, _PixelSY);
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
                return _Width;
            }
            set
            {
                // XMLの出力時にDouble型→Float型に変換された際や計算過程で誤差が発生してしまっている。
                // RoundとMidpointRounding.AwayFromZeroの2つをセットで使うことで誤差を減らす
                var newValue = Math.Round(value, MathRoundDigit, MidpointRounding.AwayFromZero);

                // ProfileWidth is the saved size in points. It is rounded before the comparison,
                // like the coordinates. ActualWidth is then rebuilt as PointToPixel(width *
                // magnification), and that setter converts back and stops once ProfileWidth
                // matches.
                if (_Width != newValue)
                {
                    UndoRedoManager.Instance.StartAccumulationMode();

                    ProfileWidthSpecified |= this.SetPropertyWithUndo((v, c, f) =>
                    {
                        ProfileWidthSpecified = f;
                        SetProperty(ref _Width, v);
                    }, ref _Width, newValue, ProfileWidthSpecified, nameof(ProfileWidth));

                    // プロファイルへの保存、座標の調整、画面映りこみは本処理で行い、
                    // プロパティ変更をしている箇所は座標値は拡大率に捉われない72dpiでの値を使用したほうが良いので
                    // Widthプロパティを更新し、Widthプロパティ変更によるActualWidthプロパティの更新を誘発して
                    // プロファイルへの保存、座標の調整、画面映りこみを行う
                    ActualWidth = PointToPixel(newValue * _Magnification);

                    UndoRedoManager.Instance.EndAccumulationMode();
                }
            }
        }

        /// <summary>
        /// 幅 実幅（ピクセル）
        /// </summary>
        [XmlIgnore()]
        public double ActualWidth
        {
            get
            {
                return _ActualWidth;
            }
            set
            {
                if (_ActualWidth != value)
                {
                    UndoRedoManager.Instance.StartAccumulationMode();

                    // 記録時の倍率(Undo/Redo時の倍率が違えば換算する)
                    float magnification = _Magnification;
                    // ActualWidth's undo result is OR-ed into ProfileWidthSpecified, so a pixel
                    // resize also marks the width for output. The callback rescales by the
                    // captured magnification: 60 pixels recorded at zoom 1.0 and applied at zoom
                    // 1.5 store 90. Unlike the PixelSX callback, it writes the field directly and
                    // resizes no control.
                    ProfileWidthSpecified |= this.SetPropertyWithUndo((v, c, f) =>
                    {
                        SetProperty(ref _ActualWidth, v * _Magnification / magnification);
                    }, ref _ActualWidth, value, false, nameof(ActualWidth));

                    // プロファイルへの保存、座標の調整、画面映りこみは本処理で行い、
                    // プロパティ変更をしている箇所は座標値は拡大率に捉われない72dpiでの値を使用したほうが良いので、Widthプロパティを更新する
                    ProfileWidth = PixelToPoint(_ActualWidth / _Magnification);

                    UndoRedoManager.Instance.EndAccumulationMode();
                }
            }
        }

        /// <summary>
        /// for バインド - 幅をXBindに反映を実施するメソッド
        /// </summary>
        /// <param name="x">設定する幅</param>
        /// <param name="control">バインドしているXBindControl</param>
        /// <returns></returns>
        public void WidthWithControl(double x, FrameworkElement control)
        {
            // Rounds to MathRoundDigit places and sizes only the control; ActualWidth and
            // ProfileWidth are left unchanged, so the model has to be updated separately. With a
            // null control this does nothing.
            var roundWidth = Math.Round(x, MathRoundDigit, MidpointRounding.AwayFromZero);

            if (control != null)
            {
                control.Width = roundWidth;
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
                return _Height;
            }
            set
            {
                // XMLの出力時にDouble型→Float型に変換された際や計算過程で誤差が発生してしまっている。
                // RoundとMidpointRounding.AwayFromZeroの2つをセットで使うことで誤差を減らす
                var newValue = Math.Round(value, MathRoundDigit, MidpointRounding.AwayFromZero);

                // Height counterpart of ProfileWidth: a rounded comparison, a sticky output flag,
                // then ActualHeight rebuilt from the stored height and the magnification.
                if (_Height != newValue)
                {
                    UndoRedoManager.Instance.StartAccumulationMode();

                    ProfileHeightSpecified |= this.SetPropertyWithUndo((v, c, f) =>
                    {
                        ProfileHeightSpecified = f;
                        SetProperty(ref _Height, v);
                    }, ref _Height, newValue, ProfileHeightSpecified, nameof(ProfileHeight));

                    // プロファイルへの保存、座標の調整、画面映りこみは本処理で行い、
                    // プロパティ変更をしている箇所は座標値は拡大率に捉われない72dpiでの値を使用したほうが良いので
                    // Heightプロパティを更新し、Heightプロパティ変更によるActualHeightプロパティの更新を誘発して
                    // プロファイルへの保存、座標の調整、画面映りこみを行う
                    ActualHeight = PointToPixel(_Height * _Magnification);

                    UndoRedoManager.Instance.EndAccumulationMode();
                }
            }
        }

        /// <summary>
        /// 高さ 実高（ピクセル）
        /// </summary>
        [XmlIgnore()]
        public double ActualHeight
        {
            get
            {
                return _ActualHeight;
            }
            set
            {
                if (_ActualHeight != value)
                {
                    UndoRedoManager.Instance.StartAccumulationMode();

                    // 記録時の倍率(Undo/Redo時の倍率が違えば換算する)
                    float magnification = _Magnification;
                    // As in ActualWidth, a pixel height change marks ProfileHeight for output, and
                    // the callback rescales by the captured magnification.
                    ProfileHeightSpecified |= this.SetPropertyWithUndo((v, c, f) =>
                    {
                        SetProperty(ref _ActualHeight, v * _Magnification / magnification);
                    }, ref _ActualHeight, value, false, nameof(ActualHeight));

                    // プロファイルへの保存、座標の調整、画面映りこみは本処理で行い、
                    // プロパティ変更をしている箇所は座標値は拡大率に捉われない72dpiでの値を使用したほうが良いので、Heightプロパティを更新する
                    ProfileHeight = PixelToPoint(_ActualHeight / _Magnification);

                    UndoRedoManager.Instance.EndAccumulationMode();
                }
            }
        }

        /// <summary>
        /// for バインド - 高さをXBindに反映を実施するメソッド
        /// </summary>
        /// <param name="x">設定する高さ</param>
        /// <param name="control">バインドしているXBindControl</param>
        /// <returns></returns>
        public void HeightWithControl(double x, FrameworkElement control)
        {
            // Height counterpart of WidthWithControl: only the control's Height is set.
            var roundHeight = Math.Round(x, MathRoundDigit, MidpointRounding.AwayFromZero);

            if (control != null)
            {
                control.Height = roundHeight;
            }
        }
        #endregion

        #region - その他プロパティ

        /// <summary>
        /// 連番
        /// </summary>
        [XmlElement("Index")]
        public Int16 Index
        {
            get { return _Index; }
            set
            {
                // There is no equality guard, so every assignment goes through SetPropertyWithUndo
                // inside an accumulation bracket, even when the index is unchanged.
                UndoRedoManager.Instance.StartAccumulationMode();

                IndexSpecified |= this.SetPropertyWithUndo((v, c, f) =>
                {
                    IndexSpecified = f;
                    SetProperty(ref _Index, v);
                }, ref _Index, value, IndexSpecified, nameof(Index));

                UndoRedoManager.Instance.EndAccumulationMode();
            }
        }

        /// <summary>
        /// チェックマーク形状
        /// </summary>
        [XmlElement("Caption")]
        public new string Caption
        {
            get { return _Caption; }
            set
            {
                // Declared with new, this hides the base Caption, so code holding the base type
                // reads the base member instead. No accumulation bracket is opened here, unlike in
                // the geometry setters.
                CaptionSpecified |= this.SetPropertyWithUndo((v, c, f) =>
                {
                    CaptionSpecified = f;
                    SetProperty(ref _Caption, v);
                }, ref _Caption, value, CaptionSpecified, nameof(Caption));
            }
        }

        /// <summary>
        /// 値（画面表示用、ラジオボタンは最終編集値）
        /// </summary>
        [XmlIgnore()]
        public string DisplayValue
        {
            get
            {
                return _DisplayValue;
            }
            set
            {
                if (value == _DisplayValue)
                {
                    return;
                }

                // An empty string is refused with an error keyed to DisplayValue, and nothing is
                // stored.
                if (value.Length == 0)
                {
                    // 空文字は登録できない
                    AddError(Resources.errorMsgCanNotRegistEmpty, "DisplayValue");
                    return;
                }

                // The duplicate check within the radio group is skipped while the current display
                // value is still empty, so the first value given to a new button is accepted
                // without it.
                if (_DisplayValue != "" &&
                    CommonDataManager.Instance.IsSameRadioValueExists(value, this))
                {
                    // 同一グループ内に同じ値が既にある場合はエラー
                    AddErrorSameParentValue();
                    return;
                }

                // A button added in this session stores the edit in Value; an existing button
                // stores it in NewValue, so the original Value stays in the profile alongside the
                // change. Both of those setters call DisplayValue again, and their own equality
                // checks end that re-entry on the second pass.
                if (IsAddNew)
                {
                    Value = value;
                }
                else
                {
                    NewValue = value;
                }
                // This is stored outside the undo callback. When the callback runs it sets only
                // _DisplayValue, leaving Value, NewValue and this field untouched.
                _LastEndEditValue = value;

                this.SetPropertyWithUndo((v, c, f) =>
                {
                    SetProperty(ref _DisplayValue, v);
                }, ref _DisplayValue, value, false, nameof(DisplayValue));
            }
        }

        /// <summary>
        /// 入力不備があり正常範囲に戻す処理を行った場合、NewValueを直接書き換えて戻した場合、保存用NewValue
        /// </summary>
        [XmlIgnore()]
        public string LastEndEditValue
        {
            get { return _LastEndEditValue; }
            private set { _LastEndEditValue = value; }
        }

        /// <summary>
        /// 値
        /// </summary>
        [XmlElement("Value")]
        public string Value
        {
            get { return _Value; }
            set
            {
                // Null or empty input is ignored without any error, so an empty Value element
                // keeps the previous value. ValidationCheck later rejects an empty Value.
                if (string.IsNullOrEmpty(value))
                {
                    return;
                }

                // The field is set before DisplayValue is called, so the nested Value assignment
                // made from DisplayValue sees no change and does not recurse.
                if (_Value != value)
                {
                    _Value = value;
                    DisplayValue = value;
                }
            }
        }

        /// <summary>
        /// 値（NewValue属性出力用）
        /// </summary>
        [XmlElement("NewValue")]
        public string NewValue
        {
            get { return _NewValue; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    return;
                }

                if (_NewValue != value)
                {
                    // Any real change marks NewValue for output; LoadedResetInfo clears that mark
                    // again when NewValue equals Value.
                    NewValueSpecified = true;
                    _NewValue = value;
                    DisplayValue = value;
                }
            }
        }

        /// <summary>
        /// 選択中のラジオボタン判定フラグ
        /// </summary>
        [XmlElement("Selected")]
        public bool IsSelected
        {
            get { return _IsSelected; }
            set
            {
                // A pending IsMovedControl flag consumes one assignment: the flag is cleared and
                // the new selection state is dropped.
                if (CommonDataManager.Instance.IsMovedControl)
                {
                    CommonDataManager.Instance.IsMovedControl = false;
                    return;
                }
                UndoRedoManager.Instance.StartAccumulationMode();

                IsSelectedSpecified |= this.SetPropertyWithUndo((v, c, f) =>
                {
                    IsSelectedSpecified = f;
                    SetProperty(ref _IsSelected, v);
                }, ref _IsSelected, value, IsSelectedSpecified, nameof(IsSelected));

                UndoRedoManager.Instance.EndAccumulationMode();
            }
        }
        #endregion

        #region - 共通メソッドの上書き等

        /// <summary>
        /// 同一グループ内で重複した値を登録した場合に呼ぶ
        /// </summary>
        public void AddErrorSameParentValue()
        {
            // Uses the same DisplayValue key as the empty-value error, so
            // ClearErrorSameParentValue below clears under that key as well.
            AddError(Resources.errorMsgExistSameValue, "DisplayValue");
        }

        /// <summary>
        /// 同一グループ内の値重複エラーを解除する
        /// </summary>
        public void ClearErrorSameParentValue()
        {
            ClearError("DisplayValue");
        }

        /// <summary>
        /// ドラック開始時の座標系を退避しておくためバックアップ更新
        /// </summary>
        public override void BackupPosition()
        {
            // Copies the zoomed pixel values into the base class's _Before fields.
            // RegistUndoRedoPosition and IsUpdatedPosition compare against these fields, so this
            // must run when a drag starts.
            _BeforePixelSX = PixelSX;
            _BeforePixelSY = PixelSY;
            _BeforePixelWidth = ActualWidth;
            _BeforePixelHeight = ActualHeight;
        }

        /// <summary>
        /// ドラック終了時など、バックアップした値と現在の値を利用して座標・サイズをUndo/Redoに登録
        /// </summary>
        public override void RegistUndoRedoPosition(Func<float> getCurrentMagnificationFunc, FrameworkElement control)
        {
            // Each of the four entries stores "before" and "after" values with the zoom removed;
            // the backup is divided by PDFFileManager's magnification. When applied, the value is
            // multiplied by the magnification current at that time. For example, a left edge
            // backed up at 100 pixels with zoom 2 is stored as 50, and applied at zoom 1.5 it
            // becomes 75.
            this.SetForceUndo((v, c, f) =>
                {
                    PixelSXWithControl(v * getCurrentMagnificationFunc(), c);
                },
                _BeforePixelSX / PDFFileManager.Instance.GetMagnification(),
                GetPixelSXEqualTimes(),
                PointSXSpecified,
                control);
            this.SetForceUndo((v, c, f) =>
                {
                    PixelSYWithControl(v * getCurrentMagnificationFunc(), c);
                },
                _BeforePixelSY / PDFFileManager.Instance.GetMagnification(),
                GetPixelSYEqualTimes(),
                PointSYSpecified,
                control);
            // Width and height are applied through WidthWithControl and HeightWithControl, which
            // resize only the control.
            this.SetForceUndo((v, c, f) =>
                {
                    WidthWithControl(v * getCurrentMagnificationFunc(), c);
                },
                _BeforePixelWidth / PDFFileManager.Instance.GetMagnification(),
                ActualWidth / PDFFileManager.Instance.GetMagnification(),
                ProfileWidthSpecified,
                control);
            this.SetForceUndo((v, c, f) =>
                {
                    HeightWithControl(v * getCurrentMagnificationFunc(), c);
                },
                _BeforePixelHeight / PDFFileManager.Instance.GetMagnification(),
                ActualHeight / PDFFileManager.Instance.GetMagnification(),
                ProfileHeightSpecified,
                control);
        }

        /// <summary>
        /// ドラックした時にドラック開始時点のプロパティ保存値と変更後のプロパティ値で変更があるかのチェック
        /// 戻り値 - Undo/Redo用に登録が必要がどうか
        /// </summary>
        public override bool IsUpdatedPosition()
        {
            // Exact comparisons on the pixel values; the method returns true at the first of the
            // four values that differs.
            if (this._BeforePixelSX != this.PixelSX)
            {
                return true;
            }

            if (this._BeforePixelSY != this.PixelSY)
            {
                return true;
            }

            if (this._BeforePixelWidth != this.ActualWidth)
            {
                return true;
            }

            if (this._BeforePixelHeight != this.ActualHeight)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 座標x（ピクセル）を取得
        /// </summary>
        /// <returns>座標x（ピクセル）</returns>
        public override double GetPixelSX()
        {
            // These getters return the current property values with no conversion.
            return PixelSX;
        }

        public override double GetPixelSY()
        {
            return PixelSY;
        }

        public override double GetPointSX()
        {
            return PointSX;
        }

        public override double GetPointSY()
        {
            return PointSY;
        }

        public override double GetWidth()
        {
            return ProfileWidth;
        }

        public override double GetHeight()
        {
            return ProfileHeight;
        }

        public override double GetActualWidth()
        {
            return ActualWidth;
        }

        public override double GetActualHeight()
        {
            return ActualHeight;
        }

        public override double GetMagnification()
        {
            return Magnification;
        }

        // null指定もOKにすることで呼び出し処理と呼び出される側の処理の書き方がわかりやすくなっていると判断
        public override void UpdatePixelSX(double value, FrameworkElement control = null)
        {
            // SpecifiedControl is set for the duration of the call and reset to null afterwards;
            // the same pattern wraps each Update method below.
            UndoRedoManager.Instance.SpecifiedControl = control;
            PixelSXWithControl(value, control);
            UndoRedoManager.Instance.SpecifiedControl = null;
        }
        public override void UpdatePointSX(double value, FrameworkElement control = null)
        {
            UndoRedoManager.Instance.SpecifiedControl = control;
            PointSXWithControl(value, control);
            UndoRedoManager.Instance.SpecifiedControl = null;
        }

        public override void UpdatePixelSY(double value, FrameworkElement control = null)
        {
            UndoRedoManager.Instance.SpecifiedControl = control;
            PixelSYWithControl(value, control);
            UndoRedoManager.Instance.SpecifiedControl = null;
        }

        public override void UpdatePointSY(double value, FrameworkElement control = null)
        {
            UndoRedoManager.Instance.SpecifiedControl = control;
            PointSYWithControl(value, control);
            UndoRedoManager.Instance.SpecifiedControl = null;
        }

        public override void UpdateWidth(double value, FrameworkElement control = null)
        {
            UndoRedoManager.Instance.SpecifiedControl = control;
            WidthWithControl(value, control);
            UndoRedoManager.Instance.SpecifiedControl = null;
        }

        public override void UpdateHeight(double value, FrameworkElement control = null)
        {
            UndoRedoManager.Instance.SpecifiedControl = control;
            HeightWithControl(value, control);
            UndoRedoManager.Instance.SpecifiedControl = null;
        }

        /// <summary>
        /// Writes the point width through ProfileWidth, which also rebuilds ActualWidth;
        /// UpdateWidth, by contrast, only sizes the control.
        /// </summary>
        public override void UpdateProfileWidth(double value, FrameworkElement control = null)
        {
            UndoRedoManager.Instance.SpecifiedControl = control;
            ProfileWidth = value;
            UndoRedoManager.Instance.SpecifiedControl = null;
        }

        public override void UpdateProfileHeight(double value, FrameworkElement control = null)
        {
            UndoRedoManager.Instance.SpecifiedControl = control;
            ProfileHeight = value;
            UndoRedoManager.Instance.SpecifiedControl = null;
        }

        /// <summary>
        /// Page number that IsValidationPositions uses to look up the page size; not serialized.
        /// </summary>
        [XmlIgnore()]
        public int Page { get => _page; set => _page = value; }

        /// <summary>
        /// Each of these returns a property name after a leading dot, naming the serialized point
        /// properties or the pixel properties.
        /// </summary>
        public override string GetBindingPathPointSX()
        {
            return ".PointSX";
        }
        public override string GetBindingPathPointSY()
        {
            return ".PointSY";
        }
        public override string GetBindingPathProfileWidth()
        {
            return ".ProfileWidth";
        }

        public override string GetBindingPathActualWidth()
        {
            return ".ActualWidth";
        }

        public override string GetBindingPathProfileHeight()
        {
            return ".ProfileHeight";
        }

        public override string GetBindingPathActualHeight()
        {
            return ".ActualHeight";
        }

        public string GetBindingIsSelected()
        {
            return ".IsSelected";
        }

        public override void UpdateIsAddNew()
        {
            // Clears the inherited output flags and the NewValue flag before the base update,
            // matching DisplayValue, which stores an added button's edits in Value.
            DisableParentXmlSpecified();
            NewValueSpecified = false;

            base.UpdateIsAddNew();
        }

        public override void LoadedResetInfo(Boolean isAllDataUpdated)
        {
            // After loading, NewValue stays marked only for an existing button whose NewValue
            // differs from Value; for an added button the mark is turned off.
            if (IsAddNew)
            {
                NewValueSpecified = false;
            }
            else
            {
                if (_Value == _NewValue)
                {
                    NewValueSpecified = false;
                }
            }
            DisableParentXmlSpecified();
            base.LoadedResetInfo(isAllDataUpdated);
        }

        /// <summary>
        /// Off - 親プロファイルのmemginalフラグ
        /// </summary>
        private void DisableParentXmlSpecified()
        {
            // Turns off the output flags of the inherited members, including type, field names,
            // position, font and display flags, so this button writes none of them.
            // Position.ChangeAllSpecified(false) does the same for the position object's own
            // flags.
            TypeSpecified = false;
            SubTypeSpecified = false;
            ActionTypeSpecified = false;
            FieldNameSpecified = false;
            NewFieldNameSpecified = false;
            PositionSpecified = false;
            FontSpecified = false;
            IsNotShowSpecified = false;
            IsReadOnlySpecified = false;
            IsRequiredSpecified = false;
            IsNoExportSpecified = false;
            RotateSpecified = false;
            IsHiddenSpecified = false;

            Position.ChangeAllSpecified(false);
        }

        /// <summary>
        /// プロファイルに出力するかどうかのフラグを一括で変更
        /// </summary>
        /// <param name="changedFlag"></param>
        public override void ChangeAllSpecified(bool changedFlag)
        {
            // Applies changedFlag to this button's own flags and, through their own
            // ChangeAllSpecified, to BackGround and Border.
            PointSXSpecified = changedFlag;
            PointSYSpecified = changedFlag;
            ProfileWidthSpecified = changedFlag;
            ProfileHeightSpecified = changedFlag;
            // Index is forced to true whatever changedFlag is.
            IndexSpecified = true; // 連番は常に出力する
            CaptionSpecified = changedFlag;
            IsSelectedSpecified = changedFlag;
            IsAddNewSpecified = changedFlag;
            IsDeleteSpecified = changedFlag;
            BorderSpecified = changedFlag;
            BackGroundSpecified = changedFlag;
            BackGround.ChangeAllSpecified(changedFlag);
            Border.ChangeAllSpecified(changedFlag);
            AnnotFlagSpecified = changedFlag;

            // Runs last, so the inherited flags end up off even when changedFlag is true.
            DisableParentXmlSpecified();
        }

        /// <summary>
        /// 変更フラグを確認して、プロフィールに除外対象だけを出力
        /// </summary>
        public override void SetAllSpecifiedDelete()
        {
            // The base reset runs first, then this override, which also leaves Index on. Value and
            // IsDelete are then forced on, so the delete entry carries Index, Value and the delete
            // marker.
            base.ChangeAllSpecified(false);
            ChangeAllSpecified(false);
            ValueSpecified = true;          // 追加したいラジオボタン親を特定するため
            IsDeleteSpecified = true;
        }

        public void ResetIsSelected(bool isSelected)
        {
            // Sets the field and raises the notification directly, bypassing the IsMovedControl
            // check, undo recording and IsSelectedSpecified.
            _IsSelected = isSelected;
            InvokePropertyChanged("IsSelected");
        }

        protected override void CommonPositionPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Position and font changes keep their flags off instead of marking them for output.
            PositionSpecified = false;
        }

        protected override void CommonFontPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            FontSpecified = false;
        }

        public override void CorrectionAfterValidationSuccess()
        {
            // Calls UpdateAnnotFlagLinkedValue and nothing else.
            UpdateAnnotFlagLinkedValue();
        }

        /// <summary>
        /// プロファイル保存前 - ラジオボタングループの位置・サイズ情報が出力されないように変更
        /// </summary>
        public override void SaveXmlBefore()
        {
            // Clears the inherited output flags just before saving, in case anything set them
            // after loading.
            DisableParentXmlSpecified();
        }

        /// <summary>
        /// Validationチェック
        /// 戻り値 - チェック成功時はtrue
        /// </summary>
        public override bool ValidationCheck()
        {
            // Checks run in order: value, then geometry, then border. The first failure sets
            // IsReadSuccess to false and skips the rest. Value must be non-empty and at most
            // MaxInputTextLength characters.
            if (string.IsNullOrEmpty(Value) ||
                Value.Length > MaxInputTextLength)
            {
                IsReadSuccess = false;
                return IsReadSuccess;
            }

            // 座標関係のチェック
            if (!IsValidationPositions())
            {
                IsReadSuccess = false;
                return IsReadSuccess;
            }

            // 枠線情報のチェック
            if (!Border.ValidationCheck())
            {
                IsReadSuccess = false;
                return IsReadSuccess;
            }

            IsReadSuccess = true;
            return IsReadSuccess;
        }

        private bool IsValidationPositions()
        {
            // 座標系のチェック
            if (PixelSX < 0)
            {
                // Negative pixel coordinates are clamped to 0, and the PixelSX and PixelSY setters
                // derive the point coordinates from that.
                PixelSX = 0;
            }

            if (PixelSY < 0)
            {
                PixelSY = 0;
            }

            // 右下のチェック

            Double pageRightWidth = 0; // pageの横幅
            Double pageRightHeight = 0; // pageの縦幅

            // Gets the page size in points for this button's page. When the lookup fails, the
            // image size converted from pixels is used instead.
            var resultPdfPageSizeGet = PDFFileManager.Instance.GetPageInfo(Page, out pageRightWidth, out pageRightHeight);

            // フィールドの右横の座標位置
            double fieldSizeX = ProfileWidth + PointSX;
            double pdfWidth;
            if (resultPdfPageSizeGet)
            {
                pdfWidth = pageRightWidth;
            }
            else
            {
                pdfWidth = PixelToPoint(PDFFileManager.Instance.ImageEqualTimesWidth);
            }

            // If the right edge is past the page, the box is shifted left by the overflow. For
            // example, page width 600 with PointSX 550 and width 100 gives an overflow of 50, so
            // PointSX becomes 500. If the shift would go below 0, x becomes 0 and the width is cut
            // to the page width: PointSX 20 with width 700 ends at x 0 and width 600.
            if (fieldSizeX > pdfWidth)
            {
                // フィールドの座標位置の横幅がはみ出る場合は、
                // はみ出してる分を座標位置から減算
                var overWidth = fieldSizeX - pdfWidth;

                if (PointSX - overWidth >= 0)
                {
                    // 座標位置を移動して修正
                    PointSX = PointSX - overWidth;
                }
                else
                {
                    PointSX = 0;

                    // 座標位置x以上はみ出てはいけない場合は幅の修正
                    if (ProfileWidth > pdfWidth)
                    {
                        ProfileWidth = pdfWidth;
                    }
                }
            }

            // フィールドの高さと、座標位置のｙ値から縦のOVERチェック
            double fieldSizeY = ProfileHeight + PointSY;
            double pdfHeight;
            if (resultPdfPageSizeGet)
            {
                pdfHeight = pageRightHeight;
            }
            else
            {
                pdfHeight = PixelToPoint(PDFFileManager.Instance.ImageEqualTimesHeight);
            }
            // The same correction applies vertically: shift up by the overflow, or set y to 0 and
            // cut the height to the page height.
            if (fieldSizeY > pdfHeight)
            {
                // フィールドの座標位置の高さがはみ出る場合は、
                // はみ出してる分を座標位置から減算
                var overHeight = fieldSizeY - pdfHeight;

                if (PointSY - overHeight >= 0)
                {
                    // 座標位置を移動して修正
                    PointSY = PointSY - overHeight;
                }
                else
                {
                    PointSY = 0;

                    // 高さがはみ出てはいけない場合は高さの修正
                    if (ProfileHeight > pdfHeight)
                    {
                        ProfileHeight = pdfHeight;
                    }
                }
            }

            // XMLを直接編集してリサイズの正常範囲でない値を設定されてしまった場合の対応
            if (ProfileWidth < MinResizeCornerSize)
            {
                // The minimum size is applied after the page fit; a width or height below
                // MinResizeCornerSize is raised to it.
                ProfileWidth = MinResizeCornerSize;
            }

            // 高さ
            if (ProfileHeight < MinResizeCornerSize)
            {
                ProfileHeight = MinResizeCornerSize;
            }

            // Every path returns true, because this method corrects values rather than rejecting
            // them; ValidationCheck therefore never fails on geometry.
            return true;
        }
        #endregion
    }
}
