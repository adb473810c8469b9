/*
 * Models one field or group in the mobile layout designer tree. It wraps a preview control and
 * holds weak references to the original form control and to the parent node. Size flows both ways:
 * the width and height setters push spinner values into the preview control through ResizeControl,
 * and the control's SizeChanged handler writes measured sizes back with SkipResize set so those
 * setters do not resize again. GetControlType derives Resizable, RatioLocked and Arrangable flags
 * from the layout type and the handwriting setting, and those flags drive aspect-ratio locking and
 * the width limits. UpdateMobileLayoutInfo loads saved Group and Choice records into the tree,
 * GetMobileLayoutInfo writes them back using child position as order, and a line break is a
 * transparent Border placed before the node's container in its row panel.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using CYBETO.FormDesigner.Common.Const;
using CYBETO.FormDesigner.Model;
using CYBETO.FormDesigner.Model.InputFormProfiles;
using CYBETO.FormDesigner.Model.InputFormProfiles.TextField;
using CYBETO.FormDesigner.Sources.View;
using CYBETO.FormDesigner.View;
using CYBETO.FormDesigner.ViewModel;
using CYBETO.FormDesigner.ViewModel.Manager;

namespace CYBETO.FormDesigner.Model
{
    public class MobileLayoutControlTreeNode : ControlTreeNode
    {
        private string _labelText = string.Empty;
        private bool _HasLineBreakBefore = false;
        /// <summary>
        /// Set by OnControlSizeUpdated just before it assigns ControlWidth or ControlHeight, so the
        /// setter stores the measured size without calling ResizeControlFromSpinner; each setter
        /// call clears it again.
        /// </summary>
        private bool SkipResize = false;
        /// <summary>
        /// -1 until a size is assigned; saved layouts also use -1 for a dimension that is not
        /// specified, and UpdateMobileLayoutInfo reads -1 as unspecified.
        /// </summary>
        private decimal _ControlWidth = -1;
        private decimal _ControlHeight = -1;
        /// <summary>
        /// Start at the common width constants; UpdateWidthLimit narrows them when height follows
        /// the aspect ratio.
        /// </summary>
        private decimal _MaxWidthLimit = CommonConstants.MobileLayoutMaxResizableWidth;
        private decimal _MinWidthLimit = CommonConstants.MobileLayoutMinResizableWidth;
        /// <summary>
        /// Stays true until UpdateMobileLayoutInfo loads a saved non-default size; while it is
        /// true, RevertToFullWidth and RestoreAspectRatio do nothing.
        /// </summary>
        public bool FirstAssign = true;
        private bool _isHidden = false;
        private bool _isReadonly = false;
        private bool _isWidthSpecified = false;
        private bool _isHeightSpecified = false;
        /// <summary>
        /// Room left in this control's row, recomputed by UpdateAvailableWidthInRow;
        /// decimal.MaxValue until then, so adorner widening is not blocked before the first
        /// computation.
        /// </summary>
        private decimal AvailableWidthInRow = decimal.MaxValue;

        /// <summary>
        /// True while the node uses the application default size; any successful resize or
        /// size-flag change clears it.
        /// </summary>
        private bool _UseAppDefault = true;

        /// <summary>
        /// Weak references, so the node does not keep the original control or its parent alive; the
        /// getters return null once the target is collected.
        /// </summary>
        private WeakReference<FrameworkElement> _originalControl;
        private WeakReference<MobileLayoutControlTreeNode> _parentNode;

        /// <summary>
        /// The profile's type and subtype as ushort, compared with CommonConstXML values in
        /// GetControlType and written to Group.Type and Group.SubType.
        /// </summary>
        public ushort LayoutType { get; private set; }
        public ushort LayoutSubtype { get; private set; }
        public string LabelText
        {
            get { return _labelText; }
            set
            {
                // Routes the change through the base SetPropertyWithUndo under the name
                // "LabelText", with a callback that assigns the value and raises the change for
                // the backing field; the manager is the mobile-layout undo instance set in the
                // constructors.
                this.SetPropertyWithUndo(
                    (v, c, f) =>
                    {
                        LabelText = v;
                        this.SetProperty(ref _labelText, v, "LabelText");
                    },
                    ref _labelText,
                    value,
                    false,
                    "LabelText");
            }
        }

        public decimal ControlWidth
        {
            get
            {
                return _ControlWidth;
            }
            set
            {

                // The preview is resized before the field is stored, passing the new width with
                // the current height; ResizeControl compares against the control's actual size, so
                // only the width changes.
                if (_ControlWidth != value && !SkipResize)
                {
                    ResizeControlFromSpinner(value, _ControlHeight);
                }
                this.SetProperty(ref _ControlWidth, value, "ControlWidth");
                // Clearing here means only the single assignment made by OnControlSizeUpdated
                // skips the resize.
                SkipResize = false;

            }
        }
        public decimal ControlHeight
        {
            get
            {
                return _ControlHeight;
            }
            set
            {
                // Mirrors the width setter: the new height is passed with the current width,
                // unless the value came from SizeChanged.
                if (_ControlHeight != value && !SkipResize)
                {
                    ResizeControlFromSpinner(_ControlWidth, value);
                }
                this.SetProperty(ref _ControlHeight, value, "ControlHeight");
                SkipResize = false;
            }
        }

        /// <summary>
        /// Width bounds, recalculated by UpdateWidthLimit whenever IsHeightSpecified is set and
        /// once for resizable controls in the constructor.
        /// </summary>
        public decimal MaxWidthLimit
        {
            get
            {
                return _MaxWidthLimit;
            }
            set
            {
                this.SetProperty(ref _MaxWidthLimit, value, "MaxWidthLimit");
            }
        }

        public decimal MinWidthLimit
        {
            get
            {
                return _MinWidthLimit;
            }
            set
            {
                this.SetProperty(ref _MinWidthLimit, value, "MinWidthLimit");
            }
        }

        public bool UseAppDefault
        {
            get
            {
                return _UseAppDefault;
            }
            set
            {
                this.SetProperty(ref _UseAppDefault, value, "UseAppDefault");
            }
        }

        public bool HasLineBreakBefore
        {
            get
            {
                return _HasLineBreakBefore;
            }
            set
            {
                // The Border before the container is added or removed before the value is stored,
                // and only on a real change; UpdateMobileLayoutInfo writes the field directly and
                // adds no border.
                if (_HasLineBreakBefore != value)
                {
                    HandleLineBreakClick(value);
                }

                this.SetPropertyWithUndo(
                    (v, c, f) =>
                    {
                        HasLineBreakBefore = v;
                        this.SetProperty(ref _HasLineBreakBefore, v, "HasLineBreakBefore");
                    },
                    ref _HasLineBreakBefore,
                    value,
                    false,
                    "HasLineBreakBefore");
            }
        }

        public bool IsHidden
        {
            get
            {
                return _isHidden;
            }
            set
            {
                this.SetPropertyWithUndo(
                    (v, c, f) =>
                    {
                        IsHidden = v;
                        this.SetProperty(ref _isHidden, v, "IsHidden");
                    },
                    ref _isHidden,
                    value,
                    false,
                    "IsHidden");
            }
        }

        public bool IsReadonly
        {
            get
            {
                return _isReadonly;
            }
            set
            {
                this.SetPropertyWithUndo(
                    (v, c, f) =>
                    {
                        IsReadonly = v;
                        this.SetProperty(ref _isReadonly, v, "IsReadonly");
                    },
                    ref _isReadonly,
                    value,
                    false,
                    "IsReadonly");
            }
        }

        public bool IsWidthSpecified
        {
            get
            {
                return _isWidthSpecified;
            }
            set
            {
                bool old = _isWidthSpecified;
                this.SetProperty(ref _isWidthSpecified, value, "IsWidthSpecified");
                // old ^ value with value false means a true-to-false change, which reverts the
                // control to full width; any assignment, even an unchanged one, clears
                // UseAppDefault.
                if (value == false && (old ^ value))
                {
                    RevertToFullWidth();
                }
                UseAppDefault = false;
            }
        }

        public bool IsHeightSpecified
        {
            get
            {
                return _isHeightSpecified;
            }
            set
            {
                bool old = _isHeightSpecified;
                this.SetProperty(ref _isHeightSpecified, value, "IsHeightSpecified");
                // Turning height off re-derives height from width; the width limits are
                // recalculated last because they depend on this flag.
                if (value == false && (old ^ value))
                {
                    RestoreAspectRatio();
                }
                UseAppDefault = false;
                UpdateWidthLimit();
            }
        }

        public FrameworkElement OriginalControl
        {
            get
            {
                // Null when no original control was given or it has been collected; GetControlType
                // reads its DataContext for text and box fields.
                if (_originalControl != null)
                {
                    FrameworkElement element;
                    _originalControl.TryGetTarget(out element);
                    return element;
                }
                return null;
            }
        }

        public MobileLayoutControlTreeNode ParentNode
        {
            get
            {
                if (_parentNode != null)
                {
                    MobileLayoutControlTreeNode parent;
                    _parentNode.TryGetTarget(out parent);
                    return parent;
                }
                return null;
            }
            set
            {
                // Even null is wrapped, and the getter then returns null.
                _parentNode = new WeakReference<MobileLayoutControlTreeNode>(value);
            }
        }

        public CommonConstants.MobileLayoutControlTreeNodeTypes NodeType { get; set; } = CommonConstants.MobileLayoutControlTreeNodeTypes.Others;

        /// <summary>
        /// Builds a node with no control, such as a group. The icon is chosen by type, and subtype
        /// is 0 for groups and 1 otherwise.
        /// </summary>
        public MobileLayoutControlTreeNode(CommonConstants.MobileLayoutControlTreeNodeTypes type, string fieldName)
        {
            // setup undo manager
            SetManager(UndoRedoManager.MobileLayoutInstance);

            Control = null;
            Title = fieldName;
            ControlTreeNodes = new ObservableCollection<ControlTreeNode>();
            ImageSource = type == CommonConstants.MobileLayoutControlTreeNodeTypes.Group
                ? "pack://application:,,,/SPFormDesigner;component/assets/MobileLayoutGroup.png"
                : "pack://application:,,,/SPFormDesigner;component/assets/MobileLayoutText.png";
            Type = null;
            Page = 0;
            ParentTitle = Title;
            UpdateBeforeParentTitle = ParentTitle;
            NodeType = type;

            LabelText = fieldName;
            FieldNameText = fieldName;
            LayoutType = 0;
            LayoutSubtype = type == CommonConstants.MobileLayoutControlTreeNodeTypes.Group ? (ushort)0 : (ushort)1;
        }

        /// <summary>
        /// Builds a node for a form field: the base receives the preview control, and the original
        /// control is kept only weakly.
        /// </summary>
        public MobileLayoutControlTreeNode(FrameworkElement originalControl, FrameworkElement previewControl,
            XMLCommonProfile xml,
            int page, string title = "", bool isGroupParent = false)
            : base(previewControl, xml, page, title, isGroupParent)
        {
            // setup undo manager
            SetManager(UndoRedoManager.MobileLayoutInstance);

            _originalControl = new WeakReference<FrameworkElement>(originalControl);

            // Check boxes take their label from the button's NewValue; other fields use the
            // FieldNameText set up by the base constructor.
            if (xml as XMLCheckBoxProfile != null)
            {
                LabelText = (xml as XMLCheckBoxProfile).CheckBoxItemAttr.CheckBoxButton.NewValue;
            }
            else
            {
                LabelText = FieldNameText;
            }

            IsHidden = xml.IsHidden;
            IsReadonly = xml.IsReadOnly;

            LayoutType = (ushort)xml.Type;
            LayoutSubtype = (ushort)xml.SubType;

            // For text and box fields, height is treated as independent unless handwriting makes
            // the field ratio-locked; other profiles on a resizable control always get an
            // independent height. The field is written directly, bypassing the setter, so no
            // resize or UseAppDefault change happens here.
            var controlType = GetControlType();
            if (controlType.HasFlag(CommonConstants.SelectedMobileControlType.Resizable))
            {
                var textProfile = this.Control.DataContext as XMLTextFieldProfile;
                if (textProfile != null)
                {
                    var attr = textProfile.TextFieldFormAttribute;
                    if (attr != null)
                    {
                        // Watches the text attribute so a change of handwriting mode can switch
                        // height locking while the app default size is in use.
                        attr.PropertyChanged += UpdateTextType;
                    }
                    if (!controlType.HasFlag(CommonConstants.SelectedMobileControlType.RatioLocked))
                    {
                        _isHeightSpecified = true;
                    }
                }
                else
                {
                    _isHeightSpecified = true;
                }

                // Feeds actual sizes back into ControlWidth and ControlHeight; Clear removes this
                // handler.
                Control.SizeChanged += OnControlSizeUpdated;
                UpdateWidthLimit();
            }
        }

        private void UpdateTextType(object sender, PropertyChangedEventArgs e)
        {
            // Once a custom size is in use, the height flag chosen by the user is kept.
            if (!_UseAppDefault)
            {
                return;
            }
            if (sender is TextFieldFormAttribute && e.PropertyName== "Handwriting")
            {
                var controlType = GetControlType();
                // Writes the backing field directly, so no IsHeightSpecified change is raised and
                // the width limits are not recalculated.
                _isHeightSpecified = !controlType.HasFlag(CommonConstants.SelectedMobileControlType.RatioLocked);
            }
        }

        /// <summary>
        /// Depth-first search by FieldNameText that returns the first match, or null when there are
        /// no children or the name is empty.
        /// </summary>
        public MobileLayoutControlTreeNode GetChildTreeNode(string fieldName)
        {
            if (!IsChildrenNodeExsits)
            {
                return null;
            }

            return GetChildTreeNode(fieldName, this.ControlTreeNodes);
        }

        private MobileLayoutControlTreeNode GetChildTreeNode(string fieldName, ObservableCollection<ControlTreeNode> targetNodes)
        {
            if (string.IsNullOrEmpty(fieldName) || targetNodes == null)
            {
                return null;
            }

            // The foreach casts each child, so every child must be a MobileLayoutControlTreeNode
            // or an InvalidCastException is thrown.
            foreach (MobileLayoutControlTreeNode node in targetNodes)
            {
                if (node.FieldNameText == fieldName)
                {
                    return node;
                }
                if (node.IsChildrenNodeExsits)
                {
                    var child = node.GetChildTreeNode(fieldName, node.ControlTreeNodes);
                    if (child != null)
                    {
                        return child;
                    }
                }
            }
            return null;
        }

        internal void UpdateMobileLayoutInfo(Group groupInfo)
        {
            if (groupInfo == null)
            {
                return;
            }

            // Only values whose Specified flag is set are applied; the line break field is written
            // directly, so no Border is inserted here.
            if (groupInfo.LabelSpecified)
            {
                LabelText = groupInfo.Label;
            }
            if (groupInfo.HiddenSpecified)
            {
                IsHidden = groupInfo.Hidden;
            }

            if (groupInfo.DisableSpecified)
            {
                IsReadonly = groupInfo.Disable;
            }

            if (groupInfo.LineBreakSpecified)
            {
                _HasLineBreakBefore = groupInfo.LineBreak;
            }

            // A saved size applies only when the app default is explicitly false, and -1 means
            // unspecified. ControlWidth goes through its setter and resizes the preview. Because
            // _isHeightSpecified is set after that call, the width resize uses the earlier height
            // flag.
            if (groupInfo.ApplicationDefaultSizeSpecified && !groupInfo.ApplicationDefaultSize)
            {
                _UseAppDefault = false;
                if (groupInfo.WidthSpecified && groupInfo.Width != -1)
                {
                    _isWidthSpecified = true;
                    //restore size
                    ControlWidth = groupInfo.Width;
                }
                else
                {
                    _isWidthSpecified = false;
                }
                if (groupInfo.HeightSpecified && groupInfo.Height != -1)
                {
                    _isHeightSpecified = true;
                    //restore size
                    ControlHeight = groupInfo.Height;
                }
                else
                {
                    _isHeightSpecified = false;
                }                
                // From here on, RevertToFullWidth and RestoreAspectRatio are active for this node.
                FirstAssign = false;
            }

            if (IsRadioParent && groupInfo.Choices != null && groupInfo.Choices.Any())
            {
                UpdateChoices(groupInfo.Choices);
            }
        }

        private void UpdateChoices(Choice[] choices)
        {
            if (choices == null)
            {
                return;
            }

            foreach (var choice in choices)
            {
                // Matches a child by FieldNameText against choice.Value and moves it to Order,
                // clamped to the last index; with 3 children, Order "5" becomes index 2. int.Parse
                // throws on a non-numeric Order. Choices are applied in array order, so a later
                // move can shift a child that was placed earlier.
                var node = (MobileLayoutControlTreeNode)ControlTreeNodes.FirstOrDefault(x => x.FieldNameText == choice.Value);
                if (node != null)
                {
                    if (choice.LabelSpecified)
                    {
                        node.LabelText = choice.Label;
                    }
                    ControlTreeNodes.Move(ControlTreeNodes.IndexOf(node), Math.Min(int.Parse(choice.Order), ControlTreeNodes.Count - 1));
                }
            }
        }

        /// <summary>
        /// Emits one Group per direct child and recurses into children that have their own
        /// children. Radio parents emit Choices instead of nested Groups. Order is the child's
        /// current index. Label, Hidden and Disable are always marked specified; LineBreak is
        /// written only when true.
        /// </summary>
        public Group[] GetMobileLayoutInfo()
        {
            if (!IsChildrenNodeExsits)
            {
                return new Group[0];
            }

            var groups = new List<Group>();

            foreach (MobileLayoutControlTreeNode node in ControlTreeNodes)
            {
                var group = new Group
                {
                    Order = ControlTreeNodes.IndexOf(node).ToString(),
                    Type = node.LayoutType,
                    SubType = node.LayoutSubtype,
                    Name = node.FieldNameText,
                    Label = node.LabelText,
                    LabelSpecified = true,
                    Hidden = node.IsHidden,
                    HiddenSpecified = true,
                    Disable = node.IsReadonly,
                    DisableSpecified = true
                };
                if (node.IsRadioParent)
                {
                    group.Choices = node.GetChoices();
                }
                else if (node.IsChildrenNodeExsits)
                {
                    group.Groups = node.GetMobileLayoutInfo();
                }
                if (node.HasLineBreakBefore)
                {
                    group.LineBreakSpecified = true;
                    group.LineBreak = true;
                }

                var controlType = node.GetControlType();
                // Resizable fields always write ApplicationDefaultSize false with both sizes
                // marked specified, using -1 for a dimension that is unset or has no control;
                // UpdateMobileLayoutInfo turns -1 back into an unspecified flag.
                if (controlType.HasFlag(CommonConstants.SelectedMobileControlType.Resizable))
                {
                    group.ApplicationDefaultSizeSpecified = true;
                    group.ApplicationDefaultSize = false;
                    group.WidthSpecified = true;
                    group.HeightSpecified = true;
                    if (node.Control != null && node.IsWidthSpecified)
                    {
                        group.Width = node.ControlWidth;
                    }
                    else
                    {
                        group.Width = -1;
                    }
                    if (node.Control != null && node.IsHeightSpecified)
                    {
                        group.Height = node.ControlHeight;
                    }
                    else
                    {
                        group.Height = -1;
                    }
                }
                groups.Add(group);
            }

            return groups.ToArray();
        }

        /// <summary>
        /// One Choice per child, with Value set to FieldNameText so UpdateChoices can match it on
        /// reload.
        /// </summary>
        private Choice[] GetChoices()
        {
            var choices = new List<Choice>();
            foreach (MobileLayoutControlTreeNode node in ControlTreeNodes)
            {
                var choice = new Choice()
                {
                    Order = ControlTreeNodes.IndexOf(node).ToString(),
                    Label = node.LabelText,
                    LabelSpecified = true,
                    Value = node.FieldNameText
                };
                choices.Add(choice);
            }
            return choices.ToArray();
        }

        /// <summary>
        /// Detaches the node from the view and the tree. The line break is cleared first, while
        /// Control is still in its panels, so HandleLineBreakClick can still find and remove the
        /// Border. Expects a parent node and, for resizable fields, a control.
        /// </summary>
        internal void Clear()
        {
            HasLineBreakBefore = false;
            if (Control != null && Control.Parent != null && Control.Parent as Panel != null)
            {
                (Control.Parent as Panel).Children.Remove(Control);
            }

            var commonProfile = Control?.DataContext as XMLCommonProfile;
            if (commonProfile != null)
            {
                this.RemovePropertyChangedEventHandler(commonProfile);
                var textAttr = (commonProfile as XMLTextFieldProfile)?.TextFieldFormAttribute;
                if (textAttr != null)
                {
                    textAttr.PropertyChanged -= UpdateTextType;
                }
            }

            if (GetControlType().HasFlag(CommonConstants.SelectedMobileControlType.Resizable))
            {             
                Control.SizeChanged -= OnControlSizeUpdated;               
            }
            Control = null;
            ParentNode.ControlTreeNodes.Remove(this);
            ParentNode = null;
            UseAppDefault = true;
        }

        /// <summary>
        /// Ignores controls that are not inside a Panel. SkipResize is set before each assignment
        /// so the setters only store the size, and the row's free width is recomputed afterwards.
        /// </summary>
        private void OnControlSizeUpdated(object sender, SizeChangedEventArgs e)
        {
            var fe = sender as FrameworkElement;
            if (fe == null || fe.Parent == null || !(fe.Parent is Panel))
            {
                return;
            }

            if (e.WidthChanged)
            {
                SkipResize = true;
                ControlWidth = (decimal)e.NewSize.Width;
            }
            if (e.HeightChanged)
            {
                SkipResize = true;
                ControlHeight = (decimal)e.NewSize.Height;
            }

            UpdateAvailableWidthInRow();
        }

        /// <summary>
        /// Spinner path: fromAdorner is false, so the row-width check is skipped and
        /// IsWidthSpecified is left unchanged.
        /// </summary>
        private void ResizeControlFromSpinner(decimal width, decimal height)
        {
            double w = decimal.ToDouble(width);
            double h = decimal.ToDouble(height);
            ResizeControl(w, h, false);
            UseAppDefault = false;            
        }

        public void ResizeControlFromAdorner(double width, double height)
        {
            // Widths below the minimum are ignored, but UseAppDefault is still cleared.
            if ((decimal)width >= CommonConstants.MobileLayoutMinResizableWidth)
            {
                ResizeControl(width, height, true);
            }
            UseAppDefault = false;

        }

        private void ResizeControl(double width, double height, bool fromAdorner = true)
        {
            // Compares in hundredths truncated to int, so changes under 0.01 count as none; for
            // example 120.004 against 120.0 gives 12000 - 12000 = 0.
            int intWidthChange = (int)(width * 100) - (int)(Control.ActualWidth * 100);
            int intHeightChange = (int)(height * 100) - (int) (Control.ActualHeight * 100);

            bool resized;
            // When height follows the ratio, a width change derives the height as width × ratio
            // (ratio 0.5, width 200 gives height 100); otherwise a height change derives the
            // width.
            if (!_isHeightSpecified)
            {
                var ratio = GetOriginalAspectRatio();
                if (intWidthChange != 0)
                {
                    //resize height
                    height = width * ratio;
                    intHeightChange = (int)(height * 100) - (int)(Control.ActualHeight * 100);
                }
                else if (intHeightChange != 0)
                {
                    width = height / ratio;
                    //resize width
                    intWidthChange = (int)(width * 100) - (int)(Control.ActualWidth * 100);
                }
            }
            // Adorner growth past the row's free width is rejected outright; shrinking is still
            // allowed.
            if (width > (double)AvailableWidthInRow && fromAdorner && intWidthChange > 0)
            {
                return;
            }
            // A height outside the min–max range cancels the whole resize, including the width.
            if (intHeightChange != 0 && (height < (double)CommonConstants.MobileLayoutMinResizableHeight || height > (double)CommonConstants.MobileLayoutMaxResizableHeight))
            {
                return;
            }
            resized = false;
            if (intWidthChange != 0 && width > 0)
            {
                Control.Width = width;
                resized = true;
                // Only adorner drags mark the width as specified; setting it to true never
                // triggers RevertToFullWidth.
                if (fromAdorner)
                {
                    IsWidthSpecified = true;
                }
            }
            if (intHeightChange != 0 && height > 0)
            {                
                Control.Height = height;
                resized = true;
            }
            if (resized)
            {
                UseAppDefault = false;
            }
        }

        /// <summary>
        /// Expects the nesting Control → Panel → ContentControl → row Panel. Insert adds a Border
        /// before the container unless the previous sibling is already a Border. Removal deletes
        /// that Border only if it is there. Either change shifts the row, so the free width is
        /// recomputed.
        /// </summary>
        private void HandleLineBreakClick(bool insert)
        {
            var controlPanel = Control?.Parent as Panel;
            var contentControl = controlPanel?.Parent as ContentControl;
            var parentPanel = contentControl?.Parent as Panel;

            if (parentPanel == null)
            {
                return;
            }

            var index = parentPanel.Children.IndexOf(contentControl);
            if (insert)
            {
                //check if there is already a border there
                UIElement prev = null;
                if (index > 0)
                {
                    prev = parentPanel.Children[index - 1] as Border;
                }
                if (prev != null)
                {
                    return;
                }
                else
                {
                    //insert a new border element with full parent's width
                    Border border = new Border();
                    border.BorderBrush = Brushes.Transparent;
                    // Sized to the row panel's full width so it takes a row of its own;
                    // ResizeLineBreakBorder keeps it in step later.
                    border.Width = parentPanel.ActualWidth;
                    parentPanel.Children.Insert(index, border);
                }
            }
            else
            {
                //check if there is a border and delete it
                UIElement prev = null;
                if (index > 0)
                {
                    prev = parentPanel.Children[index - 1] as Border;
                }
                if (prev == null)
                {
                    return;
                }
                else
                {
                    parentPanel.Children.Remove(prev);
                }
            }
            UpdateAvailableWidthInRow();
        }


        /// <summary>
        /// Walks Control → Panel → MobileDesignerFormControl → Panel and asks the form control to
        /// reallocate sizes over the outer panel width minus the vertical scrollbar width; any
        /// missing link ends the call without change.
        /// </summary>
        private void RevertToFullWidth()
        {
            if (this.FirstAssign)
            {
                return;
            }

            var parentStackPanel = Control.Parent as Panel;
            if (parentStackPanel == null)
            {
                return;
            }
            var currentFormControl = parentStackPanel.Parent as MobileDesignerFormControl;
            if (currentFormControl == null)
            {
                return;
            }

            var parentPanel = currentFormControl.Parent as Panel;
            if (parentPanel == null)
            {
                return;
            }
            currentFormControl.SizeAllocateMobileLayoutForms(parentPanel.ActualWidth - AdjustScrollWidth());
        }

        /// <summary>
        /// Replays wrapping of the siblings before this container: a Border resets the row to 0,
        /// and an element that would overflow starts a new row. With panel width 300 and siblings
        /// of 120, 120 and 100 (margins included), the total goes 120, 240, then 340 &gt; 300
        /// resets to 100. If this container itself does not fit after that, it starts a new row and
        /// the offset becomes 0. The free width is the panel width minus the offset and the
        /// container's margins.
        /// </summary>
        public void UpdateAvailableWidthInRow()
        {
            var contentControl = (Control.Parent as Panel).Parent as ContentControl;
            var controlPanel = contentControl.Parent as Panel;
            var index = controlPanel.Children.IndexOf(contentControl);
            double actualWidthInPath = 0;
            double maxAllowedWidth = controlPanel.ActualWidth;
            for (int i = 0; i < index; i++)
            {
                var current = controlPanel.Children[i] as FrameworkElement;
                if (current is Border)
                {
                    actualWidthInPath = 0;
                }
                else
                {
                    var elementActualWidth = current.ActualWidth + current.Margin.Left + current.Margin.Right;
                    if (actualWidthInPath + elementActualWidth > maxAllowedWidth)
                    {
                        actualWidthInPath = elementActualWidth;
                    }
                    else
                    {
                        actualWidthInPath += elementActualWidth;
                    }
                }
            }
            // Keeps the offset within the panel when a single element is wider than it; 350 % 300
            // gives 50.
            actualWidthInPath = actualWidthInPath % maxAllowedWidth;

            if (actualWidthInPath + contentControl.ActualWidth + contentControl.Margin.Left + contentControl.Margin.Right > controlPanel.ActualWidth)
            {
                actualWidthInPath = 0;
            }
            AvailableWidthInRow = (decimal)(controlPanel.ActualWidth - actualWidthInPath - contentControl.Margin.Left - contentControl.Margin.Right);
        }

        public void ResizeLineBreakBorder(double width)
        {
            // Only acts when a line break is on and the container's previous sibling really is a
            // Border.
            if (!HasLineBreakBefore)
            {
                return;
            }
            var contentControl = (Control.Parent as Panel).Parent as ContentControl;
            var controlPanel = contentControl.Parent as Panel;
            var index = controlPanel.Children.IndexOf(contentControl);
            if (index < 1)
            {
                return;
            }
            var border = controlPanel.Children[index - 1] as Border;
            if (border == null)
            {
                return;
            }
            border.Width = width;
        }

        /// <summary>
        /// Starts from Fixed. Text and Box add Resizable and Arrangable, a Check button adds
        /// Arrangable only, and a text field whose handwriting is not OFF also adds RatioLocked.
        /// Text fields read OriginalControl, so the original control must still be alive.
        /// </summary>
        public CommonConstants.SelectedMobileControlType GetControlType()
        {
            CommonConstants.SelectedMobileControlType controlType = CommonConstants.SelectedMobileControlType.Fixed;
            var isTextControl = this.LayoutType == (ushort)CommonConstXML.ProfileType.Text || this.LayoutType == (ushort)CommonConstXML.ProfileType.Box;
            var hasHandwritingInput = false;
            var isArrangable = isTextControl || (this.LayoutType == (ushort)CommonConstXML.ProfileType.Button && this.LayoutSubtype == (ushort)CommonConstXML.SubType.Check);

            if (isTextControl)
            {
                var xmlTextProfile = this.OriginalControl.DataContext as XMLTextFieldProfile;
                var handwritingInput = xmlTextProfile?.TextFieldFormAttribute?.Handwriting ?? CommonConstXML.Handwriting.OFF;
                if (handwritingInput != CommonConstXML.Handwriting.OFF)
                {
                    hasHandwritingInput = true;
                }
            }

            if (isTextControl)
            {
                controlType |= CommonConstants.SelectedMobileControlType.Resizable;
            }
            if (hasHandwritingInput)
            {
                controlType |= CommonConstants.SelectedMobileControlType.RatioLocked;
            }

            if (isArrangable)
            {
                controlType |= CommonConstants.SelectedMobileControlType.Arrangable;
            }

            return controlType;
        }

        /// <summary>
        /// Backing fields are set through SetProperty so the setters' side effects
        /// (RestoreAspectRatio, clearing UseAppDefault, recalculating limits) do not run. The width
        /// becomes unspecified, and the height stays independent unless the field is ratio-locked.
        /// RevertToFullWidth does nothing while FirstAssign is true.
        /// </summary>
        public void RestoreDefault()
        {
            //restore size
            this.SetProperty(ref _isWidthSpecified, false, "IsWidthSpecified");
            //should restore aspect ratio for fields with handwrite enabled, else height specified as default
            var controlType = this.GetControlType();
            if (!controlType.HasFlag(CommonConstants.SelectedMobileControlType.RatioLocked))
            {
                this.SetProperty(ref _isHeightSpecified, true, "IsHeightSpecified");
            }
            else
            {
                this.SetProperty(ref _isHeightSpecified, false, "IsHeightSpecified");
            }

            UseAppDefault = true;
            RevertToFullWidth();
        }

        /// <summary>
        /// Keeps the control's width and sets height to width × ratio, clamping to the height range
        /// and re-deriving width; with ratio 2, width 300 and a maximum height of, say, 400, height
        /// 600 becomes 400 and width 200.
        /// </summary>
        public void RestoreAspectRatio()
        {
            if (FirstAssign)
            {
                return;
            }

            var ratio = GetOriginalAspectRatio();
            var newWidth = Control.Width;
            var newHeight = Control.Width * ratio;
            if (newHeight < (double)CommonConstants.MobileLayoutMinResizableHeight)
            {
                newHeight = (double)CommonConstants.MobileLayoutMinResizableHeight;
                newWidth = newHeight / ratio;
            }
            else if (newHeight > (double)CommonConstants.MobileLayoutMaxResizableHeight)
            {
                newHeight = (double)CommonConstants.MobileLayoutMaxResizableHeight;
                newWidth = newHeight / ratio;
            }
            Control.Width = newWidth;
            Control.Height = newHeight;
        }

        /// <summary>
        /// Climbs a fixed chain of parents to the preview's ScrollViewer and returns the width of
        /// its PART_VerticalScrollBar template part, or 0 when any link is missing.
        /// </summary>
        public double AdjustScrollWidth()
        {
            var previewScrollViewer = ((((((Control?.Parent as Panel)
                                  ?.Parent as MobileDesignerFormControl)
                                  ?.Parent as Panel)
                                  ?.Parent as Panel)
                                  ?.Parent as MobileDesignerPreview)
                                  ?.Parent as ScrollViewer);

            var scroll = previewScrollViewer?.Template?.FindName("PART_VerticalScrollBar", previewScrollViewer) as ScrollBar;
            return scroll?.Width ?? 0;
        }

        /// <summary>
        /// Height over width of the bound profile, or 0 when the DataContext is not an
        /// XMLCommonProfile.
        /// </summary>
        public double GetOriginalAspectRatio()
        {
            var profile = Control.DataContext as XMLCommonProfile;
            if (profile == null)
            {
                return 0;
            }
            var width = profile.GetActualWidth();
            var height = profile.GetActualHeight();
            return height / width;
        }

        /// <summary>
        /// With an independent height the plain width constants apply. Otherwise width is bounded
        /// by the height limits divided by the ratio, rounded to 2 decimals and intersected with
        /// the width constants, so ratio 0.5 doubles the height limits into width limits.
        /// </summary>
        public void UpdateWidthLimit()
        {
            decimal maxWidth = decimal.MaxValue;
            decimal minWidth = decimal.MinValue;

            if (Control.DataContext != null)
            {
                var ratio = (decimal)GetOriginalAspectRatio();
                maxWidth = System.Math.Round(CommonConstants.MobileLayoutMaxResizableHeight / ratio, 2);
                minWidth = System.Math.Round(CommonConstants.MobileLayoutMinResizableHeight / ratio, 2);
            }

            MaxWidthLimit = this.IsHeightSpecified ? CommonConstants.MobileLayoutMaxResizableWidth : System.Math.Min(maxWidth, CommonConstants.MobileLayoutMaxResizableWidth);
            MinWidthLimit = this.IsHeightSpecified ? CommonConstants.MobileLayoutMinResizableWidth : System.Math.Max(minWidth, CommonConstants.MobileLayoutMinResizableWidth);
        }
    }
}
