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
        public TextBox CurrentFieldNameTextControl { get; set; }
        public ObservableCollection<object> DisplayTabOrder { get; }
        public IEnumerable<T> GetItemsRecursively<T>(DependencyObject parent) where T : DependencyObject { throw new NotImplementedException(); }
        public TreeViewItem GetTreeViewItemFromObject(ItemContainerGenerator generator, object item) { throw new NotImplementedException(); }
        public bool IsEditBoxVisible { get; }
        public bool IsFieldDropped { get; set; }
        public bool IsRadioDropped { get; set; }
        public bool IsTabOrderToggleDisplay { get; set; }
        public void UpdateFieldPositionAfterChangeFieldPanel(ObservableCollection<ControlTreeNode> nodes) { throw new NotImplementedException(); }
        public void UpdateRadioChildPositionAfterChangeFieldPanel(ObservableCollection<ControlTreeNode> nodes) { throw new NotImplementedException(); }
        public void setControlOffset(ObservableCollection<FrameworkElement> controls) { throw new NotImplementedException(); }
    }
}
