/*
 * Code-behind for a WPF tree of PDF pages and their form-field nodes that handles multi-selection,
 * drag-and-drop reordering, arrow-key moves and in-place renaming, and keeps them in step with
 * ControlTreeViewModel. Selection lives in two places: the view model holds the selected controls,
 * and _SelectedItems holds the TreeViewItem containers painted light blue. SelectedControlsChanged
 * rebuilds _SelectedItems whenever the view model's collection changes, while
 * TreeViewSelectedItemChanged turns clicks into view model updates. A drag starts in the
 * mouse-move handler, draws a caret line in the DragOver and DragLeave handlers and ends in
 * PreviewDrop. PreviewDrop, like the arrow keys, passes the moved items to FieldPanelControlMove,
 * which splits them into plain fields and radio children and asks the view model for each target.
 * The CommonDataManager and PDFFileManager singletons carry shared state such as the current page,
 * the open name edit box and the dropped flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using CYBETO.FormDesigner.Model;
using CYBETO.FormDesigner.Model.InputFormProfiles;
using CYBETO.FormDesigner.Common.Utils;
using CYBETO.FormDesigner.Common.Const;
using CYBETO.FormDesigner.ViewModel;
using CYBETO.FormDesigner.ViewModel.Manager;
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Controls.Primitives;
using CYBETO.FormDesigner.Common;
using System.Collections.ObjectModel;
using CYBETO.FormDesigner.Sources.View;
using CYBETO.FormDesigner.Sources.View.Extension;

namespace CYBETO.FormDesigner.View
{
    /// <summary>
    /// Interaction logic for ControlTree.xaml
    /// </summary>
    public partial class ControlTree : UserControl
    {
        #region Variables
        /// <summary>
        /// Containers currently painted as selected, in the order they were added. The first entry
        /// is the element the ghost adorner follows during a drag, and the whole list is the drag
        /// payload.
        /// </summary>
        private List<TreeViewItem> _SelectedItems;
        public ControlTreeViewModel ControlTreeViewModel { get; set; }
        /// <summary>
        /// Node under the last left click on an item, set in TreeView_PreviewMouseLeftButtonDown.
        /// </summary>
        private ControlTreeNode controlContext;
        /// <summary>
        /// Only one caret line exists at a time: each handler that draws one removes the previous
        /// adorner from layer first.
        /// </summary>
        private CarretLineAdorner adorner;//Carret adorner on mouse drop position
        private AdornerLayer layer; // Current adorner layer
        private GhostAdorner ghostAdorner; // Drop indicator
        /// <summary>
        /// Set only during TreeView_PreviewDrop while dropping below the last node on the page.
        /// UpdateFieldPanel reads it to skip TargetControlWhileMouseDrop, so the node chosen in
        /// PreviewDrop is used as it is.
        /// </summary>
        private bool IsLastNode;
        /// <summary>
        /// Backing property for AnchorItem, the fixed end of a Shift+click range selection.
        /// </summary>
        private static readonly DependencyProperty AnchorItemProperty = DependencyProperty.Register("AnchorItem", typeof(TreeViewItem), typeof(ControlTree));
        /// <summary>
        /// Set when Escape cancels a drag in TreeView_QueryContinueDrag. PreviewDrop skips all
        /// moves while it is true and then clears it.
        /// </summary>
        private bool IsEscaped { get; set; }
        private TreeViewItem AnchorItem
        {
            get { return (TreeViewItem)GetValue(AnchorItemProperty); }
            set { SetValue(AnchorItemProperty, value); }
        }
        /// <summary>
        /// Gates the start of a drag in Treeview_PreviewMouseMove. A right click or a click that
        /// finds no item sets it to false, and a left click on an item sets it back to true.
        /// </summary>
        private bool IsDrag { get; set; } = true;
        #endregion

        #region Constructor

        /// <summary>
        /// Contructor function
        /// </summary>
        public ControlTree()
        {
            InitializeComponent();
            // The tree binds to the view model, while the control is its own DataContext, so
            // bindings outside the tree resolve against this class and its ControlTreeViewModel
            // property.
            this.ControlTreeViewModel = new ControlTreeViewModel();
            this.TreeView.DataContext = this.ControlTreeViewModel;
            this.DataContext = this;
            this.IsEscaped = false;
            this._SelectedItems = new List<TreeViewItem>();
            // Any change to the view model's selected-controls collection repaints the tree
            // selection through SelectedControlsChanged.
            ControlTreeViewModel.AddSelectedControlsCollectionChanged(SelectedControlsChanged);
            TreeView.SelectedItemChanged += new RoutedPropertyChangedEventHandler<object>(TreeViewSelectedItemChanged);
            TreeView.PreviewKeyDown += new KeyEventHandler(TreeView_PreviewKeyDown);
            // Preview (tunnelling) events reach these handlers before the TreeView and its items
            // process the input, which lets them mark events handled or change IsDrag first.
            TreeView.PreviewMouseMove += new MouseEventHandler(Treeview_PreviewMouseMove);
            TreeView.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(TreeView_PreviewMouseLeftButtonDown);
            TreeView.PreviewMouseRightButtonDown += new MouseButtonEventHandler(TreeView_PreviewMouseRightButtonDown);
            TreeView.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(TreeView_PreviewMouseLeftButtonUp);
            TreeView.PreviewDrop += new DragEventHandler(TreeView_PreviewDrop);
            TreeView.QueryContinueDrag += new QueryContinueDragEventHandler(TreeView_QueryContinueDrag);
        }
        #endregion

        #region Implement

        /// <summary>
        /// Show the carret adorner below the last node on page when the cursor leaves it
        /// </summary>
        private void TreeViewItem_PreviewDragLeave(object sender, DragEventArgs e)
        {
            // Fires when the drag cursor leaves an item. A caret is drawn only for the page's last
            // node, so a drop below the end of the list still has a visible target.
            FrameworkElement control = sender as FrameworkElement;
            if (control == null)
                return;

            ControlTreeNode controlTreeNode = control.DataContext as ControlTreeNode;
            // When the cursor leaves any other node, the existing caret is left as it is and the
            // next DragEnter or DragOver replaces it.
            if (ControlTreeViewModel.IsLastNodeOnPage(controlTreeNode))
            {
                if (this.adorner != null)
                    this.layer.Remove(this.adorner);
                if (control != null)
                {
                    Point p = e.GetPosition(control);
                    // TransformToVisual of an element to itself is the identity, so itemRect
                    // starts at (0,0). The line then runs from x = -50 to x = 100 at y =
                    // ActualHeight, which is the item's bottom edge (for an item 20 high, from
                    // (-50,20) to (100,20)), while the reference point is fixed at y = 6.
                    p.Y = 6;
                    var itemRect = control.TransformToVisual(control).TransformBounds(new Rect(control.RenderSize));
                    Point leftPoint = new Point(-50, itemRect.Top);
                    Point rightPoint = new Point(100, itemRect.Top);
                    leftPoint.Y = control.ActualHeight;
                    rightPoint.Y = control.ActualHeight;
                    this.adorner = new CarretLineAdorner(control, leftPoint, rightPoint, p);
                    // The layer is looked up again on every call because the adorned item can
                    // change; if no adorner layer exists, nothing is drawn.
                    layer = AdornerLayer.GetAdornerLayer(control);
                    if (layer == null) return;
                    this.layer.Add(this.adorner);
                }
            }
        }

        /// <summary>
        /// Remove drop indicator when release LMB
        /// </summary>
        private void TreeView_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Clears the ghost image if the button is released while it is still attached,
            // releasing any capture on the adorned item before detaching.
            if (ghostAdorner != null)
            {
                ghostAdorner.AdornedElement.ReleaseMouseCapture();
                ghostAdorner.Detach();
                ghostAdorner = null;
            }
        }

        /// <summary>
        /// Remove the carret adorner if drop in the right position
        /// </summary>
        private void TreeViewItem_PreviewDragEnter(object sender, DragEventArgs e)
        {
            // Entering any item removes the caret and clears the field, so a later DragLeave or
            // PreviewDrop does not remove an adorner that is no longer present.
            if (this.adorner != null)
            {
                this.layer.Remove(this.adorner);
                adorner = null;
            }
        }

        /// <summary>
        /// Add carret adorner on mouse position
        /// </summary>
        private void TreeViewItem_DragOver(object sender, DragEventArgs e)
        {
            // Redraws the caret for every DragOver event. The old adorner is removed first so that
            // only one line is shown.
            FrameworkElement control = sender as FrameworkElement;
            if (this.adorner != null)
                this.layer.Remove(this.adorner);
            if (control == null)
                return;

            // Keeps the ghost image under the cursor, using coordinates relative to the element it
            // adorns.
            ghostAdorner?.MoveTo(e.GetPosition(ghostAdorner.AdornedElement));
            ControlTreeNode controlTreeNode = control.DataContext as ControlTreeNode;
            // Nodes whose Type is null are handled as page nodes in this class. They get no caret,
            // so a drop onto a page title shows no insertion line.
            if (control != null && controlTreeNode.Type != null)
            {
                Point p = e.GetPosition(control);
                // Same identity transform as in the DragLeave handler, but this line lies on the
                // top edge (y = 0), marking an insertion above the hovered item.
                var itemRect = control.TransformToVisual(control).TransformBounds(new Rect(control.RenderSize));
                Point leftPoint = new Point(-50, itemRect.Top);
                Point rightPoint = new Point(100, itemRect.Top);
                adorner = new CarretLineAdorner(control, leftPoint, rightPoint, p);
                layer = AdornerLayer.GetAdornerLayer(control);
                if (layer == null) return;
                this.layer.Add(this.adorner);
            }
            // Marking the event handled stops outer items from redrawing the caret for the same
            // DragOver.
            e.Handled = true;
        }

        /// <summary>
        /// Listen the SelectedControlsChanged event
        /// </summary>
        private void SelectedControlsChanged(object sender, NotifyCollectionChangedEventArgs e) {

            // The sender is the view model's collection itself. Any other sender leaves the
            // painted selection unchanged.
            ObservableCollection<FrameworkElement> currentSelectedControls = sender as ObservableCollection<FrameworkElement>;
            if (currentSelectedControls == null) {

                return;
            }

            // Clears every highlight and then repaints from the collection, so the painted state
            // always matches the view model rather than being toggled step by step.
            DeselectAll();
            //avoid not update selected node immediately
            TreeView.UpdateLayout(); 
            // During an undo, the control offsets are restored from the selected controls before
            // the tree is searched.
            if (currentSelectedControls.Count > 0 && CommonDataManager.Instance.IsUndoCommon)
            {
                CommonDataManager.Instance.setControlOffset(currentSelectedControls);
            }
            // Only nodes under the current PDF page are searched, so selected controls on other
            // pages are not highlighted.
            object pageTreeViewObject = ControlTreeViewModel.FindCurrentPageTreeViewObject(TreeView.Items);
            if (pageTreeViewObject == null)
            {
                return;
            }
            TreeViewItem pageTreeViewItem = CommonDataManager.Instance.GetTreeViewItemFromObject(TreeView.ItemContainerGenerator, pageTreeViewObject);
            if (pageTreeViewItem == null) {
                return;
            }
            // UpdateSelectedState toggles. Because DeselectAll emptied the list just before, each
            // control that is found is added and painted light blue here.
            foreach (FrameworkElement control in currentSelectedControls)
            {
                object controlTreeViewObject = ControlTreeViewModel.FindCurrentControlTreeViewObject(pageTreeViewItem.Items, control);

                if (controlTreeViewObject != null)
                {
                    TreeViewItem selectTreeViewItem = CommonDataManager.Instance.GetTreeViewItemFromObject(pageTreeViewItem.ItemContainerGenerator, controlTreeViewObject);
                    if (selectTreeViewItem != null) {
                        UpdateSelectedState(selectTreeViewItem);
                    }
                }     
            }
        }

        /// <summary>
        /// Listen the SelectedItemChanged event
        /// </summary>
        private void TreeViewSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Maps the selected data object back to its container through the root generator. The
            // handler does nothing when no container is found.
            TreeViewItem treeViewItem = CommonDataManager.Instance.GetTreeViewItemFromObject(TreeView.ItemContainerGenerator, TreeView.SelectedValue);

            if (treeViewItem == null) {
                return;
            }
            // Native TreeView selection is reset at once, and highlighting comes only from
            // _SelectedItems. Since the item is no longer selected, clicking the same item again
            // raises SelectedItemChanged again.
            treeViewItem.IsSelected = false;
            treeViewItem.Focus();
            ControlTreeNode controlTreeNode = treeViewItem.DataContext as ControlTreeNode;
            if (controlTreeNode != null)
            {
                // A page node clicked without Ctrl stops here. The page switch for that click
                // happens in TreeView_PreviewMouseLeftButtonDown.
                if (controlTreeNode.Type == null && !IsKeyDownControl())
                {
                    return;
                }

            }
            ControlTreeViewModel.UpdateDisplayPDFPage(treeViewItem.DataContext);
            // A Ctrl click passes true as the second argument, and a plain click passes false.
            ControlTreeViewModel.UpdateSelectedControls(treeViewItem.DataContext, IsKeyDownControl());

            //single tree view Item record for Editing Field PAnel Name.

            if (_SelectedItems.Count >1) {

                // The field-name edit target is kept only while at most one item is selected, so
                // renaming is never applied to a multiple selection.
                ControlTreeViewModel.treeViewItem = null;
            }
            else{

                ControlTreeViewModel.treeViewItem = treeViewItem;
            }

            // Shift + Select
            if (IsKeyDownShift() && AnchorItem != null)
            {
                // Shift+clicking the anchor itself only re-adds the anchor and leaves the range
                // unchanged.
                if (AnchorItem == treeViewItem)
                {
                    ControlTreeViewModel.UpdateSelectedControls(treeViewItem.DataContext, true);
                    AnchorItem = treeViewItem;
                    return;
                }
                // GetAllControlItems yields the page's containers in tree order. SelectFlag flips
                // at each of the two range ends, so only the items between them are added. For
                // items A B C D E with anchor B and a click on D: at B the flag turns on and B is
                // added, C is added, and at D the flag turns off. D itself was already passed to
                // UpdateSelectedControls above.
                bool SelectFlag = false;
                DeselectAll();
                foreach (TreeViewItem item in GetAllControlItems())
                {
                    if (item == treeViewItem || item == AnchorItem)
                    {
                        SelectFlag = !SelectFlag;
                        if (item == AnchorItem)
                            ControlTreeViewModel.UpdateSelectedControls(item.DataContext, true);
                    }
                    else if (SelectFlag)
                    {
                        ControlTreeViewModel.UpdateSelectedControls(item.DataContext, true);
                    }

                }
            }
            else
            {
                // Any click without Shift, or with no anchor yet, makes the clicked item the new
                // anchor for later Shift+clicks.
                AnchorItem = treeViewItem;
            }

        }

        /// <summary>
        /// Get the page number from the node title
        /// </summary>
        private string GetPageNumber(string fieldName)
        {
            // The page number is taken from the node title by a regular expression in RegexUtils.
            return RegexUtils.PageNumber(fieldName);
        }


        /// <summary>
        /// Update the PDF preview
        /// </summary>
        public bool UpdatePageNum(string pageStr)
        {
            // Returns false without contacting the PDF manager when the text is empty or not an
            // integer. For example, "3" is parsed to 3 and passed on, while "x" returns false.
            if (string.IsNullOrEmpty(pageStr))
            {
                return false;
            }
            int page = 0;
            if (!int.TryParse(pageStr, out page))
            {
                return false;
            }
            return PDFFileManager.Instance.UpdatePageNum(page);
        }

        /// <summary>
        /// Get items of current PDF page node
        /// </summary>
        private IEnumerable<TreeViewItem> GetAllControlItems()
        {
            // Returns null when the current page node or its container cannot be found. Otherwise
            // it returns the page container's descendants as collected by GetItemsRecursively.
            object tag = ControlTreeViewModel.FindCurrentPageTreeViewObject(TreeView.Items);
            if (tag == null)
            {
                return null;
            }
            TreeViewItem treeViewItem = CommonDataManager.Instance.GetTreeViewItemFromObject(TreeView.ItemContainerGenerator, tag);
            if (treeViewItem == null)
            {
                return null;
            }
            return CommonDataManager.Instance.GetItemsRecursively<TreeViewItem>(treeViewItem);
        }

        /// <summary>
        /// Check control key is pressed
        /// </summary>
        private bool IsKeyDownControl()
        {
            return Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl);
        }

        /// <summary>
        /// Check shift key is pressed
        /// </summary>
        private bool IsKeyDownShift()
        {
            return Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift);
        }

        /// <summary>
        /// Deselect all control items
        /// </summary>
        private void DeselectAll()
        {
            
            // Iterates backwards because Deselect removes each item from _SelectedItems during the
            // loop.
            for (int i = _SelectedItems.Count - 1; i >=0; i--)
            {
                TreeViewItem item = _SelectedItems[i];
                Deselect(item);
            }
        }

        /// <summary>
        /// Deselect item
        /// </summary>
        private void Deselect(TreeViewItem treeViewItem)
        {
            // Paints the default white and black colours; the container's own selection visuals
            // are not used.
            treeViewItem.Background = System.Windows.Media.Brushes.White;
            treeViewItem.Foreground = System.Windows.Media.Brushes.Black;

            _SelectedItems.Remove(treeViewItem);
        }

        /// <summary>
        /// Update the select state of item
        /// </summary>
        private void UpdateSelectedState(TreeViewItem treeViewItem)
        {
            // Toggles: an item not yet in the list is painted light blue and added, and an item
            // already in it is deselected. Calling it twice for one item therefore leaves the item
            // unselected.
            if (!_SelectedItems.Contains(treeViewItem))
            {
                treeViewItem.Background = System.Windows.Media.Brushes.LightBlue;
                treeViewItem.Foreground = System.Windows.Media.Brushes.Black;

                _SelectedItems.Add(treeViewItem);
            }
            else
            {
                Deselect(treeViewItem);
            }
        }

        /// <summary>
        /// When LMB is pressed and mouse left down move the selected items
        /// </summary>
        public void Treeview_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            // A drag starts only with something selected, the left button held, IsDrag set, no
            // name edit box open and neither Shift nor Ctrl held, so modifier clicks can extend
            // the selection without starting a drag.
            if (_SelectedItems.Count > 0)
            {
                bool isEditBoxVisible = CommonDataManager.Instance.IsEditBoxVisible; 
                //edit text box is focused or not.
                if (e.LeftButton == MouseButtonState.Pressed && IsDrag && !isEditBoxVisible && !IsKeyDownShift() && !IsKeyDownControl())
                {
                    // The ghost image follows the first selected item and is moved by
                    // TreeViewItem_DragOver.
                    ghostAdorner = new GhostAdorner(_SelectedItems[0]);
                    AdornerLayer.GetAdornerLayer(_SelectedItems[0])?.Add(ghostAdorner);
                    IsEscaped = false;
                    // DoDragDrop blocks until the drag ends, so the ghost adorner is detached only
                    // after the drop, the cancel or the release. The data is the live
                    // _SelectedItems list, which PreviewDrop reads back by its type.
                    DragDrop.DoDragDrop(TreeView, _SelectedItems, DragDropEffects.Move);
                    ghostAdorner?.Detach();
                    ghostAdorner = null;
                }
            }
        }

        /// <summary>
        /// Query the drop continue or break after pressed Esc
        /// </summary>
        private void TreeView_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            // Escape cancels the drag operation and records the cancel, so that PreviewDrop moves
            // nothing.
            if (e.EscapePressed)
            {
                e.Action = DragAction.Cancel;
                IsEscaped = true;
            }
        }

        /// <summary>
        /// Caculate the dropped position  
        /// </summary>
        private void TreeView_PreviewDrop(object sender, DragEventArgs e)
        {
            // The caret is removed before deciding the target, but the adorner field is kept,
            // because the last-node check below reads the element it adorns.
            if (this.adorner != null)
                this.layer.Remove(this.adorner);

            List<TreeViewItem> list = e.Data.GetData(typeof(List<TreeViewItem>)) as List<TreeViewItem>;
            // A drop onto an item's text arrives with that TextBlock as the original source. A
            // drop outside the tree's text leaves it null.
            TextBlock textBlock = e.OriginalSource as TextBlock;

            ControlTreeNode targetControlTreeNode = null;
            IsLastNode = false;
            // The page's last node is found using CommonConstants.MouseDropDownSide. It becomes
            // the target when a drop lands below the list.
            ControlTreeNode collectionNode = ControlTreeViewModel.LastNodeOnPage(PDFFileManager.Instance.CurrentPage, CommonConstants.MouseDropDownSide);
            // Dropping onto a page title is treated like dropping outside any item.
            if (textBlock != null && (textBlock.DataContext as ControlTreeNode).Type == null)
            {
                textBlock = null;
            }
            // Drops below the last node are recognised by the caret still adorning that node while
            // there is no TextBlock target. This branch and the TextBlock branch below exclude
            // each other.
            if (this.adorner != null && list != null)
            {
                ControlTreeNode adorControlTreeNode = (adorner.AdornedElement as FrameworkElement).DataContext as ControlTreeNode;
                //Check is the last Node on page,textBlock is null if the cursor is out of TreeView
                if (textBlock == null && adorControlTreeNode == collectionNode && !IsEscaped)
                {
                    // When the last node is a radio group and the dragged items share its
                    // ParentTitle, the target becomes the group's last radio child, so the items
                    // land inside the same group.
                    if (collectionNode.Type == typeof(XMLRadioChoice) && (list[0].DataContext as ControlTreeNode).ParentTitle.Equals(collectionNode.ParentTitle))
                    {
                        targetControlTreeNode = ControlTreeViewModel.TargetLastRadioChild(collectionNode);
                    }
                    else
                    {
                        targetControlTreeNode = collectionNode;
                    }
                    // Non-radio items, radio parents, and radio children whose ParentTitle matches
                    // the target's may be moved. Radio children from another group are not moved
                    // below the last node.
                    if (!((list[0].DataContext as ControlTreeNode).Type == typeof(XMLRadioChoice)) || (list[0].DataContext as ControlTreeNode).IsRadioParent || targetControlTreeNode.ParentTitle.Equals((list[0].DataContext as ControlTreeNode).ParentTitle))
                    {
                        IsLastNode = true;
                        this.FieldPanelControlMove(CommonConstants.MouseDrop, list, targetControlTreeNode);
                    }
                }
            }
            if (textBlock != null && !IsEscaped)
            {
                targetControlTreeNode = textBlock.DataContext as ControlTreeNode;
                this.FieldPanelControlMove(CommonConstants.MouseDrop, list, targetControlTreeNode);
            }
            
            // The drag state is reset and DragDropComplete clears the manager's dropped flags on
            // every drop, whether or not anything moved.
            IsLastNode = false;
            IsEscaped = false;
            DragDropComplete();
            TreeView.Focus();
        }

        /// <summary>
        /// Listen the mouse LeftButton down event and set the state of drag
        /// </summary>
        private void TreeView_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // With no container found for the clicked element's data (for example a click on empty
            // space), the handler disables dragging, clears the selection and commits any name
            // edit that is open.
            FrameworkElement borderElement = e.OriginalSource as FrameworkElement;
            if (borderElement != null)
            {
                TreeViewItem treeViewItem = CommonDataManager.Instance.GetTreeViewItemFromObject(TreeView.ItemContainerGenerator, borderElement.DataContext);
                if (treeViewItem == null){
                    IsDrag = false;
                    CommonDataManager.Instance.CancelSelectedControlsWithAddControl(true);
                    DeselectAll();
                    // The open edit box's text is written to its node before FieldPanelEditMode,
                    // so a click elsewhere saves the rename the same way Return does.
                    ControlTreeNode editNode = CommonDataManager.Instance.IsEditBoxVisible ? CommonDataManager.Instance.CurrentFieldNameTextControl.DataContext as ControlTreeNode : null;
                    if (editNode != null)
                    {
                        editNode.FieldNameText = CommonDataManager.Instance.CurrentFieldNameTextControl.Text;
                        FieldPanelEditMode(editNode);
                    }
                    return;
                }
                else {
                    IsDrag = true;
                    controlContext = borderElement.DataContext as ControlTreeNode;
                    // A plain click on a page node switches the PDF preview to the page number in
                    // its title. Only when that succeeds is the selection replaced by the page
                    // node alone.
                    if (controlContext != null && controlContext.Type == null && !IsKeyDownControl())
                    {
                        string number = GetPageNumber(controlContext.Title);
                        if (UpdatePageNum(number))
                        {
                            CommonDataManager.Instance.CancelSelectedControlsWithAddControl(true);
                            DeselectAll();
                            UpdateSelectedState(treeViewItem);
                        }
                    }

                }
              
            }
        }

        /// <summary>
        /// Listen the mouse RightButton down event and select the item
        /// </summary>
        private void TreeView_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            var element = e.OriginalSource as FrameworkElement;

            if (element == null)
                return;

            // Right clicks on page nodes, or where no container is found, are ignored and pass
            // through.
            var treeViewItem = CommonDataManager.Instance.GetTreeViewItemFromObject(TreeView.ItemContainerGenerator, element.DataContext);

            if (treeViewItem == null || (treeViewItem.DataContext as ControlTreeNode).Type == null)
                return;
            if (_SelectedItems.Count > 1) {

                ControlTreeViewModel.treeViewItem = null;
            }
            else
            {
                ControlTreeViewModel.treeViewItem = treeViewItem;
            }
      
            // IsDrag is turned off so that moving the mouse after a right click does not start a
            // drag. IsSelected = true routes the click through TreeViewSelectedItemChanged, so a
            // right click selects the item like a left click.
            IsDrag = false;
            treeViewItem.IsSelected = true;

            e.Handled = true;
        }

        /// <summary>
        /// Arrow Key is pressed, move selected items 
        /// </summary>
        private void TreeView_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Keys act only while something is selected. Up and Down move the selection unless the
            // name edit box is open; in that case the event is left unhandled so the text box
            // receives the key.
            if (_SelectedItems.Count > 0)
            {
                bool isEditBoxVisible = CommonDataManager.Instance.IsEditBoxVisible;
                if (e.Key == Key.Up)
                {
                    if (!isEditBoxVisible) {
                        FieldPanelControlMove(CommonConstants.ArrowKeyUp, _SelectedItems);
                        DragDropComplete();
                        e.Handled = true;
                    }
                    return;
                }

                if (e.Key == Key.Down)
                {
                    if (!isEditBoxVisible) {
                        FieldPanelControlMove(CommonConstants.ArrowKeyDown, _SelectedItems);
                        DragDropComplete();
                        e.Handled = true;
                    }
                    return;
                }
                // F2 starts renaming only with exactly one selected item, and never for a page
                // node.
                if (e.Key == Key.F2 && _SelectedItems.Count == 1)
                {
                    if ((_SelectedItems[0].DataContext as ControlTreeNode).Type == null)
                    {
                        return;
                    }
                    ControlTreeViewModel.EditFieldPanelName(_SelectedItems[0]);
                }

            }

        }

        /// <summary>
        /// Double click on a field item: edit its name as F2 does
        /// </summary>
        private void TreeViewItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            TreeViewItem treeViewItem = sender as TreeViewItem;
            // Acts only when the element that was double-clicked belongs to this item's own data.
            // The event also reaches the item's ancestors, and without this check a parent item
            // would start editing too.
            if (treeViewItem != null && treeViewItem.DataContext == (e.OriginalSource as FrameworkElement)?.DataContext)
            {
                ControlTreeViewModel.EditFieldPanelName(treeViewItem);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Control move in filed panel by a specific method.
        /// </summary>
        private void FieldPanelControlMove(string dragType, List<TreeViewItem> dragNode, ControlTreeNode targetNode = null)
        {
            // Splits the dragged items. Radio group parents with children and plain leaf controls
            // go to fieldList, and leaf nodes whose control's DataContext is an XMLRadioChoice go
            // to radioFieldList. Any other node (for example, one with children that is not a
            // radio group) is left out.
            List<TreeViewItem> radioFieldList = new List<TreeViewItem>();
            List<TreeViewItem> fieldList = new List<TreeViewItem>();
            if (dragNode != null)
            {
                foreach (TreeViewItem item in dragNode)
                {
                    ControlTreeNode dragControlTreeNode = (item.DataContext as ControlTreeNode);
                    FrameworkElement control = (item.DataContext as ControlTreeNode).Control;
                    //Move the parent of Radio Element as a field
                    if (dragControlTreeNode.ControlTreeNodes.Count > 0 && dragControlTreeNode.Type == typeof(XMLRadioChoice))
                    {
                        Type type = (item.DataContext as ControlTreeNode).Type;
                        ObservableCollection<ControlTreeNode> controlTreeNodes = (item.DataContext as ControlTreeNode).ControlTreeNodes;
                        if (type == typeof(XMLRadioChoice) &&  controlTreeNodes.Count >= 1)
                        {
                            fieldList.Add(item);
                        }
                    }
                    if (control != null && dragControlTreeNode.ControlTreeNodes.Count == 0)
                    {
                        if (control.DataContext is XMLRadioChoice) 
                        {
                            radioFieldList.Add(item);
                        }
                        else
                        {
                            fieldList.Add(item);
                        }
                    }
                }
            }
            // A mouse drop moves nothing if it mixes fields with radio children, or radio children
            // from different groups. For example, two children with ParentTitle "G1" and one with
            // "G2" cause a return without any move.
            if (dragType.Contains(CommonConstants.MouseDrop))
            {
                if (fieldList.Count > 0 && radioFieldList.Count > 0)
                {
                    return;
                }
                if (radioFieldList.Count > 0)
                {
                    string radioParentName = (radioFieldList[0].DataContext as ControlTreeNode).ParentTitle;
                    if (radioFieldList.Where(i => !(i.DataContext as ControlTreeNode).ParentTitle.Equals(radioParentName)).Count() > 0)
                    {
                        return;
                    }
                }
               
            }
            // Fields are moved first and radio children second, each list in its own order. An
            // empty list reaches UpdateFieldPanel and does nothing there.
            FieldControlMove(fieldList, dragType,targetNode);
            RadioControlMove(radioFieldList, dragType, targetNode);
        }

        /// <summary>
        /// Move field control
        /// </summary>
        private void FieldControlMove(List<TreeViewItem> fieldList, string dragType, ControlTreeNode targetNode)
        {
            if (fieldList != null)
            {

                // Up and drop moves handle the items by ascending ControlTreePos and Down moves by
                // descending position. Items at positions 3 and 4 moved down are therefore handled
                // 4 first, then 3, so the item nearest the direction of travel moves first.
                if (dragType.Equals(CommonConstants.ArrowKeyUp) || dragType.Equals(CommonConstants.MouseDrop))
                {
                    fieldList = new List<TreeViewItem>(fieldList.OrderBy(i => (i.DataContext as ControlTreeNode).ControlTreePos));
                }

                else if (dragType.Equals(CommonConstants.ArrowKeyDown))
                {
                    fieldList = new List<TreeViewItem>(fieldList.OrderByDescending(i => (i.DataContext as ControlTreeNode).ControlTreePos));
                }
                UpdateFieldPanel(fieldList, targetNode, dragType);
            }
        }

        /// <summary>
        /// Move Radio control
        /// </summary>
        private void RadioControlMove(List<TreeViewItem> radioFieldList, string dragType, ControlTreeNode targetNode = null)
        {
            if (radioFieldList != null)
            {

                if (dragType.Equals(CommonConstants.ArrowKeyUp) || dragType.Equals(CommonConstants.MouseDrop))
                {
                    // Radio children are ordered by their position inside the group, stored on the
                    // XMLRadioChoice, instead of by their tree position.
                    radioFieldList = new List<TreeViewItem>(radioFieldList.OrderBy(i => ((i.DataContext as ControlTreeNode).Control.DataContext as XMLRadioChoice).ControlTreePositionRadioChild));
                }

                else if (dragType.Equals(CommonConstants.ArrowKeyDown))
                {
                    radioFieldList = new List<TreeViewItem>(radioFieldList.OrderByDescending(i => ((i.DataContext as ControlTreeNode).Control.DataContext as XMLRadioChoice).ControlTreePositionRadioChild));
                }
                UpdateFieldPanel(radioFieldList, targetNode, dragType);
            }
        }

        /// <summary>
        /// Update the field panel.
        /// </summary>
        private void UpdateFieldPanel(List<TreeViewItem> FieldList, ControlTreeNode targetNode, string dragType)
        {
            ControlTreeNode tempTarget = null;
            // For a drop on a node, the view model adjusts the target once, based on the first
            // item. After a drop below the last node, the target chosen in PreviewDrop is used
            // unchanged.
            if (FieldList.Count > 0 && targetNode != null && !IsLastNode)
            {
                tempTarget = ControlTreeViewModel.TargetControlWhileMouseDrop(targetNode, FieldList[0].DataContext as ControlTreeNode, dragType);
            }
            foreach (TreeViewItem item in FieldList)
            {
                ControlTreeNode dragControlTreeNode = item.DataContext as ControlTreeNode;
                if (targetNode == null)
                {
                    tempTarget = ControlTreeViewModel.TargetControlTreeNode(dragControlTreeNode, PDFFileManager.Instance.CurrentPage, dragType);
                }
                else
                {
                    // tempTarget is kept across loop iterations, so once it is set, every later
                    // item moves to the same target.
                    if (tempTarget == null)
                    {
                        if (targetNode.Page.Equals(dragControlTreeNode.Page))
                        {
                            tempTarget = targetNode;
                        }
                    }
                    // The first item that is on a different page from the target stops the whole
                    // loop. Items already moved stay moved.
                    if (!targetNode.Page.Equals(dragControlTreeNode.Page))
                    {
                        return;
                    }
                    if (tempTarget == null)
                    {
                        tempTarget = ControlTreeViewModel.TargetControlTreeNode(dragControlTreeNode, PDFFileManager.Instance.CurrentPage, dragType);
                    }
                }
                // Skips the move when the target is itself one of several dragged items.
                if (IsMoveControl(FieldList, tempTarget))
                {
                    ControlTreeViewModel.UpdateFieldPanel(dragControlTreeNode, tempTarget, dragType);
                }
            }
        }

        /// <summary>
        /// Dropped complete
        /// </summary>
        private void DragDropComplete()
        {
            // Clears both dropped flags on CommonDataManager after every drop and every arrow-key
            // move.
            CommonDataManager.Instance.IsFieldDropped = false;
            CommonDataManager.Instance.IsRadioDropped = false;
        }

        // Judge if should the drag and drop
        private bool IsMoveControl(List<TreeViewItem> DragNode ,ControlTreeNode targetNode) {
            // With a single item this always returns true, even if the item is its own target.
            if (DragNode.Count > 1) {
                foreach (TreeViewItem item in DragNode) {
                    ControlTreeNode dragNode = item.DataContext as ControlTreeNode;
                    if (targetNode == dragNode) {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// set the Text Box Focus to accept the key down event
        /// </summary>
        private void EditFieldNameBox_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            // Each time the edit box becomes visible it takes focus with its text selected, and it
            // is recorded as the current field-name box. The left-click and Return handlers read
            // its text from there.
            if (textBox.IsVisible)
            {
                textBox.Focus();
                textBox.Focusable = true;
                textBox.SelectAll();
                CommonDataManager.Instance.CurrentFieldNameTextControl = textBox;
            }
        }

        /// <summary>
        /// Listen the LostFocus event and exit the edit mode
        /// </summary>
        private void EditFieldNameBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Leaving the box commits its text as the new field name.
            ControlTreeNode controlTreeNode = (sender as FrameworkElement).DataContext as ControlTreeNode;
            controlTreeNode.FieldNameText = (sender as TextBox).Text;
            FieldPanelEditMode(controlTreeNode);
        }

        /// <summary>
        /// Listen the PreviewKeyDown event and get the Key pressed by the user
        /// </summary>
        private void EditFieldNameBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ControlTreeNode controlTreeNode = (sender as FrameworkElement).DataContext as ControlTreeNode;
            // Return commits the text of the current edit box. Escape puts the node's stored name
            // back into the box and leaves edit mode without renaming.
            if (e.Key == Key.Return) {
                controlTreeNode.FieldNameText = CommonDataManager.Instance.CurrentFieldNameTextControl.Text;
                FieldPanelEditMode(controlTreeNode);
            }

            if (e.Key == Key.Escape)
            {
                CommonDataManager.Instance.CurrentFieldNameTextControl.Text=controlTreeNode.FieldNameText;
                ControlTreeViewModel.RemoveEditMode();
            }
        }

        /// <summary>
        /// Change the Control's name in field panel
        /// </summary>
        private void FieldPanelEditMode(ControlTreeNode controlContext) {

            // The name is applied first and edit mode is closed afterwards. Every commit path
            // (Return, lost focus and a click elsewhere) goes through this method.
            ControlTreeViewModel.ChangeFieldName(controlContext);
            ControlTreeViewModel.RemoveEditMode();
        }
        #endregion
    }
}
