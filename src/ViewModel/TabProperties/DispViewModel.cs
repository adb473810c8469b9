/*
 * Backs a WPF property tab that shows and edits how a form control is drawn: font, border and
 * background colors, border style, font lists, and the point limits for moving and resizing the
 * control on the page canvas. The constructor subscribes to three shared sources:
 * BaseControlXMLSettings, CommonDataManager and PDFFileManager. When BaseControlXMLSettings
 * publishes a new profile, it becomes CurrentXMLProfile, which refreshes the border-style index
 * and then rebuilds the three brushes from the profile's RGB values. A page-size change at 1.0
 * magnification, or a range change in CommonDataManager, updates the canvas maxima and calls
 * ChangeEnableMovedArea, which clamps the first selected control's size and position. SetColor
 * updates a brush first and then writes the same RGB into the current profile.
 */
using System;
using System.Windows.Media;
using CYBETO.FormDesigner.Model.CommonDataComponents;
using CYBETO.FormDesigner.ViewModel.Manager;
using System.Collections.ObjectModel;
using CYBETO.FormDesigner.Common.Utils;
using System.Windows.Controls;
using CYBETO.FormDesigner.Model.InputFormProfiles;
using CYBETO.FormDesigner.Common.Const;

namespace CYBETO.FormDesigner.ViewModel.TabProperties
{
    /// <summary>
    /// 表示タブで使用している描画に使用している情報
    /// </summary>
    public class DispViewModel : NotificationPropertyBase
    {
        //----------------------------基本テーマカラーを宣言する---------------------------------start
        /// <summary>
        /// 表示色の種類
        /// </summary>
        public enum ColorType
        {
            /// <summary>
            /// 枠線色
            /// </summary>
            Border,

            /// <summary>
            /// 背景色
            /// </summary>
            BackGround,

            /// <summary>
            /// 文字色
            /// </summary>
            Font
            
        }
        #region 表示色

        /// <summary>
        /// 配置編集タブ内で使用しているXMLのプロファイルクラス
        /// </summary>
        private XMLCommonProfile _CurrentXMLProfile = null;

        /// <summary>
        /// XMLのプロファイルクラス
        /// </summary>
        public XMLCommonProfile CurrentXMLProfile
        {
            get
            {
                return _CurrentXMLProfile;
            }
            set
            {
                // A null assignment is ignored, so once constructed this property never holds
                // null, and the members that dereference it without a check rely on that.
                if (value == null)
                {
                    return;
                }
                // The handler is detached from the outgoing profile's Border before the field is
                // replaced. Without this step, border edits on a profile that is no longer shown
                // would still re-run ConvertXMLValue2UI. Reassigning the same profile also stays
                // at one subscription, because it is removed here and added back below.
                if (_CurrentXMLProfile != null)
                {
                    _CurrentXMLProfile.Border.PropertyChanged -= CurrentXMLBorderPropertyChanged;
                }
                SetProperty(ref _CurrentXMLProfile, value);
                // This runs after SetProperty so that it reads the new profile's border style, not
                // the old one.
                ConvertXMLValue2UI();
                // The font-name switch is copied from each profile as it arrives, so the UI can
                // lock or unlock font selection per control.
                IsChangeableFontName = value.IsChangeableFontName;
                // From here on, any PropertyChanged raised by the current profile's Border object
                // re-syncs BorderStyleIndex through CurrentXMLBorderPropertyChanged.
                _CurrentXMLProfile.Border.PropertyChanged += CurrentXMLBorderPropertyChanged;
            }
        }

        /// <summary>
        /// XML親profileを取得する
        /// </summary>
        private XMLCommonProfile _CurrentXMLParent = null;

        /// <summary>
        /// XML親profileを取得する
        /// </summary>
        public XMLCommonProfile CurrentXMLParent
        {
            get
            {
                return _CurrentXMLParent;
            }
            set
            {
                if (value != null)
                {
                    // As with CurrentXMLProfile, null is dropped and the previous parent profile
                    // is kept.
                    SetProperty(ref _CurrentXMLParent, value);
                }
            }
        }

        /// <summary>
        /// 枠線更新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CurrentXMLBorderPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Every property change on the current Border, whatever its name, recomputes the
            // selected index in the shared border-style list.
            ConvertXMLValue2UI();
        }


        /// <summary>
        /// 文字色
        /// </summary>
        private Brush _FontColor;

        /// <summary>
        /// 文字色
        /// </summary>
        public Brush FontColor
        {
            get
            {
                return _FontColor;
            }
            set
            {
                SetProperty(ref _FontColor, value);
            }
        }

        /// <summary>
        /// 枠線色
        /// </summary>
        private Brush _BorderStrokeColor;

        /// <summary>
        /// 枠線色
        /// </summary>
        public Brush BorderStrokeColor
        {
            get
            {
                return _BorderStrokeColor;
            }
            set
            {
                SetProperty(ref _BorderStrokeColor, value);
            }
        }

        /// <summary>
        /// 背景色
        /// </summary>
        private Brush _DispFillColor;

        /// <summary>
        /// 背景色
        /// </summary>
        public Brush DispFillColor
        {
            get
            {
                return _DispFillColor;
            }
            set
            {
                SetProperty(ref _DispFillColor, value);
            }
        }

        /// <summary>
        /// 表示色配列
        /// </summary>
        public Color[] ThemeColors { get; } = CommonConstants.ThemeColors;

        #endregion

        #region フォント
        /// <summary>
        /// フォント名一覧
        /// </summary>
        public ReadOnlyObservableCollection<string> FontNames { get; }

        /// <summary>
        /// フォントサイズ一覧
        /// </summary>
        public ReadOnlyObservableCollection<string> FontSizes { get; }

        /// <summary>
        /// 選択中コントロールのフォントサイズを更新する
        /// </summary>
        /// <param name="newFontSize">フォントサイズ</param>
        /// <param name="resultFontSize">書き換え完了後のフォントサイズ</param>
        /// <returns></returns>
        public bool UpdateSelectedControlsFontSizes(String newFontSize, out string resultFontSize)
        {
            // The actual update is delegated to CommonDataManager, which decides whether anything
            // changed.
            bool isUpdated =
                CommonDataManager.Instance.UpdateSelectedControlsFontSizes(newFontSize);

            // The out value is read from the shared settings after the update attempt, whether or
            // not it succeeded. The caller therefore always receives the font size that is now in
            // effect, which may differ from the requested one.
            resultFontSize = 
                CommonDataManager.Instance.BaseControlXMLSettings.CurrentFontSize;

            return isUpdated;
        }

        #endregion

        #region 枠線

        /// <summary>
        /// 枠線種類一覧。参照元のCollectionをそのまま変更するのは好ましくないが、IndexとTagの値を変更するため暫定処理で使用する。
        /// </summary>
        private ItemCollection _BorderStyleItems
        {
            get;
            set;
        }

        /// <summary>
        /// 枠線種類の名称Index
        /// </summary>
        private int _BorderStyleIndex = -1;

        /// <summary>
        /// 枠線種類の名称Index
        /// </summary>
        public int BorderStyleIndex
        {
            get
            {
                return _BorderStyleIndex;
            }
            set
            {
                SetProperty(ref _BorderStyleIndex, value);
            }
        }
        #endregion




        //----------------------------基本テーマカラーを宣言する---------------------------------以上

        #region XY座標系

        /// <summary>
        /// コントロールが移動出来る最大横幅(points)
        /// </summary>
        private decimal _MaxControlCanvasPointWidth = 0;

        /// <summary>
        /// コントロールが移動出来る最大横幅(points)
        /// </summary>
        public decimal MaxControlCanvasPointWidth
        {
            get
            {
                return _MaxControlCanvasPointWidth;
            }
            set
            {
                SetProperty(ref _MaxControlCanvasPointWidth, value);
            }
        }

        /// <summary>
        /// コントロールが移動出来る最大縦幅(points)
        /// </summary>
        private decimal _MaxControlCanvasPointHeight = 0;

        /// <summary>
        /// コントロールが移動出来る最大縦幅(points)
        /// </summary>
        public decimal MaxControlCanvasPointHeight
        {
            get
            {
                return _MaxControlCanvasPointHeight;
            }
            set
            {
                SetProperty(ref _MaxControlCanvasPointHeight, value);
            }
        }

        /// <summary>
        /// コントロール移動可能な最大横幅(points)
        /// </summary>
        private decimal _EnableMovedMaxControlCanvasSX = 0;

        /// <summary>
        /// コントロール移動可能な最大横幅(points)
        /// </summary>
        public decimal EnableMovedMaxControlCanvasSX
        {
            get
            {
                return _EnableMovedMaxControlCanvasSX;
            }
            set
            {
                SetProperty(ref _EnableMovedMaxControlCanvasSX, value);
            }
        }

        /// <summary>
        /// コントロール移動可能な最大縦幅(points)
        /// </summary>
        private decimal _EnableMovedMaxControlCanvasSY = 0;

        /// <summary>
        /// コントロール移動可能な最大縦幅(points)
        /// </summary>
        public decimal EnableMovedMaxControlCanvasSY
        {
            get
            {
                return _EnableMovedMaxControlCanvasSY;
            }
            set
            {
                SetProperty(ref _EnableMovedMaxControlCanvasSY, value);
            }
        }

        /// <summary>
        /// リサイズ可能な最大横幅(points)
        /// </summary>
        private decimal _EnableMovedMaxControlCanvasWidth = 0;

        /// <summary>
        /// リサイズ可能な最大横幅(points)
        /// </summary>
        public decimal EnableMovedMaxControlCanvasWidth
        {
            get
            {
                return _EnableMovedMaxControlCanvasWidth;
            }
            set
            {
                SetProperty(ref _EnableMovedMaxControlCanvasWidth, value);
            }
        }

        /// <summary>
        /// リサイズ可能な最大縦幅(points)
        /// </summary>
        private decimal _EnableMovedMaxControlCanvasHeight = 0;

        /// <summary>
        /// リサイズ可能な最大縦幅(points)
        /// </summary>
        public decimal EnableMovedMaxControlCanvasHeight
        {
            get
            {
                return _EnableMovedMaxControlCanvasHeight;
            }
            set
            {
                SetProperty(ref _EnableMovedMaxControlCanvasHeight, value);
            }
        }

        #endregion

        /// <summary>
        /// フォント変更有無
        /// </summary>
        private bool _IsChangeableFontName;

        /// <summary>
        /// フォント変更有無
        /// </summary>
        public bool IsChangeableFontName
        {
            get
            {
                return _IsChangeableFontName;
            }
            set
            {
                SetProperty(ref _IsChangeableFontName, value);
            }
        }



        // XMLプロパティ名
        private string _BindXmlName = "CurrentXMLProfile";

        /// <summary>
        /// コンストラクター
        /// </summary>
        /// <param name="borderStyleItems"></param>
        public DispViewModel(ItemCollection borderStyleItems)
        {

            // 変更があった基本のXML値を受け取る
            CommonDataManager.Instance.BaseControlXMLSettings.PropertyChanged += BaseControlXMLPropertyChanged;

            // 共通データの変更を受け皿
            CommonDataManager.Instance.PropertyChanged += CommonDataManagerPropertyChanged;

            // PDFデータの変更を受け皿
            PDFFileManager.Instance.PropertyChanged += PDFFileManagerPropertyChanged;

            // 枠線種類はレイアウト定義に定義してあるため、
            // 参照を保持する。変更した時に保持されているItemCollectionの
            // IndexとTag自体も変更することで、描画配置タブ全体で同じ候補内容を表示することが出来る。
            _BorderStyleItems = borderStyleItems;

            // 配置コントロールが移動出来る最大XYを初期化する。
            MaxControlCanvasPointWidth = 1M;
            // Both maxima start at 1 point. They stay there until PDFFileManager reports an image
            // width or height at 1.0 magnification.
            MaxControlCanvasPointHeight = 1M;

            // 親XMLを取得
            CurrentXMLParent = new XMLCommonProfile();
            // XMLProfileの初期化
            CurrentXMLProfile = new XMLCommonProfile();

            // These wrap the manager's own collections rather than copying them. Additions or
            // removals made by FontInfo show up here, while the view cannot modify them.
            FontNames = new ReadOnlyObservableCollection<string>(CommonDataManager.Instance.FontInfo.FontNames);
            FontSizes = new ReadOnlyObservableCollection<string>(CommonDataManager.Instance.FontInfo.FontSizes);
            // All three brushes start black. They are replaced once a profile arrives through
            // BaseControlXMLPropertyChanged or SetColor is called.
            FontColor = new SolidColorBrush(Colors.Black);
            BorderStrokeColor = new SolidColorBrush(Colors.Black);
            DispFillColor = new SolidColorBrush(Colors.Black);

            // The setter above already ran this once. Here it runs again with _BorderStyleItems
            // and both profiles in place, so BorderStyleIndex reflects the initial profile.
            ConvertXMLValue2UI();
            
        }

        /// <summary>
        /// 共通データの変更を受け皿
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CommonDataManagerPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only events raised by a CommonDataManager instance are handled, and of those only
            // the value-range change below.
            if (!(sender is CommonDataManager data))
            {
                return;
            }

            // When the numeric up-down ranges change, the move and resize limits are recomputed
            // against the current canvas maxima.
            if (e.PropertyName.Equals("IsChangeInNumricUpDownValueRange"))
            {
                ChangeEnableMovedArea();
            }
        }

        /// <summary>
        /// PDFデータの変更を受け皿
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PDFFileManagerPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            PDFFileManager data = sender as PDFFileManager;
            if (data == null)
            {
                return;
            }

            #region 表示時の拡大率設定

            // Page-size changes are ignored unless the view is at exactly 1.0 magnification. The
            // stored maxima therefore always come from equal-scale image sizes and are not skewed
            // by zoom.
            if (data.GetMagnification() != 1.0f)
            {
                return;
            }
            #endregion

            switch (e.PropertyName)
            {
                case nameof(PDFFileManager.ImageEqualTimesWidth):
                    // The width is converted from pixels to points before the limits are
                    // recomputed. This keeps MaxControlCanvasPointWidth in the same unit as the
                    // profile's width and position.
                    MaxControlCanvasPointWidth = (Decimal)UnitConversionUtils.PixelToPoint(data.ImageEqualTimesWidth);
                    ChangeEnableMovedArea();
                    break;
                case nameof(PDFFileManager.ImageEqualTimesHeight):
                    MaxControlCanvasPointHeight = (Decimal)UnitConversionUtils.PixelToPoint(data.ImageEqualTimesHeight);
                    ChangeEnableMovedArea();
                    break;
                default:
                    return;
            }
        }

        /// <summary>
        /// 変更があった基本のXML値を受け取る
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BaseControlXMLPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            BaseControlXMLSettings dataContext = sender as BaseControlXMLSettings;
            if (dataContext == null)
            {
                return;
            }

            switch (e.PropertyName)
            {
                // A new base profile replaces CurrentXMLProfile. That detaches the old border
                // handler, attaches the new one and re-syncs the border-style index.
                case "BaseControlXML":

                    //XML値を更新
                    CurrentXMLProfile = dataContext.BaseControlXML;

                    // The brushes are rebuilt from the new profile's own RGB values. Because
                    // SetColor also writes back to the profile, the same values are stored again.
                    // An out-of-range component leaves that brush unchanged.
                    SetColor(ColorType.Font, CurrentXMLProfile.Font.FontColorR, CurrentXMLProfile.Font.FontColorG, CurrentXMLProfile.Font.FontColorB);
                    SetColor(ColorType.Border, CurrentXMLProfile.Border.BorderColorR, CurrentXMLProfile.Border.BorderColorG, CurrentXMLProfile.Border.BorderColorB);
                    SetColor(ColorType.BackGround, CurrentXMLProfile.BackGround.BackGroundColorR, CurrentXMLProfile.BackGround.BackGroundColorG, CurrentXMLProfile.BackGround.BackGroundColorB);
                    break;

                case "BaseControlXMLParent":

                    //XML値を更新
                    CurrentXMLParent = dataContext.BaseControlXMLParent;
                    break;
                default:
                    return;
            }
        }

        #region XY,WH座標系

        /// <summary>
        /// 配置エリア移動可能な最大XYを初期化する。
        /// </summary>
        public void ChangeEnableMovedArea()
        {
            // 選択なしの場合は処理終了
            if (CommonDataManager.Instance.ReadOnlySelectedControls.Count <= 0)
            {
                // Nothing is clamped while no control is selected. With several controls selected,
                // only the first one is used.
                return;
            }
            // 先頭のコントロールをXMLProfileから取得する。
            XMLCommonProfile currentXmlProfile =
                CommonDataManager.Instance.ReadOnlySelectedControls[0].DataContext as XMLCommonProfile;
            if (currentXmlProfile == null)
            {
                return;
            }

            // Width is clamped first and written back before PointSX is read. The position limit
            // is then computed from a width that already fits the canvas. For example, with a
            // 200-point canvas and a width of 250, EnableMovedMaxControlCanvasSX becomes 0 and the
            // width becomes 200.
            var width = currentXmlProfile.GetWidth();
            // MaxControlCanvasPointWight から Widthを減らした値がEnableMovedMaxControlCanvasSXとなる。
            EnableMovedMaxControlCanvasSX = GetEnableMovedMaxControlCanvasPos(0, MaxControlCanvasPointWidth, ref width);
            currentXmlProfile.UpdateProfileWidth(width);
            // For example, with a 200-point canvas and PointSX of 50, the allowed width is 150. If
            // PointSX exceeds the canvas minus MinResizeCornerSize, it is pulled back so at least
            // that corner size remains for resizing.
            var pSX = currentXmlProfile.GetPointSX();
            // MaxControlCanvasPointWight から PointSXを減らした値(最小値CommonConstants.MinResizeCornerSize)がEnableMovedMaxControlCanvasWidthとなる。
            EnableMovedMaxControlCanvasWidth = 
                GetEnableMovedMaxControlCanvasPos((decimal)CommonConstants.MinResizeCornerSize, MaxControlCanvasPointWidth, ref pSX);
            currentXmlProfile.UpdatePointSX(pSX);

            // Height and PointSY follow the same two steps as width and PointSX, measured against
            // MaxControlCanvasPointHeight.
            var height = currentXmlProfile.GetHeight();
            // MaxControlCanvasPointHeight から Height を減らした値がEnableMovedMaxControlCanvasSYとなる。
            EnableMovedMaxControlCanvasSY = GetEnableMovedMaxControlCanvasPos(0, MaxControlCanvasPointHeight, ref height);
            currentXmlProfile.UpdateProfileHeight(height);
            var pSY = currentXmlProfile.GetPointSY();
            // MaxControlCanvasPointHeight から PointSYを減らした値(最小値CommonConstants.MinResizeCornerSize)がEnableMovedMaxControlCanvasHeightとなる。
            EnableMovedMaxControlCanvasHeight =
                GetEnableMovedMaxControlCanvasPos((decimal)CommonConstants.MinResizeCornerSize, MaxControlCanvasPointHeight, ref pSY);
            currentXmlProfile.UpdatePointSY(pSY);
        }

        /// <summary>
        /// 配置エリア移動可能な最大XYを初期化する。
        /// </summary>
        /// <param name="minValue">最小移動可能な値(Point)。ただしMaxControlCanvasPointWightとMaxControlCanvasPointHeightは差し引かれた上で制限される。</param>
        /// <param name="maxValue">最大移動可能な値(Point)。ただし独立変数(WidthかHeight)を差し引かれた上で制限される。</param>
        /// <param name="dependentValue">独立変数。(WidthかHeight)</param>
        /// <returns>最大値(Point)</returns>
        private decimal GetEnableMovedMaxControlCanvasPos(decimal minValue, decimal maxValue, ref double dependentValue)
        {
            // コントロール移動可能な最大横幅(points)を取得する。
            Decimal movableValue = maxValue - (Decimal)dependentValue;

            // 保持している最大値より小さい場合は最小値返却
            if (movableValue < minValue)
            {
                // コンバート前に値を戻すため変更
                dependentValue = (double)(maxValue - minValue);
                // The remaining room (maxValue minus dependentValue) fell below minValue.
                // dependentValue is reduced to maxValue minus minValue, so the room becomes
                // exactly minValue. For example, with maxValue 100, minValue 0 and dependentValue
                // 120, the room is -20, so dependentValue becomes 100 and 0 is returned.
                // Converting a double that is NaN or out of decimal range throws
                // OverflowException.
                return minValue;
            }
            // 最大値より多い場合最大値を返却
            else if (movableValue > maxValue)
            {
                // コンバート前に値を戻すため変更
                dependentValue = (double)maxValue;
                // This branch is reached only when dependentValue is negative, which makes the
                // room larger than maxValue. maxValue is returned and dependentValue is set to
                // maxValue.
                return maxValue;
            }

            // In range, dependentValue is left unchanged. For example, with maxValue 100 and
            // dependentValue 30, the result is 70.
            return movableValue;
        }

        #endregion

        #region 色変更

        /// <summary>
        /// 表示色を変更する。(SlidColor)
        /// </summary>
        /// <param name="type">"フォント","背景色","枠線色"を入力する</param>
        /// <param name="color">Color(r,g,bの最大255)</param>
        public void SetColor(DispViewModel.ColorType type,System.Windows.Media.Color color)
        {
            // The byte components widen to short, so this overload always passes the range check
            // in the short overload.
            SetColor(type, color.R, color.G, color.B);
        }

        /// <summary>
        /// 表示色を変更する。(short)
        /// </summary>
        /// <param name="type">"フォント","背景色","枠線色"を入力する</param>
        public void SetColor(DispViewModel.ColorType type, short r, short g, short b)
        {
            // If the check fails, neither the brush nor the profile changes. The call does nothing
            // and reports no error.
            if (ColorUtil.CheckColorValue(r, g, b) == false)
            {
                return;
            }
            // byteの理論値はShortより大きいのでチェック後に代入する
            byte r_byte = (byte)r;
            byte g_byte = (byte)g;
            byte b_byte = (byte)b;

            // 初期化する
            SetDisplayColor(type, r_byte, g_byte, b_byte);
            // The displayed brush is set first, then the same bytes are stored in
            // CurrentXMLProfile, so the UI and the XML profile stay consistent.
            SetColorDefaultControl(type, r_byte, g_byte, b_byte);

        }

        /// <summary>
        /// 表示色要素を変更する。(表示)
        /// </summary>
        /// <param name="type">"フォント","背景色","枠線色"を入力する</param>
        private void SetDisplayColor(ColorType type, byte r, byte g, byte b)
        {
            // Each ColorType maps to exactly one brush property. Any other value changes nothing.
            switch (type)
            {
                case ColorType.BackGround:
                    DispFillColor = ColorUtil.ConvertSlidColorBrush(r, g, b);
                    break;
                case ColorType.Border:
                    BorderStrokeColor = ColorUtil.ConvertSlidColorBrush(r, g, b);
                    break;
                case ColorType.Font:
                    FontColor = ColorUtil.ConvertSlidColorBrush(r, g, b);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 表示色要素を変更する。(XML)
        /// </summary>
        /// <param name="type">"フォント","背景色","枠線色"を入力する</param>
        private void SetColorDefaultControl(ColorType type, byte r, byte g, byte b)
        {
            // This writes into whichever profile is current. Colors set before a new profile
            // arrives are not carried over to it.
            switch (type)
            {
                case ColorType.BackGround:
                    CurrentXMLProfile.BackGround.SetBackGroundColorRGB(r, g, b);
                    break;
                case ColorType.Border:
                    CurrentXMLProfile.Border.SetBorderColorRGB(r, g, b);
                    break;
                case ColorType.Font:
                    CurrentXMLProfile.Font.SetFontColorRGB(r, g, b); 
                    break;
                default:
                    break;
            }
        }
        #endregion


        #region 枠線

        /// <summary>
        /// 枠線スタイルを更新する
        /// </summary>
        public void UpdateBorderStyle(string borderStyle)
        {
            // This writes straight to the profile. BorderStyleIndex is refreshed only through the
            // Border PropertyChanged subscription, if that assignment raises the event.
            CurrentXMLProfile.Border.BorderStyle = borderStyle;
        }

        private void ConvertXMLValue2UI()
        {
            // The guard covers a null ItemCollection passed to the constructor, and any call made
            // before a profile is set.
            if (CurrentXMLProfile == null || _BorderStyleItems is null)
            {
                return;
            }

            // The XML stores the style as a string. The list index is found by matching it against
            // each item's Tag, so the tags in the shared ItemCollection must use the same strings.
            var borderStyleInXML = GetBorderStyle();
            
            //XML変換後は、枠線種別のIndexを変更する
            BorderStyleIndex = ListBoxItemUtils.FindIndexFromTag(_BorderStyleItems, borderStyleInXML);
        }
        /// <summary>
        /// XMLが保有している枠線スタイルを返却する。
        /// </summary>
        /// <returns>枠線スタイル文字列</returns>
        private string GetBorderStyle()
        {
            return CurrentXMLProfile.Border.BorderStyle;
        }

        #endregion


        #region データバインド
        /// <summary>
        /// バインディングPathPointSXを取得する
        /// </summary>
        /// <returns></returns>
        public string GetBindingPathPointSX()
        {
            // The profile's fragment is appended to the CurrentXMLProfile property name with
            // nothing added between them. Any separator must come from the fragment, and the
            // resulting path is resolved against this view model.
            return this._BindXmlName + this.CurrentXMLProfile.GetBindingPathPointSX();
        }
        /// <summary>
        /// バインディングPathPointSYを取得する
        /// </summary>
        /// <returns></returns>
        public string GetBindingPathPointSY()
        {
            return this._BindXmlName + this.CurrentXMLProfile.GetBindingPathPointSY();
        }

        /// <summary>
        /// バインディングPathProfileWidthを取得する
        /// </summary>
        /// <returns></returns>
        public string GetBindingPathWidth()
        {
            return this._BindXmlName + this.CurrentXMLProfile.GetBindingPathProfileWidth();
        }

        /// <summary>
        /// バインディングPathProfileHeightを取得する
        /// </summary>
        /// <returns></returns>
        public string GetBindingPathHeight()
        {
            return this._BindXmlName + this.CurrentXMLProfile.GetBindingPathProfileHeight();
        }

        #endregion
    }
}
