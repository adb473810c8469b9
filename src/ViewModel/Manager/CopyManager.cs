/*
 * Keeps one shared clipboard of cloned form controls for the designer and places copies of them
 * back on the canvas. Copy and Cut clone the selected controls into a private list through
 * ControlCopy, which rebuilds each element by reflection and deep-copies its XMLCommonProfile data
 * context; Cut then deletes the originals. Paste, PasteWithCenterCanvas, PasteMouseDragPosition
 * and Replication all follow one pattern: check the page control limit, clone the first item as a
 * probe to find a free spot, turn that spot into a pixel offset, check that the other items can
 * move by that offset, then clone and add every item. IsCopyable follows the selection count
 * through a collection-changed handler, and IsPasteable becomes true once something has been
 * copied.
 */
using CYBETO.FormDesigner.Common.Const;
using CYBETO.FormDesigner.Common.Utils;
using CYBETO.FormDesigner.Common.Helper;
using CYBETO.FormDesigner.Model.InputFormProfiles;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Specialized;
using System.Linq;
using CYBETO.FormDesigner.View.Message;
using System;
using System.Reflection;

namespace CYBETO.FormDesigner.ViewModel.Manager
{
    /// <summary>
    /// コピー管理クラス
    /// </summary>
    public sealed class CopyManager : NotificationPropertyBase
    {
        /// <summary>
        /// インスタンス
        /// </summary>
        private static CopyManager _Instance = new CopyManager();

        /// <summary>
        /// コピー管理クラスインスタンス取得
        /// </summary>
        public static CopyManager Instance
        {
            // Returns the object created by the static initializer, or the one most recently
            // assigned by Init.
            get { return _Instance; }
        }

        /// <summary>
        /// コピー内容
        /// </summary>
        private readonly List<FrameworkElement> _CopyContents;

        /// <summary>
        /// 貼り付け可能フラグ
        /// </summary>
        private bool _IsPasteable;

        /// <summary>
        /// マウスクリックで貼り付けられたフラグ
        /// </summary>
        public bool IsPastedWithMouse;
        /// <summary>
        /// コピー可能フラグ
        /// </summary>
        private bool _IsCopyable;

        /// <summary>
        /// ScrollベーOffset横表示オフセット
        /// </summary>
        private double _ScrollOffsetWidth;

        /// <summary>
        /// ScrollベーOffset縦表示オフセット
        /// </summary>
        private double _ScrollOffsetHeight;

        /// <summary>
        /// 切り取りフラグ
        /// </summary>
        private bool _IsCutControls = false;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        private CopyManager()
        {
            // The list is created once here; ClearCopyStatus empties it rather than replacing it.
            _CopyContents = new List<FrameworkElement>();
            _IsCutControls = false;

            // Subscribing in the constructor keeps IsCopyable in step with the selection from the
            // start, so Copy, Cut and Replication can use it as their guard.
            CommonDataManager.Instance.AddSelectedControlsCollectionChanged(SelectedControlsChanged);
        }

        /// <summary>
        /// init
        /// </summary>
        public void Init()
        {
            // Assigns a fresh object with an empty clipboard and false flags to the shared field,
            // and later reads of Instance return that object.
            _Instance = new CopyManager();
        }

        /// <summary>
        /// SelectedControls変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectedControlsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {

            // Only the count matters: any non-empty selection enables copying, and an empty one
            // disables it.
            if (CommonDataManager.Instance.ReadOnlySelectedControls.Count > 0)
            {
                IsCopyable = true;
            }
            else
            {
                IsCopyable = false;
            }
        }

        /// <summary>
        /// 貼り付け可能フラグ
        /// </summary>
        public bool IsPasteable
        {
            get { return _IsPasteable; }
            // The setter goes through SetProperty of the notification base class instead of
            // assigning the field directly, so bindings can observe the change.
            set { SetProperty(ref _IsPasteable, value); }
        }

        /// <summary>
        /// コピー可能フラグ
        /// </summary>
        public bool IsCopyable
        {
            get { return _IsCopyable; }
            set { SetProperty(ref _IsCopyable, value); }
        }

        /// <summary>
        /// ScrollベーOffset横表示オフセット
        /// </summary>
        public double ScrollOffsetWidth
        {
            // This is the horizontal scroll position of the view, set from outside this class, and
            // GetDisplayCenterLeft uses it to find the visible center.
            get { return _ScrollOffsetWidth; }
            set { SetProperty(ref _ScrollOffsetWidth, value); }
        }

        /// <summary>
        /// ScrollベーOffset縦表示オフセット
        /// </summary>
        public double ScrollOffsetHeight
        {
            get { return _ScrollOffsetHeight; }
            set { SetProperty(ref _ScrollOffsetHeight, value); }
        }

        #region コピー
        /// <summary>
        /// 切り取る
        /// </summary>
        public void Cut()
        {
            if (IsCopyable == false)
            {
                return;
            }

            // Copy refills the clipboard first. If nothing was copied, for example because every
            // selected item was an empty radio choice, IsPasteable stays false and the originals
            // are not deleted.
            Copy();

            if (IsPasteable)
            {
                CommonDataManager.Instance.DeleteSelectedControls();
                // Marks the clipboard as a cut, so the next successful Paste or drag paste calls
                // ClearCutControl and the cut contents can be pasted only once.
                _IsCutControls = true;
            }
        }

        /// <summary>
        /// コピー
        /// </summary>
        public void Copy()
        {
            if (IsCopyable == false)
            {
                return;
            }

            // コピー内容クリア
            ClearCopyStatus();

            // Every selected control is cloned now, so later edits to the originals do not change
            // what gets pasted, and a new copy replaces any earlier clipboard, including a pending
            // cut.
            foreach (var item in CommonDataManager.Instance.ReadOnlySelectedControls)
            {
                // Radio choices whose DisplayValue is null or empty are left out of the copy.
                if (item.DataContext is XMLRadioChoice && string.IsNullOrEmpty((item.DataContext as XMLRadioChoice).DisplayValue))
                {
                    continue;
                }
                var copy = ControlCopy(item);
                _CopyContents.Add(copy);
            }

            // ClearCopyStatus has already reset IsPasteable to false, so it is raised only when at
            // least one element was stored.
            if (_CopyContents.Count > 0)
            {
                IsPasteable = true;
            }
        }

        /// <summary>
        /// 複製（名前変更する）
        /// </summary>
        public void Replication()
        {
            if (IsCopyable == false)
            {
                return;
            }

            // コピー内容クリア

            ClearCopyStatus();
            // Replication clones the selection into a local list and adds the copies at once; the
            // shared clipboard is only emptied by ClearCopyStatus and is not refilled.
            List<FrameworkElement> allControlList = new List<FrameworkElement>();

            foreach (var item in CommonDataManager.Instance.ReadOnlySelectedControls)
            {
                if (item.DataContext is XMLRadioChoice && string.IsNullOrEmpty((item.DataContext as XMLRadioChoice).DisplayValue))
                {
                    continue;
                }
                var copy = ControlCopy(item);
                allControlList.Add(copy);
            }

            int checkControlNum = 1;

            // Worked example: with 45 controls on the page, 10 selected and a limit of 50, the sum
            // 55 exceeds the limit, so the error is shown and nothing is added.
            if (CommonDataManager.Instance.CurrentPageControlsNum + allControlList.Count > CommonConstants.MaxControlCountOnPage)
            {
                checkControlNum = 0;
            }

            // A value of 0 means the limit would be exceeded. No other case exists, so a value of
            // 1 falls through to the placement steps.
            switch (checkControlNum)
            {
                case 0:
                    Error.ShowPasteIsNotAllowedAfterLimitExceed();
                    return;
            }

            if (allControlList.Count <= 0)
            {
                return;
            }

            // The first item is cloned again as a probe, which is used only to measure and to find
            // a free point and is never added.
            var contentControl = ControlCopy(allControlList[0]);
            var baseXml = contentControl?.DataContext as XMLCommonProfile;
            if (baseXml == null)
            {
                return;
            }

            // The probe's target is 10 points right of and below the source's point position,
            // scaled by the source's magnification and then converted to pixels.
            var left = UnitConversionUtils.PointToPixel((baseXml.GetPointSX() + 10d) * baseXml.GetMagnification());
            var top = UnitConversionUtils.PointToPixel((baseXml.GetPointSY() + 10d) * baseXml.GetMagnification());
            // Scaling the probe to the current PDF magnification gives it the size it will have on
            // screen, and the overlap search needs that size.
            CommonDataManager.Instance.ReflectControlScall(contentControl, PDFFileManager.Instance.GetMagnification());
            // The search moves from the target toward the lower right for a place where the probe
            // fits. A null result means no place exists, and the whole operation stops with an
            // error.
            var nearestPoint = CommonDataManager.Instance.CalcAddControlOnCanvasNotOverlapPoint(contentControl, new Point(left, top), CommonConstants.PasteDirectionType.LowerRight);

            if (!nearestPoint.HasValue)
            {
                Error.ShowPasteIsNotAllowed();
                return;
            }

            // In Replication the offset is used only to test whether the other items could move by
            // the same amount; the placement loop below works out each item's position separately.
            var dX = (nearestPoint.Value.X - baseXml.GetPixelSX());
            var dY = (nearestPoint.Value.Y - baseXml.GetPixelSY());

            // The loop starts at 1 because index 0 is the probe's source. Only text boxes, list
            // boxes, combo boxes, view boxes and buttons are tested, and one failure aborts before
            // anything changes.
            for (var i = 1; i < allControlList.Count; i++)
            {
                if (allControlList[i] is TextBox || allControlList[i] is ListBox || allControlList[i] is ComboBox || allControlList[i] is Viewbox || allControlList[i] is Viewbox || allControlList[i] is Button)
                {
                    if (!CommonDataManager.Instance.IsMoveAbleControls(dX, dY, allControlList[i]))
                    {
                        Error.ShowPasteIsNotAllowed();
                        return;
                    }
                }
            }

            // The selection is cleared so that the copies added below, each passed to
            // UpdateSelectedControls with true, replace it.
            CommonDataManager.Instance.ClearSelectedControls();
            // Accumulation mode stays on while the copies are added and is switched off after the
            // loop, so their undo entries are gathered in that mode.
            UndoRedoManager.Instance.IsAccumulationMode = true;

            foreach (var item in allControlList)
            {
                // Each list element is cloned once more, so the control added is a fresh copy and
                // not the list element itself.
                var copy = ControlCopy(item);
                var currBaseXml = copy.DataContext as XMLCommonProfile;

                if (currBaseXml == null)
                    continue;

                // This applies the same 10-point shift as the probe, but from this item's own
                // position, and AddControlOnCanvasNotOverlap may still move the copy to avoid
                // overlap.
                double beforepointsX = UnitConversionUtils.PointToPixel((currBaseXml.GetPointSX() + 10d) * currBaseXml.GetMagnification());
                double beforepointsY = UnitConversionUtils.PointToPixel((currBaseXml.GetPointSY() + 10d) * currBaseXml.GetMagnification());
                var beforePoint = new Point(0, 0);
                // The pixel position is converted back to points at the current PDF magnification,
                // and the result is registered for undo/redo before the control is added.
                beforePoint.X = UnitConversionUtils.PixelToPoint((beforepointsX) / (PDFFileManager.Instance.GetMagnification()));
                beforePoint.Y = UnitConversionUtils.PixelToPoint((beforepointsY) / (PDFFileManager.Instance.GetMagnification()));
                currBaseXml.RegistUndoRedoPointPosition(PDFFileManager.Instance.GetMagnification, beforePoint, copy);
                CommonDataManager.Instance.AddControlOnCanvasNotOverlap(copy, new Point(beforepointsX, beforepointsY),
                    CommonConstants.PasteDirectionType.LowerRight, true);

                currBaseXml.NewFieldName = "";
                CommonDataManager.Instance.UpdateSelectedControls(copy, true);
            }

            UndoRedoManager.Instance.IsAccumulationMode = false;
        }

        /// <summary>
        /// 画面20100の中央に貼り付ける
        /// </summary>
        public void PasteWithCenterCanvas()
        {
            // An empty clipboard does nothing, because both the measuring and the Paste call need
            // a first element.
            if (_CopyContents.Count <= 0)
            {
                return;
            }

            // Both axes use the same pair of 10-point margins, and the center helpers set them to
            // zero when the view cannot scroll on that axis.
            decimal paddingLeft =
                (decimal)
                    UnitConversionUtils.PointToPixel(10);
            decimal paddingRight =(decimal)
                UnitConversionUtils.PointToPixel(10);

            decimal centerTop = GetDisplayCenterTop(paddingLeft, paddingRight);
            decimal centerLeft =  GetDisplayCenterLeft(paddingLeft, paddingRight);

            // コピー対象のコントロールのサイズを取得する
            var control = _CopyContents[0];
            // The first clipboard element is scaled to the current magnification so that its
            // ActualHeight and ActualWidth match what will be drawn.
            CommonDataManager.Instance.ReflectControlScall(control, PDFFileManager.Instance.GetMagnification());
            
            // Worked example: a visible center top of 400 and a control height of 100 give a top
            // of 350, and a negative result is clamped to 0. Passing true to Paste makes it use
            // these coordinates.
            decimal top = CalcCenterPos(centerTop, (decimal)control.ActualHeight);
            decimal left = CalcCenterPos(centerLeft, (decimal)control.ActualWidth);

            // 計算した中央の座標に貼り付ける
            Paste((double)left, (double)top,true);
        }
        

        /// <summary>
        /// マウスドラッグして貼り付け
        /// </summary>
        /// <param name="point">Mouse位置</param>
        public void PasteMouseDragPosition(Point point)
        {
            var checkControlNum = 1;

            // The limit is checked before the empty check; with an empty clipboard the sum is just
            // the number of controls on the page.
            if ((CommonDataManager.Instance.CurrentPageControlsNum + _CopyContents.Count) > CommonConstants.MaxControlCountOnPage)
            {
                checkControlNum = 0;
            }

            switch (checkControlNum)
            {
                case 0:
                    Error.ShowPasteIsNotAllowedAfterLimitExceed();
                    return;
            }

            if (_CopyContents.Count <= 0)
            {
                return;
            }
            
            // IsPasteable is false after ClearCutControl, which blocks a second paste of cut
            // contents while the list still holds them.
            if (IsPasteable == false || _CopyContents.Count <= 0)
            {
                return;
            }

            // 最初の1つの貼り付けが
            // 存在しないので生成
            var contentControl = ControlCopy(_CopyContents[0]);
            var baseXml = contentControl?.DataContext as XMLCommonProfile;
            if (baseXml == null)
            {
                return;
            }
            CommonDataManager.Instance.ReflectControlScall(contentControl, PDFFileManager.Instance.GetMagnification());

            // A drop point past the right or bottom edge is pulled back so the probe ends at the
            // canvas edge. Example: canvas width 800, probe width 120 and X 850 give 680. A point
            // inside the canvas is kept as it is.
            if ((point.X) > CommonDataManager.Instance.ControlCanvas.ActualWidth)
            {
                point.X = CommonDataManager.Instance.ControlCanvas.ActualWidth - contentControl.ActualWidth;
            }
            if (point.Y > CommonDataManager.Instance.ControlCanvas.ActualHeight)
            {
                point.Y = CommonDataManager.Instance.ControlCanvas.ActualHeight - contentControl.ActualHeight;
            }

            var nearestPoint = CommonDataManager.Instance.CalcAddControlOnCanvasNotOverlapPoint(contentControl, new Point(point.X, point.Y), CommonConstants.PasteDirectionType.LowerRight);

            if (!nearestPoint.HasValue)
            {
                Error.ShowPasteIsNotAllowed();
                return;
            }

            // Worked example: a source at pixel (200,150) with a free point at (230,180) gives
            // dX=30 and dY=30, so an item at (300,400) is placed at (330,430).
            double dX = (nearestPoint.Value.X - baseXml.GetPixelSX());
            double dY = (nearestPoint.Value.Y - baseXml.GetPixelSY());

            for (var i = 1; i < _CopyContents.Count; i++)
            {
                if (_CopyContents[i] is TextBox || _CopyContents[i] is ListBox || _CopyContents[i] is ComboBox || _CopyContents[i] is Viewbox || _CopyContents[i] is Viewbox || _CopyContents[i] is Button)
                {
                    if (!CommonDataManager.Instance.IsMoveAbleControls(dX, dY, _CopyContents[i]))
                    {
                        Error.ShowPasteIsNotAllowed();
                        return;
                    }
                }
            }

            UndoRedoManager.Instance.IsAccumulationMode = true;

            CommonDataManager.Instance.ClearSelectedControls();

            foreach (var item in _CopyContents)
            {
                var copy = ControlCopy(item);
                var currBaseXml = copy?.DataContext as XMLCommonProfile;
                if (currBaseXml != null)
                {
                    CommonDataManager.Instance.ReflectControlScall(copy, PDFFileManager.Instance.GetMagnification());
                    // Every item keeps its own pixel position plus the shared offset, so the group
                    // moves as a block; unlike Paste, no undo position is registered here.
                    Point pastePoint = new Point(currBaseXml.GetPixelSX() + dX, currBaseXml.GetPixelSY() + dY);
                    CommonDataManager.Instance.AddControlOnCanvasNotOverlap(copy, pastePoint,
                        CommonConstants.PasteDirectionType.LowerRight, true);
                    currBaseXml.NewFieldName = "";
                    // This sets the public flag on the shared instance for other code to read;
                    // nothing in this class resets it.
                    Instance.IsPastedWithMouse = true;
                    CommonDataManager.Instance.UpdateSelectedControls(copy, true);
                }
            }
            
            UndoRedoManager.Instance.IsAccumulationMode = false;
            if (_IsCutControls)
            {
                ClearCutControl();
            }

            // The clipboard is emptied after a drag paste, whereas Paste keeps the contents for
            // further pastes.
            ClearCopyStatus();
        }
        /// <summary>
        /// 中央の座標
        /// </summary>
        /// <param name="displayPos"></param>
        /// <param name="displaySize"></param>
        /// <returns></returns>
        private decimal CalcCenterPos(decimal displayPos, decimal displaySize)
        {
            // This centers a span of the given size on displayPos and clamps it to 0. Example: a
            // center of 300 and a size of 100 give 250; a center of 30 gives -20, which becomes 0.
            decimal calcedPos = displayPos - (displaySize / 2);

            if (calcedPos < 0)
            {
                calcedPos = 0;
            }

            return calcedPos;
        }

        /// <summary>
        /// 上下パディング中央位置
        /// </summary>
        /// <param name="paddingTop"></param>
        /// <param name="paddingBottom"></param>
        /// <returns></returns>
        private decimal GetDisplayCenterTop(decimal paddingTop, decimal paddingBottom)
        {
            // allSize is the full canvas height and scrollableSize is how far the viewer can
            // scroll, so the visible height is derived as allSize minus scrollableSize plus both
            // paddings.
            decimal allSize = (decimal)CommonDataManager.Instance.ControlCanvas.ActualHeight;
            decimal scrollableSize = (decimal)PDFFileManager.Instance.ScrollImage.ScrollableHeight;

            // When the view cannot scroll, the paddings are zeroed, so displaySize equals allSize
            // and an offset of 0 returns half the canvas.
            if (scrollableSize <= 0)
            {
                paddingTop = 0;
                paddingBottom = 0;
            }

            // Worked example: canvas 2000, scrollable 1500 and paddings of 10 each give a display
            // of 520 and a half of 260. An offset of 5 returns 260, an offset of 1495 returns
            // 1740, and an offset of 700 returns 960.
            decimal displaySize = allSize - (scrollableSize - (paddingTop + paddingBottom));
            decimal maxValue = displaySize / 2;

            if ((decimal)ScrollOffsetHeight <= paddingTop)
            {
                //上部分
                return maxValue;
            }
            if (scrollableSize - (decimal)ScrollOffsetHeight <= paddingBottom)
            {
                // 下パディング
                return (allSize - displaySize) + maxValue;
            }

            return maxValue + (decimal)ScrollOffsetHeight;
        }

        /// <summary>
        /// 左右パディング中央位置
        /// </summary>
        /// <param name="paddingLeft"></param>
        /// <param name="paddingRight"></param>
        /// <returns></returns>
        private decimal GetDisplayCenterLeft(decimal paddingLeft, decimal paddingRight)
        {
            // This mirrors GetDisplayCenterTop on the horizontal axis, using the canvas width,
            // ScrollableWidth and ScrollOffsetWidth.
            decimal allSize = (decimal)CommonDataManager.Instance.ControlCanvas.ActualWidth;
            decimal scrollableSize = (decimal)PDFFileManager.Instance.ScrollImage.ScrollableWidth;

            if (scrollableSize <= 0)
            {
                paddingLeft = 0;
                paddingRight = 0;
            }

            decimal displaySize = allSize - (scrollableSize - (paddingLeft + paddingRight));
            decimal maxValue = displaySize / 2;
            if ((decimal)ScrollOffsetWidth <= paddingLeft)
            {
                //左部分
                return maxValue;
            }
            if (scrollableSize - (decimal)ScrollOffsetWidth <= paddingRight)
            {
                // 右 パディング
                return (allSize - displaySize) + maxValue;
            }

            return maxValue + (decimal)ScrollOffsetWidth;
        }

        /// <summary>
        /// 貼り付け
        /// </summary>
        /// <param name="left"></param>
        /// <param name="top"></param>
        public void Paste(double left, double top ,bool isRightClickPaste = false)
        {
            // Both the flag and a non-empty list are required, so contents already pasted after a
            // cut are refused.
            if (IsPasteable == false || _CopyContents.Count <= 0)
            {
                return;
            }
            var checkControlNum = 1;

            if ((CommonDataManager.Instance.CurrentPageControlsNum + _CopyContents.Count) > CommonConstants.MaxControlCountOnPage)
            {
                checkControlNum = 0;
            }

            switch (checkControlNum)
            {
                case 0:
                    Error.ShowPasteIsNotAllowedAfterLimitExceed();
                    return;
            }

            // 最初の1つの貼り付けが
            // 存在しないので生成
            var contentControl = ControlCopy(_CopyContents[0]);
            var baseXml = contentControl?.DataContext as XMLCommonProfile;
            if (baseXml == null)
            {
                return;
            }

            // Unless isRightClickPaste is true, the left and top arguments are ignored, and the
            // target becomes 10 points below and to the right of the first source.
            if (!isRightClickPaste)
            {
                left = UnitConversionUtils.PointToPixel((baseXml.GetPointSX() + 10d) * baseXml.GetMagnification());
                top = UnitConversionUtils.PointToPixel((baseXml.GetPointSY() + 10d) * baseXml.GetMagnification());
            }

            CommonDataManager.Instance.ReflectControlScall(contentControl, PDFFileManager.Instance.GetMagnification());
            var nearestPoint = CommonDataManager.Instance.CalcAddControlOnCanvasNotOverlapPoint(contentControl, new Point(left, top), CommonConstants.PasteDirectionType.LowerRight);

            if (!nearestPoint.HasValue)
            {
                Error.ShowPasteIsNotAllowed();
                return;
            }
            // Every item is shifted by this offset, so the copies keep the layout the sources had
            // relative to the first item.
            double dX = (nearestPoint.Value.X - baseXml.GetPixelSX());
            double dY = (nearestPoint.Value.Y - baseXml.GetPixelSY());

            for (var i = 1; i < _CopyContents.Count; i++)
            {
                if (_CopyContents[i] is TextBox || _CopyContents[i] is ListBox || _CopyContents[i] is ComboBox || _CopyContents[i] is Viewbox || _CopyContents[i] is Viewbox || _CopyContents[i] is Button)
                {
                    if (!CommonDataManager.Instance.IsMoveAbleControls(dX, dY, _CopyContents[i]))
                    {
                        Error.ShowPasteIsNotAllowed();
                        return;
                    }
                }
            }

            CommonDataManager.Instance.ClearSelectedControls();
            UndoRedoManager.Instance.IsAccumulationMode = true;

            foreach (var item in _CopyContents)
            {
                var copy = ControlCopy(item);
                var currBaseXml = copy?.DataContext as XMLCommonProfile;
                if (currBaseXml != null)
                {
                    CommonDataManager.Instance.ReflectControlScall(copy, PDFFileManager.Instance.GetMagnification());
                    // The shifted pixel position is the requested spot, and
                    // AddControlOnCanvasNotOverlap may move the copy further toward the lower
                    // right if that spot is taken.
                    Point point = new Point(currBaseXml.GetPixelSX() + dX, currBaseXml.GetPixelSY() + dY);

                    double beforepointsX = point.X;
                    double beforepointsY = point.Y;
                    var beforePoint = new Point(0, 0);
                    // The undo position is recorded in points at the current PDF magnification
                    // before the control is placed, as in Replication.
                    beforePoint.X = UnitConversionUtils.PixelToPoint((beforepointsX) / (PDFFileManager.Instance.GetMagnification()));
                    beforePoint.Y = UnitConversionUtils.PixelToPoint((beforepointsY) / (PDFFileManager.Instance.GetMagnification()));
                    currBaseXml.RegistUndoRedoPointPosition(PDFFileManager.Instance.GetMagnification, beforePoint, copy);
                    CommonDataManager.Instance.AddControlOnCanvasNotOverlap(copy, point,
                        CommonConstants.PasteDirectionType.LowerRight, true);

                    currBaseXml.NewFieldName = "";
                    CommonDataManager.Instance.UpdateSelectedControls(copy, true);
                }
            }

            UndoRedoManager.Instance.IsAccumulationMode = false;

            // A copied clipboard stays pasteable for repeated pastes, and each paste searches a
            // fresh free spot; a cut clipboard is disabled after its first paste.
            if (_IsCutControls)
            {
                ClearCutControl();
            }
        }

        /// <summary>
        /// Returns false for a null baseXml. Otherwise it takes the offset from baseXml's pixel
        /// position to basePoint and asks IsMoveAbleControls about the controls from index 1
        /// onward.
        /// </summary>
        private bool IsPasteAbleBasePoint(XMLCommonProfile baseXml, Point basePoint, List<FrameworkElement> controls)
        {
            if (baseXml == null)
            {
                return false;
            }
            double dX = basePoint.X - baseXml.GetPixelSX();
            double dY = basePoint.Y - baseXml.GetPixelSY();

            for (var i = 1; i < _CopyContents.Count; i++)
            {
                if (!CommonDataManager.Instance.IsMoveAbleControls(dX, dY, controls[i]))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 切り取り状態をクリアする
        /// </summary>
        public void ClearCutControl()
        {
            // Only the flags are reset; _CopyContents keeps its elements until the next copy or
            // drag paste clears it.
            IsPasteable = false;
            _IsCutControls = false;

        }

        #endregion

        #region Private

        /// <summary>
        /// コントロールコピー
        /// </summary>
        /// <param name="source">複写元</param>
        /// <returns>複写後の値</returns>
        public FrameworkElement ControlCopy(FrameworkElement source)
        {
            // TextBlocks are not cloned, and the null result also skips them when the recursion
            // below meets one as a property value.
            if (source is TextBlock)
                return null;

            // このタイミングでundoredoしないように処理を一時的に止める。
            UndoRedoManager.Instance.Pause();

            // The Pause above and the Resume below bracket the work, so setting properties on the
            // clone happens while undo/redo is paused.
            var type = source.GetType();

            // The clone is first created through the public parameterless constructor of the
            // source's runtime type.
            var copy = (FrameworkElement)type.InvokeMember(
                string.Empty,
                BindingFlags.CreateInstance,
                null,
                null,
                null);

            // For every type other than CheckBox and RadioButton, the clone is replaced by a
            // control built from the source's AddControlType. The cast requires the source's
            // DataContext to be an XMLCommonProfile.
            if(!(source is CheckBox) && !(source is RadioButton))
            {
                copy = XMLControlsHelper.CreateControl(((XMLCommonProfile)source.DataContext).AddControlType).ContentControl();
            }

            // Every public writable property of the runtime type, including inherited ones, is
            // copied from the source onto the clone.
            foreach (var prop in type.GetProperties())
            {
                if (prop.CanWrite)
                {
                    var val = prop.GetValue(source, null);

                    // A Border value is unwrapped, so the clone receives a copy of the border's
                    // child rather than the border.
                    if (val is Border)
                    {
                        val = (val as Border).Child;
                    }

                    // Element values are cloned recursively instead of shared, because a WPF
                    // element can have only one logical parent; a null clone leaves the clone's
                    // own value unchanged.
                    if (val is FrameworkElement)
                    {
                        var newChild = ControlCopy((FrameworkElement)val);

                        if (newChild != null)
                        {
                            prop.SetValue(copy, newChild);
                        }
                    }
                    else
                    {
                        // Other values, including null, are assigned as they are, so
                        // reference-type values end up shared between the source and the clone.
                        prop.SetValue(copy, val, null);
                    }
                }
            }

            // The loop assigned the same DataContext object to the clone, so it is replaced here
            // by a deep copy that the clone owns.
            var baseXml = source.DataContext as XMLCommonProfile;
            if (baseXml != null)
            {
                var newXml = CopyUtils.DeepCopy(source.DataContext, UndoRedoManager.Instance) as XMLCommonProfile;
                // CopyAfter is called on the new profile with the original profile as its
                // argument.
                newXml.CopyAfter(baseXml);
                copy.DataContext = newXml;
            }

            // 処理を止めたのを再開する。
            UndoRedoManager.Instance.Resume();
            
            return copy;
        }

        /// <summary>
        /// コピー内容クリアと状態管理
        /// </summary>
        private void ClearCopyStatus()
        {
            // This is called at the start of every copy and after a drag paste; it empties the
            // list and resets both the cut flag and IsPasteable.
            _CopyContents.Clear();
            _IsCutControls = false;
            IsPasteable = false;
        }
        #endregion
    }
}
