/*======================================================*/
/// <summary>外部描画クラスを定義します。</summary>
/*======================================================*/

using CYBETO.FormDesigner.Common.Const;
using CYBETO.FormDesigner.Common.Utils;
using CYBETO.FormDesigner.Model.InputFormProfiles;
using CYBETO.FormDesigner.Sources.View;
using CYBETO.FormDesigner.ViewModel.Manager;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

/// <summary>
/// Draws a selection border around a designer control and places eight thumbs on its corners and
/// edge midpoints, and dragging a thumb resizes every currently selected control at once. In Fixed
/// mode each drag delta first runs a Pre* check over the whole selection, and only if every control
/// passes are the Drag* changes applied, so one control that would leave the canvas or drop below
/// the minimum size blocks that step for all. The GetDrag*AfterSize methods compute the candidate
/// size and position, and both the checks and the apply steps use them. ThumbDragStarted and
/// ThumbDragCompleted bracket each drag with the undo manager, and a Shift key held at drag start
/// switches the corner thumbs to equal-step resizing. In non-Fixed mode only the right, bottom and
/// bottom-right thumbs respond, and they resize the first selected control through its
/// MobileDesignerFormControl.
/// </summary>
public class SelectedBorderAdorner : Adorner
{
    #region == Field ==
    private Thumb _TopLeft;
    private Thumb _TopMiddle;
    private Thumb _TopRight;
    private Thumb _MiddleLeft;
    private Thumb _MiddleRight;
    private Thumb _BottomLeft;
    private Thumb _BottomMiddle;
    private Thumb _BottomRight;
    /// <summary>
    /// Holds the thumbs as visual children of this adorner, in the order BuildCorners adds them.
    /// </summary>
    private VisualCollection _VisualChilderns;
    /// <summary>
    /// BuildCorners reads this brush when it creates each thumb, and OnRender reads it for the
    /// border, so its value at the end of the constructor decides the border colour.
    /// </summary>
    private Brush _SelectedColorBrush;
    /// <summary>
    /// Fixed selects eight-handle resizing, while ArrangeOverride and OnRender treat the value as
    /// flags and test the Resizable bit to choose RenderSize over DesiredSize.
    /// </summary>
    private CommonConstants.SelectedMobileControlType _MobileControlType;
 
    #endregion

    #region == Method ==
    /// <summary>
    /// Together with GetVisualChild, this exposes _VisualChilderns so WPF can walk, render and
    /// hit-test the thumbs.
    /// </summary>
    protected override int VisualChildrenCount
    {
        get
        {
            return _VisualChilderns.Count;
        }
    }

    protected override Visual GetVisualChild(int index)
    {
        return _VisualChilderns[index];
    }
    #endregion

    private XMLCommonProfile _Xml { get; }
    /// <summary>
    /// Set once in ThumbDragStarted and cleared in ThumbDragCompleted, so pressing or releasing
    /// Shift partway through a drag does not change the mode.
    /// </summary>
    private bool _IsShiftDrag { get; set; }

    /// <summary>
    /// When false, ArrangeOverride skips positioning the thumbs entirely, but OnRender still draws
    /// the border.
    /// </summary>
    private bool _isEnableSizeChange = true;


    /// <summary>
    /// controlType picks the handle set: Fixed builds all eight thumbs with resize cursors and
    /// wires each one to its own delta handler, while any other type builds five inert thumbs with
    /// the No cursor and wires only bottom-middle, bottom-right and middle-right. isBaseControl
    /// affects only the colour, and only in Fixed mode.
    /// </summary>
    public SelectedBorderAdorner(UIElement element, bool isEnableSizeChange, bool isBaseControl = false, CommonConstants.SelectedMobileControlType controlType = CommonConstants.SelectedMobileControlType.Fixed) : base(element)
    {
        // This collection must exist before the first BuildCorners call, because each thumb is
        // added to it.
        _VisualChilderns = new VisualCollection(this);

        FrameworkElement frameworkElement = element as FrameworkElement;
        // Null when the element is not a FrameworkElement or when its DataContext is not an
        // XMLCommonProfile.
        _Xml = frameworkElement?.DataContext as XMLCommonProfile;

        this._IsShiftDrag = false;

        // Set before the dash adorner is created, because the dash adorner copies this Name.
        Name = "SelectedBorderAdorner";
        //選択中は破線の枠も表示する(同じ名前で登録し、選択枠と一緒に削除される)
        AdornerLayer.GetAdornerLayer(element)?.Add(new DashBorderAdorner(element, false) { Name = Name });

        _isEnableSizeChange = isEnableSizeChange;

        //装飾枠を追加
        if (controlType == CommonConstants.SelectedMobileControlType.Fixed)
        {
            _SelectedColorBrush = isBaseControl ? new SolidColorBrush(Colors.Navy) : new SolidColorBrush(Colors.Aqua);
        }
        // Stored before the thumbs are built, because ArrangeOverride, OnRender and the right and
        // bottom handlers branch on it later.
        _MobileControlType = controlType;
        // Thumbを作る
        if (controlType == CommonConstants.SelectedMobileControlType.Fixed)
        {
            //四角
            BuildCorners(ref _TopLeft, Cursors.SizeNWSE);
            BuildCorners(ref _TopMiddle, Cursors.SizeNS);
            BuildCorners(ref _TopRight, Cursors.SizeNESW);
            BuildCorners(ref _MiddleLeft, Cursors.SizeWE);
            BuildCorners(ref _MiddleRight, Cursors.SizeWE);
            BuildCorners(ref _BottomLeft, Cursors.SizeNESW);
            BuildCorners(ref _BottomMiddle, Cursors.SizeNS);
            BuildCorners(ref _BottomRight, Cursors.SizeNWSE);

            //移動ハンドルの登録
            RegistEvent(ref _TopLeft, TopLeftDragDelta);
            RegistEvent(ref _TopMiddle, TopMiddleDragDelta);
            RegistEvent(ref _TopRight, TopRightDragDelta);
            RegistEvent(ref _MiddleLeft, MiddleLeftDragDelta);
            RegistEvent(ref _MiddleRight, MiddleRightDragDelta);
            RegistEvent(ref _BottomLeft, BottomLeftDragDelta);
            RegistEvent(ref _BottomMiddle, BottomMiddleDragDelta);
            RegistEvent(ref _BottomRight, BottomRightDragDelta);
        }
        else
        {
            // Only the five inert thumbs built next get DarkGray, because BuildCorners copies the
            // brush when it creates a thumb and the brush is replaced after them.
            _SelectedColorBrush = new SolidColorBrush(Colors.DarkGray);
            BuildCorners(ref _TopLeft, Cursors.No);
            BuildCorners(ref _TopMiddle, Cursors.No);
            BuildCorners(ref _TopRight, Cursors.No);
            BuildCorners(ref _MiddleLeft, Cursors.No);
            BuildCorners(ref _BottomLeft, Cursors.No);

            //移動ハンドルの登録
            _SelectedColorBrush = new SolidColorBrush(Colors.Blue);
            BuildCorners(ref _BottomMiddle, Cursors.SizeNS);
            BuildCorners(ref _BottomRight, Cursors.SizeNWSE);
            BuildCorners(ref _MiddleRight, Cursors.SizeWE);
            RegistEvent(ref _BottomMiddle, BottomMiddleDragDelta);
            RegistEvent(ref _BottomRight, BottomRightDragDelta);
            RegistEvent(ref _MiddleRight, MiddleRightDragDelta);

        }
    }

    /// <summary>
    /// Hooks the shared start and complete handlers plus the handler for this edge, and skips a
    /// thumb that was never built. In the mobile branch the five No-cursor thumbs are never passed
    /// here, so dragging them does nothing.
    /// </summary>
    private void RegistEvent(ref Thumb thumb, DragDeltaEventHandler dragEvent)
    {
        if (null == thumb)
        {
            return;
        }

        thumb.DragStarted += ThumbDragStarted;
        thumb.DragCompleted += ThumbDragCompleted;
        thumb.DragDelta += dragEvent;
    }

    /// <summary>
    /// Runs before any delta. It backs up the position of every selected control, not only the
    /// adorned one, then sets IsPause on the undo manager until ThumbDragCompleted clears it.
    /// </summary>
    private void ThumbDragStarted(object sender, DragStartedEventArgs e)
    {
        //undo用にデータを記憶
        ReadOnlyObservableCollection<FrameworkElement> selectedControls = CommonDataManager.Instance.ReadOnlySelectedControls;
        foreach (FrameworkElement control in selectedControls)
        {
            XMLCommonProfile xml = control?.DataContext as XMLCommonProfile;
            xml?.BackupPosition();
        }
        UndoRedoManager.Instance.IsPause = true;

        //Shiftキーチェック
        if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
        {
            this._IsShiftDrag = true;
        }

    }

    /// <summary>
    /// Clears the pause first, then switches accumulation mode on only around the registration
    /// loop, so just these per-control registrations are grouped together.
    /// </summary>
    private void ThumbDragCompleted(object sender, DragCompletedEventArgs e)
    {
        //Undo用に記憶した値と、リサイズ後の値を一つのスタックに登録する
        UndoRedoManager.Instance.IsPause = false;
        UndoRedoManager.Instance.IsAccumulationMode = true;
        ReadOnlyObservableCollection<FrameworkElement> selectedControls = CommonDataManager.Instance.ReadOnlySelectedControls;
        foreach (FrameworkElement control in selectedControls)
        {
            XMLCommonProfile xml = control?.DataContext as XMLCommonProfile;
            // GetMagnification is passed as a method group rather than called, so the profile
            // receives the method itself.
            xml?.RegistUndoRedoPosition(PDFFileManager.Instance.GetMagnification, control);
        }
        UndoRedoManager.Instance.IsAccumulationMode = false;

        //Shiftキー解除
        this._IsShiftDrag = false;

    }

    /// <summary>
    /// Handler for the top-left thumb. The first pass checks every selected control and returns at
    /// the first failure, which leaves every control unchanged for this delta; the second pass
    /// applies the change. Without Shift, the left and top edges each follow their own axis.
    /// </summary>
    private void TopLeftDragDelta(object sender, DragDeltaEventArgs e)
    {
        var selectedControls = CommonDataManager.Instance.ReadOnlySelectedControls;

        //事前チェック
        bool result = true;
        // Returns at the first failing control, so the controls after it are not checked.
        foreach (var adornedElement in selectedControls)
        {
            // The sender thumb is the same for every control, so its size is the lower limit for
            // all of them.
            var corner = sender as Thumb;
            if (this._IsShiftDrag)
            {
                result = PreTopLeftDragDeltaWithShift(adornedElement, corner, e);
            }
            else
            {
                result = PreDragLeft(adornedElement, corner, e);
                if(result == true)
                {
                    result = PreDragTop(adornedElement, corner, e);
                }
            }

            if (!result)
            {
                return;
            }
        }

        //サイズ変更
        foreach (var adornedElement in selectedControls)
        {
            // This pass runs only when every control passed. Each apply call recomputes its values
            // from the same delta instead of reusing the results of the check.
            var corner = sender as Thumb;

            if (this._IsShiftDrag)
            {
                TopLeftDragDeltaWithShift(adornedElement, corner, e);
            }
            else
            {
                DragLeft(adornedElement, corner, e);
                DragTop(adornedElement, corner, e);
            }
        }
    }

    private void TopLeftDragDeltaWithShift(FrameworkElement adornedElement, Thumb corner, DragDeltaEventArgs e)
    {
        if (null == adornedElement || null == corner || null == e)
        {
            return;
        }

        // Uses the larger delta for both edges, so width and height change by the same amount. For
        // example, horizontal -5 and vertical 3 give 3, which shrinks both sides by 3 and shifts
        // left and top by 3.
        double pointMove = Math.Max(e.HorizontalChange, e.VerticalChange);
        // The thumb's Width and Height, set in BuildCorners, give the smallest size either side
        // may shrink to.
        double pointCornerSize = Math.Max(corner.Width, corner.Height);

        var newLeft = 0.0;
        var newWidth = 0.0;
        var newTop = 0.0;
        var newHeight = 0.0;
        var resultWidth = GetDragLeftAfterSize(adornedElement, pointCornerSize, pointMove, out newLeft, out newWidth);
        var resultHeight = GetDragTopAfterSize(adornedElement, pointCornerSize, pointMove, out newTop, out newHeight);

        // Applied only when both axes pass; otherwise this control keeps its size for this delta.
        if (resultWidth & resultHeight)
        {
            adornedElement.Width = newWidth;
            adornedElement.Height = newHeight;
            //移動座標の更新
            var xml = adornedElement.DataContext as XMLCommonProfile;
            if (null != xml)
            {
                // The new left and top go only to the profile's UpdatePixelSX and UpdatePixelSY.
                // Without a profile the width and height still change but no position is sent and
                // no notification is raised.
                xml.UpdatePixelSX(newLeft, adornedElement);
                xml.UpdatePixelSY(newTop, adornedElement);

                //プロパティタブ側へ変更を通知
                CommonDataManager.Instance.IsChangeInNumricUpDownValueRange = !CommonDataManager.Instance.IsChangeInNumricUpDownValueRange;
            }
        }
    }

    /// <summary>
    /// Same computation as TopLeftDragDeltaWithShift without applying it, and it also returns false
    /// while the mobile preview is shown. Once it reaches the size helpers, EnforceSize may replace
    /// an Auto width or height as a side effect.
    /// </summary>
    private bool PreTopLeftDragDeltaWithShift(FrameworkElement adornedElement, Thumb corner, DragDeltaEventArgs e)
    {
        if (null == adornedElement || null == corner || null == e || CommonDataManager.Instance.ViewConnector.IsCheckedShowMobilePreview)
        {
            return false;
        }

        double pointMove = Math.Max(e.HorizontalChange, e.VerticalChange);
        double pointCornerSize = Math.Max(corner.Width, corner.Height);

        var newLeft = 0.0;
        var newWidth = 0.0;
        var newTop = 0.0;
        var newHeight = 0.0;
        var resultWidth = GetDragLeftAfterSize(adornedElement, pointCornerSize, pointMove, out newLeft, out newWidth);
        var resultHeight = GetDragTopAfterSize(adornedElement, pointCornerSize, pointMove, out newTop, out newHeight);

        return resultWidth & resultHeight;

    }

    /// <summary>
    /// Handler for the top-edge thumb: an all-or-nothing check over the selection, then each
    /// control's top edge is moved.
    /// </summary>
    private void TopMiddleDragDelta(object sender, DragDeltaEventArgs e)
    {
        var selectedControls = CommonDataManager.Instance.ReadOnlySelectedControls;

        //事前チェック
        foreach (var adornedElement in selectedControls)
        {
            var corner = sender as Thumb;

            if (!this.PreDragTop(adornedElement, corner, e))
            {
                return;
            }
        }

        //サイズ変更
        foreach (var adornedElement in selectedControls)
        {
            var corner = sender as Thumb;
            DragTop(adornedElement, corner, e);
        }
    }

    /// <summary>
    /// Bottom-left counterpart of TopLeftDragDelta; a failed check for any control cancels the
    /// delta for every control.
    /// </summary>
    private void BottomLeftDragDelta(object sender, DragDeltaEventArgs e)
    {
        var selectedControls = CommonDataManager.Instance.ReadOnlySelectedControls;

        //事前チェック
        bool result = true;
        foreach (var adornedElement in selectedControls)
        {
            var corner = sender as Thumb;
            if (this._IsShiftDrag)
            {
                result = this.PreBottomLeftDragDeltaWithShift(adornedElement, corner, e);
            }
            else
            {
                result = PreDragLeft(adornedElement, corner, e);
                if (result == true)
                {
                    result = PreDragBottom(adornedElement, corner, e);
                }
            }

            if (!result)
            {
                return;
            }
        }

        //サイズ変更
        foreach (var adornedElement in selectedControls)
        {
            var corner = sender as Thumb;

            if (this._IsShiftDrag)
            {
                this.BottomLeftDragDeltaWithShift(adornedElement, corner, e);
            }
            else
            {
                DragLeft(adornedElement, corner, e);
                DragBottom(adornedElement, corner, e);
            }
        }
    }

    private void BottomLeftDragDeltaWithShift(FrameworkElement adornedElement, Thumb corner, DragDeltaEventArgs e)
    {
        if (null == adornedElement || null == corner || null == e)
        {
            return;
        }

        // The deltas are mirrored so that an outward drag on both axes grows both sides by one
        // step. For example, horizontal -6 and vertical 4 give pointMoveWidth = min(6, 4) = 4 for
        // the bottom and pointMoveHeight = max(-6, -4) = -4 for the left, so height and width each
        // grow by 4. pointMoveHeight drives the width and pointMoveWidth drives the height.
        double pointMoveWidth = Math.Min(-e.HorizontalChange, e.VerticalChange);
        double pointMoveHeight = Math.Max(e.HorizontalChange, -e.VerticalChange);
        double pointCornerSize = Math.Max(corner.Width, corner.Height);

        var newLeft = 0.0;
        var newWidth = 0.0;
        var newHeight = 0.0;
        var resultWidth = GetDragLeftAfterSize(adornedElement, pointCornerSize, pointMoveHeight, out newLeft, out newWidth);
        var resultHeight = GetDragBottomAfterSize(adornedElement, pointCornerSize, pointMoveWidth, out newHeight);

        if (resultWidth & resultHeight)
        {
            adornedElement.Width = newWidth;
            //移動座標の更新
            var xml = adornedElement.DataContext as XMLCommonProfile;
            if (null != xml)
            {
                xml.UpdatePixelSX(newLeft, adornedElement);
            }
            // The bottom edge carries no position change, so only the new left goes through
            // UpdatePixelSX. The notification below is raised even without a profile.
            adornedElement.Height = newHeight;

            //プロパティタブ側へ変更を通知
            CommonDataManager.Instance.IsChangeInNumricUpDownValueRange = !CommonDataManager.Instance.IsChangeInNumricUpDownValueRange;
        }
    }

    /// <summary>
    /// Check-only version of BottomLeftDragDeltaWithShift; it also returns false while the mobile
    /// preview is shown.
    /// </summary>
    private bool PreBottomLeftDragDeltaWithShift(FrameworkElement adornedElement, Thumb corner, DragDeltaEventArgs e)
    {
        if (null == adornedElement || null == corner || null == e || CommonDataManager.Instance.ViewConnector.IsCheckedShowMobilePreview)
        {
            return false;
        }

        double pointMoveWidth = Math.Min(-e.HorizontalChange, e.VerticalChange);
        double pointMoveHeight = Math.Max(e.HorizontalChange, -e.VerticalChange);
        double pointCornerSize = Math.Max(corner.Width, corner.Height);

        var newLeft = 0.0;
        var newWidth = 0.0;
        var newHeight = 0.0;
        var resultWidth = GetDragLeftAfterSize(adornedElement, pointCornerSize, pointMoveHeight, out newLeft, out newWidth);
        var resultHeight = GetDragBottomAfterSize(adornedElement, pointCornerSize, pointMoveWidth, out newHeight);

        return resultWidth & resultHeight;

    }

    /// <summary>
    /// Handler for the left-edge thumb, all-or-nothing over the selection like the top-edge
    /// handler.
    /// </summary>
    private void MiddleLeftDragDelta(object sender, DragDeltaEventArgs e)
    {
        var selectedControls = CommonDataManager.Instance.ReadOnlySelectedControls;

        //事前チェック
        foreach (var adornedElement in selectedControls)
        {
            var corner = sender as Thumb;

            if (!this.PreDragLeft(adornedElement, corner, e))
            {
                return;
            }
        }

        //サイズ変更
        foreach (var adornedElement in selectedControls)
        {
            var corner = sender as Thumb;
            DragLeft(adornedElement, corner, e);
        }
    }

    /// <summary>
    /// In Fixed mode, resizes each selected control's right edge after the usual all-or-nothing
    /// check. In any other mode it resizes only the first selected control through
    /// ResizeNodeControl on its grandparent and skips the canvas and minimum-size checks.
    /// </summary>
    private void MiddleRightDragDelta(object sender, DragDeltaEventArgs e)
    {
        var selectedControls = CommonDataManager.Instance.ReadOnlySelectedControls;
        
        if (this._MobileControlType == CommonConstants.SelectedMobileControlType.Fixed)
        {
            //事前チェック
            foreach (var adornedElement in selectedControls)
            {
                var corner = sender as Thumb;

                if (!this.PreDragRight(adornedElement, corner, e))
                {
                    return;
                }
            }

            //サイズ変更
            foreach (var adornedElement in selectedControls)
            {
                var corner = sender as Thumb;
                DragRight(adornedElement, corner, e);
            }
        }
        else
        {
            var corner = sender as Thumb;
            // Assumes a non-empty selection whose first control sits two levels below a
            // MobileDesignerFormControl. An empty selection makes the index throw, and a different
            // parent chain leaves null references for the calls below.
            var control = selectedControls[0].Parent as FrameworkElement;
            var mobileControl = control.Parent as MobileDesignerFormControl;
            // The width is held to at least the thumb's desired width: width 60, change -80 and
            // thumb 8 give max(-20, 8) = 8. The height is passed on unchanged as the control's
            // ActualHeight.
            double width = Math.Max(selectedControls[0].Width + e.HorizontalChange, corner.DesiredSize.Width);
            mobileControl.ResizeNodeControl(width, selectedControls[0].ActualHeight);
        }
    }

    /// <summary>
    /// Handler for the bottom-right thumb. Fixed mode uses the two-pass pattern with optional
    /// Shift, and other modes resize the first selected control on both axes through its
    /// MobileDesignerFormControl.
    /// </summary>
    private void BottomRightDragDelta(object sender, DragDeltaEventArgs e)
    {
        var selectedControls = CommonDataManager.Instance.ReadOnlySelectedControls;

        if (this._MobileControlType == CommonConstants.SelectedMobileControlType.Fixed)
        {
            //事前チェック
            bool result = true;
            foreach (var adornedElement in selectedControls)
            {
                var corner = sender as Thumb;
                if (this._IsShiftDrag)
                {
                    result = PreBottomRightDragDeltaWithShift(adornedElement, corner, e);
                }
                else
                {
                    result = PreDragRight(adornedElement, corner, e);
                    if (result == true)
                    {

                        result = PreDragBottom(adornedElement, corner, e);
                    }
                }

                if (!result)
                {
                    return;
                }
            }

            //サイズ変更
            foreach (var adornedElement in selectedControls)
            {
                var corner = sender as Thumb;

                if (this._IsShiftDrag)
                {
                    BottomRightDragDeltaWithShift(adornedElement, corner, e);
                }
                else
                {
                    DragRight(adornedElement, corner, e);
                    DragBottom(adornedElement, corner, e);
                }
            }
        }
        else
        {
            var corner = sender as Thumb;
            var control = selectedControls[0].Parent as FrameworkElement;
            var mobileControl = control.Parent as MobileDesignerFormControl;
            // Both sides are held to at least the thumb's desired size. The start values here are
            // Width and Height, whereas the single-axis mobile handlers pass ActualWidth or
            // ActualHeight for the side they do not change.
            double width = Math.Max(selectedControls[0].Width + e.HorizontalChange, corner.DesiredSize.Width);
            double height = Math.Max(selectedControls[0].Height + e.VerticalChange, corner.DesiredSize.Height);
            mobileControl.ResizeNodeControl(width, height);
        }
    }

    private void BottomRightDragDeltaWithShift(FrameworkElement adornedElement, Thumb corner, DragDeltaEventArgs e)
    {
        if (null == adornedElement || null == corner || null == e)
        {
            return;
        }

        // Uses one step for both axes, the larger delta: horizontal 5 and vertical -2 give 5,
        // which grows width and height by 5. Left and top stay fixed, so no position goes to the
        // profile.
        double pointMove = Math.Max(e.HorizontalChange, e.VerticalChange);
        double pointCornerSize = Math.Max(corner.Width, corner.Height);
        
        var newWidth = 0.0;
        var newHeight = 0.0;
        var resultWidth = GetDragRightAfterSize(adornedElement, pointCornerSize, pointMove, out newWidth);
        var resultHeight = GetDragBottomAfterSize(adornedElement, pointCornerSize, pointMove, out newHeight);
    
        if (resultWidth & resultHeight)
        {
            adornedElement.Width = newWidth;
            adornedElement.Height = newHeight;

            //プロパティタブ側へ変更を通知
            CommonDataManager.Instance.IsChangeInNumricUpDownValueRange = !CommonDataManager.Instance.IsChangeInNumricUpDownValueRange;
        }
    }
    /// <summary>
    /// Check-only version of BottomRightDragDeltaWithShift; it returns false while the mobile
    /// preview is shown.
    /// </summary>
    private bool PreBottomRightDragDeltaWithShift(FrameworkElement adornedElement, Thumb corner, DragDeltaEventArgs e)
    {
        if (null == adornedElement || null == corner || null == e || CommonDataManager.Instance.ViewConnector.IsCheckedShowMobilePreview)
        {
            return false;
        }

        double pointMove = Math.Max(e.HorizontalChange, e.VerticalChange);
        double pointCornerSize = Math.Max(corner.Width, corner.Height);

        var newWidth = 0.0;
        var newHeight = 0.0;
        var resultWidth = GetDragRightAfterSize(adornedElement, pointCornerSize, pointMove, out newWidth);
        var resultHeight = GetDragBottomAfterSize(adornedElement, pointCornerSize, pointMove, out newHeight);

        return resultWidth & resultHeight;
    }

    /// <summary>
    /// Handler for the bottom-edge thumb, with the same Fixed and mobile split as
    /// MiddleRightDragDelta. The mobile branch keeps ActualWidth and holds the new height to at
    /// least the thumb's desired height.
    /// </summary>
    private void BottomMiddleDragDelta(object sender, DragDeltaEventArgs e)
    {
        var selectedControls = CommonDataManager.Instance.ReadOnlySelectedControls;
        
        if (this._MobileControlType == CommonConstants.SelectedMobileControlType.Fixed)
        {
            //事前チェック
            foreach (var adornedElement in selectedControls)
            {
                var corner = sender as Thumb;

                if (!this.PreDragBottom(adornedElement, corner, e))
                {
                    return;
                }
            }

            //サイズ変更
            foreach (var adornedElement in selectedControls)
            {
                var corner = sender as Thumb;
                DragBottom(adornedElement, corner, e);
            }
        }
        else
        {
            var corner = sender as Thumb;
            var control = selectedControls[0].Parent as FrameworkElement;
            var mobileControl = control.Parent as MobileDesignerFormControl;
            double height = Math.Max(selectedControls[0].Height + e.VerticalChange, corner.DesiredSize.Height);
            mobileControl.ResizeNodeControl(selectedControls[0].ActualWidth, height);
        }
    }

    /// <summary>
    /// Top-right counterpart of TopLeftDragDelta, combining the right and top edges.
    /// </summary>
    private void TopRightDragDelta(object sender, DragDeltaEventArgs e)
    {
        var selectedControls = CommonDataManager.Instance.ReadOnlySelectedControls;

        //事前チェック
        bool result = true;
        foreach (var adornedElement in selectedControls)
        {
            var corner = sender as Thumb;
            if (this._IsShiftDrag)
            {
                result = PreTopRightDragDeltaWithShift(adornedElement, corner, e);
            }
            else
            {
                result = PreDragRight(adornedElement, corner, e);
                if (result == true)
                {
                    result = PreDragTop(adornedElement, corner, e);
                }
            }

            if (!result)
            {
                return;
            }
        }

        //サイズ変更
        foreach (var adornedElement in selectedControls)
        {
            var corner = sender as Thumb;

            if (this._IsShiftDrag)
            {
                TopRightDragDeltaWithShift(adornedElement, corner, e);
            }
            else
            {
                DragRight(adornedElement, corner, e);
                DragTop(adornedElement, corner, e);
            }
        }
    }

    private void TopRightDragDeltaWithShift(FrameworkElement adornedElement, Thumb corner, DragDeltaEventArgs e)
    {
        if (null == adornedElement || null == corner || null == e)
        {
            return;
        }

        // Mirrored as in the bottom-left case. Horizontal 6 and vertical -4 give pointMoveWidth =
        // min(-6, -4) = -6 for the top, which raises the top edge and grows the height by 6, and
        // pointMoveHeight = max(6, 4) = 6 for the right, which grows the width by 6.
        double pointMoveWidth = Math.Min(-e.HorizontalChange, e.VerticalChange);
        double pointMoveHeight = Math.Max(e.HorizontalChange, -e.VerticalChange);
        double pointCornerSize = Math.Max(corner.Width, corner.Height);

        var newWidth = 0.0;
        var newTop = 0.0;
        var newHeight = 0.0;
        var resultWidth = GetDragRightAfterSize(adornedElement, pointCornerSize, pointMoveHeight, out newWidth);
        var resultHeight = GetDragTopAfterSize(adornedElement, pointCornerSize, pointMoveWidth, out newTop, out newHeight);

        if (resultWidth & resultHeight)
        {
            adornedElement.Width = newWidth;
            //移動座標の更新
            var xml = adornedElement.DataContext as XMLCommonProfile;
            if (null != xml)
            {
                xml.UpdatePixelSY(newTop, adornedElement);
            }
            adornedElement.Height = newHeight;

            //プロパティタブ側へ変更を通知
            CommonDataManager.Instance.IsChangeInNumricUpDownValueRange = !CommonDataManager.Instance.IsChangeInNumricUpDownValueRange;
        }
    }

    /// <summary>
    /// Check-only version of TopRightDragDeltaWithShift; it returns false while the mobile preview
    /// is shown.
    /// </summary>
    private bool PreTopRightDragDeltaWithShift(FrameworkElement adornedElement, Thumb corner, DragDeltaEventArgs e)
    {
        if (null == adornedElement || null == corner || null == e || CommonDataManager.Instance.ViewConnector.IsCheckedShowMobilePreview)
        {
            return false;
        }

        double pointMoveWidth = Math.Min(-e.HorizontalChange, e.VerticalChange);
        double pointMoveHeight = Math.Max(e.HorizontalChange, -e.VerticalChange);
        double pointCornerSize = Math.Max(corner.Width, corner.Height);

        var newWidth = 0.0;
        var newTop = 0.0;
        var newHeight = 0.0;
        var resultWidth = GetDragRightAfterSize(adornedElement, pointCornerSize, pointMoveHeight, out newWidth);
        var resultHeight = GetDragTopAfterSize(adornedElement, pointCornerSize, pointMoveWidth, out newTop, out newHeight);

        return resultWidth & resultHeight;

    }

    /// <summary>
    /// Applies a left-edge move to one control. The lower limit is the thumb's DesiredSize.Width,
    /// whereas the Shift variants use the larger of its Width and Height. The notification is
    /// raised only when a profile exists.
    /// </summary>
    private void DragLeft(FrameworkElement adornedElement, Thumb corner, DragDeltaEventArgs e)
    {
        if (null == adornedElement || null == corner || null == e)
        {
            return;
        }

        var newLeft = 0.0;
        var newWidth = 0.0;

        //事前チェック
        if (this.GetDragLeftAfterSize(adornedElement, corner.DesiredSize.Width, e.HorizontalChange, out newLeft, out newWidth))
        {
            adornedElement.Width = newWidth;
            //移動座標の更新
            var xml = adornedElement.DataContext as XMLCommonProfile;
            if (null != xml)
            {
                xml.UpdatePixelSX(newLeft, adornedElement);
                //プロパティタブ側へ変更を通知
                CommonDataManager.Instance.IsChangeInNumricUpDownValueRange = !CommonDataManager.Instance.IsChangeInNumricUpDownValueRange;
            }
        }
    }

    /// <summary>
    /// Returns false while the mobile preview is shown or when GetDragLeftAfterSize rejects the
    /// move. Once it reaches that helper, EnforceSize can fix an Auto size even if the result is
    /// false.
    /// </summary>
    private bool PreDragLeft(FrameworkElement adornedElement, Thumb corner, DragDeltaEventArgs e)
    {
        if (null == adornedElement || null == corner || null == e || CommonDataManager.Instance.ViewConnector.IsCheckedShowMobilePreview)
        {
            return false;
        }

        var newLeft = 0.0;
        var newWidth = 0.0;

        //事前チェック
        return this.GetDragLeftAfterSize(adornedElement, corner.DesiredSize.Width, e.HorizontalChange, out newLeft, out newWidth);
    }

    /// <summary>
    /// Keeps the right edge in place: the width shrinks by move and the left shifts by the same
    /// amount. For example, width 100, left 50 and move 10 give width 90 and left 60; move -20
    /// gives width 120 and left 30.
    /// </summary>
    private bool GetDragLeftAfterSize(FrameworkElement adornedElement, double cornerSize, double move, out double newLeft, out double newWidth)
    {
        newLeft = 0.0;
        newWidth = 0.0;

        if (null == adornedElement)
        {
            return false;
        }

        EnforceSize(adornedElement);
        var currentWidth = adornedElement.Width;
        newWidth = Math.Max(adornedElement.Width - move, cornerSize);
        var left = Canvas.GetLeft(adornedElement);
        // When the lower limit applies, the left shifts only by the real width change: width 20,
        // limit 8 and move 15 give width 8 and left +12. The move is accepted only for a strictly
        // positive left, so exactly 0 fails, and when IsMinPixelOrMore passes. An unset
        // Canvas.Left reads NaN, which fails the comparison.
        newLeft = left - (newWidth - currentWidth);

        //移動結果のチェック
        //※OKの条件：変更後の枠が最小（4ポイント相当）である
        if (newLeft > 0 && this.IsMinPixelOrMore(newWidth))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Applies a right-edge move. Only Width changes, so nothing goes to the profile, and the
    /// property tab is notified whether or not a profile exists.
    /// </summary>
    private void DragRight(FrameworkElement adornedElement, Thumb corner, DragDeltaEventArgs e)
    {
        if (null == adornedElement || null == corner || null == e)
        {
            return;
        }

        var newWidth = 0.0;

        //事前チェック
        if (this.GetDragRightAfterSize(adornedElement, corner.DesiredSize.Width, e.HorizontalChange, out newWidth))
        {
            adornedElement.Width = newWidth;
            //プロパティタブ側へ変更を通知
            CommonDataManager.Instance.IsChangeInNumricUpDownValueRange = !CommonDataManager.Instance.IsChangeInNumricUpDownValueRange;
        }

    }

    /// <summary>
    /// Because &amp;&amp; binds tighter than ||, the mobile preview blocks this check only in Fixed
    /// mode.
    /// </summary>
    private bool PreDragRight(FrameworkElement adornedElement, Thumb corner, DragDeltaEventArgs e)
    {
        if (null == adornedElement || null == corner || null == e || CommonDataManager.Instance.ViewConnector.IsCheckedShowMobilePreview && this._MobileControlType == CommonConstants.SelectedMobileControlType.Fixed)
        {
            return false;
        }

        var newWidth = 0.0;

        //事前チェック
        return this.GetDragRightAfterSize(adornedElement, corner.DesiredSize.Width, e.HorizontalChange, out newWidth);
    }

    /// <summary>
    /// Keeps the left in place and grows the width by move, with cornerSize as the lower limit. The
    /// move is accepted only when left + width is strictly below the parent's Width and
    /// IsMinPixelOrMore passes. For example, left 50, width 100 and move 30 give a right edge of
    /// 180, which passes against a parent of 200 and fails against 180.
    /// </summary>
    private bool GetDragRightAfterSize(FrameworkElement adornedElement, double cornerSize, double move, out double newWidth)
    {
        newWidth = 0.0;

        if (null == adornedElement)
        {
            return false;
        }

        EnforceSize(adornedElement);
        newWidth = Math.Max(adornedElement.Width + move, cornerSize);
        var rigth = Canvas.GetLeft(adornedElement) + newWidth;
        // An Auto (NaN) parent width makes the comparison fail, and with no parent the value is 0,
        // so the check fails for any non-negative right edge.
        var canvasWidth = this.CanvasWidth(adornedElement);

        //移動結果のチェック
        //※OKの条件１：画面右側の座標が、画面の論理ピクセルの幅未満（キャンバスの枠内に収まっている）ことを確認する。
        //※OKの条件２：変更後の枠が最小（4ポイント相当）である
        if (rigth < canvasWidth && this.IsMinPixelOrMore(newWidth))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Top-edge counterpart of DragLeft: sets Height and passes the new top to the profile, and
    /// notifies only when a profile exists.
    /// </summary>
    private void DragTop(FrameworkElement adornedElement, Thumb corner, DragDeltaEventArgs e)
    {
        if (null == adornedElement || null == corner || null == e)
        {
            return;
        }
        var newTop = 0.0;
        var newHeight = 0.0;
        
        //事前チェック
        if (this.GetDragTopAfterSize(adornedElement, corner.DesiredSize.Height, e.VerticalChange, out newTop, out newHeight))
        {
            adornedElement.Height = newHeight;
            //移動座標の更新
            var xml = adornedElement.DataContext as XMLCommonProfile;
            if (null != xml)
            {
                xml.UpdatePixelSY(newTop, adornedElement);

                //プロパティタブ側へ変更を通知
                CommonDataManager.Instance.IsChangeInNumricUpDownValueRange = !CommonDataManager.Instance.IsChangeInNumricUpDownValueRange;
            }
        }
    }

    /// <summary>
    /// Top-edge check; returns false while the mobile preview is shown.
    /// </summary>
    private bool PreDragTop(FrameworkElement adornedElement, Thumb corner, DragDeltaEventArgs e)
    {
        if (null == adornedElement || null == corner || null == e || CommonDataManager.Instance.ViewConnector.IsCheckedShowMobilePreview)
        {
            return false;
        }
        var newTop = 0.0;
        var newHeight = 0.0;

        //事前チェック
        return this.GetDragTopAfterSize(adornedElement, corner.DesiredSize.Height, e.VerticalChange, out newTop, out newHeight);
    }

    /// <summary>
    /// Vertical mirror of GetDragLeftAfterSize: the bottom stays in place, the height shrinks by
    /// move and the top shifts to match. For example, height 40, top 10 and move -5 give height 45
    /// and top 5. The move is accepted only for a strictly positive top and a height that passes
    /// IsMinPixelOrMore.
    /// </summary>
    private bool GetDragTopAfterSize(FrameworkElement adornedElement, double cornerSize, double move, out double newTop, out double newHeight)
    {
        newTop = 0.0;
        newHeight = 0.0;

        if (null == adornedElement)
        {
            return false;
        }

        EnforceSize(adornedElement);
        var currentHeight = adornedElement.Height;
        newHeight = Math.Max(adornedElement.Height - move, cornerSize);
        var top = Canvas.GetTop(adornedElement);
        newTop = top - (newHeight - currentHeight);

        //移動結果のチェック
        //※OKの条件：変更後の枠が最小（4ポイント相当）である
        if (newTop > 0 && this.IsMinPixelOrMore(newHeight))
        {
            return true;
        }

        return false;
    }

        /// <summary>
        /// Bottom-edge counterpart of DragRight: only Height changes, and the notification is
        /// raised whether or not a profile exists.
        /// </summary>
        private void DragBottom(FrameworkElement adornedElement, Thumb corner, DragDeltaEventArgs e)
    {
        if (null == adornedElement || null == corner || null == e)
        {
            return;
        }
        var newHeight = 0.0;

        //事前チェック
        if (this.GetDragBottomAfterSize(adornedElement, corner.DesiredSize.Height, e.VerticalChange, out newHeight))
        {
            adornedElement.Height = newHeight;

            //プロパティタブ側へ変更を通知
            CommonDataManager.Instance.IsChangeInNumricUpDownValueRange = !CommonDataManager.Instance.IsChangeInNumricUpDownValueRange;
        }
    }

    /// <summary>
    /// Bottom-edge check; returns false while the mobile preview is shown.
    /// </summary>
    private bool PreDragBottom(FrameworkElement adornedElement, Thumb corner, DragDeltaEventArgs e)
    {
        if (null == adornedElement || null == corner || null == e || CommonDataManager.Instance.ViewConnector.IsCheckedShowMobilePreview)
        {
            return false;
        }

        var newHeight = 0.0;

        //事前チェック
        return this.GetDragBottomAfterSize(adornedElement, corner.DesiredSize.Height, e.VerticalChange, out newHeight);
    }

    /// <summary>
    /// Keeps the top in place and grows the height by move, with cornerSize as the lower limit. The
    /// move is accepted only when top + height is strictly below the parent's Height and
    /// IsMinPixelOrMore passes. An Auto parent height or a missing parent fails the check.
    /// </summary>
    private bool GetDragBottomAfterSize(FrameworkElement adornedElement, double cornerSize, double move, out double newHeight)
    {
        newHeight = 0.0;

        if (null == adornedElement)
        {
            return false;
        }

        var canvasHeight = this.CanvasHeight(adornedElement);
        EnforceSize(adornedElement);
        newHeight = Math.Max(move + adornedElement.Height, cornerSize);
        var bottom = Canvas.GetTop(adornedElement) + newHeight;

        //移動結果のチェック
        //※OKの条件１：画面下側の座標が、画面の論理ピクセルの高さ未満（キャンバスの枠内に収まっている）ことを確認する。
        //※OKの条件２：変更後の枠が最小（4ポイント相当）である
        if (bottom < canvasHeight && this.IsMinPixelOrMore(newHeight))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Divides by the current magnification to get the unzoomed pixel size, converts that to
    /// points, rounds away from zero to MathRoundDigit digits and compares the result with
    /// MinResizeCornerSize, limit included. For example, at magnification 2 a 20-pixel width is
    /// checked as 10 pixels. Because rounding comes first, a value just under the limit can round
    /// up and pass.
    /// </summary>
    private bool IsMinPixelOrMore(double pixel)
    {
        var mag = PDFFileManager.Instance.GetMagnification();

        //枠のサイズが最小以上の場合
        var point = Math.Round(UnitConversionUtils.PixelToPoint(pixel / mag), CommonConstants.MathRoundDigit, MidpointRounding.AwayFromZero);
        if (point >= CommonConstants.MinResizeCornerSize)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Builds a thumb only when the slot is still null. The thumb is sized from MinSizingHandleSize
    /// converted from points to pixels, is 70% opaque and takes the brush in use at that moment, so
    /// replacing the brush later does not recolour it.
    /// </summary>
    private void BuildCorners(ref Thumb cornerThumb, Cursor customizedCursors)
    {
        if (null != cornerThumb)
        {
            return;
        }

        // Set some arbitrary visual characteristics.
        cornerThumb = new Thumb()
        {
            Cursor = customizedCursors,
            Height = UnitConversionUtils.PointToPixel(CommonConstants.MinSizingHandleSize),
            Width = UnitConversionUtils.PointToPixel(CommonConstants.MinSizingHandleSize),
            Opacity = 0.7,
            Background = _SelectedColorBrush
        };
        
        _VisualChilderns.Add(cornerThumb);

        this.RegistMouseCursorChangeEvent(ref cornerThumb);
    }

    /// <summary>
    /// Copies the thumb's cursor at registration. It then sets that cursor as the application-wide
    /// override while the pointer is over the thumb and sets the override to null on leave, which
    /// also removes any override set elsewhere.
    /// </summary>
    private void RegistMouseCursorChangeEvent(ref Thumb cornerThumb)
    {
        Cursor cursor = cornerThumb.Cursor;
        cornerThumb.MouseEnter += (s, e) => 
        {
            Mouse.OverrideCursor = cursor; 
        };
        cornerThumb.MouseLeave += (s, e) => 
        {
            Mouse.OverrideCursor = null; 
        };
    }

    /// <summary>
    /// Replaces an Auto (NaN) Width or Height with the measured DesiredSize so the size arithmetic
    /// works on real numbers. Equals is used because NaN == NaN is false, while NaN.Equals(NaN) is
    /// true. The method writes to the element, so a control that reaches a size check ends up with
    /// a fixed size.
    /// </summary>
    public void EnforceSize(FrameworkElement element)
    {
        if (element.Width.Equals(Double.NaN))
        {
            element.Width = element.DesiredSize.Width;
        }

        if (element.Height.Equals(Double.NaN))
        {
            element.Height = element.DesiredSize.Height;
        }
    }

    /// <summary>
    /// Reads the Width dependency property of the element's logical parent, which bounds the right
    /// edge. It returns 0 without a parent and NaN when the parent's Width is not set.
    /// </summary>
    public double CanvasWidth(FrameworkElement element)
    {
        double width = 0;
        if (null != element && null != element.Parent)
        {
            width = (double)element.Parent.GetValue(FrameworkElement.WidthProperty);
            return width;
        }
        else
        {
            return width;
        }
    }

    /// <summary>
    /// Height counterpart of CanvasWidth, bounding the bottom edge; it returns 0 without a parent
    /// and NaN when the parent's Height is not set.
    /// </summary>
    public double CanvasHeight(FrameworkElement element)
    {
        double height = 0;
        if (null != element && null != element.Parent)
        {
            height = (double)element.Parent.GetValue(FrameworkElement.HeightProperty);
            return height;
        }
        else
        {
            return height;
        }
    }

    /// <summary>
    /// Centres each thumb on a corner or edge midpoint of the adorned element. When the Resizable
    /// bit is set, sizes come from RenderSize, otherwise from DesiredSize; the thumb rectangle size
    /// is taken from this adorner's own size in both cases.
    /// </summary>
    protected override Size ArrangeOverride(Size finalSize)
    {
        // desiredSize is the size provided from the child element.
        base.ArrangeOverride(finalSize);

        // Place the thumbs on the element corners.

        if (this._isEnableSizeChange)
        {
            Size adornedElementSize;
            Size cornerThumbSize;

            if ((this._MobileControlType & CommonConstants.SelectedMobileControlType.Resizable) != 0)
            {
                adornedElementSize = this.AdornedElement.RenderSize;
                cornerThumbSize = this.RenderSize;
            }
            else
            {
                adornedElementSize = this.AdornedElement.DesiredSize;
                cornerThumbSize = this.DesiredSize;
            }

            var width = adornedElementSize.Width;
            var height = adornedElementSize.Height;
            var thumbWidth = cornerThumbSize.Width;
            var thumbHeight = cornerThumbSize.Height;

            // Half a thumb is subtracted to centre each thumb on its line. For example, width 100,
            // height 40 and thumb 8 give left -4, center 96, top -4, middle 16, bottom 36, and 46
            // for the middle column.
            var left = -thumbWidth / 2;
            var center = width - thumbWidth / 2;
            var top = -thumbHeight / 2;
            var middle = height / 2 - thumbHeight / 2;
            var bottom = height - thumbHeight / 2;

            _TopLeft.Arrange(new Rect(left, top, thumbWidth, thumbHeight));
            _TopMiddle.Arrange(new Rect(width / 2 - thumbWidth / 2, top, thumbWidth, thumbHeight));
            _TopRight.Arrange(new Rect(center, top, thumbWidth, thumbHeight));
            _MiddleLeft.Arrange(new Rect(left, middle, thumbWidth, thumbHeight));
            _MiddleRight.Arrange(new Rect(center, middle, thumbWidth, thumbHeight));
            _BottomLeft.Arrange(new Rect(left, bottom, thumbWidth, thumbHeight));
            _BottomMiddle.Arrange(new Rect(width / 2 - thumbWidth / 2, bottom, thumbWidth, thumbHeight));
            _BottomRight.Arrange(new Rect(center, bottom, thumbWidth, thumbHeight));
        }

        // Returns finalSize unchanged, while the thumbs are arranged at offsets that reach half a
        // thumb beyond the element.
        return finalSize;

    }

    /// <summary>
    /// Draws an unfilled border, 1 unit thick, in _SelectedColorBrush. It uses the same Resizable
    /// test as ArrangeOverride so that the border and the thumbs use the same size source.
    /// </summary>
    protected override void OnRender(DrawingContext drawingContext)
    {
        Rect rect;
        if ((this._MobileControlType & CommonConstants.SelectedMobileControlType.Resizable) != 0)
        {
            rect = new Rect(this.AdornedElement.RenderSize);
        }
        else
        {
            rect = new Rect(this.AdornedElement.DesiredSize);
        }
        var borderPen = new Pen(_SelectedColorBrush, 1.0);
        drawingContext.DrawRectangle(null, borderPen, rect);
    }
}
