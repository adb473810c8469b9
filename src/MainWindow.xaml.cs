/*
 * Code-behind for the main window. It passes elements and add-mode handlers to the view model,
 * opens the command-line files on load, and turns ControlCanvas mouse input and ScrollImage key
 * and wheel input into view-model calls. A left press either starts a range selection on empty
 * canvas or selects a control and arms a drag. Moves then update the selection frame or, once past
 * the system drag threshold, move every selected control. The release confirms the selection or
 * registers a single undo step for the whole drag, with the private fields carrying this state
 * from press to release.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using CYBETO.FormDesigner.Common.Const;
using CYBETO.FormDesigner.Model.InputFormProfiles;
using CYBETO.FormDesigner.View.Message;
using CYBETO.FormDesigner.ViewModel;
using CYBETO.FormDesigner.ViewModel.Manager;

namespace CYBETO.FormDesigner
{
    /// <summary>
    /// メインウィンドウ(コントロールキャンバスのマウス、キー操作をビューモデルへ伝える)
    /// </summary>
    public partial class MainWindow : Window
    {
        #region フィールド

        /// <summary>
        /// ビューモデル
        /// </summary>
        private readonly MainWindowViewModel _ViewModel;

        /// <summary>
        /// マウス左ボタンを押した位置(ControlCanvasの座標)
        /// </summary>
        private Point _MouseDownPoint;

        /// <summary>
        /// ドラッグで最後に反映した位置(ControlCanvasの座標)
        /// </summary>
        private Point _LastDragPoint;

        /// <summary>
        /// 選択中のコントロールをドラッグ中か
        /// </summary>
        private bool _IsDragControl;

        /// <summary>
        /// ドラッグでコントロールを移動したか
        /// </summary>
        private bool _IsMovedByDrag;

        /// <summary>
        /// マウスで範囲選択中か
        /// </summary>
        private bool _IsSelectingRange;

        /// <summary>
        /// 右クリックした位置(貼り付け位置、ControlCanvasの座標)
        /// </summary>
        private Point _RightClickPoint;

        /// <summary>
        /// 右クリックで追加モードを取り消した直後か(コンテキストメニューを開かない)
        /// </summary>
        private bool _IsAddControlCanceled;

        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();

            _ViewModel = new MainWindowViewModel();
            DataContext = _ViewModel;
            // A ContextMenu opens in its own popup tree, so it is given the view model directly
            // instead of inheriting it.
            CanvasContextMenu.DataContext = _ViewModel;
            _ViewModel.ImageCanvas = ImageCanvas;
            _ViewModel.ControlCanvas = ControlCanvas;
            _ViewModel.ScrollImage = ScrollImage;
            _ViewModel.ControlTreeGrid = ControlTreeGrid;
            // Add-mode handlers are passed as delegates for the view model to attach and detach;
            // the combo-box case reuses the same move handler.
            _ViewModel.AddActionPreviewMouseMove = AddActionPreviewMouseMove;
            _ViewModel.AddActionComboBoxPreviewMouseMove = AddActionPreviewMouseMove;
            _ViewModel.AddActionPreviewLeftButtonDown = AddActionPreviewLeftButtonDown;
            _ViewModel.AddActionPreviewLeftButtonUp = AddActionPreviewLeftButtonUp;
            _ViewModel.AddActionPreviewRightButtonDown = AddActionPreviewRightButtonDown;

            Loaded += MainWindowLoaded;
        }

        #region 起動

        /// <summary>
        /// 起動引数のPDF、フォームXML、モバイルレイアウトXMLを開き、枠線を登録する
        /// </summary>
        /// <param name="sender">ウィンドウ</param>
        /// <param name="e">イベント引数</param>
        private void MainWindowLoaded(object sender, RoutedEventArgs e)
        {
            // The chain stops at the first failure: a PDF failure skips both XML files, and a form
            // XML failure skips the mobile layout.
            if (!_ViewModel.OpenCommandPDFFile())
            {
                Error.ShowCouldNotOpenPDFFile();
            }
            else if (!_ViewModel.OpenCommandXMLFile())
            {
                Error.ShowExistCouldNotOpenXMLFile();
            }
            else if (!_ViewModel.OpenCommandMobileLayoutXMLFile())
            {
                Error.ShowErrorMsg(Properties.Resources.errorMsgCouldNotLoadMobileLayoutXMLFile);
            }
            // Runs whatever the outcome of the file loading.
            _ViewModel.RegistBorderStyleAdornerLayer();
        }

        #endregion

        #region コントロールキャンバスのマウス操作

        /// <summary>
        /// コントロールの選択と、ドラッグ移動または範囲選択の開始
        /// </summary>
        /// <param name="sender">ControlCanvas</param>
        /// <param name="e">イベント引数</param>
        private void ControlCanvasPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // In add mode, the add-mode handlers own left clicks.
            if (_ViewModel.IsAddControlMode)
            {
                return;
            }
            // Focus moves to ScrollImage so its PreviewKeyDown handler receives arrow and page
            // keys.
            ScrollImage.Focus();

            Point point = e.GetPosition(ControlCanvas);
            FrameworkElement control = FindCanvasControl(e.OriginalSource as DependencyObject);
            // A press on empty canvas starts a range selection; capturing the mouse keeps move and
            // release events coming even outside the canvas.
            if (control == null)
            {
                _IsSelectingRange = true;
                _MouseDownPoint = point;
                UpdateSelectionRectangle(point);
                SelectionRectangle.Visibility = Visibility.Visible;
                ControlCanvas.CaptureMouse();
                return;
            }

            // Shift takes priority over Ctrl. A plain click on a control that is already selected
            // keeps the current multi-selection, so the whole group can be dragged.
            if (Keyboard.Modifiers.HasFlag(ModifierKeys.Shift))
            {
                _ViewModel.UpdateSelectedControlsShift(control);
            }
            else if (Keyboard.Modifiers.HasFlag(ModifierKeys.Control))
            {
                _ViewModel.UpdateSelectedControls(control, true);
            }
            else if (!_ViewModel.IsSelectedControl(control))
            {
                _ViewModel.UpdateSelectedControls(control, false);
            }

            // The selection calls may leave the control unselected, for example after a modifier
            // click, and then no drag is armed.
            if (!_ViewModel.IsSelectedControl(control))
            {
                return;
            }

            _IsDragControl = true;
            // This stays false until the threshold is passed, so a click without movement changes
            // no position and registers no undo.
            _IsMovedByDrag = false;
            _MouseDownPoint = point;
            _LastDragPoint = point;
        }

        /// <summary>
        /// 選択中のコントロールのドラッグ移動、範囲選択の枠の更新
        /// </summary>
        /// <param name="sender">ControlCanvas</param>
        /// <param name="e">イベント引数</param>
        private void ControlCanvasPreviewMouseMove(object sender, MouseEventArgs e)
        {
            Point point = e.GetPosition(ControlCanvas);
            if (_IsSelectingRange)
            {
                UpdateSelectionRectangle(point);
                return;
            }

            // The button check also ends the drag when the release never reached this window.
            if (!_IsDragControl || e.LeftButton != MouseButtonState.Pressed)
            {
                return;
            }
            if (!_IsMovedByDrag)
            {
                // The press counts as a click until the pointer has moved at least the system drag
                // distance from the press point on either axis.
                if (Math.Abs(point.X - _MouseDownPoint.X) < SystemParameters.MinimumHorizontalDragDistance
                    && Math.Abs(point.Y - _MouseDownPoint.Y) < SystemParameters.MinimumVerticalDragDistance)
                {
                    return;
                }
                // ドラッグ全体を1つのUndo単位にするため、移動前の位置を保存する
                _ViewModel.BackupSelectedControlsPosition();
                _IsMovedByDrag = true;
                // キャンバスの外で離してもUndoの登録(一時停止の解除)まで届ける
                ControlCanvas.CaptureMouse();
            }

            // 全ての選択中コントロールがページ内に収まる距離だけ動かす
            double dX = point.X - _LastDragPoint.X;
            double dY = point.Y - _LastDragPoint.Y;
            foreach (FrameworkElement control in _ViewModel.CommonDataManager.ReadOnlySelectedControls)
            {
                // MinAbs keeps the smaller step. For example, dX 10 with one control only 4 from
                // the page edge gives 4 for the whole group, so relative positions are kept.
                dX = MinAbs(dX, _ViewModel.AdjustHorizontalMoveableDistance(control, dX));
                dY = MinAbs(dY, _ViewModel.AdjustVerticalMoveableDistance(control, dY));
            }
            foreach (FrameworkElement control in _ViewModel.CommonDataManager.ReadOnlySelectedControls)
            {
                XMLCommonProfile xml = control.DataContext as XMLCommonProfile;
                if (xml != null)
                {
                    // New position = the profile's current pixel origin plus the shared step;
                    // controls whose DataContext is not a profile are skipped.
                    _ViewModel.UpdatePoint(control, new Point(xml.GetPixelSX() + dX, xml.GetPixelSY() + dY));
                }
            }
            // The reference advances by the step actually applied, not to the pointer. After
            // clamping at an edge, the control does not move again until the pointer returns to
            // where the edge was reached, so it stays at the same offset from the pointer.
            _LastDragPoint.Offset(dX, dY);
        }

        /// <summary>
        /// ドラッグ移動のUndo登録、範囲選択の確定
        /// </summary>
        /// <param name="sender">ControlCanvas</param>
        /// <param name="e">イベント引数</param>
        private void ControlCanvasPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (_IsSelectingRange)
            {
                _IsSelectingRange = false;
                SelectionRectangle.Visibility = Visibility.Collapsed;
                ControlCanvas.ReleaseMouseCapture();
                // new Rect from two corners normalizes direction, so dragging up-left selects the
                // same area as dragging down-right.
                _ViewModel.UpdateSelectedControlsMouse(new Rect(_MouseDownPoint, e.GetPosition(ControlCanvas)));
                return;
            }

            if (!_IsDragControl)
            {
                return;
            }
            _IsDragControl = false;

            if (_IsMovedByDrag)
            {
                // Capture was only taken once the threshold was passed, so it is released only in
                // that case.
                ControlCanvas.ReleaseMouseCapture();
                _ViewModel.RegistUndoRedoPosition();

                // ドラッグを離したチェックボックス、ラジオボタンの値を切り替えない
                CommonDataManager commonDataManager = _ViewModel.CommonDataManager;
                commonDataManager.IsMovedControl = true;
                // Background priority runs after the pending input events are processed, so the
                // control's own click still sees the flag set.
                Dispatcher.BeginInvoke(new Action(() => commonDataManager.IsMovedControl = false), DispatcherPriority.Background);
            }
        }

        /// <summary>
        /// 右クリックしたコントロールを選択し、貼り付け位置を保存する
        /// </summary>
        /// <param name="sender">ControlCanvas</param>
        /// <param name="e">イベント引数</param>
        private void ControlCanvasPreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (_ViewModel.IsAddControlMode)
            {
                return;
            }
            // Stored even over empty space, so Paste from the context menu places the content at
            // the click point.
            _RightClickPoint = e.GetPosition(ControlCanvas);
            FrameworkElement control = FindCanvasControl(e.OriginalSource as DependencyObject);
            // A right click on an unselected control replaces the selection; on a selected one, it
            // keeps the multi-selection for menu commands.
            if (control != null && !_ViewModel.IsSelectedControl(control))
            {
                _ViewModel.UpdateSelectedControls(control, false);
            }
        }

        /// <summary>
        /// ページ上の右クリックではコントロールキャンバスのコンテキストメニューを開く(コントロール自身のメニューは使わない)
        /// </summary>
        /// <param name="sender">ScrollImage</param>
        /// <param name="e">イベント引数</param>
        private void ScrollImagePreviewMouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            // モバイルレイアウトのタブを開いている間は、選択中のプレビューのコントロールにメニューを使わせない
            if (_IsAddControlCanceled || !_ViewModel.IsEnableControlCanvas)
            {
                // The flag is consumed by this one release, so the right click that ended add mode
                // opens no menu.
                _IsAddControlCanceled = false;
                e.Handled = true;
                return;
            }

            Point point = e.GetPosition(ControlCanvas);
            // A release outside the page area is left unhandled and gets the default behaviour.
            if (point.X < 0 || point.Y < 0 || point.X > ControlCanvas.ActualWidth || point.Y > ControlCanvas.ActualHeight)
            {
                return;
            }
            e.Handled = true;
            CanvasContextMenu.PlacementTarget = ScrollImage;
            CanvasContextMenu.IsOpen = true;
        }

        /// <summary>
        /// コンテキストメニューの貼り付け(右クリックした位置に貼り付ける)
        /// </summary>
        /// <param name="sender">メニュー項目</param>
        /// <param name="e">イベント引数</param>
        private void CanvasContextMenuPasteClick(object sender, RoutedEventArgs e)
        {
            _ViewModel.PasteOnControl(_RightClickPoint.X, _RightClickPoint.Y, true);
        }

        #endregion

        #region 追加モードのマウス操作(CommonDataManagerが追加モード中だけControlCanvasに登録する)

        /// <summary>
        /// 追加するコントロールをマウスに合わせて動かす
        /// </summary>
        /// <param name="sender">ControlCanvas</param>
        /// <param name="e">イベント引数</param>
        private void AddActionPreviewMouseMove(object sender, MouseEventArgs e)
        {
            _ViewModel.UpdatePoint(_ViewModel.AddControl, e.GetPosition(ControlCanvas));
        }

        /// <summary>
        /// 追加モード中は下にあるコントロールを押さない
        /// </summary>
        /// <param name="sender">ControlCanvas</param>
        /// <param name="e">イベント引数</param>
        private void AddActionPreviewLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            ScrollImage.Focus();
        }

        /// <summary>
        /// クリックした位置にコントロールを配置する
        /// </summary>
        /// <param name="sender">ControlCanvas</param>
        /// <param name="e">イベント引数</param>
        private void AddActionPreviewLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            _ViewModel.DeployControl(e.GetPosition(ControlCanvas));
        }

        /// <summary>
        /// 右クリックで追加モードを取り消す
        /// </summary>
        /// <param name="sender">ControlCanvas</param>
        /// <param name="e">イベント引数</param>
        private void AddActionPreviewRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            // PointerModeEvent leaves add mode; the flag then stops the matching button-up from
            // opening the context menu.
            _IsAddControlCanceled = true;
            _ViewModel.PointerModeEvent.Execute(null);
        }

        #endregion

        #region キー、ホイール、スクロール

        /// <summary>
        /// コントロールキャンバスのキー操作(ページ移動、矢印キーでの移動、コピー等のショートカット)
        /// </summary>
        /// <param name="sender">ScrollImage</param>
        /// <param name="e">イベント引数</param>
        private void ScrollImagePreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (!_ViewModel.IsEnableControlCanvas || _ViewModel.IsAddControlMode)
            {
                return;
            }

            bool isKeyDownControl = Keyboard.Modifiers.HasFlag(ModifierKeys.Control);
            // Page keys are marked handled even when the command cannot run, so they never scroll
            // ScrollImage.
            ICommand pageCommand = GetPageCommand(e.Key, isKeyDownControl);
            if (pageCommand != null)
            {
                e.Handled = true;
                if (pageCommand.CanExecute(null))
                {
                    pageCommand.Execute(null);
                }
                return;
            }

            // Arrow keys move the selection by a fixed distance, but not while Ctrl is held or a
            // drag is under way; with no selection, they fall through.
            if (!isKeyDownControl && !_IsDragControl && _ViewModel.CommonDataManager.ReadOnlySelectedControls.Count > 0)
            {
                double distance = CommonConstants.MovePointDistanceWhenKeyDown;
                switch (e.Key)
                {
                    case Key.Left:
                        _ViewModel.MoveSelectedControl(-distance, 0);
                        e.Handled = true;
                        return;
                    case Key.Right:
                        _ViewModel.MoveSelectedControl(distance, 0);
                        e.Handled = true;
                        return;
                    case Key.Up:
                        _ViewModel.MoveSelectedControl(0, -distance);
                        e.Handled = true;
                        return;
                    case Key.Down:
                        _ViewModel.MoveSelectedControl(0, distance);
                        e.Handled = true;
                        return;
                }
            }

            // Everything not handled above, such as Ctrl shortcuts and Ctrl+arrows, goes to the
            // view model together with the drag state.
            _ViewModel.KeyDownEventAction(e, isKeyDownControl, _IsDragControl);
        }

        /// <summary>
        /// モバイルレイアウトのタブを開いている間のキー操作(入力欄の編集中は除く)
        /// </summary>
        /// <param name="sender">ウィンドウ</param>
        /// <param name="e">イベント引数</param>
        private void WindowPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Skipped when the mobile preview is off or a text box has focus, so typing is not
            // taken as layout commands.
            if (!_ViewModel.CommonDataManager.ViewConnector.IsCheckedShowMobilePreview || Keyboard.FocusedElement is TextBoxBase)
            {
                return;
            }
            _ViewModel.MobileLayoutKeyDownEventAction(e, Keyboard.Modifiers.HasFlag(ModifierKeys.Control), false);
        }

        /// <summary>
        /// Ctrl+ホイールで拡大率を変更する
        /// </summary>
        /// <param name="sender">ScrollImage</param>
        /// <param name="e">イベント引数</param>
        private void ScrollImagePreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (!Keyboard.Modifiers.HasFlag(ModifierKeys.Control))
            {
                return;
            }
            e.Handled = true;
            // Only the direction of Delta is passed, not its size.
            _ViewModel.UpdateMagnificationFromMouseWheel(e.Delta > 0);
        }

        /// <summary>
        /// 表示位置を貼り付け(画面中央)のために保存する
        /// </summary>
        /// <param name="sender">ScrollImage</param>
        /// <param name="e">イベント引数</param>
        private void ScrollImageScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            CopyManager.Instance.ScrollOffsetWidth = e.HorizontalOffset;
            CopyManager.Instance.ScrollOffsetHeight = e.VerticalOffset;
        }

        #endregion

        #region Private

        /// <summary>
        /// ページ移動のキーに対応するコマンドを取得する(PageDown:次、PageUp:前、Ctrl+Home:先頭、Ctrl+End:最終)
        /// </summary>
        /// <param name="key">キー</param>
        /// <param name="isKeyDownControl">Ctrlキー押下中か</param>
        /// <returns>コマンド、ページ移動のキーでない場合はnull</returns>
        private ICommand GetPageCommand(Key key, bool isKeyDownControl)
        {
            switch (key)
            {
                case Key.PageDown:
                    return _ViewModel.MoveNexePageEvent;
                case Key.PageUp:
                    return _ViewModel.MovePrevPageEvent;
                case Key.Home:
                    // Home and End without Ctrl give null and go on to KeyDownEventAction.
                    return isKeyDownControl ? _ViewModel.MoveFirstPageEvent : null;
                case Key.End:
                    return isKeyDownControl ? _ViewModel.MoveLastPageEvent : null;
                default:
                    return null;
            }
        }

        /// <summary>
        /// マウス操作の対象から、ControlCanvas上のコントロールを探す(枠線等のAdornerからはその装飾対象)
        /// </summary>
        /// <param name="source">マウス操作の対象</param>
        /// <returns>コントロール、キャンバス上のコントロールでない場合はnull</returns>
        private FrameworkElement FindCanvasControl(DependencyObject source)
        {
            DependencyObject current = source;
            // Walks up from the hit element to a direct child of ControlCanvas. An adorner is not
            // in the canvas's subtree, so the walk jumps to its adorned element.
            while (current != null && current != ControlCanvas)
            {
                Adorner adorner = current as Adorner;
                if (adorner != null)
                {
                    current = adorner.AdornedElement;
                    continue;
                }

                // VisualTreeHelper.GetParent accepts only visuals, so content elements such as a
                // Run go through the logical tree.
                DependencyObject parent = (current is Visual) ? VisualTreeHelper.GetParent(current) : LogicalTreeHelper.GetParent(current);
                if (parent == ControlCanvas)
                {
                    FrameworkElement control = current as FrameworkElement;
                    // A canvas child without a profile DataContext ends the search with null
                    // instead of continuing.
                    return (control?.DataContext is XMLCommonProfile) ? control : null;
                }
                current = parent;
            }
            return null;
        }

        /// <summary>
        /// 範囲選択の枠を更新する
        /// </summary>
        /// <param name="point">現在のマウス位置(ControlCanvasの座標)</param>
        private void UpdateSelectionRectangle(Point point)
        {
            // For example, a press at (50,40) with the pointer at (20,60) gives left 20, top 40,
            // width 30 and height 20.
            Rect rect = new Rect(_MouseDownPoint, point);
            Canvas.SetLeft(SelectionRectangle, rect.Left);
            Canvas.SetTop(SelectionRectangle, rect.Top);
            SelectionRectangle.Width = rect.Width;
            SelectionRectangle.Height = rect.Height;
        }

        /// <summary>
        /// 絶対値の小さい方を返す
        /// </summary>
        /// <param name="a">値</param>
        /// <param name="b">値</param>
        /// <returns>絶対値の小さい方</returns>
        private static double MinAbs(double a, double b)
        {
            // The sign is kept and ties return a; for example, MinAbs(-8, 3) is 3.
            return Math.Abs(b) < Math.Abs(a) ? b : a;
        }

        #endregion
    }
}
