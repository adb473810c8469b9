/*
 * Builds the design-surface placeholder for a text field: a read-only, borderless, light-gray
 * TextBox whose DataContext is a new XMLTextFieldProfile. Because it is read-only, typing on the
 * design surface cannot change its text. Its size follows the profile, and the base class handlers
 * track position changes and hover borders.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CYBETO.FormDesigner.Model.InputFormProfiles;

namespace CYBETO.FormDesigner.Model.Controls
{
    public class ControlText : IControls
    {
        public ControlText()
        {
            
        }

        public override Common.Const.CommonConstants.AddControlType Type()
        {
            return Common.Const.CommonConstants.AddControlType.Text;
        }

        /// <summary>
        /// テキストボックス
        /// </summary>
        /// <returns></returns>
        public override FrameworkElement ContentControl(bool isBindSizeWithDataContext = true)
        {
            var profile = new XMLTextFieldProfile();
            profile.Position.PropertyChanged += PositionPropertyChanged;
            profile.ChangeAllSpecified(true);

            var textBox = new TextBox();
            textBox.Name = "";
            textBox.BorderThickness = new Thickness(0);
            textBox.IsReadOnly = true;
            textBox.Background = Brushes.LightGray;
            textBox.DataContextChanged += ControlDataContextChanged;
            textBox.DataContext = profile;

            const string DataContextName = "DataContext";

            if (isBindSizeWithDataContext)
            {
                BindPropertyOwnSource(textBox, TextBox.WidthProperty, DataContextName + profile.GetBindingPathActualWidth());
                BindPropertyOwnSource(textBox, TextBox.HeightProperty, DataContextName + profile.GetBindingPathActualHeight());
            }
            
            // The 110 by 20 default is the same footprint as the combo box placeholder; it is set
            // after the size bindings exist.
            profile.Position.ProfileWidth = 110;
            profile.Position.ProfileHeight = 20;
            
            textBox.MouseEnter += ControlMouseEnter;
            textBox.MouseLeave += ControlMouseLeave;

            _Control = textBox;
            // This returns the field just stored, which is the same TextBox.
            return _Control;
        }
    }
}
