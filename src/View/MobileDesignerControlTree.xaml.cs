/*
 * Shows the mobile layout control tree and gives it its own multi-selection, arrow-key moves,
 * drag-and-drop reordering, and adding or removing group and text nodes. The highlighted
 * containers are kept in _SelectedItems and painted by changing their background.
 * SelectedControlsChanged rebuilds that list from the shared selected-controls collection in
 * CommonDataManager, and clicks and moves write back to that collection. Structural changes go
 * through MobileLayoutDataManager and end with NotifyRedrawPreview. A drag begins in the
 * mouse-move handler with _SelectedItems as its payload, the per-item drag handlers draw a
 * caret-line adorner, and PreviewDrop picks the target and calls FieldPanelControlMove. The
 * boolean flags carry state from one event handler to the next.
 */
namespace CYBETO.FormDesigner.View
{
    using CYBETO.FormDesigner.Common.Const;
    using CYBETO.FormDesigner.Model;
    using CYBETO.FormDesigner.Model.InputFormProfiles;
    using CYBETO.FormDesigner.Properties;
    using CYBETO.FormDesigner.Sources.View.Extension;
    using CYBETO.FormDesigner.View.Message;
    using CYBETO.FormDesigner.ViewModel;
    using CYBETO.FormDesigner.ViewModel.Manager;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Media;

    /// <summary>
    /// MobileDesignerControlTree.xaml の相互作用ロジック
    /// </summary>
    public partial class MobileDesignerControlTree : UserControl
    {

        /// <summary>
        /// Reset to true on every left-button release and set to false when a mouse-down resolves
        /// to no tree item, so the following mouse move cannot start a drag.
        /// </summary>
        private bool IsDrag { get; set; } = true;

        /// <summary>
        /// Holds the containers currently highlighted. It is the drag payload and the source for
        /// moves, group/text insertion and removal. Items are added only in UpdateSelectedState and
        /// removed only in Deselect.
        /// </summary>
        private List<TreeViewItem> _SelectedItems;

        /// <summary>
        /// The caret line shown while dragging; layer keeps the adorner layer it was added to so a
        /// later handler can remove it.
        /// </summary>
        private CarretLineAdorner adorner;
        private AdornerLayer layer;
        private GhostAdorner ghostAdorner;
        /// <summary>
        /// True only inside PreviewDrop while a drop after the last root node is applied;
        /// FieldPanelControlMove then adds 1 to the insertion index.
        /// </summary>
        bool IsLastNode;
        /// <summary>
        /// Starts true, is cleared when a drag starts and set again when Escape cancels it;
        /// PreviewDrop skips the after-last-node branch while it is true.
        /// </summary>
        bool IsEscaped = true;
        /// <summary>
        /// Set by TreeViewKeyDown; the up/down flag is consumed by TreeViewSelectedItemChanged and
        /// the left/right flag by MoveTreeItem.
        /// </summary>
        private bool IsPushUpDownKey;
        private bool IsPushLRKey;

        private MobileLayoutDataManager _mobileLayoutManager;

        public EventHandler<MobileLayoutControlTreeNode> SelectedItemChanged { get; set; }

        public MobileDesignerControlTreeViewModel MobileDesignerControlTreeViewModel { get; set; }

        public MobileDesignerControlTree()
        {
            // The TreeView binds to the view model while the control's own DataContext is the
            // control itself.
            this.InitializeComponent();
            this.MobileDesignerControlTreeViewModel = new MobileDesignerControlTreeViewModel();
            _mobileLayoutManager = MobileLayoutDataManager.Instance;
            this.TreeView.DataContext = this.MobileDesignerControlTreeViewModel;
            this.DataContext = this;

            this._SelectedItems = new List<TreeViewItem>();
            // The subscription is made only when the mobile layout plugin is present, so without
            // it selection changes made elsewhere are not mirrored here.
            if (CommonDataManager.Instance.HasSkyFormPlugin(CommonConstants.PLUGIN_FORMDESIGNER_MOBILELAYOUT))
            {
                //预览操作时，以便与左树选择和右树选择同步
                CommonDataManager.Instance.AddSelectedControlsCollectionChanged(this.SelectedControlsChanged);
            }
            // Key and drag handlers are attached in code as Preview events, so they run before the
            // TreeView's own handling.
            this.TreeView.PreviewKeyDown += TreeView_PreviewKeyDown;

            TreeView.PreviewMouseMove += Treeview_PreviewMouseMove;
            TreeView.PreviewMouseLeftButtonUp += TreeView_PreviewMouseLeftButtonUp;
            TreeView.PreviewDrop += TreeView_PreviewDrop;
            TreeView.QueryContinueDrag += TreeView_QueryContinueDrag;
        }

        /// <summary>
        /// 项目移动
        /// </summary>
        /// <param name="direction">方向</param>
        /// <returns>成功:true</returns>
        internal bool MoveTreeItem(CommonConstants.ControlMoveToDirection direction)
        {
            // With nothing selected the method returns false and leaves the shared selection
            // untouched.
            if ((this._SelectedItems == null) || !this._SelectedItems.Any())
            {
                return false;
            }

            // The nodes are captured before moving because clearing the shared selection below can
            // empty _SelectedItems through SelectedControlsChanged; the snapshot lets the same
            // nodes be selected again.
            MobileLayoutControlTreeNode[] selectedNodes = this._SelectedItems
                .Select(x => x.DataContext as MobileLayoutControlTreeNode)
                .Where(x => x != null)
                .ToArray();

            IEnumerable<TreeViewItem> SelectedList = null;

            // Down and Left process the highest ControlTreePos first, Up and Right the lowest
            // first. For example, with items at positions 3 and 4 moving down, 4 moves to 5 before
            // 3 moves to 4, so no selected item is moved into another one.
            if (direction == CommonConstants.ControlMoveToDirection.Down || direction == CommonConstants.ControlMoveToDirection.Left)
            {
                SelectedList = this._SelectedItems.OrderByDescending(x => (x.DataContext as MobileLayoutControlTreeNode)?.ControlTreePos);
            }
            else
            {
                SelectedList = this._SelectedItems.OrderBy(x => (x.DataContext as MobileLayoutControlTreeNode)?.ControlTreePos);
            }

            //移動
            bool ret = false;
            foreach (TreeViewItem treeViewItem in SelectedList)
            {
                if (treeViewItem.DataContext != null && treeViewItem.DataContext is MobileLayoutControlTreeNode)
                {
                    // The node is looked up again in the data manager by its Control instead of
                    // using the container's DataContext directly.
                    MobileLayoutControlTreeNode selectedItem = MobileLayoutDataManager.Instance.GetTreeNode((treeViewItem.DataContext as MobileLayoutControlTreeNode).Control);
                    // Only the result of the last MoveNode call is returned.
                    ret = this.MobileDesignerControlTreeViewModel.MoveNode(selectedItem, direction);
                }
            }

            CommonDataManager.Instance.ClearSelectedControls();
            bool isFirst = true;
            // The first node replaces the selection (ctrl flag false) and each later node is added
            // to it (ctrl flag true).
            foreach (MobileLayoutControlTreeNode node in selectedNodes)
            {
                this.SelectNode(node, !isFirst);
                isFirst = false;
            }

            TreeViewItem item = this._SelectedItems.FirstOrDefault();
            // Focus is restored only after a Left/Right key set IsPushLRKey, and the flag is
            // cleared only when a selected container exists.
            if ((item != null) && this.IsPushLRKey)
            {
                item.Focus();
                this.IsPushLRKey = false;
            }

            return ret;
        }
        /// <summary>
        /// Null nodes are ignored; otherwise the node goes to the shared selection, with
        /// isKeyDownCtrl passed through unchanged.
        /// </summary>
        private void SelectNode(MobileLayoutControlTreeNode selectedItem, bool isKeyDownCtrl)
        {
            if (selectedItem != null)
            {
                CommonDataManager.Instance.UpdateSelectedMobileLayoutControls(selectedItem, isKeyDownCtrl);
            }
        }

        /// <summary>Gets or sets the Anchor Item.</summary>
        private TreeViewItem AnchorItem
        {
            // Start of a Shift range selection; set on a plain click and kept unchanged on Shift
            // clicks, so repeated Shift clicks share the same start.
            get { return (TreeViewItem)GetValue(AnchorItemProperty); }
            set { SetValue(AnchorItemProperty, value); }
        }

        // Using a DependencyProperty as the backing store for Anchor Item.  This enables
        // animation, styling, binding, etc...
        private static readonly DependencyProperty AnchorItemProperty =
            DependencyProperty.Register(
                name: "AnchorItem",
                propertyType: typeof(TreeViewItem),
                ownerType: typeof(MobileDesignerControlTree));


        /// <summary>
        /// Acts only when leaving the last node of a group. It redraws the caret line at the item's
        /// bottom edge (ActualHeight) instead of its top, marking a drop after that node. The line
        /// runs from x = -50 to x = 100, and the reference point's Y is fixed at 6.
        /// </summary>
        private void TreeViewItem_PreviewDragLeave(object sender, DragEventArgs e)
        {
            FrameworkElement treeViewItem = sender as FrameworkElement;
            if (treeViewItem == null) return;

            var nodeData = treeViewItem.DataContext as MobileLayoutControlTreeNode;

            if (MobileDesignerControlTreeViewModel.IsLastNodeOnGroup(nodeData))
            {
                if (adorner != null)
                {
                    layer.Remove(adorner);
                }

                if (treeViewItem != null)
                {
                    Point p = e.GetPosition(treeViewItem);
                    p.Y = 6;
                    Rect r = treeViewItem.TransformToVisual(treeViewItem).TransformBounds(new Rect(treeViewItem.RenderSize));
                    Point startPoint = new Point(-50, r.Top);
                    Point endPoint = new Point(100, r.Top);
                    startPoint.Y = treeViewItem.ActualHeight;
                    endPoint.Y = treeViewItem.ActualHeight;

                    adorner = new CarretLineAdorner(treeViewItem, startPoint, endPoint, p);
                    layer = AdornerLayer.GetAdornerLayer(treeViewItem);
                    if (layer == null)
                    {
                        return;
                    }

                    layer.Add(adorner);
                }
            }
        }

        /// <summary>
        /// Ending a press re-enables dragging and removes any ghost adorner, releasing the mouse
        /// capture it held.
        /// </summary>
        private void TreeView_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.IsDrag = true;
            if (ghostAdorner != null)
            {
                ghostAdorner.AdornedElement.ReleaseMouseCapture();
                ghostAdorner.Detach();
                ghostAdorner = null;
            }
        }

        /// <summary>
        /// Entering an item removes the previous caret line and clears the field, so DragOver draws
        /// a fresh one.
        /// </summary>
        private void TreeViewItem_PreviewDragEnter(object sender, DragEventArgs e)
        {
            if (adorner != null)
            {
                layer.Remove(adorner);
                adorner = null;
            }
        }

        /// <summary>
        /// Redraws the caret line at the top edge of the hovered item on every DragOver and marks
        /// the event handled.
        /// </summary>
        private void TreeViewItem_DragOver(object sender, DragEventArgs e)
        {
            FrameworkElement treeViewItem = sender as FrameworkElement;

            if (adorner != null)
            {
                layer.Remove(adorner);
            }

            if (treeViewItem == null) return;
            if (treeViewItem != null)
            {
                Point p = e.GetPosition(treeViewItem);
                Rect r = treeViewItem.TransformToVisual(treeViewItem).TransformBounds(new Rect(treeViewItem.RenderSize));
                Point startPoint = new Point(-50, r.Top);
                Point endPoint = new Point(100, r.Top);

                adorner = new CarretLineAdorner(treeViewItem, startPoint, endPoint, p);
                layer = AdornerLayer.GetAdornerLayer(treeViewItem);
                if (layer == null)
                {
                    return;
                }

                layer.Add(adorner);
            }

            e.Handled = true;
        }

        private bool IsKeyDownControl()
        {
            return Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl);
        }
        private bool IsKeyDownShift()
        {
            return Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift);
        }

        /// <summary>
        /// プレビューマウス移動
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        public void Treeview_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (_SelectedItems.Count > 0)
            {
                bool isVisible = CommonDataManager.Instance.IsEditBoxVisible;
                // A drag starts only when items are selected, the left button is down, dragging is
                // enabled, the edit box is hidden, and neither Shift nor Ctrl is held, because
                // those keys are used for multi-selection by click.
                if (e.LeftButton == MouseButtonState.Pressed && IsDrag && !isVisible && !IsKeyDownShift() && !IsKeyDownControl())
                {
                    IsEscaped = false;
                    // The live _SelectedItems list is the payload, and PreviewDrop reads it back
                    // as List<TreeViewItem>.
                    DragDrop.DoDragDrop(
                        TreeView,
                        this._SelectedItems,
                        DragDropEffects.Move);
                }
            }
        }
        /// <summary>
        /// Escape cancels the drag and sets IsEscaped, so a drop arriving afterwards skips the
        /// after-last-node move.
        /// </summary>
        private void TreeView_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            if (e.EscapePressed)
            {
                e.Action = DragAction.Cancel;
                IsEscaped = true;
            }
        }

        /// <summary>
        /// A drop has two paths. If OriginalSource is a TextBlock, the items move to that item's
        /// node. Otherwise the move goes after the last root node, but only when the caret line is
        /// on that node and the drag was not escaped.
        /// </summary>
        private void TreeView_PreviewDrop(object sender, DragEventArgs e)
        {
            if (adorner != null)
            {
                layer.Remove(adorner);
            }
            var dragItems = e.Data.GetData(typeof(List<TreeViewItem>)) as List<TreeViewItem>;

            TextBlock textBlock = e.OriginalSource as TextBlock;
            MobileLayoutControlTreeNode dropTarget = null;

            IsLastNode = false;
            ControlTreeNode lastNode = this.MobileDesignerControlTreeViewModel.RootTreeNode.ControlTreeNodes.Last();
            if (adorner != null && dragItems != null)
            {
                ControlTreeNode targetItem = (adorner.AdornedElement as FrameworkElement).DataContext as ControlTreeNode;
                if (textBlock == null && targetItem == lastNode && !IsEscaped)
                {
                    // When the last root node is an XMLRadioChoice and the first dragged item has
                    // the same ParentTitle, the target becomes that node's last child.
                    if (lastNode.Type == typeof(XMLRadioChoice) && (dragItems[0].DataContext as ControlTreeNode).ParentTitle.Equals(lastNode.ParentTitle))
                    {
                        dropTarget = lastNode?.ControlTreeNodes?.LastOrDefault() as MobileLayoutControlTreeNode;
                    }

                    // The move is allowed when the first dragged item is not a radio choice, is a
                    // radio parent, has no target found, or shares the target's ParentTitle. With
                    // a null target FieldPanelControlMove appends to the end of the root list.
                    if ((dragItems[0].DataContext as ControlTreeNode).Type != typeof(XMLRadioChoice) ||
                        (dragItems[0].DataContext as ControlTreeNode).IsRadioParent ||
                        dropTarget == null ||
                        (dropTarget).ParentTitle.Equals((dragItems[0].DataContext as ControlTreeNode).ParentTitle))
                    {
                        IsLastNode = true;
                        this.FieldPanelControlMove(CommonConstants.MouseDrop, dragItems, dropTarget);
                    }
                }
            }


            if (textBlock != null)
            {
                dropTarget = textBlock.DataContext as MobileLayoutControlTreeNode;
                this.FieldPanelControlMove(CommonConstants.MouseDrop, dragItems, dropTarget);
            }

            // Both flags are reset after every drop, whichever path ran.
            IsLastNode = false;
            IsEscaped = false;
            TreeView.Focus();
        }

        private void TreeView_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (this._SelectedItems.Count > 0)
            {
                bool isVisible = CommonDataManager.Instance.IsEditBoxVisible;
                // While the edit box is hidden, the four arrow keys move the selected items
                // instead of only navigating.
                if ((e.Key == Key.Up) && !isVisible)
                {
                    this.MoveTreeItem(CommonConstants.ControlMoveToDirection.Up);
                }
                else if ((e.Key == Key.Down) && !isVisible)
                {
                    this.MoveTreeItem(CommonConstants.ControlMoveToDirection.Down);
                }
                else if ((e.Key == Key.Right) && !isVisible)
                {
                    this.MoveTreeItem(CommonConstants.ControlMoveToDirection.Right);
                }
                else if ((e.Key == Key.Left) && !isVisible)
                {
                    this.MoveTreeItem(CommonConstants.ControlMoveToDirection.Left);
                }
            }
        }
        /// <summary>
        /// Rebuilds the highlight from the shared collection. All items are deselected, then
        /// UpdateLayout lets containers be found, then each element is mapped to its node and its
        /// container and marked. A sender that is not an
        /// ObservableCollection&lt;FrameworkElement&gt; is ignored.
        /// </summary>
        private void SelectedControlsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            var selectedItems = sender as ObservableCollection<FrameworkElement>;
            if (selectedItems == null)
            {
                return;
            }

            this.DeselectAll();

            TreeView.UpdateLayout();

            // The control offsets are set from the selection only when IsUndoCommon is set and
            // something is selected.
            if (selectedItems.Count > 0 && CommonDataManager.Instance.IsUndoCommon)
            {
                CommonDataManager.Instance.setControlOffset(selectedItems);
            }

            foreach (var item in selectedItems)
            {
                MobileLayoutControlTreeNode treeNode = this._mobileLayoutManager.GetTreeNode(item);
                if (treeNode != null)
                {
                    TreeViewItem treeViewItem = CommonDataManager.Instance.GetTreeViewItemFromObject(TreeView.ItemContainerGenerator, treeNode);
                    if (treeViewItem != null)
                    {
                        UpdateSelectedState(treeViewItem);
                    }
                }
            }
        }

        /// <summary>
        /// Toggles the item: if it is not yet selected it is painted light blue and added,
        /// otherwise it is deselected.
        /// </summary>
        private void UpdateSelectedState(TreeViewItem treeViewItem)
        {
            if (!this._SelectedItems.Contains(treeViewItem))
            {
                treeViewItem.Background = Brushes.LightBlue;
                treeViewItem.Foreground = Brushes.Black;
                this._SelectedItems.Add(treeViewItem);
            }
            else
            {
                this.Deselect(treeViewItem);
            }
        }
        /// <summary>
        /// Depth-first search for the container of obj. ContainerFromItem only sees direct
        /// children, so each generated child container's generator is searched in turn. Branches
        /// whose containers were never generated give null and are skipped; null is returned if
        /// nothing matches.
        /// </summary>
        private TreeViewItem GetTreeViewItemFromObject(ItemContainerGenerator container, object obj)
        {
            TreeViewItem finalTreeViewItem = container.ContainerFromItem(obj) as TreeViewItem;
            if (finalTreeViewItem != null)
            {
                return finalTreeViewItem;
            }

            for (int i = 0; i < container.Items.Count; i++)
            {
                TreeViewItem currentTreeViewItem = (TreeViewItem)container.ContainerFromIndex(i);
                if (currentTreeViewItem != null)
                {
                    finalTreeViewItem = this.GetTreeViewItemFromObject(currentTreeViewItem.ItemContainerGenerator, obj);
                    if (finalTreeViewItem != null)
                    {
                        return finalTreeViewItem;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Replaces the TreeView's single selection with this control's multi-selection. The
        /// built-in IsSelected is cleared at once, and a change caused by Up/Down only consumes its
        /// flag.
        /// </summary>
        private void TreeViewSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (e?.NewValue == null)
            {
                return;
            }

            TreeViewItem tvItem = this.GetTreeViewItemFromObject(TreeView.ItemContainerGenerator, this.TreeView.SelectedValue);
            if (tvItem == null)
            {
                return;
            }

            tvItem.IsSelected = false;
            tvItem.Focus();
            if (this.IsPushUpDownKey)
            {
                this.IsPushUpDownKey = false;
                return;
            }

            this.MobileDesignerControlTreeViewModel.UpdateSelectedControls(tvItem.DataContext, this.IsKeyDownControl());
            // Shift range: the clicked item was already applied above. The walk over all items in
            // display order toggles select at the clicked item and the anchor, adds the anchor,
            // and adds everything in between. For example, with the anchor at item 2 and a click
            // on item 5, items 2, 3, 4 and 5 end up selected.
            if (this.IsKeyDownShift() && (this.AnchorItem != null))
            {
                // Shift-clicking the anchor itself only adds it to the selection again.
                if (this.AnchorItem == tvItem)
                {
                    this.MobileDesignerControlTreeViewModel.UpdateSelectedControls(tvItem.DataContext, true);
                    this.AnchorItem = tvItem; // update anchor
                    return;
                }

                bool select = false;
                // Only the local highlight is cleared here; the items are added back to the shared
                // selection below.
                this.DeselectAll();

                IEnumerable<TreeViewItem> generatedtreeViewItems = this.GetAllControlItems();

                foreach (TreeViewItem generatedtreeViewItem in generatedtreeViewItems)
                {
                    if ((generatedtreeViewItem == tvItem) || (generatedtreeViewItem == this.AnchorItem))
                    {
                        select = !select;

                        if (generatedtreeViewItem == this.AnchorItem)
                        {
                            this.MobileDesignerControlTreeViewModel.UpdateSelectedControls(generatedtreeViewItem.DataContext, true);
                        }
                    }
                    else if (select)
                    {
                        this.MobileDesignerControlTreeViewModel.UpdateSelectedControls(generatedtreeViewItem.DataContext, true);
                    }
                }
            }
            else
            {
                this.AnchorItem = tvItem; // update anchor
            }
        }

        private void DeselectAll()
        {
            // Runs backwards because Deselect removes each entry from the list being walked.
            for (int i = this._SelectedItems.Count - 1; i >= 0; i--)
            {
                TreeViewItem tv = this._SelectedItems[i];

                this.Deselect(tv);
            }
        }

        /// <summary>
        /// Only records which arrow key was pressed; the handlers that read these flags clear them.
        /// </summary>
        private void TreeViewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Up || e.Key == Key.Down)
            {
                this.IsPushUpDownKey = true;
            }

            if (e.Key == Key.Left || e.Key == Key.Right)
            {
                this.IsPushLRKey = true;
            }
        }
        /// <summary>
        /// Restores the unselected look and drops the item from _SelectedItems.
        /// </summary>
        private void Deselect(TreeViewItem treeViewItem)
        {
            treeViewItem.Background = Brushes.White;
            treeViewItem.Foreground = Brushes.Black;
            this._SelectedItems.Remove(treeViewItem);
        }

        /// <summary>Returns all TreeViewItems, recursively.</summary>
        /// <returns>TreeViewItems</returns>
        private IEnumerable<TreeViewItem> GetAllControlItems()
        {
            // Each top-level container is followed by its descendants, giving the display order
            // that the Shift range walk depends on.
            List<TreeViewItem> items = new List<TreeViewItem>();
            for (int i = 0; i < TreeView.ItemContainerGenerator.Items.Count; i++)
            {
                TreeViewItem tvItem = (TreeViewItem)TreeView.ItemContainerGenerator.ContainerFromIndex(i);

                items.Add(tvItem);

                items.AddRange(CommonDataManager.Instance.GetItemsRecursively<TreeViewItem>(tvItem));
            }

            return items;
        }

        /// <summary>
        /// When the field-name box appears it takes focus, selects its text and is registered as
        /// the current text control.
        /// </summary>
        private void EditFieldNameBox_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox.IsVisible)
            {
                textBox.Focus();
                textBox.Focusable = true;
                textBox.SelectAll();
                CommonDataManager.Instance.CurrentFieldNameTextControl = textBox;
            }
        }

        private void TreeViewItem_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A press whose element is not resolved to a tree item clears both the shared and the
            // local selection and disables dragging until the button is released.
            FrameworkElement treeViewItem = e.OriginalSource as FrameworkElement;
            if (treeViewItem == null)
            {
                return;
            }
            var treeItem = GetTreeViewItemFromObject(this.TreeView.ItemContainerGenerator, treeViewItem);
            if (treeItem == null)
            {
                this.IsDrag = false;
                CommonDataManager.Instance.CancelSelectedControlsWithAddControl(false);
                this.DeselectAll();
            }
        }

        /// <summary>
        /// Field Panel Control Move
        /// </summary>
        /// <param name="dragType">Drag Type</param>
        /// <param name="dragItems">Drag Items</param>
        /// <param name="targetNode">Target Node</param>
        private void FieldPanelControlMove(string dragType, List<TreeViewItem> dragItems, MobileLayoutControlTreeNode targetNode)
        {
            // Accept only where drag and drop element is exsisting.
            if (dragItems == null || !dragItems.Any())
            {
                return;
            }

            // With no target, the insertion index is the end of the list that holds the last root
            // node. Otherwise it is the target's index, plus 1 when dropping after the last node.
            int droppedIndex = 0;
            if (targetNode == null)
            {
                targetNode = (MobileLayoutControlTreeNode)this.MobileDesignerControlTreeViewModel.RootTreeNode.ControlTreeNodes.Last();
                droppedIndex = targetNode.ParentNode.ControlTreeNodes.Count;
            }
            else
            {
                droppedIndex = targetNode.ParentNode.ControlTreeNodes.IndexOf(targetNode) + (IsLastNode ? 1 : 0);
            }

            // Items are moved in descending ControlTreePos and each is inserted at the same index,
            // which pushes the earlier-moved ones right; the dragged items therefore keep their
            // original relative order.
            IEnumerable<TreeViewItem> sortedDragItems = dragItems.OrderByDescending(x => (x.DataContext as MobileLayoutControlTreeNode).ControlTreePos);
            foreach (TreeViewItem dragItem in sortedDragItems)
            {
                MobileLayoutControlTreeNode oldNode = dragItem.DataContext as MobileLayoutControlTreeNode;

                // A dragged sibling that sits before the insertion point shifts the later siblings
                // down by one when taken out, so the index is decremented. For example, in
                // [A,B,C,D] dropping A on D gives index 3, A is at 0, so A goes to index 2, before
                // D.
                if (targetNode.ParentNode.ControlTreeNodes.Contains(oldNode))
                {
                    if (targetNode.ParentNode.ControlTreeNodes.IndexOf(oldNode) < droppedIndex)
                    {
                        droppedIndex--;
                    }
                }

                _mobileLayoutManager.MoveNode(oldNode, targetNode.ParentNode, droppedIndex);
            }
            // The preview is redrawn once after all moves.
            _mobileLayoutManager.NotifyRedrawPreview();
        }
        /// <summary>
        /// 节点增加
        /// </summary>
        /// <param name="nodeType">增加类型</param>
        /// <returns>增加的节点</returns>
        internal MobileLayoutControlTreeNode AddNode(CommonConstants.MobileLayoutControlTreeNodeTypes nodeType)
        {
            //获取节点名称
            string name = this.MobileDesignerControlTreeViewModel.GetAutoGenerationName(nodeType);
            // The name is generated before the type check; unsupported types return null without
            // clearing the selection or redrawing.
            MobileLayoutControlTreeNode addedNode = null;
            switch (nodeType)
            {
                case CommonConstants.MobileLayoutControlTreeNodeTypes.Group:
                    addedNode = this.AddGroup(nodeType, name);
                    break;
                case CommonConstants.MobileLayoutControlTreeNodeTypes.Text:
                    addedNode = this.AddText(nodeType, name);
                    break;
                default:
                    return null;
            }
            // After adding, the selection is cleared and the new node alone is selected; a null
            // result (for example a refused group) leaves nothing selected.
            CommonDataManager.Instance.ClearSelectedControls();
            _mobileLayoutManager.NotifyRedrawPreview();
            if (addedNode != null)
            {
                this.SelectNode(addedNode, false);
            }

            return addedNode;
        }
        /// <summary>
        /// The topmost selected node (lowest ControlTreePos) and the node with the deepest children
        /// are combined. The group is created only if the group depth above the top node plus the
        /// child depth of the deepest node is below MobileLayoutGroupDepthLimit; otherwise an error
        /// is shown and null is returned.
        /// </summary>
        private MobileLayoutControlTreeNode AddGroup(CommonConstants.MobileLayoutControlTreeNodeTypes nodeType, string groupName)
        {
            MobileLayoutControlTreeNode retval = null;

            IEnumerable<MobileLayoutControlTreeNode> selectedNodes = this.GetSelectedNodes();
            //最上の項目
            MobileLayoutControlTreeNode oyaNode = selectedNodes.Aggregate((min, node) => min.ControlTreePos < node.ControlTreePos ? min : node);

            // 最下の項目
            MobileLayoutControlTreeNode leafNode = selectedNodes.Aggregate((max, node) => this._mobileLayoutManager.GetChildDepth(max) > this._mobileLayoutManager.GetChildDepth(node) ? max : node);

            if (_mobileLayoutManager.GetGroupDepth(oyaNode) + _mobileLayoutManager.GetChildDepth(leafNode) < CommonConstants.MobileLayoutGroupDepthLimit)
            {
                retval = new MobileLayoutControlTreeNode(nodeType, groupName);
                _mobileLayoutManager.AddGroup(retval, selectedNodes.ToArray());
            }
            else
            {
                // Max nesting range of group control adding
                Error.ShowErrorMsg(CYBETO.FormDesigner.Properties.Resources.errorMsgGroupDepthLimit);
            }

            return retval;
        }
        /// <summary>
        /// Evaluated lazily over _SelectedItems, so each enumeration reflects the list as it is at
        /// that moment; containers without a tree node are skipped.
        /// </summary>
        private IEnumerable<MobileLayoutControlTreeNode> GetSelectedNodes()
        {
            return this._SelectedItems
                .Select(x => x.DataContext as MobileLayoutControlTreeNode)
                .Where(x => x != null);
        }
        private MobileLayoutControlTreeNode AddText(CommonConstants.MobileLayoutControlTreeNodeTypes nodeType, string textName)
        {
            // The new text node is added relative to the topmost selected node.
            MobileLayoutControlTreeNode targetNode = this.GetSelectedNodes()
                .Aggregate((min, node) => min.ControlTreePos < node.ControlTreePos ? min : node);

            var retval = new MobileLayoutControlTreeNode(nodeType, textName);
            _mobileLayoutManager.AddText(retval, targetNode);
            return retval;
        }
        /// <summary>
        /// グループ・テキスト削除
        /// </summary>
        public void RemoveGroupOrText()
        {
            IEnumerable<MobileLayoutControlTreeNode> selectedNodes = this.GetSelectedNodes();
            // Removing from the highest ControlTreePos down keeps the positions of the nodes still
            // to be processed valid. A group passes its children in the same descending order, and
            // node types other than group and text are skipped.
            foreach (MobileLayoutControlTreeNode selectedNode in selectedNodes.OrderByDescending(x => x.ControlTreePos))
            {
                switch (selectedNode.NodeType)
                {
                    case CommonConstants.MobileLayoutControlTreeNodeTypes.Group:
                        MobileLayoutDataManager.Instance.RemoveGroup(selectedNode, selectedNode.ControlTreeNodes.Select(x => x as MobileLayoutControlTreeNode).OrderByDescending(x => x.ControlTreePos).ToArray());
                        break;
                    case CommonConstants.MobileLayoutControlTreeNodeTypes.Text:
                        MobileLayoutDataManager.Instance.RemoveText(selectedNode);
                        break;
                }
            }

            // The preview is redrawn once after all removals.
            MobileLayoutDataManager.Instance.NotifyRedrawPreview();
        }
    }
}
