using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace CYBETO.FormDesigner.Model.InputFormProfiles.PushButton
{
    public class NamedAction : PushActionBase
    {
        public string Named { get; set; }
    }
}
