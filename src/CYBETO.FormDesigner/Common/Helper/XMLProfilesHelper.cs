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

namespace CYBETO.FormDesigner.Common.Helper
{
    public static class XMLProfilesHelper
    {
        public static XMLRadioButtonProfile CreateNewParent(XMLRadioChoice child) { throw new NotImplementedException(); }
        public static XMLCommonProfile GetGroupChildProfile(XMLCommonProfile parent, int index) { throw new NotImplementedException(); }
        public static MobileLayoutControlTreeNodeTypes GetMobileLayoutType(ushort type, ushort subType) { throw new NotImplementedException(); }
        public static Type GetProfileType(string type, string subType) { throw new NotImplementedException(); }
        public static T GetPushAction<T>(XMLPushButtonProfile profile, ButtonActionTypes actionType) where T : PushActionBase { throw new NotImplementedException(); }
        public static string GetSubTitle(XMLCommonProfile profile) { throw new NotImplementedException(); }
        public static void RemoveFieldsNotExistValue(List<string> fieldNames, XMLCommonProfile profile) { throw new NotImplementedException(); }
        public static bool RemoveGroupChildProfile(XMLCommonProfile child, XMLCommonProfile parent, bool b = false) { throw new NotImplementedException(); }
        public static void SetGroupParentProfile(XMLCommonProfile child, ref XMLCommonProfile parent, ref bool isNewCreate) { throw new NotImplementedException(); }
    }
}
