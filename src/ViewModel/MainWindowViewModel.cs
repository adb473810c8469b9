using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

using CYBETO.FormDesigner.Common;
using CYBETO.FormDesigner.Common.Const;
using CYBETO.FormDesigner.Common.ControlOperation;
using CYBETO.FormDesigner.Common.Helper;
using CYBETO.FormDesigner.Common.Utils;
using CYBETO.FormDesigner.Model;
using CYBETO.FormDesigner.Model.CommonDataComponents;
using CYBETO.FormDesigner.Model.InputFormProfiles;
using CYBETO.FormDesigner.Model.InputFormProfiles.Common;

using CYBETO.FormDesigner.View.Message;

using CYBETO.FormDesigner.ViewModel.Manager;

using static CYBETO.FormDesigner.ViewModel.Manager.MobileLayoutDataManager;
using System.ComponentModel;

namespace CYBETO.FormDesigner.ViewModel
{
    /// <summary>
    ///   <para>Main window view-model class</para>
    /// </summary>
    public class MainWindowViewModel : NotificationPropertyBase
    {
        #region Public attributes

        /// <summary>
        ///   <para>manager class by common instrumental feature</para>
        /// </summary>
        public CommonDataManager CommonDataManager { get; private set; }

        /// <summary>
        ///   <para>Mouse Move event</para>
        /// </summary>
        public MouseEventHandler AddActionPreviewMouseMove { set { CommonDataManager.AddActionPreviewMouseMove = value; } }

        /// <summary>
        ///   <para>Mouse LEFT Button Up event</para>
        /// </summary>
        public MouseButtonEventHandler AddActionPreviewLeftButtonUp { set { CommonDataManager.AddActionPreviewLeftButtonUp = value; } }

        /// <summary>
        ///   <para>Mouse LEFT Button Down event</para>
        /// </summary>
        public MouseButtonEventHandler AddActionPreviewLeftButtonDown { set { CommonDataManager.AddActionPreviewLeftButtonDown = value; } }

        /// <summary>
        ///   <para>Mouse RIGHT Button Down event</para>
        /// </summary>
        public MouseButtonEventHandler AddActionPreviewRightButtonDown { set { CommonDataManager.AddActionPreviewRightButtonDown = value; } }

        /// <summary>
        ///   <para>Mouse Move event on ComboBox preview</para>
        /// </summary>
        public MouseEventHandler AddActionComboBoxPreviewMouseMove { set { CommonDataManager.AddActionComboBoxPreviewMouseMove = value; } }

        private bool _IsAddControlMode;
        /// <summary>
        ///   <para>flag whether or not add control mode</para>
        /// </summary>
        public bool IsAddControlMode
        {
            get { return _IsAddControlMode; }
            set { SetProperty(ref _IsAddControlMode, value); }
        }

        /// <summary>
        ///   <para>Additional control to be displayed on the main form</para>
        /// </summary>
        public FrameworkElement AddControl { get { return CommonDataManager.Instance.AddControl; } }

        /// <summary>
        ///   <para>image canvas instance</para>
        /// </summary>
        public Panel ImageCanvas { set { PDFFileManager.Instance.ImageCanvas = value; } }

        /// <summary>
        ///   <para>image canvas instance</para>
        /// </summary>
        public Panel ImageCanvasControl { get { return PDFFileManager.Instance.ImageCanvas; } }

        /// <summary>
        ///   <para>control canvas instance</para>
        /// </summary>
        public Panel ControlCanvas { set { CommonDataManager.Instance.ControlCanvas = value; } }

        /// <summary>
        ///   <para>image PDF canvas ScrollViewer instance</para>
        /// </summary>
        public ScrollViewer ScrollImage { set { PDFFileManager.Instance.ScrollImage = value; } }

        /// <summary>
        ///   <para>Control tree parent Grid</para>
        /// </summary>
        public Grid ControlTreeGrid { get; set; }

        private Visibility _ControlTreeVisible;

        /// <summary>
        ///   <para>Visibility of Control tree</para>
        /// </summary>
        public Visibility ControlTreeVisible
        {
            get { return _ControlTreeVisible; }
            set { SetProperty(ref _ControlTreeVisible, value); }
        }

        private Visibility _MobileDesignerVisible;

        /// <summary>
        ///   <para>Visibility of MobileDesigner</para>
        /// </summary>
        public Visibility MobileDesignerVisible
        {
            get { return _MobileDesignerVisible; }
            set { SetProperty(ref _MobileDesignerVisible, value); }
        }

        private double _MobileWidth;

        /// <summary>
        ///   <para>width of the mobile preview</para>
        /// </summary>
        public double MobileWidth
        {
            get { return _MobileWidth; }
            set { SetProperty(ref _MobileWidth, value); }
        }

        private double _MobileHeight;

        /// <summary>
        ///   <para>height of the mobile preview</para>
        /// </summary>
        public double MobileHeight
        {
            get { return _MobileHeight; }
            set { SetProperty(ref _MobileHeight, value); }
        }

        private ControlTreeNode _mobileDesignerRootNode;

        /// <summary>
        ///   <para>Root node of MobileLayout XML</para>
        /// </summary>
        public ControlTreeNode MobileDesignerRootNode
        {
            get { return _mobileDesignerRootNode; }
            set { SetProperty(ref _mobileDesignerRootNode, value); }
        }

        private bool _isEnableControlCanvas = true;

        /// <summary>
        ///   <para>Set the ControlCanvas to enable.</para>
        /// </summary>
        public bool IsEnableControlCanvas
        {
            get { return _isEnableControlCanvas; }
            set { SetProperty(ref _isEnableControlCanvas, value); }
        }
        #endregion Public attributes

        #region Command

        #region General
        public MainWindowViewModel()
        {
            this.IsSelectedMultiple = false;
            this.IsCopyable = false;
            this.IsPasteable = false;
            // IsOpenPDF is still false at this point and the setter ANDs with it, so this stores
            // false. Adding stays off until IsAddControl is set again after IsOpenPDF has become
            // true.
            this.IsAddControl = true;
            this.IsCutable = false;

            this.IsMenuEnable = false;
            // This writes the backing field directly, so no change notification is raised for the
            // initial value.
            this._IsRequiredEnabled = false;
            this.IsOpenPDF = PDFFileManager.Instance.IsOpen;
            this.CommonDataManager = CommonDataManager.Instance;
            this.IsAddControlMode = this.CommonDataManager.IsAddControlMode;

            // Follow the changes of CopyManager, CommonDataManager and PDFFileManager.
            CopyManager.Instance.PropertyChanged += new PropertyChangedEventHandler(this.CopyManagerChanged);
            this.CommonDataManager.PropertyChanged += new PropertyChangedEventHandler(this.CommonDataManagerPropertyChanged);
            PDFFileManager.Instance.PropertyChanged += new PropertyChangedEventHandler(this.PDFFileManagerChanged);

            // Close the dockable control tree.
            this.CloseControlTreeEvent = this.CreateCommand(
                new Action<object>((v) => { this.CommonDataManager.ViewConnector.IsCheckedControlTree = false; }),
                null);


            /*****************************************************/
            /* command by ControlCanvas RightClick context menu  */
            /*****************************************************/

            this.CutEvent = this.CreateCommand(
                new Action<object>((v) => CopyManager.Instance.Cut()),
                new Func<object, bool>((v) => this.IsCutable));
            // Pasting from the context menu command uses the canvas origin and is not treated as a
            // right-click paste.
            this.PasteEvent = this.CreateCommand(
                new Action<object>((v) => this.PasteOnControl(0d, 0d, false)),
                new Func<object, bool>((v) => this.IsPasteable));

            this.CopyEvent = this.CreateCommand(
                new Action<object>((v) => CopyManager.Instance.Copy()),
                new Func<object, bool>((v) => this.IsCopyable));



            /*****************************************************/
            /* command by Button Event Controller classs register*/
            /*****************************************************/

            this.ChangeFieldNameEvent = this.CreateCommand(
                new Action<object>((v) => this.CommonDataManager.ViewConnector.Move2FocusFieldName()),
                new Func<object, bool>((v) => this.CommonDataManager.IsSelectedSingle));
            this.HiddenEvent = this.CreateCommand(
                new Action<object>((v) => this.CommonDataManager.BaseControlXMLSettings.Hidden()),
                new Func<object, bool>((v) => this.CommonDataManager.IsSelectedSingle));
            this.ReadOnlyEvent = this.CreateCommand(
                new Action<object>((v) => this.CommonDataManager.BaseControlXMLSettings.ReadOnly()),
                new Func<object, bool>((v) => this.CommonDataManager.IsSelectedSingle));
            this.RequiredEvent = this.CreateCommand(
                new Action<object>((v) => this.CommonDataManager.BaseControlXMLSettings.Required()),
                new Func<object, bool>((v) => this.CommonDataManager.IsSelectedSingle));
            this.RemoveControlEvent = this.CreateCommand(
                new Action<object>((v) => this.CommonDataManager.DeleteSelectedControls()),
                new Func<object, bool>((v) => this.CommonDataManager.ReadOnlySelectedControls.Count > 0));

            this.AlignLeftEvent = this.CreateCommand(
                new Action<object>((v) => AlignChange.Left()),
                new Func<object, bool>((v) => this.IsSelectedMultiple));
            this.AlignLeftRightCenterEvent = this.CreateCommand(
                new Action<object>((v) => AlignChange.LeftRightCenter()),
                new Func<object, bool>((v) => this.IsSelectedMultiple));
            this.AlignRightEvent = this.CreateCommand(
                new Action<object>((v) => AlignChange.Right()),
                new Func<object, bool>((v) => this.IsSelectedMultiple));
            this.AlignTopEvent = this.CreateCommand(
                new Action<object>((v) => AlignChange.Top()),
                new Func<object, bool>((v) => this.IsSelectedMultiple));
            this.AlignTopBottomCenterEvent = this.CreateCommand(
                new Action<object>((v) => AlignChange.TopBottomCenter()),
                new Func<object, bool>((v) => this.IsSelectedMultiple));
            this.AlignBottomEvent = this.CreateCommand(
                new Action<object>((v) => AlignChange.Bottom()),
                new Func<object, bool>((v) => this.IsSelectedMultiple));

            this.SizeFitWidthEvent = this.CreateCommand(
                new Action<object>((v) => SizeFit.Width()),
                new Func<object, bool>((v) => this.IsSelectedMultiple));

            this.SizeFitHeightEvent = this.CreateCommand(
                new Action<object>((v) => SizeFit.Height()),
                new Func<object, bool>((v) => this.IsSelectedMultiple));

            this.SizeFitWidthHeightEvent = this.CreateCommand(
                new Action<object>((v) => SizeFit.WidthHeight()),
                new Func<object, bool>((v) => this.IsSelectedMultiple));

            /*******************/
            /* shortcut events */
            /*******************/

            // select all event
            this.SelectAll = this.CreateCommand(
                new Action<object>((v) => this.SelectAllControl()),
                new Func<object, bool>((v) => ((CommonDataManager.ControlCanvas?.Children?.Count > 0) && !this.IsAddControlMode)));
            //move page
            this.MoveNexePageEvent = this.CreateCommand(
                new Action<object>((v) => PDFFileManager.Instance.ReflectBMPImageNextPageOnCanvas()),
                new Func<object, bool>((v) => !PDFFileManager.Instance.IsShowLastPage));
            this.MovePrevPageEvent = this.CreateCommand(
                new Action<object>((v) => PDFFileManager.Instance.ReflectBMPImagePrevPageOnCanvas()),
                new Func<object, bool>((v) => !PDFFileManager.Instance.IsShowFirstPage));
            this.MoveLastPageEvent = this.CreateCommand(
                new Action<object>((v) => PDFFileManager.Instance.ReflectBMPImageLastPageOnCanvas()),
                new Func<object, bool>((v) => !PDFFileManager.Instance.IsShowLastPage));
            this.MoveFirstPageEvent = this.CreateCommand(
                new Action<object>((v) => PDFFileManager.Instance.ReflectBMPImageFirstPageOnCanvas()),
                new Func<object, bool>((v) => !PDFFileManager.Instance.IsShowFirstPage));

            // pointer mode event
            this.PointerModeEvent = this.CreateCommand(
                new Action<object>((v) => CommonDataManager.Instance.CancelSelectedControlsWithAddControl(false)),
                new Func<object, bool>((v) => CommonDataManager.Instance.ReadOnlySelectedControls.Count > 0 || this.IsAddControlMode));

            // add control mode event (parameter: CommonConstants.AddControlType)
            this.AddControlEvent = this.CreateCommand(
                new Action<object>((v) => CommonDataManager.Instance.StartAddControlMode(XMLControlsHelper.CreateControl(v))),
                new Func<object, bool>((v) => this.IsAddControl));

            // Changes to control-tree visibility, mobile preview and preview size are followed
            // from here on.
            this.CommonDataManager.ViewConnector.PropertyChanged += this.ViewConnectorPropertyChanged;

            // The control tree starts visible and the mobile designer starts collapsed.
            this.ControlTreeVisible = Visibility.Visible;
            this.MobileDesignerVisible = Visibility.Collapsed;
            // The view connector holds the preview size in centimeters, which is converted to
            // points here. For example, 5 cm becomes 5 × CentimeterToPoint.
            this.MobileWidth = this.CommonDataManager.ViewConnector.MobileWidth * CommonConstants.CentimeterToPoint;
            this.MobileHeight = this.CommonDataManager.ViewConnector.MobileHeight * CommonConstants.CentimeterToPoint;
        }

        /// <summary>
        ///   <para>Processing after changing the property of ViewConnector</para>
        /// </summary>
        /// <param name="sender">Sender(ViewConnector)</param>
        /// <param name="e">Event arguments</param>
        private void ViewConnectorPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Notifications from any sender other than a ViewConnector are ignored.
            ViewConnector senderSource = sender as ViewConnector;
            if (senderSource == null)
            {
                return;
            }

            string propertyName = e.PropertyName;
            if (propertyName == "IsCheckedControlTree")
            {
                ScrollViewer scrollViewer = PDFFileManager.Instance.ScrollImage;
                // Margin is a Thickness struct, so the change is made on this copy and written
                // back to the ScrollViewer at the end of this branch.
                Thickness scrollViewerMargin = new Thickness(scrollViewer.Margin.Left, scrollViewer.Margin.Top, scrollViewer.Margin.Right, scrollViewer.Margin.Bottom);
                if (senderSource.IsCheckedControlTree)
                {
                    this.ControlTreeVisible = Visibility.Visible;
                    // The width is adjusted relatively, so each show has to be followed by a hide.
                    // For example, a 800-wide ScrollViewer with a 200-wide tree becomes 600 wide
                    // with a left margin of 200, and goes back to 800 with a margin of 0.
                    scrollViewer.Width -= this.ControlTreeGrid.Width;
                    scrollViewerMargin.Left = this.ControlTreeGrid.Width;
                }
                else
                {
                    this.ControlTreeVisible = Visibility.Collapsed;
                    scrollViewerMargin.Left = 0;
                    scrollViewer.Width += this.ControlTreeGrid.Width;
                }
                scrollViewer.Margin = scrollViewerMargin;
            }
            else if(propertyName == "IsCheckedShowMobilePreview")
            {
                // The control canvas is disabled while the mobile preview is shown and enabled
                // again when the preview is hidden.
                this.IsEnableControlCanvas = !(senderSource.IsCheckedShowMobilePreview);
                if (senderSource.IsCheckedShowMobilePreview)
                {
                    this.MobileDesignerVisible = Visibility.Visible;
                }
                else
                {
                    this.MobileDesignerVisible = Visibility.Collapsed;
                }
            }
            else if(propertyName == "MobileWidth")
            {
                this.MobileWidth = senderSource.MobileWidth * CommonConstants.CentimeterToPoint;
            }
            else if(propertyName == "MobileHeight")
            {
                this.MobileHeight = senderSource.MobileHeight * CommonConstants.CentimeterToPoint;
            }
        }

        /// <summary>
        ///   <para>When the PDF file is specified by the arguments,Open PDF file<para>
        /// </summary>
        /// <returns>is success(true:success,false:failed)</returns>
        public bool OpenCommandPDFFile()
        {
            string inputPath = CommonDataManager.Instance.CommandLineInfo.ReadPDFPath;
            if (string.IsNullOrEmpty(inputPath))
            {
                // Having no PDF given on the command line counts as success.
                return true;
            }

            string template_pwd = CommonDataManager.Instance.CommandLineInfo.PlainTextPassword;

            if (PDFFileManager.Instance.Open(inputPath, template_pwd) == CommonConstStatusCode.PDFOpenResult.Success)
            {
                // The equal-size image is refreshed only after the PDF has been opened
                // successfully.
                PDFFileManager.Instance.ForceUpdateImageEqualTimesSize();
                return true;
            }
            return false;
        }

        /// <summary>
        ///   <para>When the XML file is specified,Load XML file<para>
        /// </summary>
        /// <returns>is success(true:success,false:failed)</returns>
        public bool OpenCommandXMLFile()
        {
            string inputPath = CommonDataManager.Instance.CommandLineInfo.ReadXMLPath;
            if (string.IsNullOrEmpty(inputPath))
            {
                return true;
            }

            try
            {
                if (!System.IO.File.Exists(inputPath))
                {
                    // A missing XML file is not a failure. Only an exception or a failed load
                    // returns false.
                    return true;
                }
            }
            catch
            {
                return false;
            }

            bool isSuccess = CommonDataManager.Instance.LoadXML(inputPath, false);
            if (!isSuccess)
            {
                return false;
            }
            return isSuccess;
        }

        /// <summary>
        ///   <para>Register BorderStyleAdornerLayer on Canvas</para>
        /// </summary>
        public void RegistBorderStyleAdornerLayer()
        {
            CommonDataManager.Instance.RegistBorderStyleAdornerLayerOnCanvas();
        }

        /// <summary>
        ///   <para>Control selected paste processing</para>
        /// </summary>
        public void PasteOnControl(double canvasLeft, double canvasTop, bool isRightClickPaste = false)
        {
            CopyManager.Instance.Paste(canvasLeft, canvasTop, isRightClickPaste);
        }

        /// <summary>
        ///   <para>Control all processing to select</para>
        /// </summary>
        public void SelectAllControl()
        {
            CommonDataManager.Instance.ControlSelectAll();
        }

        /// <summary>
        ///   <para>Processing after changing the property of CommonDataManager</para>
        /// </summary>
        /// <param name="sender">Sender(CommonDataManager)</param>
        /// <param name="e">Event arguments</param>
        private void CommonDataManagerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            CommonDataManager senderSource = sender as CommonDataManager;
            if (senderSource == null)
            {
                return;
            }

            // add mode
            if (e.PropertyName.Equals("IsAddControlMode"))
            {
                // Add mode is mirrored and returns at once, without touching the menu state.
                IsAddControlMode = senderSource.IsAddControlMode;
                return;
            }

            // multi-selection mode
            if (e.PropertyName.Equals("IsSelectedMultiple"))
            {
                // Multi-selection is mirrored and returns at once, without touching the menu
                // state.
                IsSelectedMultiple = senderSource.IsSelectedMultiple;
                return;
            }

            // Control selection control and ReadOnly settings
            if (senderSource.ReadOnlySelectedControls.Count == 0 || senderSource.ReadOnlySelectedControls.Count > 1)
            {
                IsMenuEnable = false;
                IsRequiredEnabled = false;
            }
            else
            {
                // Exactly one control is selected.
                IsMenuEnable = true;
                IsRequiredEnabled = true;

                // A single selected push button keeps the menu enabled but cannot be marked
                // required.
                if (senderSource.ReadOnlySelectedControls[0] is Button
                    && senderSource.ReadOnlySelectedControls[0].DataContext is XMLPushButtonProfile)
                {
                    IsRequiredEnabled = false;
                }
            }

            // No more controls can be added once the page limit is reached.
            if (e.PropertyName.Equals("CurrentPageControlsNum"))
            {
                // The controls shown on the canvas have changed: give the new ones their border style.
                RegistBorderStyleAdornerLayer();
                // Once the page holds MaxControlCountOnPage controls or more, adding is turned
                // off. Reaching the limit exactly counts as full.
                IsAddControl = ((senderSource.CurrentPageControlsNum >= CommonConstants.MaxControlCountOnPage) ? false : true);
                if (!IsAddControl)
                {
                    // Copy and paste may already be true from an earlier CopyManager change. Their
                    // setters only check IsAddControl when assigned, so they are cleared here by
                    // hand.
                    IsPasteable = false;
                    IsCopyable = false;
                }
                return;
            }
        }

        /// <summary>
        ///   <para>Processing after changing PDFFileManager's property</para>
        /// </summary>
        /// <param name="sender">Sender (PDFFileManager)</param>
        /// <param name="e">Event parameters</param>
        private void PDFFileManagerChanged(object sender, PropertyChangedEventArgs e)
        {
            PDFFileManager senderSource = sender as PDFFileManager;
            if (senderSource == null)
            {
                return;
            }

            if (e.PropertyName == "IsOpen")
            {
                // PDF open / close determination
                IsOpenPDF = senderSource.IsOpen;
                // IsAddControl is ANDed with IsOpenPDF only when it is set, so it has to be set
                // after IsOpenPDF. In the other order it would keep the value it had for the old
                // open state.
                IsAddControl = true;
                return;
            }
        }

        /// <summary>
        ///   <para>Processing after changing CopyManager's property</para>
        /// </summary>
        /// <param name="sender">Sender (CopyManager)</param>
        /// <param name="e">Event parameters</param>
        private void CopyManagerChanged(object sender, PropertyChangedEventArgs e)
        {
            // All three flags are refreshed on any CopyManager change, whatever property changed.
            // Cut follows CopyManager's copy flag. Copy and paste are further gated by
            // IsAddControl in their setters.
            this.IsCopyable = CopyManager.Instance.IsCopyable;
            this.IsCutable = CopyManager.Instance.IsCopyable;
            this.IsPasteable = CopyManager.Instance.IsPasteable;
        }

        /// <summary>
        ///   <para>Place the control to be added at the given point</para>
        /// </summary>
        public void DeployControl(Point point)
        {
            // Nothing is placed when no control is pending for addition.
            if (this.AddControl == null)
            {
                return;
            }
            CommonDataManager.Instance.AddNewControl(this.AddControl, point);
        }

        /// <summary>
        ///   <para>Update the position of the registered add control and the control on the image</para>
        /// </summary>
        /// <param name="control">Addition control</param>
        /// <param name="point">Current position</param>
        public void UpdatePoint(FrameworkElement control, Point point)
        {
            CommonDataManager.UpdatePoint(control, point);
        }

        /// <summary>
        ///   <para>Update the selected control</para>
        /// </summary>
        /// <param name="control">control</param>
        /// <param name="isKeyDownControl">Flag whether or not Ctrl key is pressed</param>
        public void UpdateSelectedControls(FrameworkElement control, bool isKeyDownControl)
        {
            CommonDataManager.Instance.UpdateSelectedControls(control, isKeyDownControl);
        }

        /// <summary>
        ///   <para>Whether a element is a Control</para>
        /// </summary>
        /// <param name="control">target FrameworkElement</param>
        /// <returns>flag</returns>
        public bool IsSelectedControl(FrameworkElement control)
        {
            // A null element is never reported as selected.
            if (control == null)
            {
                return false;
            }
            return CommonDataManager.Instance.ReadOnlySelectedControls.Contains(control);
        }

        /// <summary>
        ///   <para>Adjust the distance that can move the element horizontally</para>
        /// </summary>
        /// <param name="control">selected control</param>
        /// <param name="distance">Distance to be moved</param>
        /// <returns>Movable distance</returns>
        public double AdjustHorizontalMoveableDistance(FrameworkElement control, double distance)
        {
            XMLCommonProfile profile = control?.DataContext as XMLCommonProfile;
            // A zero distance and an element without an XMLCommonProfile both give no movement.
            if (profile == null || distance == 0)
            {
                return 0;
            }

            UndoRedoManager.Instance.Pause();
            Position currentPosition = new Position();
            currentPosition.PointSX = profile.GetPointSX();
            currentPosition.ProfileWidth = profile.GetWidth();
            currentPosition.PixelSX = currentPosition.PixelSX + distance;
            var arriveScreen = currentPosition.PointSX + currentPosition.ProfileWidth;
            UndoRedoManager.Instance.Resume();

            // The left edge of the control's profile is at or before zero. Returning the negative
            // of its pixel X moves the control to the left edge of the image.
            if (currentPosition.PointSX <= 0d)
            {
                return -profile.GetPixelSX();
            }
            else
            {
                decimal imagePointWidth = (decimal)UnitConversionUtils.PixelToPoint(PDFFileManager.Instance.ImageEqualTimesWidth);
                // This is the case where the right edge in points runs past the image width. The
                // distance is then replaced by the remaining gap converted to pixels. For example,
                // with an image 600 points wide, X at 500 and width 120, the gap is 600 - 620 =
                // -20 points.
                if (arriveScreen > (double)imagePointWidth)
                {
                    // Modification of the amount of movement caused by calculation error
                    double revisedDistance = UnitConversionUtils.PointToPixel((double)imagePointWidth - (profile.GetPointSX() + profile.GetWidth()));

                    // Even the revised distance can overshoot the image by a pixel after
                    // conversion. In that case the control does not move at all.
                    if (profile.GetPixelSX() + revisedDistance + control.ActualWidth > PDFFileManager.Instance.ImageEqualTimesWidth)
                    {
                        return 0;
                    }

                    return revisedDistance;
                }
                else
                {
                    return distance;
                }
            }
        }

        /// <summary>
        ///   <para>Adjust the distance that can move the element vertically</para>
        /// </summary>
        /// <param name="control">selected control</param>
        /// <param name="distance">Distance to be moved</param>
        /// <returns>Movable distance</returns>
        public double AdjustVerticalMoveableDistance(FrameworkElement control, double distance)
        {
            XMLCommonProfile profile = control?.DataContext as XMLCommonProfile;
            if (profile == null || distance == 0)
            {
                return 0;
            }

            UndoRedoManager.Instance.Pause();
            Position currentPosition = new Position();
            currentPosition.PointSY = profile.GetPointSY();
            currentPosition.ProfileHeight = profile.GetHeight();
            currentPosition.PixelSY = currentPosition.PixelSY + distance;
            var arriveScreen = currentPosition.PointSY + currentPosition.ProfileHeight;
            UndoRedoManager.Instance.Resume();

            // Same rule as the horizontal case. At or above the top edge, the control is moved
            // back to zero.
            if (currentPosition.PointSY <= 0d)
            {
                return -profile.GetPixelSY();
            }
            else
            {
                decimal imagePointHeight = (decimal)UnitConversionUtils.PixelToPoint(PDFFileManager.Instance.ImageEqualTimesHeight);
                // The bottom edge in points passes the image height. The move is limited to the
                // remaining gap, converted to pixels.
                if (arriveScreen > (double)imagePointHeight)
                {
                    // Modification of the amount of movement caused by calculation error
                    double revisedDistance = UnitConversionUtils.PointToPixel((double)imagePointHeight - (profile.GetPointSY() + profile.GetHeight()));

                    // If the revised move would still leave the control past the image bottom in
                    // pixels, no movement is returned.
                    if (profile.GetPixelSY() + revisedDistance + control.ActualHeight > PDFFileManager.Instance.ImageEqualTimesHeight)
                    {
                        return 0;
                    }

                    return revisedDistance;
                }
                else
                {
                    return distance;
                }
            }
        }

        /// <summary>
        ///   <para>Update the selection of a control with the Shift key</para>
        /// </summary>
        /// <param name="control">control</param>
        public void UpdateSelectedControlsShift(FrameworkElement control)
        {
            CommonDataManager.Instance.SelectControlShift(control);
        }

        /// <summary>
        ///   <para>Reselect the selected control</para>
        /// </summary>
        /// <param name="rect">area where the mouse is involved</param>
        public void UpdateSelectedControlsMouse(Rect rect)
        {
            CommonDataManager.Instance.SelectControlMouse(rect);
        }

        /// <summary>
        ///   <para>Whether or not the adorner should be displayed</para>
        /// </summary>
        /// <param name="adorner">Adorner</param>
        /// <returns>flag</returns>
        public bool IsNeedVisibleAdorner(Adorner adorner)
        {
            if (adorner == null)
            {
                // A null adorner is never shown.
                return false;
            }

            // Other adorners are not determined for border lines
            if (adorner.Name != CommonConstants.ControlBorderStyleName)
            {
                // Adorners other than the border-style adorner are always shown.
                return true;
            }

            XMLCommonProfile profile = (adorner.AdornedElement as FrameworkElement)?.DataContext as XMLCommonProfile;
            if (profile == null)
            {
                return false;
            }

            // A border adorner is shown only when the border is stroked and marked visible. A
            // border adorner whose element has no profile is hidden.
            return profile.Border.IsStroke && profile.IsVisibleBorder;
        }

        /// <summary>
        ///   <para>Backup the position of the selected control.</para>
        /// </summary>
        public void BackupSelectedControlsPosition()
        {
            // This is paired with RegistUndoRedoPosition, which clears the pause again. Backup is
            // taken at the start of a move and registration happens at its end.
            UndoRedoManager.Instance.IsPause = true;
            foreach (FrameworkElement element in CommonDataManager.Instance.ReadOnlySelectedControls)
            {
                XMLCommonProfile profile = element?.DataContext as XMLCommonProfile;
                if (profile == null)
                {
                    continue;
                }
                profile?.BackupPosition();
            }
        }

        /// <summary>
        ///   <para>Only selected control positions are registered in UndoRedo</para>
        /// </summary>
        public void RegistUndoRedoPosition()
        {
            UndoRedoManager.Instance.IsPause = false;
            // If no position has changed since the backup, no undo entry is created.
            if (!CommonDataManager.Instance.BaseControlXMLSettings.BaseControlXML.IsUpdatedPosition())
            {
                return;
            }
            // Accumulation mode makes the position changes of all selected controls one undo step.
            UndoRedoManager.Instance.StartAccumulationMode();

            foreach (FrameworkElement element in CommonDataManager.Instance.ReadOnlySelectedControls)
            {
                XMLCommonProfile profile = element?.DataContext as XMLCommonProfile;
                if (profile == null)
                {
                    continue;
                }
                profile?.RegistUndoRedoPosition(PDFFileManager.Instance.GetMagnification, element);
            }
            // Undo and Redo are successful in selecting while holding down the control key by providing a flag that there is content for changing in numricupdaterange
            CommonDataManager.Instance.IsChangeInNumricUpDownValueRange = !CommonDataManager.Instance.IsChangeInNumricUpDownValueRange;
            UndoRedoManager.Instance.EndAccumulationMode();
        }

        /// <summary>
        ///   <para>Update the magnification from the mouse wheel</para>
        /// </summary>
        public void UpdateMagnificationFromMouseWheel(bool isUpMagnification)
        {
            CommonDataManager.Instance.ViewConnector.UpdateMagnificationFromMouseWheelEvent(isUpMagnification);
        }

        /// <summary>
        ///  <para>Key event processing</para>
        /// </summary>
        /// <param name="e">Key events</param>
        /// <param name="isKeyDownControl">Whether to press the control key</param>
        /// <param name="isDrag">Whether or not drag</param>
        public void KeyDownEventAction(KeyEventArgs e, bool isKeyDownControl, bool isDrag)
        {
            // Keys are ignored while a control is being added or a drag is in progress.
            if (this.AddControl != null | isDrag)
            {
                return;
            }

            // With Ctrl held, each shortcut runs only when its flag allows it, and marks the key
            // handled.
            if (isKeyDownControl)
            {   // Ctrl + A, Ctrl + C, Ctrl + X  Ctrl + V
                if (this.IsCopyable && e.Key == Key.C)
                {
                    e.Handled = true;
                    CopyManager.Instance.Copy();
                    return;
                }
                else if (this.IsCutable && this.IsCutable && e.Key == Key.X)
                {
                    e.Handled = true;
                    CopyManager.Instance.Cut();
                    return;
                }
                else if (e.Key == Key.A)
                {
                    // Ctrl+A is not gated by any flag here, unlike the other Ctrl shortcuts.
                    e.Handled = true;
                    CommonDataManager.Instance.ControlSelectAll();
                    return;
                }
                else if (this.IsPasteable && e.Key == Key.V)
                {
                    e.Handled = true;
                    CopyManager.Instance.PasteWithCenterCanvas();
                    return;
                }
                // Ctrl + V while pasting is not possible
                else if (!this.IsPasteable && e.Key == Key.V)
                {
                    // When the number of controls in the page exceeds the upper limit
                    if (CommonDataManager.Instance.CurrentPageControlsNum >= CommonConstants.MaxControlCountOnPage)
                    {
                        Error.ShowPasteIsNotAllowedAfterLimitExceed();
                        return;
                    }
                }
                else if (UndoRedoManager.Instance.IsEnableUndo() && e.Key == Key.Z)
                {
                    e.Handled = true;
                    UndoRedoManager.Instance.Undo();
                    // After undo or redo, keyboard focus is returned to the image area
                    // ScrollViewer.
                    ApplyImageAreaFocus();
                    return;
                }
                else if (UndoRedoManager.Instance.IsEnableRedo() && e.Key == Key.Y)
                {
                    e.Handled = true;
                    UndoRedoManager.Instance.Redo();
                    ApplyImageAreaFocus();
                    return;
                }
            }
            else
            {   // When the ctrl key is not pressed
                // Delete removes the current selection through CommonDataManager.
                if (e.Key == Key.Delete)
                {
                    e.Handled = true;
                    DeleteSelectedControls();
                    return;
                }
                else if (e.Key == Key.Escape)
                {
                    e.Handled = true;
                    CommonDataManager.Instance?.ClearSelectedControls();
                    CopyManager.Instance.ClearCutControl();
                    // Set the focus to GeneralTab
                    CommonDataManager.Instance.BaseControlXMLSettings.ShowGeneralPropertyTab();
                    return;
                }
            }
        }

        /// <summary>
        ///   <para>Set the focus to the image area ScrollViewer</para>
        /// </summary>
        private void ApplyImageAreaFocus()
        {
            // Focus should be set.
            if (PDFFileManager.Instance.ScrollImage?.IsFocused == false)
            {
                // Focus is only requested when a ScrollViewer exists and does not already have
                // focus.
                PDFFileManager.Instance.ScrollImage.Focus();
            }
        }

        /// <summary>
        ///   <para>Move the selected control</para>
        /// </summary>
        /// <param name="horizontalPointDistance">Distance to move horizontally</param>
        /// <param name="verticalPointDistance">Distance to move vertically</param>
        public void MoveSelectedControl(double horizontalPointDistance, double verticalPointDistance)
        {
            // Accumulate the undo entries of the whole move into one.
            UndoRedoManager.Instance.IsAccumulationMode = true;
            this.CommonDataManager.MoveSelectedControl(horizontalPointDistance, verticalPointDistance);
            // Undo and Redo are successful in selecting while holding down the control key by providing a flag that there is content for changing in numricupdaterange
            CommonDataManager.Instance.IsChangeInNumricUpDownValueRange = !CommonDataManager.Instance.IsChangeInNumricUpDownValueRange;
            UndoRedoManager.Instance.IsAccumulationMode = false;
        }

        /// <summary>
        ///   <para>Delete the selected control</para>
        /// </summary>
        public void DeleteSelectedControls()
        {
            CommonDataManager.Instance.DeleteSelectedControls();
        }

        #endregion General

        #region For MobileLayout

        /// <summary>
        ///   <para>When the Mobile Layout XML file is specified by the arguments,Load Mobile Layout XML file<para>
        /// </summary>
        /// <returns>is success(true:success,false:failed)</returns>
        public bool OpenCommandMobileLayoutXMLFile()
        {
            // Not available without the mobile layout plugin.
            if (!CommonDataManager.Instance.HasSkyFormPlugin(CommonConstants.PLUGIN_FORMDESIGNER_MOBILELAYOUT))
            {
                // Without the plugin, the argument is ignored and startup is treated as
                // successful.
                return true;
            }

            // The mobile layout XML path comes from the command line. An empty path means there is
            // nothing to load.
            string inputPath = CommonDataManager.Instance.CommandLineInfo.ReadMobileLayoutXMLPath;
            if (string.IsNullOrEmpty(inputPath))
            {
                return true;
            }
            // Mobile layout is enabled as soon as a path is given, before the file is checked. A
            // path to a missing file still turns it on.
            CommonDataManager.ViewConnector.EnableMobileLayout = true;

            try
            {
                if (!System.IO.File.Exists(inputPath))
                {
                    // A file that does not exist is not treated as a failure. Startup continues
                    // without loading it.
                    return true;
                }
            }
            catch
            {
                // Any exception while checking the path is reported as a failed load.
                return false;
            }

            bool isSuccess = MobileLayoutDataManager.Instance.LoadMobileLayoutXML(inputPath);
            if (!isSuccess)
            {
                return false;
            }
            return isSuccess;
        }

        /// <summary>
        ///  <para>MobileLayout Key event processing</para>
        /// </summary>
        /// <param name="e">Key events</param>
        /// <param name="isKeyDownControl">Whether to press the control key</param>
        /// <param name="isDrag">Whether or not drag</param>
        public void MobileLayoutKeyDownEventAction(KeyEventArgs e, bool isKeyDownControl, bool isDrag)
        {
            if (this.AddControl != null | isDrag)
            {
                return;
            }

            if (isKeyDownControl)
            {   
                // Mobile layout uses its own undo instance, separate from the form canvas.
                if (UndoRedoManager.MobileLayoutInstance.IsEnableUndo() && e.Key == Key.Z)
                {
                    e.Handled = true;
                    UndoRedoManager.MobileLayoutInstance.Undo();
                    ApplyImageAreaFocus();
                    return;
                }
                else if (UndoRedoManager.MobileLayoutInstance.IsEnableRedo() && e.Key == Key.Y)
                {
                    e.Handled = true;
                    UndoRedoManager.MobileLayoutInstance.Redo();
                    ApplyImageAreaFocus();
                    return;
                }
            }

            // Escape is checked outside the Ctrl branch. It clears the selection whether or not
            // Ctrl is held.
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                CommonDataManager.Instance?.ClearSelectedControls();
                return;
            }
        }
        #endregion For MobileLayout

        public ICommand MoveNexePageEvent { get; private set; }
        public ICommand MovePrevPageEvent { get; private set; }
        public ICommand MoveFirstPageEvent { get; private set; }
        public ICommand MoveLastPageEvent { get; private set; }

        public ICommand PointerModeEvent { get; private set; }
        public ICommand AddControlEvent { get; private set; }
        public ICommand CloseControlTreeEvent { get; private set; }

        public ICommand PasteEvent { get; private set; }
        public ICommand CutEvent { get; private set; }

        public ICommand ChangeFieldNameEvent { get; private set; }
        public ICommand HiddenEvent { get; private set; }
        public ICommand ReadOnlyEvent { get; private set; }
        public ICommand RequiredEvent { get; private set; }
        public ICommand RemoveControlEvent { get; private set; }

        public ICommand SizeFitWidthEvent { get; private set; }
        public ICommand SizeFitHeightEvent { get; private set; }
        public ICommand SizeFitWidthHeightEvent { get; private set; }

        #endregion Command

        #region property binding
        private bool _IsSelectedMultiple;
        /// <summary>
        ///   <para>Selected multiple objects</para>
        /// </summary>
        public bool IsSelectedMultiple
        {
            get { return _IsSelectedMultiple; }
            set { SetProperty(ref _IsSelectedMultiple, value); }
        }

        private bool _IsMenuEnable;
        /// <summary>
        ///   <para>Whether we are choosing one control</para>
        /// </summary>
        public bool IsMenuEnable
        {
            get { return _IsMenuEnable; }
            set { this.SetProperty(ref _IsMenuEnable, value); }
        }

        private bool _IsRequiredEnabled;
        /// <summary>
        ///   <para>Whether to enable requiredcontrol</para>
        /// </summary>
        public bool IsRequiredEnabled
        {
            get { return _IsRequiredEnabled; }
            set { this.SetProperty(ref _IsRequiredEnabled, value); }
        }

        public bool _IsCopyable;
        /// <summary>
        ///   <para>Whether to enable command of ControlCanvas and image canvas</para>
        /// </summary>
        public bool IsCopyable
        {
            get { return _IsCopyable; }
            set 
            {
                // Control operation availability depends on whether a control can be added
                bool enableCopy = value && this.IsAddControl;

                // Like IsAddControl, this is evaluated only when it is set. If IsAddControl later
                // turns false, this keeps its old value unless it is cleared explicitly.
                this.SetProperty(ref _IsCopyable, enableCopy);
            }
        }

        public bool _IsPasteable;
        /// <summary>
        ///   <para>Whether to enable command of ControlCanvas and image canvas</para>
        /// </summary>
        public bool IsPasteable
        {
            get { return _IsPasteable; }
            set 
            {
                // Control operation availability depends on whether a control can be added
                bool enablePaste = value && this.IsAddControl;

                this.SetProperty(ref _IsPasteable, enablePaste);
            }
        }

        private bool _IsAddControl;
        /// <summary>
        ///   <para>Are you able to add the control?</para>
        /// </summary>
        public bool IsAddControl
        {
            get { return _IsAddControl; }
            set 
            {
                // You can add a control only when the form is open
                bool enableAdd = value && this.IsOpenPDF;

                // The flag is fixed when it is set. A later change of IsOpenPDF does not recompute
                // it, which is why callers set IsOpenPDF first.
                this.SetProperty(ref _IsAddControl, enableAdd);
            }
        }

        private bool _IsOpenPDF;
        /// <summary>
        ///   <para>Is the PDF file open?</para>
        /// </summary>
        public bool IsOpenPDF
        {
            get { return _IsOpenPDF; }
            set { this.SetProperty(ref _IsOpenPDF, value); }
        }

        public bool _IsCutable;
        /// <summary>
        ///   <para>Is the cut command active?</para>
        /// </summary>
        public bool IsCutable
        {
            get { return _IsCutable; }
            // Only this class sets the cut flag, from CopyManager's copy state.
            private set { this.SetProperty(ref _IsCutable, value); }
        }

        public ICommand CopyEvent { get; private set; }

        #region collective processing

        public ICommand AlignLeftEvent { get; private set; }
        public ICommand AlignLeftRightCenterEvent { get; private set; }
        public ICommand AlignRightEvent { get; private set; }

        public ICommand AlignTopEvent { get; private set; }
        public ICommand AlignTopBottomCenterEvent { get; private set; }
        public ICommand AlignBottomEvent { get; private set; }

        #endregion  collective processing

        /// <summary>
        ///   <para>Select the select all key as shortcut</para>
        /// </summary>
        public ICommand SelectAll { get; private set; }
        #endregion property binding

    }
}
