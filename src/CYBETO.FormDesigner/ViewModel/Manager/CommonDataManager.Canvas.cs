using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using CYBETO.FormDesigner.Common.CommandLine;
using CYBETO.FormDesigner.Common.Const;
using CYBETO.FormDesigner.Common.Interface;
using CYBETO.FormDesigner.Model;
using CYBETO.FormDesigner.Model.CommonDataComponents;
using CYBETO.FormDesigner.Model.InputFormProfiles;
using CYBETO.FormDesigner.Model.InputFormProfiles.PushButton;
using CYBETO.FormDesigner.ViewModel;
using static CYBETO.FormDesigner.Common.Const.CommonConstants;
using static CYBETO.FormDesigner.Common.Const.CommonConstXML;
using static CYBETO.FormDesigner.Common.Const.CommonConstStatusCode;

namespace CYBETO.FormDesigner.ViewModel.Manager
{
    public sealed partial class CommonDataManager
    {
        public MouseEventHandler AddActionComboBoxPreviewMouseMove { get; set; }
        public MouseButtonEventHandler AddActionPreviewLeftButtonDown { get; set; }
        public MouseButtonEventHandler AddActionPreviewLeftButtonUp { get; set; }
        public MouseEventHandler AddActionPreviewMouseMove { get; set; }
        public MouseButtonEventHandler AddActionPreviewRightButtonDown { get; set; }
        public FrameworkElement AddControl { get; }
        public void AddControlOnCanvasNotOverlap(FrameworkElement control, Point point, PasteDirectionType direction, bool b) { throw new NotImplementedException(); }
        public void AddNewControl(FrameworkElement control, Point point) { throw new NotImplementedException(); }
        public void AddSelectedControlsCollectionChanged(NotifyCollectionChangedEventHandler handler) { throw new NotImplementedException(); }
        public Point? CalcAddControlOnCanvasNotOverlapPoint(FrameworkElement control, Point point, PasteDirectionType direction) { throw new NotImplementedException(); }
        public void CancelSelectedControlsWithAddControl(bool b) { throw new NotImplementedException(); }
        public void ClearSelectedControls() { throw new NotImplementedException(); }
        public void ClearSelectedControlsWithAddControl() { throw new NotImplementedException(); }
        public Panel ControlCanvas { get; set; }
        public void ControlSelectAll() { throw new NotImplementedException(); }
        public bool IsAddControlMode { get; }
        public bool IsMoveAbleControls(double dX, double dY, FrameworkElement control) { throw new NotImplementedException(); }
        public bool IsMovedControl { get; set; }
        public bool IsSelectedMultiple { get; }
        public bool IsSelectedSingle { get; }
        public void MoveSelectedControl(double horizontalPointDistance, double verticalPointDistance) { throw new NotImplementedException(); }
        public ReadOnlyObservableCollection<FrameworkElement> ReadOnlySelectedControls { get; }
        public void RegistBorderStyleAdornerLayerOnCanvas() { throw new NotImplementedException(); }
        public void SelectControlMouse(Rect rect) { throw new NotImplementedException(); }
        public void SelectControlShift(FrameworkElement control) { throw new NotImplementedException(); }
        public void UpdatePoint(FrameworkElement control, Point point) { throw new NotImplementedException(); }
        public void UpdateSelectedControls(FrameworkElement control, bool isKeyDownControl, int mode = 0) { throw new NotImplementedException(); }
    }
}
