/*
 * Builds the design-surface placeholder for a checkbox: a CheckBox inside a white Border inside a
 * Viewbox with Stretch.Fill, so the 18-by-18 glyph scales to whatever size the bound profile gives
 * the Viewbox. An XMLCheckBoxProfile becomes the Viewbox's DataContext. The overridden
 * DataContextChanged handler moves the position subscription to the new profile, makes sure the
 * Border wrapper exists, and binds the inner CheckBox's IsChecked to the profile's checked state.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CYBETO.FormDesigner.Common.Const;
using CYBETO.FormDesigner.Model.InputFormProfiles;
using CYBETO.FormDesigner.ViewModel.Manager;

namespace CYBETO.FormDesigner.Model.Controls
{
    public class ControlCheckbox : IControls
    {
        public ControlCheckbox()
        {
            
        }

        public override Common.Const.CommonConstants.AddControlType Type()
        {
            return Common.Const.CommonConstants.AddControlType.Checkbox;
        }

        /// <summary>
        /// チェックボックス
        /// </summary>
        /// <returns></returns>
        public override FrameworkElement ContentControl(bool isBindSizeWithDataContext = true)
        {
            var checkbox = new CheckBox();
            checkbox.Name = "";

            var border = new Border();

            border.Name = "";
            border.Child = checkbox;
            border.Background = Brushes.White;

            var profile = new XMLCheckBoxProfile();

            // This subscription is made here and again by the DataContextChanged handler; that
            // handler removes before adding, so only one subscription remains.
            profile.Position.PropertyChanged += PositionPropertyChanged;
            profile.ChangeAllSpecified(true);

            var viewbox = new Viewbox();
            viewbox.Stretch = Stretch.Fill;
            viewbox.Child = border;
            // A Viewbox is not focusable by default; this lets the placeholder take keyboard
            // focus.
            viewbox.Focusable = true;
            viewbox.DataContextChanged += ControlDataContextChanged;
            // Assigning the DataContext raises ControlDataContextChanged synchronously, and that
            // handler is where the IsChecked binding is created; this method does not create it
            // anywhere else.
            viewbox.DataContext = profile;

            const string DataContextName = "DataContext";

            if (isBindSizeWithDataContext)
            {
                BindPropertyOwnSource(viewbox, Viewbox.WidthProperty, DataContextName + profile.GetBindingPathActualWidth());
                BindPropertyOwnSource(viewbox, Viewbox.HeightProperty, DataContextName + profile.GetBindingPathActualHeight());
            }            

            profile.Position.ProfileWidth = 18;
            profile.Position.ProfileHeight = 18;

            viewbox.MouseEnter += ControlMouseEnter;
            viewbox.MouseLeave += ControlMouseLeave;

            _Control = viewbox;
            return viewbox;
        }

        protected override void ControlDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var oldValue = e.OldValue as XMLCommonProfile;
            if (oldValue != null)
                oldValue.Position.PropertyChanged -= PositionPropertyChanged;

            var newValue = e.NewValue as XMLCommonProfile;
            if (newValue != null)
            {
                newValue.Position.PropertyChanged -= PositionPropertyChanged;
                newValue.Position.PropertyChanged += PositionPropertyChanged;

                var viewbox = sender as Viewbox;
                // If the Viewbox child has become a bare CheckBox, it is detached and rewrapped in
                // a fresh white Border. That way the Border-then-CheckBox cast below finds it.
                if (!(viewbox.Child is Border))
                {
                    var checkbox = viewbox.Child as CheckBox;
                    viewbox.Child = null;

                    var border = new Border();
                    border.Name = "";
                    border.Child = checkbox;
                    border.Background = Brushes.White;

                    viewbox.Child = border;
                }

                var innerCheckbox = ((viewbox.Child as Border).Child as CheckBox);
               
                var profile = newValue as XMLCheckBoxProfile;
                // The inner CheckBox gets the profile explicitly, and the binding uses the
                // CheckBox itself as its source. The path
                // "DataContext.CheckBoxItemAttr.CheckBoxButton.IsCheckBoxChecked" therefore
                // resolves two-way against this profile.
                innerCheckbox.DataContext = newValue;
                const string DataContextName = "DataContext";
                BindPropertyOwnSource(innerCheckbox, CheckBox.IsCheckedProperty, DataContextName + profile.GetBindingIsCheckBoxChecked());      
            }
        }


    }
}
