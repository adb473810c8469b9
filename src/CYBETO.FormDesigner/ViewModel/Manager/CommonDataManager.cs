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
    public class CommonDataManager : NotificationPropertyBase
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
        public BaseControlXMLSettings BaseControlXMLSettings { get; }
        public Point? CalcAddControlOnCanvasNotOverlapPoint(FrameworkElement control, Point point, PasteDirectionType direction) { throw new NotImplementedException(); }
        public void CancelSelectedControlsWithAddControl(bool b) { throw new NotImplementedException(); }
        public void CheckBoxReadOnlyChanged(bool isReadOnly) { throw new NotImplementedException(); }
        public void ClearSelectedControls() { throw new NotImplementedException(); }
        public void ClearSelectedControlsWithAddControl() { throw new NotImplementedException(); }
        public CommandLineInfo CommandLineInfo { get; set; }
        public Panel ControlCanvas { get; set; }
        public void ControlPropertyChanged(bool isRequired, XMLRadioButtonProfile profile) { throw new NotImplementedException(); }
        public void ControlSelectAll() { throw new NotImplementedException(); }
        public TextBox CurrentFieldNameTextControl { get; set; }
        public int CurrentPageControlsNum { get; }
        public void DeleteSelectedControls() { throw new NotImplementedException(); }
        public ObservableCollection<object> DisplayTabOrder { get; }
        public FontInfo FontInfo { get; }
        public IEnumerable<T> GetItemsRecursively<T>(DependencyObject parent) where T : DependencyObject { throw new NotImplementedException(); }
        public TreeViewItem GetTreeViewItemFromObject(ItemContainerGenerator generator, object item) { throw new NotImplementedException(); }
        public bool HasSkyFormPlugin(string pluginName) { throw new NotImplementedException(); }
        public bool HasZenteNexPlugin(string pluginName) { throw new NotImplementedException(); }
        public InputFormInfo InputFormInfo { get; }
        public static CommonDataManager Instance { get; }
        public bool IsAddControlMode { get; }
        public bool IsChangeInNumricUpDownValueRange { get; set; }
        public bool IsEditBoxVisible { get; }
        public bool IsFieldDropped { get; set; }
        public bool IsMoveAbleControls(double dX, double dY, FrameworkElement control) { throw new NotImplementedException(); }
        public bool IsMovedControl { get; set; }
        public bool IsRadioDropped { get; set; }
        public bool IsRedo { get; set; }
        public bool IsSameRadioValueExists(string value, XMLRadioChoice choice) { throw new NotImplementedException(); }
        public bool IsSaveAllAsNew { get; set; }
        public bool IsSelectedMultiple { get; }
        public bool IsSelectedSingle { get; }
        public bool IsTabOrderToggleDisplay { get; set; }
        public bool IsUndoCommon { get; set; }
        public bool IsXMLCreate { get; set; }
        public bool LoadXML(string path, bool b) { throw new NotImplementedException(); }
        public void MoveSelectedControl(double horizontalPointDistance, double verticalPointDistance) { throw new NotImplementedException(); }
        public ReadOnlyObservableCollection<FrameworkElement> ReadOnlySelectedControls { get; }
        public void ReflectAllControlScall(float magnification) { throw new NotImplementedException(); }
        public void ReflectControlScall(FrameworkElement control, float magnification) { throw new NotImplementedException(); }
        public void RegistBorderStyleAdornerLayerOnCanvas() { throw new NotImplementedException(); }
        public void RegistSelectedBorderAdornerLayer(FrameworkElement control, bool isFirst, SelectedMobileControlType type) { throw new NotImplementedException(); }
        public void RemoveAdorner(FrameworkElement control) { throw new NotImplementedException(); }
        public void ReplaceBaseControlPushXML(XMLPushButtonProfile profile, PushActionBase action) { throw new NotImplementedException(); }
        public void SelectControlMouse(Rect rect) { throw new NotImplementedException(); }
        public void SelectControlShift(FrameworkElement control) { throw new NotImplementedException(); }
        public void SendUpdateNotificationGenerateMenu() { throw new NotImplementedException(); }
        public void SetPushButtonsRequiredEnabled() { throw new NotImplementedException(); }
        public string TriggerValue { get; set; }
        public void UpdateFieldPositionAfterChangeFieldPanel(ObservableCollection<ControlTreeNode> nodes) { throw new NotImplementedException(); }
        public void UpdatePoint(FrameworkElement control, Point point) { throw new NotImplementedException(); }
        public void UpdateRadioChildPositionAfterChangeFieldPanel(ObservableCollection<ControlTreeNode> nodes) { throw new NotImplementedException(); }
        public void UpdateSelectedControls(FrameworkElement control, bool isKeyDownControl, int mode = 0) { throw new NotImplementedException(); }
        public bool UpdateSelectedControlsFontSizes(string fontSize) { throw new NotImplementedException(); }
        public void UpdateSelectedMobileLayoutControls(MobileLayoutControlTreeNode node, bool isKeyDownControl) { throw new NotImplementedException(); }
        public ViewConnector ViewConnector { get; }
        public ObservableCollection<string> ZoomRatio { get; }
        public void setControlOffset(ObservableCollection<FrameworkElement> controls) { throw new NotImplementedException(); }
    }
}
