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
    public sealed partial class CommonDataManager : NotificationPropertyBase
    {
        public BaseControlXMLSettings BaseControlXMLSettings { get; }
        public void CheckBoxReadOnlyChanged(bool isReadOnly) { throw new NotImplementedException(); }
        public CommandLineInfo CommandLineInfo { get; set; }
        public void ControlPropertyChanged(bool isRequired, XMLRadioButtonProfile profile) { throw new NotImplementedException(); }
        public int CurrentPageControlsNum { get; }
        public void DeleteSelectedControls() { throw new NotImplementedException(); }
        public FontInfo FontInfo { get; }
        public bool HasSkyFormPlugin(string pluginName) { throw new NotImplementedException(); }
        public InputFormInfo InputFormInfo { get; }
        public static CommonDataManager Instance { get; }
        public bool IsChangeInNumricUpDownValueRange { get; set; }
        public bool IsRedo { get; set; }
        public bool IsSameRadioValueExists(string value, XMLRadioChoice choice) { throw new NotImplementedException(); }
        public bool IsSaveAllAsNew { get; set; }
        public bool IsUndoCommon { get; set; }
        public bool IsXMLCreate { get; set; }
        public bool LoadXML(string path, bool b) { throw new NotImplementedException(); }
        public void ReflectAllControlScall(float magnification) { throw new NotImplementedException(); }
        public void ReflectControlScall(FrameworkElement control, float magnification) { throw new NotImplementedException(); }
        public void ReplaceBaseControlPushXML(XMLPushButtonProfile profile, PushActionBase action) { throw new NotImplementedException(); }
        public void SendUpdateNotificationGenerateMenu() { throw new NotImplementedException(); }
        public void SetPushButtonsRequiredEnabled() { throw new NotImplementedException(); }
        public string TriggerValue { get; set; }
        public bool UpdateSelectedControlsFontSizes(string fontSize) { throw new NotImplementedException(); }
        public ViewConnector ViewConnector { get; }
        public ObservableCollection<string> ZoomRatio { get; }
    }
}
