using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using CYBETO.FormDesigner.ViewModel;

namespace CYBETO.FormDesigner.Model.InputFormProfiles.ListBox
{
    public class ListBoxAttr : NotificationPropertyUndoRedo
    {
        public bool IsMultiSelect { get; }
    }
}
