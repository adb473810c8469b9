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
        public bool HasZenteNexPlugin(string pluginName) { throw new NotImplementedException(); }
        public void RegistSelectedBorderAdornerLayer(FrameworkElement control, bool isFirst, SelectedMobileControlType type) { throw new NotImplementedException(); }
        public void RemoveAdorner(FrameworkElement control) { throw new NotImplementedException(); }
        public void UpdateSelectedMobileLayoutControls(MobileLayoutControlTreeNode node, bool isKeyDownControl) { throw new NotImplementedException(); }
    }
}
