/*
 * Builds the design-surface placeholder for a list box: a borderless light-gray Button styled with
 * the main window's "ListBoxStyle" resource, with a new XMLListBoxProfile as its DataContext. Its
 * size binds to the profile through the button's own DataContext. The base class handlers keep
 * position changes applied to the button and show a dashed border on hover.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CYBETO.FormDesigner.Model.InputFormProfiles;
using CYBETO.FormDesigner.Common.Const;
using CYBETO.FormDesigner.Sources.Common.Interface;
using CYBETO.FormDesigner.ViewModel.Manager;
using CYBETO.FormDesigner.Properties;

namespace CYBETO.FormDesigner.Model.Controls
{
    public class ControlList : IControls
    {
        public ControlList()
        {
            
        }

        public override Common.Const.CommonConstants.AddControlType Type()
        {
            return Common.Const.CommonConstants.AddControlType.List;
        }

        public override FrameworkElement ContentControl(bool isBindSizeWithDataContext = true)
        {
            var profile = new XMLListBoxProfile();
            profile.Position.PropertyChanged += PositionPropertyChanged;
            profile.ChangeAllSpecified(true);

            var button = new Button();
            button.Name = "";
            button.Background = Brushes.LightGray;
            button.BorderThickness = new Thickness(0);
            button.DataContextChanged += ControlDataContextChanged;
            button.DataContext = profile;

            const string DataContextName = "DataContext";

            if (isBindSizeWithDataContext)
            {
                BindPropertyOwnSource(button, Button.WidthProperty, DataContextName + profile.GetBindingPathActualWidth());
                BindPropertyOwnSource(button, Button.HeightProperty, DataContextName + profile.GetBindingPathActualHeight());
            }

            // The 110 by 60 default is three times the 20 height used by the single-line
            // placeholders.
            profile.Position.ProfileWidth = 110;
            profile.Position.ProfileHeight = 60;

            button.MouseEnter += ControlMouseEnter;
            button.MouseLeave += ControlMouseLeave;
            // If the "ListBoxStyle" resource is missing, Style is null and the Button keeps its
            // plain appearance.
            button.Style = Application.Current.MainWindow.Resources["ListBoxStyle"] as Style;

            _Control = button;
            return button;
        }
    }
}
