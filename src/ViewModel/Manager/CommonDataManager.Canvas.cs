/*
 * Handles the design canvas: selecting controls, placing new ones, moving them, and drawing their
 * border adorners. The selection is an observable list whose first element is the base control.
 * The first control added pushes its XML profile into BaseControlXMLSettings before the list
 * raises its change notification, and the internal change handler then recomputes the single and
 * multiple flags. Add mode puts a half-transparent preview control on ControlCanvas and hooks the
 * mouse handlers that callers supply; AddNewControl and the cancel methods end add mode through
 * EndAddControlMode, which unhooks them. Every new control passes through AddNewControlOnCanvas,
 * which sets positions with undo paused and pushes one custom undo command. Bounds and overlap
 * checks compare rectangles built from each profile's pixel values against the canvas's actual
 * size.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using CYBETO.FormDesigner.Common.Const;
using CYBETO.FormDesigner.Common.Utils;
using CYBETO.FormDesigner.Model.Controls;
using CYBETO.FormDesigner.Model.InputFormProfiles;
using CYBETO.FormDesigner.ViewModel.Manager.UndoRedo;

namespace CYBETO.FormDesigner.ViewModel.Manager
{
    /// <summary>
    /// 共通データ管理クラス（コントロールキャンバス：選択、追加、移動、枠線）
    /// </summary>
    public sealed partial class CommonDataManager
    {
        #region 定数

        /// <summary>
        /// 重ならない位置を探す際にずらす距離(ポイント)
        /// </summary>
        private const double NotOverlapStepPoint = 10d;

        #endregion

        #region フィールド

        /// <summary>
        /// 選択中のコントロール(先頭が基準コントロール)
        /// </summary>
        private ObservableCollection<FrameworkElement> _SelectedControls;

        /// <summary>
        /// 選択中のコントロール(読み取り専用)
        /// </summary>
        private ReadOnlyObservableCollection<FrameworkElement> _ReadOnlySelectedControls;

        /// <summary>
        /// 1つだけ選択中か
        /// </summary>
        private bool _IsSelectedSingle;

        /// <summary>
        /// 複数選択中か
        /// </summary>
        private bool _IsSelectedMultiple;

        /// <summary>
        /// 追加するコントロール
        /// </summary>
        private FrameworkElement _AddControl;

        /// <summary>
        /// 追加モードか
        /// </summary>
        private bool _IsAddControlMode;

        /// <summary>
        /// 追加モード中にキャンバスへ登録したマウス移動イベント
        /// </summary>
        private MouseEventHandler _AddActionMouseMove;

        #endregion

        #region プロパティ

        /// <summary>
        /// コントロールを配置するキャンバス
        /// </summary>
        public Panel ControlCanvas { get; set; }

        /// <summary>
        /// 選択中のコントロール(先頭が基準コントロール)
        /// </summary>
        public ReadOnlyObservableCollection<FrameworkElement> ReadOnlySelectedControls
        {
            get
            {
                // Created on first read. The wrapper shows SelectedControls live, and reading
                // SelectedControls here also creates the inner list and hooks its change handler.
                return _ReadOnlySelectedControls
                    ?? (_ReadOnlySelectedControls = new ReadOnlyObservableCollection<FrameworkElement>(SelectedControls));
            }
        }

        /// <summary>
        /// 1つだけ選択中か
        /// </summary>
        public bool IsSelectedSingle
        {
            get { return _IsSelectedSingle; }
            // Only SelectedControlsCollectionChanged sets this, so it always follows the current
            // count.
            private set { SetProperty(ref _IsSelectedSingle, value); }
        }

        /// <summary>
        /// 複数選択中か
        /// </summary>
        public bool IsSelectedMultiple
        {
            get { return _IsSelectedMultiple; }
            private set { SetProperty(ref _IsSelectedMultiple, value); }
        }

        /// <summary>
        /// 追加するコントロール(追加モード中のみ)
        /// </summary>
        public FrameworkElement AddControl
        {
            get { return _AddControl; }
            // Non-null exactly while add mode is running: StartAddControlMode sets it and
            // EndAddControlMode clears it.
            private set { SetProperty(ref _AddControl, value); }
        }

        /// <summary>
        /// 追加モードか
        /// </summary>
        public bool IsAddControlMode
        {
            get { return _IsAddControlMode; }
            private set { SetProperty(ref _IsAddControlMode, value); }
        }

        /// <summary>
        /// ドラッグで移動した直後か(チェックボックス、ラジオボタンの値を切り替えないため)
        /// </summary>
        public bool IsMovedControl { get; set; }

        /// <summary>
        /// 追加モード中のキャンバスのマウス移動イベント
        /// </summary>
        public MouseEventHandler AddActionPreviewMouseMove { get; set; }

        /// <summary>
        /// 追加モード中のキャンバスのマウス移動イベント(コンボボックス追加時)
        /// </summary>
        public MouseEventHandler AddActionComboBoxPreviewMouseMove { get; set; }

        /// <summary>
        /// 追加モード中のキャンバスのマウス左ボタン押下イベント
        /// </summary>
        public MouseButtonEventHandler AddActionPreviewLeftButtonDown { get; set; }

        /// <summary>
        /// 追加モード中のキャンバスのマウス左ボタン解放イベント
        /// </summary>
        public MouseButtonEventHandler AddActionPreviewLeftButtonUp { get; set; }

        /// <summary>
        /// 追加モード中のキャンバスのマウス右ボタン押下イベント
        /// </summary>
        public MouseButtonEventHandler AddActionPreviewRightButtonDown { get; set; }

        /// <summary>
        /// 選択中のコントロール(初回参照時に生成)
        /// </summary>
        private ObservableCollection<FrameworkElement> SelectedControls
        {
            get
            {
                // The internal handler is attached once, when the list is created, so it is the
                // first subscriber. Handlers added later through
                // AddSelectedControlsCollectionChanged run after it and already see the updated
                // flags.
                if (_SelectedControls == null)
                {
                    _SelectedControls = new ObservableCollection<FrameworkElement>();
                    _SelectedControls.CollectionChanged += SelectedControlsCollectionChanged;
                }
                return _SelectedControls;
            }
        }

        #endregion

        #region 選択

        /// <summary>
        /// 選択中のコントロールの変更イベントを登録する
        /// </summary>
        /// <param name="handler">イベント(senderは選択中コントロールのObservableCollection)</param>
        public void AddSelectedControlsCollectionChanged(NotifyCollectionChangedEventHandler handler)
        {
            // Going through the property guarantees the internal handler exists and runs before
            // this one.
            SelectedControls.CollectionChanged += handler;
        }

        /// <summary>
        /// コントロールを選択する
        /// </summary>
        /// <param name="control">コントロール</param>
        /// <param name="isKeyDownControl">Ctrlキー押下中か(true:選択を切り替える、false:このコントロールだけを選択する)</param>
        /// <param name="mode">呼び出し元の区別(1:フィールドパネルのUndo/Redo)。選択の動作は同じ</param>
        public void UpdateSelectedControls(FrameworkElement control, bool isKeyDownControl, int mode = 0)
        {
            // A null control leaves the selection unchanged.
            if (control == null)
            {
                return;
            }
            // If the control is off the canvas (Parent is null) and belongs to another page, that
            // page is shown first, so undo/redo targets become visible.
            ShowControlPage(control);

            // A Ctrl-click on an already selected control deselects it and adds nothing.
            if (isKeyDownControl && SelectedControls.Contains(control))
            {
                RemoveAdorners(control, nameof(SelectedBorderAdorner));
                // Example: selection [A, B, C] and a Ctrl-click on A. B becomes the base control,
                // gets a base-style border and the list becomes [B, C]. If A is the only selected
                // control, nothing is promoted.
                if (SelectedControls[0] == control && SelectedControls.Count > 1)
                {
                    // 次のコントロールを基準にする(プロパティタブは選択変更通知の前に基準コントロールを参照する)
                    FrameworkElement baseControl = SelectedControls[1];
                    UpdateBaseControlXML(baseControl);
                    // B's ordinary selection border is removed before the base-style one is added,
                    // so B never carries two selection adorners.
                    RemoveAdorners(baseControl, nameof(SelectedBorderAdorner));
                    RegistSelectedBorderAdorner(baseControl, true);
                }
                // Removing the item raises the change notification only after the new base has
                // been published.
                SelectedControls.Remove(control);
                return;
            }

            // A plain click replaces the selection. A Ctrl-click on an unselected control adds it
            // to the existing selection.
            if (!isKeyDownControl)
            {
                ClearSelectedControls();
            }
            AddSelectedControl(control);
        }

        /// <summary>
        /// Shiftキー押下中のクリックでコントロールを選択に加える
        /// </summary>
        /// <param name="control">コントロール</param>
        public void SelectControlShift(FrameworkElement control)
        {
            // Shift only adds: an already selected control is left as it is and is never toggled
            // off.
            if (control != null && !SelectedControls.Contains(control))
            {
                AddSelectedControl(control);
            }
        }

        /// <summary>
        /// マウスで囲んだ範囲にかかるコントロールを選択する
        /// </summary>
        /// <param name="rect">範囲(ControlCanvasの座標)</param>
        public void SelectControlMouse(Rect rect)
        {
            // The previous selection is always discarded, even if the rectangle hits nothing.
            ClearSelectedControls();
            foreach (FrameworkElement control in GetCanvasControls())
            {
                // Rect.IntersectsWith also counts edges that only touch, so a control whose edge
                // lies on the drag rectangle is selected. Canvas child order decides which control
                // becomes the base.
                if (GetControlRect(control).IntersectsWith(rect))
                {
                    AddSelectedControl(control);
                }
            }
        }

        /// <summary>
        /// キャンバス上のコントロールを全て選択する
        /// </summary>
        public void ControlSelectAll()
        {
            // The first form control in ControlCanvas.Children becomes the base control.
            ClearSelectedControls();
            foreach (FrameworkElement control in GetCanvasControls())
            {
                AddSelectedControl(control);
            }
        }

        /// <summary>
        /// 選択を全て解除する
        /// </summary>
        public void ClearSelectedControls()
        {
            // Adorners are removed before Clear, because the Reset notification that Clear raises
            // does not list the removed items.
            foreach (FrameworkElement control in SelectedControls)
            {
                RemoveAdorners(control, nameof(SelectedBorderAdorner));
            }
            SelectedControls.Clear();
        }

        /// <summary>
        /// 追加モードを取り消し、選択を全て解除する
        /// </summary>
        public void ClearSelectedControlsWithAddControl()
        {
            // Ends add mode and also removes its preview control from the canvas.
            CancelSelectedControlsWithAddControl(false);
        }

        /// <summary>
        /// 追加モードを取り消す(ポインタ)
        /// </summary>
        /// <param name="isKeepSelectedControls">true:選択はそのまま(フィールドパネルが選択を扱う)、false:選択も解除する</param>
        public void CancelSelectedControlsWithAddControl(bool isKeepSelectedControls)
        {
            // Does nothing when add mode is not active; otherwise removes the preview from the
            // canvas and unhooks the add-mode handlers.
            EndAddControlMode(true);
            if (!isKeepSelectedControls)
            {
                ClearSelectedControls();
            }
        }

        /// <summary>
        /// 選択中のコントロールの変更時に選択状態を更新する
        /// </summary>
        /// <param name="sender">選択中のコントロール</param>
        /// <param name="e">イベント引数</param>
        private void SelectedControlsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // With an empty selection both flags become false.
            IsSelectedSingle = SelectedControls.Count == 1;
            IsSelectedMultiple = SelectedControls.Count > 1;
            InvokePropertyChanged(nameof(ReadOnlySelectedControls));
        }

        /// <summary>
        /// コントロールを選択に加える(最初の1つが基準コントロール)
        /// </summary>
        /// <param name="control">コントロール</param>
        private void AddSelectedControl(FrameworkElement control)
        {
            // The first control added to an empty selection becomes the base.
            bool isBase = SelectedControls.Count == 0;
            if (isBase)
            {
                // プロパティタブは選択変更通知の前に基準コントロールを参照する
                UpdateBaseControlXML(control);
            }
            // The border is attached before the list changes, so listeners see the adorner already
            // in place.
            RegistSelectedBorderAdorner(control, isBase);
            SelectedControls.Add(control);
        }

        /// <summary>
        /// 基準コントロールのXML情報をプロパティタブへ反映する
        /// </summary>
        /// <param name="control">基準コントロール</param>
        private void UpdateBaseControlXML(FrameworkElement control)
        {
            // A control without an XMLCommonProfile leaves the previous base settings in place.
            XMLCommonProfile xml = control.DataContext as XMLCommonProfile;
            if (xml == null)
            {
                return;
            }
            BaseControlXMLSettings.BaseControlXML = xml;
            // The parent profile is stored as well, so the property tab can show the owning item
            // of a child control.
            BaseControlXMLSettings.BaseControlXMLParent = InputFormInfo.GetParentProfileFromChild(xml);
        }

        #endregion

        #region 追加

        /// <summary>
        /// 追加モードにする(追加するコントロールがマウスに付いて動き、クリックで配置される)
        /// </summary>
        /// <param name="controlModel">追加するコントロールの種類のモデル(XMLControlsHelper.CreateControlで作成)</param>
        public void StartAddControlMode(IControls controlModel)
        {
            // Any earlier add mode and the selection are always cleared, even when the early
            // return below is taken.
            CancelSelectedControlsWithAddControl(false);
            // No preview is created when the current page already holds the maximum number of
            // controls.
            if (ControlCanvas == null || CurrentPageControlsNum >= CommonConstants.MaxControlCountOnPage)
            {
                return;
            }

            // 作成時の値はUndo対象にしない
            UndoRedoManager.Instance.Pause();
            // Undo is paused while the preview is created and scaled, so its initial values are
            // never recorded.
            FrameworkElement control = controlModel.ContentControl();
            ReflectControlScall(control, PDFFileManager.Instance.GetMagnification());
            UndoRedoManager.Instance.Resume();

            // Half transparent and not hit-testable, so clicks pass through the preview to the
            // canvas handlers instead of reaching it.
            control.Opacity = 0.5;
            control.IsHitTestVisible = false;
            ControlCanvas.Children.Add(control);
            // The preview starts under the current mouse position, set through UpdatePoint so that
            // no undo entry is made.
            UpdatePoint(control, Mouse.GetPosition(ControlCanvas));

            // The chosen move handler is kept in a field so that EndAddControlMode removes exactly
            // the delegate that was added here.
            _AddActionMouseMove = controlModel.Type() == CommonConstants.AddControlType.Combo
                ? AddActionComboBoxPreviewMouseMove : AddActionPreviewMouseMove;
            ControlCanvas.PreviewMouseMove += _AddActionMouseMove;
            ControlCanvas.PreviewMouseLeftButtonDown += AddActionPreviewLeftButtonDown;
            ControlCanvas.PreviewMouseLeftButtonUp += AddActionPreviewLeftButtonUp;
            ControlCanvas.PreviewMouseRightButtonDown += AddActionPreviewRightButtonDown;

            // Set last, after all handlers are attached, so AddControl being non-null implies add
            // mode is fully hooked up.
            AddControl = control;
            IsAddControlMode = true;
        }

        /// <summary>
        /// 追加モードのコントロールを指定位置に配置し、XML情報に登録する
        /// </summary>
        /// <param name="control">追加するコントロール</param>
        /// <param name="point">配置位置(ControlCanvasの座標、コントロールの左上)</param>
        public void AddNewControl(FrameworkElement control, Point point)
        {
            // Only the current preview is accepted; calls with any other control, or after add
            // mode has ended, are ignored.
            if (control == null || control != AddControl)
            {
                return;
            }
            // Passing false keeps the preview on the canvas, where it becomes the real control.
            EndAddControlMode(false);
            control.Opacity = 1;
            control.IsHitTestVisible = true;

            // ページ内に収める
            XMLCommonProfile xml = (XMLCommonProfile)control.DataContext;
            // Clamps the control inside the page. Example: canvas width 600 and control width 100:
            // X 550 becomes min(550, 500) = 500, and X -20 becomes 0. A control wider than the
            // canvas ends up at 0.
            point.X = Math.Max(0, Math.Min(point.X, ControlCanvas.ActualWidth - xml.GetActualWidth()));
            point.Y = Math.Max(0, Math.Min(point.Y, ControlCanvas.ActualHeight - xml.GetActualHeight()));

            // The control is registered, and its undo entry pushed, before it becomes the only
            // selected control.
            AddNewControlOnCanvas(control, point);
            UpdateSelectedControls(control, false);
        }

        /// <summary>
        /// 他のコントロールと重ならない位置にコントロールを配置し、新規のXML情報として登録する(貼り付け、複製)
        /// </summary>
        /// <param name="control">コントロール</param>
        /// <param name="point">配置したい位置(ControlCanvasの座標)</param>
        /// <param name="direction">重なる場合に位置をずらす方向</param>
        /// <param name="isNewXML">新規XMLとして登録するか(常にtrue)</param>
        public void AddControlOnCanvasNotOverlap(FrameworkElement control, Point point, CommonConstants.PasteDirectionType direction, bool isNewXML)
        {
            // If no free spot is found, the requested point is used as it is, even if it overlaps
            // or leaves the page.
            Point? nearestPoint = CalcAddControlOnCanvasNotOverlapPoint(control, point, direction);
            AddNewControlOnCanvas(control, nearestPoint ?? point);
        }

        /// <summary>
        /// 他のコントロールと重ならず、ページ内に収まる位置を探す
        /// </summary>
        /// <param name="control">配置するコントロール</param>
        /// <param name="point">配置したい位置(ControlCanvasの座標)</param>
        /// <param name="direction">LowerRight:右下へずらして探し、見つからなければ左上へ、RetryUp:左上へずらして探す</param>
        /// <returns>見つかった位置、見つからない場合はnull</returns>
        public Point? CalcAddControlOnCanvasNotOverlapPoint(FrameworkElement control, Point point, CommonConstants.PasteDirectionType direction)
        {
            // Returns null when the control has no profile or there is no canvas.
            XMLCommonProfile xml = control?.DataContext as XMLCommonProfile;
            if (xml == null || ControlCanvas == null)
            {
                return null;
            }

            Size size = new Size(xml.GetActualWidth(), xml.GetActualHeight());
            // The step is 10 points times the magnification, converted to pixels. For example, at
            // magnification 1.5 the step is 15 points in pixels.
            double step = UnitConversionUtils.PointToPixel(NotOverlapStepPoint * PDFFileManager.Instance.GetMagnification());
            if (direction == CommonConstants.PasteDirectionType.RetryUp)
            {
                // RetryUp searches toward the upper left by negating the step.
                step = -step;
            }

            // The control's own rectangle is left out, so it never blocks itself.
            List<Rect> others = GetCanvasControls().Where(x => x != control).Select(GetControlRect).ToList();
            Point candidate = point;
            // Each attempt moves the candidate diagonally by one step on both axes. Example: point
            // (100,100) with a 20 px step tries (100,100), (120,120) and so on, until the
            // rectangle no longer fits the canvas.
            while (IsInCanvas(new Rect(candidate, size)))
            {
                Rect rect = new Rect(candidate, size);
                // Uses IsOverlap, so a candidate whose edges only touch another control counts as
                // free.
                if (!others.Any(x => IsOverlap(x, rect)))
                {
                    return candidate;
                }
                candidate.Offset(step, step);
            }

            // The LowerRight fallback starts again one step up-left of the original point and
            // keeps moving up-left. Example: point (100,100) with a 20 px step starts at (80,80),
            // then (60,60).
            if (direction == CommonConstants.PasteDirectionType.LowerRight)
            {
                return CalcAddControlOnCanvasNotOverlapPoint(control, new Point(point.X - step, point.Y - step), CommonConstants.PasteDirectionType.RetryUp);
            }
            // For any other direction, or when the upward retry also fails, no position is found.
            return null;
        }

        /// <summary>
        /// 追加モードを終了する
        /// </summary>
        /// <param name="isRemoveControl">追加するコントロールをキャンバスから取り除くか</param>
        private void EndAddControlMode(bool isRemoveControl)
        {
            // Does nothing when not in add mode, so the cancel paths can call it at any time.
            if (AddControl == null)
            {
                return;
            }

            // Removes the stored move delegate and the current values of the other handler
            // properties.
            ControlCanvas.PreviewMouseMove -= _AddActionMouseMove;
            ControlCanvas.PreviewMouseLeftButtonDown -= AddActionPreviewLeftButtonDown;
            ControlCanvas.PreviewMouseLeftButtonUp -= AddActionPreviewLeftButtonUp;
            ControlCanvas.PreviewMouseRightButtonDown -= AddActionPreviewRightButtonDown;
            // A cancel passes true, which takes the preview away; a successful placement passes
            // false and keeps it.
            if (isRemoveControl)
            {
                ControlCanvas.Children.Remove(AddControl);
            }

            // Cleared after unhooking, so AddNewControl rejects any further clicks on the old
            // preview.
            AddControl = null;
            IsAddControlMode = false;
        }

        /// <summary>
        /// 新規のコントロールをキャンバスとXML情報に登録し、追加を1つのUndo単位として登録する
        /// </summary>
        /// <param name="control">コントロール</param>
        /// <param name="point">配置位置(ControlCanvasの座標)</param>
        private void AddNewControlOnCanvas(FrameworkElement control, Point point)
        {
            // A control without a profile is silently not added.
            XMLCommonProfile xml = control.DataContext as XMLCommonProfile;
            if (xml == null)
            {
                return;
            }

            // Position and the new-item flag are set with undo paused, so the custom command
            // pushed below is the only undo record of the add.
            UndoRedoManager.Instance.Pause();
            xml.UpdatePixelSX(point.X, control);
            xml.UpdatePixelSY(point.Y, control);
            // 複写元が読込んだXMLでも新規として出力する
            xml.UpdateIsAddNew();
            UndoRedoManager.Instance.Resume();

            // isNewXML true registers the profile on the current page.
            PlaceControlOnCanvas(control, true);
            // Undo runs RemoveControlFromCanvas. Redo calls PlaceControlOnCanvas with isNewXML
            // false, which first switches to the control's page.
            UndoRedoManager.Instance.Push(new UndoRedoCustomCommand(RemoveControlFromCanvas, (c) => PlaceControlOnCanvas(c, false), control));
        }

        /// <summary>
        /// コントロールをXML情報に登録し、現在のページのものならキャンバスに置く
        /// </summary>
        /// <param name="control">コントロール</param>
        /// <param name="isNewXML">新規XMLか(現在のページに登録する)</param>
        private void PlaceControlOnCanvas(FrameworkElement control, bool isNewXML)
        {
            // Direct cast: the callers have already checked that the DataContext is an
            // XMLCommonProfile.
            XMLCommonProfile xml = (XMLCommonProfile)control.DataContext;
            // On redo the control's page is shown first, so the page check below matches and the
            // control returns to the canvas.
            if (!isNewXML)
            {
                ShowControlPage(control);
            }
            UndoRedoManager.Instance.Pause();
            // Profile registration happens with undo paused, so redo does not create a second undo
            // entry.
            InputFormInfo.Add(control, xml, isNewXML);
            // The Parent check keeps an element that already has a parent from being added a
            // second time; a control on another page is only registered, not shown.
            if (control.Parent == null && xml.Position.Page == PDFFileManager.Instance.CurrentPage)
            {
                ControlCanvas.Children.Add(control);
                // Scaling is applied after the control is on the canvas, using the current
                // magnification.
                ReflectControlScall(control, PDFFileManager.Instance.GetMagnification());
            }
            UndoRedoManager.Instance.Resume();
            // 枠線はコントロール数の変更通知を受けたMainWindowViewModelが登録する
            InvokePropertyChanged(nameof(CurrentPageControlsNum));
        }

        /// <summary>
        /// 追加したコントロールを取り除く(追加のUndo)
        /// </summary>
        /// <param name="control">コントロール</param>
        private void RemoveControlFromCanvas(FrameworkElement control)
        {
            // XML情報からは表示中のページのものとして取り除かれる
            ShowControlPage(control);
            // The whole selection is cleared, not just this control.
            ClearSelectedControls();
            // Passing null removes every adorner on the control, including the border style and
            // the selection border.
            RemoveAdorners(control, null);
            ControlCanvas.Children.Remove(control);
            // Removes the profile from the form data after the control has left the canvas.
            InputFormInfo.RemoveControlXML(control);
            // Notifies listeners that the control count of the current page changed.
            InvokePropertyChanged(nameof(CurrentPageControlsNum));
        }

        /// <summary>
        /// キャンバスにない他のページのコントロール(Undo/Redoの対象)のページを表示する
        /// </summary>
        /// <param name="control">コントロール</param>
        private void ShowControlPage(FrameworkElement control)
        {
            // A control without a profile gets page 0, and no page switch happens.
            int page = (control.DataContext as XMLCommonProfile)?.Position.Page ?? 0;
            // Acts only on controls that are off the canvas and belong to another valid page.
            if (control.Parent == null && page > 0 && page != PDFFileManager.Instance.CurrentPage)
            {
                // ページ切替は基本タブを表示するため、Undo/Redoが戻したプロパティタブを選び直す
                TabItem tabItem = ViewConnector.CurrentTabItem;
                // The current tab is saved before the page change and reselected afterwards.
                PDFFileManager.Instance.UpdatePageNum(page);
                if (tabItem != null)
                {
                    tabItem.IsSelected = true;
                }
            }
        }

        #endregion

        #region 移動

        /// <summary>
        /// コントロールを指定位置へ移動する(ドラッグ中、追加モード中。Undoは登録しない)
        /// </summary>
        /// <param name="control">コントロール</param>
        /// <param name="point">移動先(ControlCanvasの座標、コントロールの左上)</param>
        public void UpdatePoint(FrameworkElement control, Point point)
        {
            // Does nothing for a null control or a control without a profile.
            XMLCommonProfile xml = control?.DataContext as XMLCommonProfile;
            if (xml == null)
            {
                return;
            }
            // Undo is paused, so neither drag steps nor preview moves are recorded here.
            UndoRedoManager.Instance.Pause();
            xml.UpdatePixelSX(point.X, control);
            xml.UpdatePixelSY(point.Y, control);
            UndoRedoManager.Instance.Resume();
        }

        /// <summary>
        /// 選択中のコントロールを移動する(全てがページ内に収まる場合のみ)
        /// </summary>
        /// <param name="horizontalPointDistance">横方向の移動距離(ポイント)</param>
        /// <param name="verticalPointDistance">縦方向の移動距離(ポイント)</param>
        public void MoveSelectedControl(double horizontalPointDistance, double verticalPointDistance)
        {
            // The point distances are converted to pixels only for the bounds check; the update
            // below works in points.
            double magnification = PDFFileManager.Instance.GetMagnification();
            double dX = UnitConversionUtils.PointToPixel(horizontalPointDistance * magnification);
            double dY = UnitConversionUtils.PointToPixel(verticalPointDistance * magnification);
            // All or nothing: if any selected control would leave the page, none of them moves.
            // Example: one control at X 0 and a move of -1 point rejects the whole move. An empty
            // selection passes the check and changes nothing.
            if (!SelectedControls.All(x => IsMoveAbleControls(dX, dY, x)))
            {
                return;
            }

            foreach (FrameworkElement control in SelectedControls)
            {
                XMLCommonProfile xml = (XMLCommonProfile)control.DataContext;
                // Each control moves by the same distance in points, relative to its own current
                // position.
                xml.UpdatePointSX(xml.GetPointSX() + horizontalPointDistance, control);
                xml.UpdatePointSY(xml.GetPointSY() + verticalPointDistance, control);
            }
        }

        /// <summary>
        /// コントロールを移動してもページ内に収まるか
        /// </summary>
        /// <param name="dX">横方向の移動距離(ピクセル)</param>
        /// <param name="dY">縦方向の移動距離(ピクセル)</param>
        /// <param name="control">コントロール</param>
        /// <returns>収まる場合はtrue</returns>
        public bool IsMoveAbleControls(double dX, double dY, FrameworkElement control)
        {
            // A missing profile or a missing canvas counts as not movable.
            XMLCommonProfile xml = control?.DataContext as XMLCommonProfile;
            if (xml == null || ControlCanvas == null)
            {
                return false;
            }
            // The current pixel rectangle is shifted by the move and then checked against the
            // canvas bounds.
            Rect rect = GetControlRect(control);
            rect.Offset(dX, dY);
            return IsInCanvas(rect);
        }

        /// <summary>
        /// キャンバス上のフォームのコントロールを取得する(追加モードのコントロールは除く)
        /// </summary>
        /// <returns>コントロール</returns>
        private List<FrameworkElement> GetCanvasControls()
        {
            // Without a canvas the list is empty, so selection and search methods do nothing.
            if (ControlCanvas == null)
            {
                return new List<FrameworkElement>();
            }
            // Skips the add-mode preview and any child that has no XMLCommonProfile.
            return ControlCanvas.Children.OfType<FrameworkElement>()
                .Where(x => x != AddControl && x.DataContext is XMLCommonProfile).ToList();
        }

        /// <summary>
        /// コントロールの表示範囲を取得する
        /// </summary>
        /// <param name="control">コントロール</param>
        /// <returns>範囲(ControlCanvasの座標)</returns>
        private static Rect GetControlRect(FrameworkElement control)
        {
            // Throws if the DataContext is not an XMLCommonProfile; callers pass only filtered or
            // checked controls.
            XMLCommonProfile xml = (XMLCommonProfile)control.DataContext;
            return new Rect(xml.GetPixelSX(), xml.GetPixelSY(), xml.GetActualWidth(), xml.GetActualHeight());
        }

        /// <summary>
        /// 範囲がキャンバス(ページ)内に収まるか
        /// </summary>
        /// <param name="rect">範囲</param>
        /// <returns>収まる場合はtrue</returns>
        private bool IsInCanvas(Rect rect)
        {
            // The check is inclusive. Example: on a 600 x 800 canvas, the rectangle (500, 0, 100,
            // 50) has Right 600, which is not above 600, so it fits.
            return rect.Left >= 0 && rect.Top >= 0
                && rect.Right <= ControlCanvas.ActualWidth && rect.Bottom <= ControlCanvas.ActualHeight;
        }

        /// <summary>
        /// 2つの範囲が重なるか(辺が接するだけの場合は重ならない)
        /// </summary>
        /// <param name="a">範囲</param>
        /// <param name="b">範囲</param>
        /// <returns>重なる場合はtrue</returns>
        private static bool IsOverlap(Rect a, Rect b)
        {
            // Rect.Intersect gives Rect.Empty when the rectangles are apart and zero width or
            // height when they only touch. Example: (0,0,100,50) and (100,0,50,50) meet with width
            // 0, so they do not overlap.
            Rect intersect = Rect.Intersect(a, b);
            return !intersect.IsEmpty && intersect.Width > 0 && intersect.Height > 0;
        }

        #endregion

        #region 位置合わせ、サイズ合わせ

        /// <summary>
        /// 基準コントロール(最初に選択したもの)に合わせて、他の選択中のコントロールを1つのUndo単位で変更する
        /// </summary>
        /// <param name="update">変更処理(コントロール, 基準のXML情報, 変更するXML情報)</param>
        public void UpdateSelectedControlsFromBase(Action<FrameworkElement, XMLCommonProfile, XMLCommonProfile> update)
        {
            // The base is the first selected control; the update is skipped if it has no profile.
            XMLCommonProfile baseXml = SelectedControls.FirstOrDefault()?.DataContext as XMLCommonProfile;
            // With fewer than two controls there is nothing to align to the base.
            if (baseXml == null || SelectedControls.Count < 2)
            {
                return;
            }

            // All changes from the callback go into one accumulated undo unit.
            UndoRedoManager.Instance.StartAccumulationMode();
            // Skip(1) leaves the base control unchanged, and controls without a profile are
            // skipped.
            foreach (FrameworkElement control in SelectedControls.Skip(1))
            {
                XMLCommonProfile xml = control.DataContext as XMLCommonProfile;
                if (xml != null)
                {
                    update(control, baseXml, xml);
                }
            }
            // プロパティタブの入力範囲を更新する
            IsChangeInNumricUpDownValueRange = !IsChangeInNumricUpDownValueRange;
            // Closed after the tab's range flag is toggled, so that change falls inside the same
            // unit.
            UndoRedoManager.Instance.EndAccumulationMode();
        }

        #endregion

        #region Adorner

        /// <summary>
        /// キャンバス上の全コントロールに枠線スタイル(RectangleStyleAdorner)を登録する(登録済みのものは除く)
        /// </summary>
        public void RegistBorderStyleAdornerLayerOnCanvas()
        {
            // Can be called again at any time: controls that have no adorner layer yet, or already
            // carry the style adorner, are skipped.
            foreach (FrameworkElement control in GetCanvasControls())
            {
                AdornerLayer layer = AdornerLayer.GetAdornerLayer(control);
                // Adorners are matched by the style name. The == true comparison treats a null
                // result from GetAdorners as not present.
                if (layer == null || layer.GetAdorners(control)?.Any(x => x.Name == CommonConstants.ControlBorderStyleName) == true)
                {
                    continue;
                }
                // マウス操作は枠線を素通りしてコントロールへ届ける(Adornerが入力イベントを転送し直すと、ルーティング中の変更として例外になる)
                layer.Add(new RectangleStyleAdorner(control) { IsHitTestVisible = false });
            }
        }

        /// <summary>
        /// 選択枠(リサイズハンドル付き)を登録する
        /// </summary>
        /// <param name="control">コントロール</param>
        /// <param name="isBase">基準コントロールか(紺色の枠)</param>
        private static void RegistSelectedBorderAdorner(FrameworkElement control, bool isBase)
        {
            // If the control has no adorner layer yet, no border is added and nothing is reported.
            AdornerLayer.GetAdornerLayer(control)?.Add(new SelectedBorderAdorner(control, true, isBase));
        }

        /// <summary>
        /// コントロールのAdornerを取り除く
        /// </summary>
        /// <param name="control">コントロール</param>
        /// <param name="name">取り除くAdornerの名前(nullの場合は全て)</param>
        private static void RemoveAdorners(FrameworkElement control, string name)
        {
            // Does nothing if the control has no layer or no adorners.
            AdornerLayer layer = AdornerLayer.GetAdornerLayer(control);
            Adorner[] adorners = layer?.GetAdorners(control);
            if (adorners == null)
            {
                return;
            }
            // GetAdorners returns an array, so removing adorners from the layer while looping does
            // not change the sequence being enumerated.
            foreach (Adorner adorner in adorners.Where(x => name == null || x.Name == name))
            {
                layer.Remove(adorner);
            }
        }

        #endregion
    }
}
