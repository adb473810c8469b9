/*
 * Renders pages of a PDF through the SkyViewControl COM object and shows them as a WPF Image on a
 * canvas inside a scroll viewer, through one shared instance. Open swaps in a newly opened
 * control, removes form pages past the new page count, clears the undo history, then renders page
 * 1 at 100%. Every page move or zoom goes through ReflectBMPImageOnCanvas, which validates the
 * request, renders a bitmap with Pdf2Image and Array2ImageSource, replaces the canvas image and
 * rescales the form controls. ImageCanvas and ScrollImage must be assigned from outside before any
 * render. The 100% image size is recorded for the resize limit methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CYBETO.FormDesigner.Common.Utils;
using CYBETO.FormDesigner.Common.Const;
using CYBETO.FormDesigner.Model.InputFormProfiles;

namespace CYBETO.FormDesigner.ViewModel.Manager
{
    /// <summary>
    /// PDF管理クラス
    /// </summary>
    public sealed class PDFFileManager : NotificationPropertyUndoRedo
    {
        /// <summary>
        /// PDF管理クラスの単一インスタンスを保持する静的フィールド
        /// </summary>
        private static PDFFileManager _Instance = new PDFFileManager();

        /// <summary>
        /// PDF管理クラスの単一インスタンスを取得するプロパティ
        /// </summary>
        public static PDFFileManager Instance
        {
            get { return _Instance; }
        }

        /// <summary>
        /// 拡大率：ページを最大表示する（FitFull_Page）
        /// </summary>
        public readonly float MagnificationFitFullPage = -2f;

        /// <summary>
        /// 戻り値：E_PDF_PASSWORD_INVALID
        /// </summary>
        /// <remarks>
        /// ファイルがパスワード付きの場合、間違ったパスワードでファイルを開こうとすると返ります。
        /// </remarks>
        private readonly uint SkyViewControlErrorInvalidPassword = 0x8004024A;

        /// <summary>
        /// SkyViewControlのConvertFormat.PDF2ImageStreamメソッドの結果を格納する配列のフォーマット
        /// </summary>
        /// <remarks>
        /// Seq.0:ビットマップのデータ配列（unsigned char[]。右上から左下に向かって出力）
        /// </remarks>
        private readonly short Pdf2ImageStreamFormatBMP = 0;

        /// <summary>
        /// SkyViewControlのオープンモードSkyViewControlClassMode
        /// </summary>
        private readonly short SkyViewControlOpenModeAuto = 0;

        /// <summary>
        /// PDFファイルを操作するSkyViewControl
        /// </summary>
        private SkyViewCOMLib.SkyViewControl _SkyViewControl;

        /// <summary>
        /// Canvasに表示しているPDFのイメージ
        /// </summary>
        private Image _Image;

        /// <summary>
        /// The COM control is created from its class ID at construction, so the first access to
        /// Instance needs that COM class registered. Every flag starts in the closed, no-page
        /// state. Both navigation-end flags start true, and IsImageSizeChanged starts true so the
        /// first renders capture the canvas size.
        /// </summary>
        private PDFFileManager()
        {
            _SkyViewControl = (SkyViewCOMLib.SkyViewControl)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("E6BAEA74-0C70-44DE-8278-31279D806CFA")));
            IsOpen = false;
            OpenFilePath = "";
            PageNum = 0;
            CurrentPage = 0;
            CurrentMagnification = 1f;
            ImageCanvas = null;
            IsActualSize = false;
            IsFitFullPageSize = false;
            _IsShowFirstPage = true;
            _IsShowLastPage = true;
            CanvasWidth = 0;
            CanvasHeight = 0;
            IsImageSizeChanged = true;
            _Image = null;
        }

        /// <summary>
        /// 初期化を行います。
        /// </summary>
        public void Init()
        {
            // Only the static reference changes: objects that already captured the old instance
            // keep using it.
            _Instance = new PDFFileManager();
        }

        /// <summary>
        /// 表示サイズに適した大きさで表示するときのGetを行います。
        /// </summary>
        /// <returns></returns>
        public float GetMagnification()
        {
            // ReflectActualSize sets IsFitFullPageSize true, so this returns the stored
            // magnification at actual size. After OnFitFullPageSizeEvent has cleared the flag it
            // returns the ratio computed during the last fit render, so the -2 fit marker held in
            // CurrentMagnification does not reach callers in fit mode.
            return IsFitFullPageSize ? CurrentMagnification : CurrentFitFullMagnification;
        }

        /// <summary>
        /// 外部ツール等で表示を行う際ピクセル単位で妥当な移動場所の取得を行います。
        /// </summary>
        /// <returns></returns>
        public double GetVisiblePixelX()
        {
            // FitFullPageで表示している場合はScrolllViewerやCanvasが有効でない場合があるため変動を考慮しなくて良い。
            if (ScrollImage == null || ScrollImage.HorizontalOffset == 0)
            {
                // A missing viewer or an unscrolled view gives 0, so the margin is never
                // subtracted from a zero offset.
                return 0;
            }
            // The scroll offset is reduced by the pixel equivalent of 10 points, the same margin
            // used for the vertical value.
            double margin = UnitConversionUtils.PointToPixel(10d);

            // PDFの画像の表示開始位置に調整をかける
            return ScrollImage.HorizontalOffset - margin;
        }

        /// <summary>
        /// 外部ツール等で表示を行う際ピクセル単位で妥当な移動場所の取得を行います。
        /// </summary>
        /// <returns></returns>
        public double GetVisiblePixelY()
        {
            // FitFullPageで表示している場合はScrolllViewerやCanvasが有効でない場合があるため変動を考慮しなくて良い。
            if (ScrollImage == null || ScrollImage.VerticalOffset == 0)
            {
                // Same rule as the horizontal value: no viewer or no vertical scroll gives 0.
                return 0;
            }
            double margin = UnitConversionUtils.PointToPixel(10d);

            // PDFの画像の表示開始位置に調整をかける
            return ScrollImage.VerticalOffset - margin;
        }


        #region 表示しているスキャンデータイメージ・スクロールビューア表示を行うためのエリアのプロパティ
        /// <summary>
        /// スキャンデータイメージを表示しているパネル（CanvasエリアのPanel_ImageCanvas）のプロパティ
        /// </summary>
        public Panel ImageCanvas { get; set; }
        /// <summary>
        /// Canvasを表示している親Scrollビューアのプロパティ
        /// </summary>
        public ScrollViewer ScrollImage { get; set; }
        #endregion

        #region 開いているPDF情報プロパティ
        /// <summary>
        /// PDFファイルを開いているか否かを保持するフィールド
        /// </summary>
        private bool _IsOpen;
        /// <summary>
        /// PDFファイルを開いているか否かを取得・設定するプロパティ
        /// </summary>
        public bool IsOpen
        {
            get { return _IsOpen; }
            set { SetProperty(ref this._IsOpen, value); }
        }

        /// <summary>
        /// 開いているPDFファイルのパス
        /// </summary>
        private string _OpenFilePath;
        /// <summary>
        /// 開いているPDFファイルのパスを取得・設定するプロパティ
        /// </summary>
        public string OpenFilePath
        {
            get { return _OpenFilePath; }
            set { SetProperty(ref this._OpenFilePath, value); }
        }

        /// <summary>
        /// 開いているPDFファイルのページ数
        /// </summary>
        private int _PageNum;
        /// <summary>
        /// 開いているPDFファイルのページ数を取得・設定するプロパティ
        /// </summary>
        public int PageNum
        {
            get { return _PageNum; }
            set { SetProperty(ref this._PageNum, value); }
        }

        #region 表示上必要となる情報
        /// <summary>
        /// 表示不可能な最初のページへのナビゲーションを行う場合はfalseを返却する。
        /// </summary>
        private bool _IsShowFirstPage;
        /// <summary>
        /// ReflectBMPImageOnCanvas sets this to true whenever the rendered page is page 1, so it
        /// reads true while the first page is showing.
        /// </summary>
        public bool IsShowFirstPage
        {
            get
            {
                return _IsShowFirstPage;
            }
            set
            {
                this.SetProperty(ref this._IsShowFirstPage, value);
            }
        }
        /// <summary>
        /// 表示不可能な最後のページへのナビゲーションを行う場合はfalseを返却する。
        /// </summary>
        private bool _IsShowLastPage;
        /// <summary>
        /// Set true whenever the rendered page equals PageNum; for a one-page PDF both this and
        /// IsShowFirstPage are true.
        /// </summary>
        public bool IsShowLastPage
        {
            get
            {
                return _IsShowLastPage;
            }
            set
            {
                this.SetProperty(ref this._IsShowLastPage, value);
            }
        }
        #endregion
        #endregion

        #region 表示し直したPDF情報プロパティ
        /// <summary>
        /// 表示しているPDFファイルのページ番号
        /// </summary>
        private int _CurrentPage;
        /// <summary>
        /// 表示しているPDFファイルのページ番号を取得・設定を行うプロパティ
        /// </summary>
        public int CurrentPage
        {
            get { return _CurrentPage; }
            private set 
            { 

                // The page goes through SetPropertyWithUndo with a callback that re-renders page v
                // at the current magnification. The setter is private, so only Open, Close and
                // ReflectBMPImageOnCanvas change the page.
                SetPropertyWithUndo(
                    (int v, FrameworkElement c, bool f) => { ReflectBMPImageOnCanvas(v, CurrentMagnification); },
                    ref this._CurrentPage, value
                );
            }
        }

        /// <summary>
        /// 表示しているPDFファイルの拡大率（小数点形式）を保持するフィールド
        /// </summary>
        private float _CurrentMagnification;
        /// <summary>
        /// 表示しているPDFファイルの拡大率（小数点形式）を取得・設定を行うプロパティ
        /// </summary>
        public float CurrentMagnification
        {
            get { return _CurrentMagnification; }
            // Holds either a real zoom ratio or the MagnificationFitFullPage marker -2 while the
            // page is fitted; in fit mode the real ratio lives in CurrentFitFullMagnification.
            set { SetProperty(ref this._CurrentMagnification, value); }
        }

        /// <summary>
        /// ページを最大表示した際のPDFファイルの拡大率を保持するフィールド
        /// </summary>
        private float _CurrentFitFullMagnification;
        /// <summary>
        /// ページを最大表示した際のPDFファイルの拡大率を取得・設定を行うプロパティ
        /// </summary>
        public float CurrentFitFullMagnification
        {
            get { return _CurrentFitFullMagnification; }
            // Written only by the fit branch of ReflectBMPImageOnCanvas.
            private set { SetProperty(ref this._CurrentFitFullMagnification, value); }
        }

        /// <summary>
        /// 実サイズ表示への切り替えが可能か否かを取得・設定を行うプロパティ
        /// </summary>
        public bool IsActualSize
        {
            // The two mode switches always set this and IsFitFullPageSize to opposite values: true
            // after a fit render, false after ReflectActualSize.
            get { return _IsActualSize; }
            set { SetProperty(ref this._IsActualSize, value); }
        }
        private bool _IsActualSize;

        /// <summary>
        /// ページを最大表示への切り替えが可能か否かを取得・設定を行うプロパティ
        /// </summary>
        public bool IsFitFullPageSize
        {
            get { return _IsFitFullPageSize; }
            set { SetProperty(ref this._IsFitFullPageSize, value); }
        }
        private bool _IsFitFullPageSize;

        /// <summary>
        /// 等倍表示時、表示中のイメージのピクセルサイズを等倍サイズとして設定します。
        /// </summary>
        public void ForceUpdateImageEqualTimesSize()
        {
            // The stored 100% size only describes the page at magnification 1, so any other zoom
            // leaves it unchanged.
            if (CurrentMagnification != 1f)
            {
                return;
            }
            // The decoded bitmap's pixel dimensions become the 100% size. A missing image, or a
            // source that is not a BitmapImage, leaves the stored values as they were.
            var bitmap = _Image?.Source as System.Windows.Media.Imaging.BitmapImage;
            if (bitmap == null)
            {
                return;
            }
            ImageEqualTimesWidth = bitmap.PixelWidth;
            ImageEqualTimesHeight = bitmap.PixelHeight;
        }

        /// <summary>
        /// PDFデータに等倍サイズで表示を行っている際のキャンバスの大きさを保持するフィールド
        /// </summary>
        private double _ImageCanvasEqualTimesWidth;
        /// <summary>
        /// PDFデータに等倍サイズで表示を行っている際のキャンバスの大きさを取得・設定を行うプロパティ
        /// </summary>
        public double ImageEqualTimesWidth
        {
            // Recorded only at magnification 1, by ImageSizeChanged or
            // ForceUpdateImageEqualTimesSize, and read as points by the resize limit methods
            // below.
            get { return _ImageCanvasEqualTimesWidth; }
            set { SetProperty(ref this._ImageCanvasEqualTimesWidth, value); }
        }

        /// <summary>
        /// PDFデータに等倍サイズで表示を行っている際のキャンバスの大きさ保持するフィールド
        /// </summary>
        private double _ImageCanvasEqualTimesHeight;
        /// <summary>
        /// PDFデータに等倍サイズで表示を行っている際のキャンバスの大きさを取得・設定を行うプロパティ
        /// </summary>
        public double ImageEqualTimesHeight
        {
            get { return _ImageCanvasEqualTimesHeight; }
            set { SetProperty(ref this._ImageCanvasEqualTimesHeight, value); }
        }

        /// <summary>
        /// リサイズ時の最大幅数を取得します
        /// </summary>
        /// <returns></returns>
        public double GetLeftMaxWidth(XMLCommonProfile baseXml)
        {
            // Converts the 100% page width from pixels to points and subtracts the field's start
            // X, giving the room from the field's left edge to the page's right edge. For example,
            // a 600-point page and a start X of 100 give 500.
            return UnitConversionUtils.PixelToPoint(ImageEqualTimesWidth) - baseXml.GetPointSX();
        }

        /// <summary>
        /// リサイズ時の最大幅数を取得します
        /// </summary>
        /// <returns></returns>
        public double GetRightMaxWidth(XMLCommonProfile baseXml)
        {
            // Start X plus width is the field's right edge measured from the page's left edge; for
            // example, start X 100 and width 50 give 150.
            return baseXml.GetPointSX() + baseXml.GetWidth();
        }

        /// <summary>
        /// リサイズ時の最大幅数を取得します
        /// </summary>
        /// <returns></returns>
        public double GetTopMaxHeight(XMLCommonProfile baseXml)
        {
           // Converts the 100% page height to points and subtracts the field's start Y, giving the
           // room from the field's top to the page bottom.
           return UnitConversionUtils.PixelToPoint(ImageEqualTimesHeight) - baseXml.GetPointSY();
        }

        /// <summary>
        /// リサイズ時の最大幅数を取得します
        /// </summary>
        /// <returns></returns>
        public double GetBottomMaxHeight(XMLCommonProfile baseXml)
        {
            // Start Y plus height is the field's bottom edge measured from the page top.
            return baseXml.GetPointSY() + baseXml.GetHeight();
        }

        #endregion

        #region 表示イメージ制御用プロパティ
        /// <summary>
        /// 表示対象となっているイメージ枠のCanvasの幅の値を保持するフィールド
        /// </summary>
        private double CanvasWidth { get; set; }
        /// <summary>
        /// 表示対象となっているイメージ枠のCanvasの高さの値を保持するフィールド
        /// </summary>
        private double CanvasHeight { get; set; }
        /// <summary>
        /// 表示対象となっているイメージ枠のCanvasのサイズ変更（拡大縮小）されているか否かを保持するフィールド
        /// </summary>
        private bool IsImageSizeChanged { get; set; }

        /// <summary>
        /// SizeChangedEventHandlerを定義します。
        /// ここではイメージのサイズが変更された際にCanvasの大きさを合わせ、
        /// 等倍表示の場合はその大きさを保持します。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ImageSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Only images rendered outside fit mode reach this handler, because the fit branch
            // attaches none. A WPF Canvas does not size itself to its children, so the canvas is
            // given the image's laid-out size here.
            ImageCanvas.Height = e.NewSize.Height;
            ImageCanvas.Width = e.NewSize.Width;
            // Clearing this stops ReflectBMPImageOnCanvas from capturing CanvasWidth and
            // CanvasHeight on later renders.
            IsImageSizeChanged = false;
            // 等倍では無い場合はサイズ変更の必要性がないので、変更するロジックに実施しない。
            if (CurrentMagnification != 1f)
            {
                return;
            }
            // Only a changed dimension is copied, so a height-only change keeps the recorded
            // width.
            if (e.WidthChanged)
            {
                ImageEqualTimesWidth = e.NewSize.Width;
            }
            if (e.HeightChanged)
            {
                ImageEqualTimesHeight = e.NewSize.Height;
            }
        }

        /// <summary>
        /// 用紙を画面にフィットさせる表示を行います
        /// </summary>
        public void OnFitFullPageSizeEvent()
        {
            // Entering fit mode clears IsFitFullPageSize and sets IsActualSize. It then renders
            // with the -2 marker, so ReflectBMPImageOnCanvas computes the real ratio from the
            // viewport.
            IsFitFullPageSize = false;
            IsActualSize = true;
            CurrentMagnification = MagnificationFitFullPage;
            ReflectBMPImageOnCanvas(CurrentPage, CurrentMagnification);
        }

        /// <summary>
        /// 画面実際のサイズで表示を行います。
        /// </summary>
        public void OnActualSizeEvent()
        {
            ReflectActualSize();
        }

        /// <summary>
        ///  実際のサイズで表示を行います。
        /// </summary>
        /// <returns></returns>
        private bool ReflectActualSize()
        {
            // The reverse of the fit switch: the flags flip and the magnification returns to
            // exactly 1, which lets ImageSizeChanged record the 100% size. The render result is
            // returned so Open can report a failure.
            IsFitFullPageSize = true;
            IsActualSize = false;
            CurrentMagnification = 1f;
            return ReflectBMPImageOnCanvas(CurrentPage, CurrentMagnification);
        }
        #endregion

        #region PDF制御メソッド
        /// <summary>
        /// 指定したPDFファイルパスのファイルを開きます
        /// （パスワード付PDFファイルの場合はInvalidPasswordを返却します）
        /// </summary>
        /// <param name="filePath">開くPDFファイルパス</param>
        /// <returns>開いた結果を格納するCommonStatus値</returns>
        public CommonConstStatusCode.PDFOpenResult Open(string filePath, string password)
        {
            // The main undo manager is paused for the whole open, so the state changes below are
            // not recorded. The finally block sets it back to false, not to its earlier value.
            UndoRedoManager.Instance.IsPause = true;
            try
            {
                // SkyViewControlクラスを初期化する
                SkyViewCOMLib.SkyViewControl newSkyViewControl;
                // A new control is opened first and the current one is left untouched until this
                // succeeds. A wrong password or unreadable file therefore throws before any state
                // changes.
                newSkyViewControl = 
                    (SkyViewCOMLib.SkyViewControl)Activator.CreateInstance(
                        Type.GetTypeFromCLSID(new Guid("E6BAEA74-0C70-44DE-8278-31279D806CFA"))
                    );
                newSkyViewControl.Open(filePath, password, SkyViewControlOpenModeAuto);
                newSkyViewControl.RenderingFormFieldType = 0;
                // PageNum takes the new document's count before Close runs, because Close removes
                // form pages numbered above PageNum. For example, a form with pages 1 to 5 opened
                // onto a 3-page PDF loses pages 4 and 5.
                PageNum = newSkyViewControl.NumPages;
                Close();

                #region PDFファイルを開く為の処理
                // From here the new control is the one Pdf2Image and GetPageInfo use.
                _SkyViewControl = newSkyViewControl;
                IsOpen = true;
                OpenFilePath = filePath;
                // ReflectActualSize then renders page 1 at magnification 1. Its false result, such
                // as a failed conversion, becomes OtherError while the file stays marked open.
                CurrentPage = 1;
                if (!ReflectActualSize())
                {
                    return CommonConstStatusCode.PDFOpenResult.OtherError;
                }
                #endregion
                return CommonConstStatusCode.PDFOpenResult.Success;
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                #region パスワードが無効（invalid）の場合
                // Only the invalid-password error code maps to InvalidPassword and any other COM
                // error falls through to OtherError. Exceptions of other types propagate after the
                // finally block has run.
                if (ex.ErrorCode == (int)SkyViewControlErrorInvalidPassword)
                {
                    return CommonConstStatusCode.PDFOpenResult.InvalidPassword;
                }
                #endregion
            }
            finally
            {
                UndoRedoManager.Instance.IsPause = false;
            }
            return CommonConstStatusCode.PDFOpenResult.OtherError;
        }
        /// <summary>
        /// The cleanup below runs only when a document was open, but the page, open flag and path
        /// are reset in every case.
        /// </summary>
        private void Close()
        {
            #region 閉じられない場合を考慮し、かつ表示する情報を削除する
            if (IsOpen)
            {
                // The page numbers are collected into an array first and removed afterwards, so
                // the page collection is not changed while it is enumerated.
                int[] keyArray = CommonDataManager.Instance.InputFormInfo.PageInfos
                    .Where(x => x.Page > PageNum).ToArray()
                    .Select(i => i.Page).ToArray();

                foreach (int key in keyArray)
                {
                    CommonDataManager.Instance.InputFormInfo.RemovePage(key);
                }
                // Both undo histories are cleared, field naming restarts from a fresh instance and
                // any pending cut is dropped.
                UndoRedoManager.Instance.Clear();
                UndoRedoManager.MobileLayoutInstance.Clear();
                XMLNameManager.Instance.Init();
                CopyManager.Instance.ClearCutControl();
                try
                {
                    // A COM error while closing the old control is ignored, so the reset below
                    // still happens.
                    _SkyViewControl.Close();
                }
                catch (System.Runtime.InteropServices.COMException)
                {
                }
            }
            CurrentPage = 0;
            IsOpen = false;
            OpenFilePath = "";
            #endregion
        }

        /// <summary>
        /// リファレンスPDF情報を取得する
        /// </summary>
        /// <param name="referencePath"></param>
        /// <param name="isPasswordPDF"></param>
        /// <param name="maxPageNum"></param>
        /// <returns></returns>
        public bool GetReferencePDFFileInfo(string referencePath
            , out bool isPasswordPDF, out int maxPageNum)
        {
            // The out values start at false and 0, which is what the caller sees for an empty path
            // or a failure.
            isPasswordPDF = false;
            maxPageNum = 0;
            if (string.IsNullOrEmpty(referencePath)) 
            { 
                return false;
            }
            UndoRedoManager.Instance.IsPause = true;
            try
            {
                SkyViewCOMLib.SkyViewControl referenceControl;
                // A separate, temporary control reads the page count without touching the open
                // document. Opening with an empty password makes a protected file raise the
                // invalid-password error.
                referenceControl =
                    (SkyViewCOMLib.SkyViewControl)Activator.CreateInstance(
                        Type.GetTypeFromCLSID(new Guid("E6BAEA74-0C70-44DE-8278-31279D806CFA"))
                    );
                referenceControl.Open(referencePath, "", SkyViewControlOpenModeAuto);
                maxPageNum = referenceControl.NumPages;
                referenceControl.Close();
                return true;
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                // A password-protected file counts as success with isPasswordPDF true and
                // maxPageNum left at 0; any other COM error returns false.
                if (ex.ErrorCode == (int)SkyViewControlErrorInvalidPassword)
                {
                    isPasswordPDF = true;
                    return true;
                }
            }
            finally
            {
                UndoRedoManager.Instance.IsPause = false;
            }
            return false;
        }

        /// <summary>
        /// 指定した拡大率でPDFファイルを表示する
        /// </summary>
        /// <param name="magnification">拡大率</param>
        /// <returns>表示の可否</returns>
        public bool UpdateMagnification(float magnification)
        {
            // Renders the current page at the requested ratio, which may be the -2 fit marker; the
            // mode flags are not changed here.
            return ReflectBMPImageOnCanvas(CurrentPage, magnification);
        }

        /// <summary>
        /// 指定したページ番号のイメージの表示を行う
        /// </summary>
        /// <param name="page">PDFページ番号</param>
        /// <returns>表示の可否</returns>
        public bool UpdatePageNum(int page)
        {
            return ReflectBMPImageOnCanvas(page, CurrentMagnification);
        }

        /// <summary>
        /// 現在の拡大率で、先頭のページの表示を行う
        /// </summary>
        /// <returns>表示の可否</returns>
        public bool ReflectBMPImageFirstPageOnCanvas()
        {
            return ReflectBMPImageOnCanvas(1, CurrentMagnification);
        }

        /// <summary>
        /// 指定したページ番号の1ページ前のPDFイメージを表示する
        /// </summary>
        public bool ReflectBMPImagePrevPageOnCanvas()
        {
            int prevPage = CurrentPage - 1;
            if (prevPage <= 0)
            {
                // At page 1 there is no earlier page. The result is true when a document is open,
                // so callers see no failure, and false otherwise.
                return IsOpen;
            }
            return ReflectBMPImageOnCanvas(prevPage, CurrentMagnification);
        }

        /// <summary>
        /// 指定したページ番号の1ページ後のPDFイメージを表示する
        /// </summary>
        public bool ReflectBMPImageNextPageOnCanvas()
        {
            int nextPage = CurrentPage + 1;
            if (nextPage > PageNum)
            {
                // Past PageNum there is no later page; as with the previous page, the open state
                // is returned without rendering.
                return IsOpen;
            }
            return ReflectBMPImageOnCanvas(nextPage, CurrentMagnification);
        }

        /// <summary>
        /// 指定したページ番号の最終ページのPDFイメージを表示する
        /// </summary>
        public bool ReflectBMPImageLastPageOnCanvas()
        {
            // With no document open PageNum is 0, and IsEnablePageParam rejects it.
            return ReflectBMPImageOnCanvas(PageNum, CurrentMagnification);
        }

        /// <summary>
        /// SkyViewで出力したバイナリ配列をBitmapとして画面に描画する
        /// </summary>
        /// <param name="page">指定ページ番号</param>
        /// <param name="mag">指定拡大率</param>
        public bool ReflectBMPImageOnCanvas(int page, float mag)
        {
            // The page shown before this call decides below whether the scroll position must be
            // reset.
            int beforePage = CurrentPage;
            // A closed document, an out-of-range magnification or a page outside 1 to PageNum
            // returns false with nothing changed.
            bool result = IsEnablePageParam(page, mag);
            if (!result) return result;

            #region 表示ページ番号の調整
            // After validation the page lies in 1 to PageNum, so the clamps do not move it. The
            // flags only record whether the first or last page is showing: page 3 of 3 gives false
            // and true.
            IsShowFirstPage = !(page > 1);
            if (IsShowFirstPage) { page = 1; }
            IsShowLastPage = !(page < PageNum);
            if (IsShowLastPage) { page = PageNum; }


            // コントロールデータと同じ拡大率の場合は比率同じなので、コントロールの位置移動を行わない。
            if (mag != CurrentMagnification)
            {
                // In fit mode this stores the -2 marker, not the computed ratio.
                CurrentMagnification = mag;
            }
            #endregion

            #region 現在のフォーカス解除を行う
            CommonDataManager.Instance.IsTabOrderToggleDisplay = false;
            #endregion

            // The viewport size minus 45 is the area a fitted page must fit into. ScrollImage is
            // read without a null check, so it must be assigned before any render.
            int preventionDistance = 45;
            double fullSizeWidth = ScrollImage.ActualWidth - preventionDistance;
            double fullSizeHeight = ScrollImage.ActualHeight - preventionDistance;
            float displayMag = mag;
            Image fitfullpageImage;

            #region 現在開いている比率から再度PDFのイメージを作成し直す（拡大率・比率調節が必要）
            // FitFull_Page時は拡大率100%でイメージを作成し、その大きさから拡大率を求める
            if (mag == MagnificationFitFullPage)
            {
                // Fit mode renders the page once at 100% only to measure it, then again below at
                // the computed ratio. For example, an 800 by 600 area and a 1000 by 1500 page give
                // ratios 0.8 and 0.4, and the smaller, 0.4, is used.
                fitfullpageImage = Pdf2Image(page, 1f);
                if (fitfullpageImage == null) return false;
                // FitFull_Page時の拡大率はPDFの大きさと画面の大きさで変動するのでここで計算させる
                displayMag = GetFittFullMagnification(fitfullpageImage.Source, fullSizeWidth, fullSizeHeight);
                // ScrollのFitFullPage用拡大率も同じのを設定させる
                CurrentFitFullMagnification = displayMag;
            }
            #endregion

            #region ImageボックスをCanvasから削除し、新しいイメージを作成しCanvasに追加する
            // 表示中のPDF情報の画像をCanvasから削除する
            if (_Image != null)
            {
                // The old image is removed before the new one is rendered, so a failed render
                // below leaves the canvas without an image while CurrentPage already holds the new
                // page.
                ImageCanvas?.Children.Remove(_Image);
                _Image = null ;
            }
            // This goes through the undo-aware setter with its re-render callback.
            CurrentPage = page;

            Image returnImage = Pdf2Image(page, displayMag);
            if (returnImage == null) return false;

            // Fitted images take a fixed size from the bitmap source and the canvas is matched
            // directly. At other zooms ImageSizeChanged is attached, so the canvas follows the
            // image once layout sizes it.
            _Image = returnImage;
            // FitFull_Page時の画像サイズはPDFの大きさと画面の大きさで比率が変わるので、
            // Changedのイベントを入れずに拡大率から計算された大きさを一律で設定させる
            if (mag == MagnificationFitFullPage)
            {
                _Image.Width = returnImage.Source.Width;
                _Image.Height = returnImage.Source.Height;
                // Canvasの大きさを決定する単位としてPictureSourceのサイズを使用する
                ImageCanvas.Width = returnImage.Source.Width;
                ImageCanvas.Height = returnImage.Source.Height;
            }
            else
            {
                // 新たに作成した_Imageにイベントを登録する。
                _Image.SizeChanged
                    += new SizeChangedEventHandler(ImageSizeChanged);
            }

            // サイズ変更前であればCanvasの大きさを保持する
            if (IsImageSizeChanged && ImageCanvas != null)
            {
                // IsImageSizeChanged stays true until the first SizeChanged, so the canvas size is
                // captured on every render until then.
                CanvasWidth = ImageCanvas.ActualWidth;
                CanvasHeight = ImageCanvas.ActualHeight;
            }
            ImageCanvas?.Children.Add(_Image);
            #endregion

            #region 表示していたページが変わっていた場合はスクロール値の初期化を行う
            // Only a real page change shows the general property tab and scrolls back to the top
            // left; zooming keeps the scroll position.
            if (beforePage != page)
            {
                CommonDataManager.Instance.BaseControlXMLSettings.ShowGeneralPropertyTab();
                ScrollImage.ScrollToHorizontalOffset(0);
                ScrollImage.ScrollToVerticalOffset(0);
            }
            #endregion

            #region PDF拡大率に合わせてコントロールの拡大縮小を行う
            // Form controls are scaled by displayMag, which in fit mode is the computed ratio
            // rather than the -2 marker.
            CommonDataManager.Instance.ReflectAllControlScall(displayMag);
            #endregion

            return true;
        }

        /// <summary>
        /// SkyViewControlのPDF⇒ImageOCXを使用してPDFをraw画像に変更
        /// Bitmap画像に変換するメソッド
        /// </summary>
        /// <param name="page">ページ番号</param>
        /// <param name="mag">拡大率</param>
        private Image Pdf2Image(int page, float mag)
        {
            // Any failure, including a non-zero status from the conversion, gives null, which
            // every caller treats as a failed render.
            try
            {
                // The conversion key is set before each conversion.
                _SkyViewControl.SetPdf2ImageSecurity("<PDF2IMAGE_SECURITY_KEY>");
                System.Array returnImage;
                // Requests BMP-format bytes for the page at the given ratio; any status other than
                // 0 means no image.
                int result = _SkyViewControl.Pdf2ImageStream(out returnImage, page, mag, Pdf2ImageStreamFormatBMP);
                if (result != 0) return null;

                ImageSource src = Array2ImageSource(returnImage);
                if (src == null) return null;

                // Aliased edges and nearest-neighbour scaling keep rendered pixels sharp instead
                // of smoothed when WPF scales the image.
                Image image = new Image
                {
                    Source = src
                };
                // エッジをエイリアス表示にする
                RenderOptions.SetEdgeMode(image, EdgeMode.Aliased);
                // 最近傍補間でスケーリングする
                RenderOptions.SetBitmapScalingMode(image,
                    BitmapScalingMode.NearestNeighbor
                );
                return image;
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 表示可能なページ番号・拡大率であるかを判定する
        /// </summary>
        private bool IsEnablePageParam(int page, float mag)
        {
            // PDFを開いていなければ制御できないので表示を行わない。
            if (!IsOpen) return false;

            // 許容拡大率が設計値以下の範囲外であれば対応できないので表示を行わない。
            if(!CheckMagnification(mag)) return false;

            // 0ページを見ることはないので表示を行わない。
            if (page < 1) return false;

            // PDF保持ページ上限値より表示ページが大きいことはないので表示を行わない。
            if (page > PageNum) return false;

            return true;
        }

        #region 存在チェック
        /// <summary>
        /// 設計書とロジック上で対応している拡大率が許容範囲であるか保証できない可能性があるため、妥当な値であることをチェックする
        /// </summary>
        private bool CheckMagnification(float mag)
        {
            // Accepts any value in the inclusive MinPDFMagnification to MaxPDFMagnification range,
            // plus exactly the -2 fit marker.
            return (CommonConstants.MinPDFMagnification <= mag && mag <= CommonConstants.MaxPDFMagnification)
                || (mag == MagnificationFitFullPage);
        }

        /// <summary>
        /// PDF出力の画像の横幅・縦幅と表示領域の大きさの比率から、
        /// ページ全体が収まる拡大率を求める。
        /// </summary>
        private float GetFittFullMagnification(ImageSource imageSource, double fullSizeWidth, double fullSizeHeight)
        {
            // Each ratio scales one side of the page to the available area; the smaller ratio is
            // returned so that both sides fit.
            float widthMag = (float)(fullSizeWidth / imageSource.Width);
            float heifhtMag = (float)(fullSizeHeight / imageSource.Height);
            return widthMag < heifhtMag ? widthMag : heifhtMag;
        }
        #endregion


        /// <summary>
        /// Array型 => Bitmap 型への変換を行います。
        /// SkyViewControlのPDF⇒ImageOCXの返却値がArray型のRaw画像変換する
        /// </summary>
        /// <param name="array"></param>
        /// <returns></returns>
        private ImageSource Array2ImageSource(System.Array array)
        {
            // Only a byte array is accepted; any other array type, or null, yields null.
            if (!(array is byte[])) { return null; }
            try
            {
                byte[] data = array as byte[];

                // BitmapImage decodes the bytes from a memory stream, and any decoding exception
                // is caught and turned into null.
                var img = new System.Windows.Media.Imaging.BitmapImage();
                var stream = new System.IO.MemoryStream(data);

                img.BeginInit();
                img.StreamSource = stream;
                img.EndInit();

                return img;

            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// ページ情報を取得します
        /// </summary>
        /// <param name="pageNo"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        public bool GetPageInfo(int pageNo, out double width, out double height)
        {
            // Width and height stay 0 and the result stays false when no document is open or when
            // the COM call throws.
            bool result = false;
            height = 0;
            width = 0;
            try
            {
                if (IsOpen)
                {
                    // A page-info COM object is created on each call, and GetPageInfo fills it
                    // with the page's width and height.
                    SkyViewCOMLib.SPPage sPPage = (SkyViewCOMLib.SPPage)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("25B17392-B3ED-4D6F-97B7-24FD08391191")));
                    _SkyViewControl.GetPageInfo(pageNo, sPPage);
                    height = sPPage.height;
                    width = sPPage.width;
                    result = true;
                }
            }
            catch
            {
                // 初期化完了する前にこの処理が実施される場合があるのでCatchを行う
            }
            return result;
        }
        #endregion
    }
}
