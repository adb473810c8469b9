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

namespace CYBETO.FormDesigner.ViewModel
{
    public class ControlTreeViewModel : NotificationPropertyBase
    {
        public void AddSelectedControlsCollectionChanged(NotifyCollectionChangedEventHandler handler) { throw new NotImplementedException(); }
        public void ChangeFieldName(ControlTreeNode node) { throw new NotImplementedException(); }
        public ObservableCollection<ControlTreeNode> ControlTreeNodes { get; }
        public void EditFieldPanelName(TreeViewItem item) { throw new NotImplementedException(); }
        public object FindCurrentControlTreeViewObject(ItemCollection items, FrameworkElement control) { throw new NotImplementedException(); }
        public object FindCurrentPageTreeViewObject(ItemCollection items) { throw new NotImplementedException(); }
        public bool IsLastNodeOnPage(ControlTreeNode node) { throw new NotImplementedException(); }
        public ControlTreeNode LastNodeOnPage(int page, string side) { throw new NotImplementedException(); }
        public void RemoveEditMode() { throw new NotImplementedException(); }
        public ControlTreeNode TargetControlTreeNode(ControlTreeNode dragNode, int page, string dragType) { throw new NotImplementedException(); }
        public ControlTreeNode TargetControlWhileMouseDrop(ControlTreeNode targetNode, ControlTreeNode dragNode, string dragType) { throw new NotImplementedException(); }
        public ControlTreeNode TargetLastRadioChild(ControlTreeNode node) { throw new NotImplementedException(); }
        public void UpdateDisplayPDFPage(object dataContext) { throw new NotImplementedException(); }
        public void UpdateFieldPanel(ControlTreeNode dragNode, ControlTreeNode target, string dragType) { throw new NotImplementedException(); }
        public void UpdateSelectedControls(object dataContext, bool isKeyDownControl) { throw new NotImplementedException(); }
        public TreeViewItem treeViewItem { get; set; }
    }
}
