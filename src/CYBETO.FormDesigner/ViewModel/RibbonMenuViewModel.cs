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
    public class RibbonMenuViewModel : NotificationPropertyBase
    {
        public ICommand AlignBottomEvent { get; }
        public ICommand AlignLeftEvent { get; }
        public ICommand AlignLeftRightCenterEvent { get; }
        public ICommand AlignRightEvent { get; }
        public ICommand AlignTopBottomCenterEvent { get; }
        public ICommand AlignTopEvent { get; }
        public ICommand CloseApplicationEvent { get; }
        public ICommand CopyEvent { get; }
        public void CreateCloseApplicationEvent(Action action) { throw new NotImplementedException(); }
        public void CreateFileCreateEvent(Action action) { throw new NotImplementedException(); }
        public void CreateFileOpenEvent(Action action) { throw new NotImplementedException(); }
        public void CreateLoadXMLEvent(Action action) { throw new NotImplementedException(); }
        public void CreateSaveXMLEvent(Action action) { throw new NotImplementedException(); }
        public void CreateSaveXMLEventAll(Action action) { throw new NotImplementedException(); }
        public ICommand FileCreateEvent { get; }
        public ICommand FileOpenEvent { get; }
        public ICommand FitFullPageSizeEvent { get; }
        public ObservableCollection<string> FontNames { get; }
        public bool HasEmptyListBoxAndComboBox() { throw new NotImplementedException(); }
        public bool IsCheckedControlTree { get; set; }
        public bool IsCheckedShowMobilePreview { get; set; }
        public bool IsEnableMobileLayout() { throw new NotImplementedException(); }
        public bool IsExistUpdateProfile { get; }
        public bool IsStartUpWithMobileLayoutXmlPathSpecified() { throw new NotImplementedException(); }
        public bool IsStartUpWithXmlPathSpecified() { throw new NotImplementedException(); }
        public bool LoadXML(string filePath) { throw new NotImplementedException(); }
        public ICommand LoadXMLEvent { get; }
        public double MobileHeight { get; set; }
        public double MobileWidth { get; set; }
        public PDFOpenResult OpenPDFFilePath(string filePath, string password) { throw new NotImplementedException(); }
        public void RegistUpdateMagnificationFromMouseWheelEvent(Action<bool> action) { throw new NotImplementedException(); }
        public ICommand ReplicationEvent { get; }
        public bool SaveMobileLayoutXML(string filePath) { throw new NotImplementedException(); }
        public ICommand SaveXMLEvent { get; }
        public ICommand SaveXMLEventAll { get; }
        public bool SaveXMLFullSet(string filePath) { throw new NotImplementedException(); }
        public SaveXMLSubSetResult SaveXMLSubSet(string filePath) { throw new NotImplementedException(); }
        public ICommand SizeFitHeightEvent { get; }
        public ICommand SizeFitWidthEvent { get; }
        public ICommand SizeFitWidthHeightEvent { get; }
        public void UpdateSelectedControlsFontColors() { throw new NotImplementedException(); }
        public void UpdateSelectedControlsFontNames(string fontName) { throw new NotImplementedException(); }
        public bool UpdateSelectedControlsFontSizes(string fontSize, out string selectedItemLabelText) { throw new NotImplementedException(); }
    }
}
