/*
 * Builds the design-surface placeholder for a radio choice: a RadioButton in a white Border in a
 * stretching Viewbox, backed by an XMLRadioChoice. Unlike the other placeholders, the size fields
 * and their change notifications live on the XMLRadioChoice itself rather than on a Position
 * child. For that reason both the DataContextChanged and PositionPropertyChanged overrides
 * subscribe to and read the profile directly. Each DataContext change makes sure the Border
 * wrapper exists and rebinds IsChecked to the new choice's selected state.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CYBETO.FormDesigner.Model.InputFormProfiles;
using CYBETO.FormDesigner.Common.Const;
using CYBETO.FormDesigner.ViewModel.Manager;
using CYBETO.FormDesigner.Sources.Common.Interface;
using CYBETO.FormDesigner.Properties;

namespace CYBETO.FormDesigner.Model.Controls
{
    public class ControlRadio : IControls
    {
        public ControlRadio()
        {
            
        }

        public override Common.Const.CommonConstants.AddControlType Type()
        {
            return Common.Const.CommonConstants.AddControlType.Radio;
        }

        public override FrameworkElement ContentControl(bool isBindSizeWithDataContext = true)
        {
            var radioButton = new RadioButton();
            radioButton.Name = "";

            var border = new Border();

            border.Name = "";
            border.Child = radioButton;
            border.Background = Brushes.White;

            var profile = new XMLRadioChoice();
            profile.ChangeAllSpecified(true);
            // IsChecked is bound here before the Viewbox exists; the DataContextChanged handler
            // raised below binds it again against the same profile.
            radioButton.DataContext = profile;

            const string DataContextName = "DataContext";
            BindPropertyOwnSource(radioButton, RadioButton.IsCheckedProperty, DataContextName + profile.GetBindingIsSelected());

            var viewbox = new Viewbox();
            viewbox.Stretch = Stretch.Fill;
            viewbox.Child = border;
            viewbox.Focusable = true;

            viewbox.DataContextChanged += ControlDataContextChanged;
            // No position subscription precedes this line; the handler raised by this assignment
            // is what subscribes PositionPropertyChanged to the profile.
            viewbox.DataContext = profile;

            if (isBindSizeWithDataContext)
            {
                BindPropertyOwnSource(viewbox, Viewbox.WidthProperty, DataContextName + profile.GetBindingPathActualWidth());
                BindPropertyOwnSource(viewbox, Viewbox.HeightProperty, DataContextName + profile.GetBindingPathActualHeight());
            }

            // The size is set on the profile itself, 18 by 18, because XMLRadioChoice carries the
            // size fields.
            profile.ProfileWidth = 18;
            profile.ProfileHeight = 18;

            viewbox.MouseEnter += ControlMouseEnter;
            viewbox.MouseLeave += ControlMouseLeave;

            _Control = viewbox;
            return viewbox;
        }

        protected override void ControlDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var oldValue = e.OldValue as XMLCommonProfile;
            // The handler listens on the profile's own PropertyChanged, not a Position child,
            // which matches the PositionPropertyChanged override below.
            if (oldValue != null)
                oldValue.PropertyChanged -= PositionPropertyChanged;

            var newValue = e.NewValue as XMLCommonProfile;
            if (newValue != null)
            {
                newValue.PropertyChanged += PositionPropertyChanged;

                var viewbox = sender as Viewbox;
                // If the child has become a bare RadioButton, it is detached and rewrapped in a
                // new white Border so the lookup below finds Border then RadioButton.
                if (!(viewbox.Child is Border))
                {
                    var radio = viewbox.Child as RadioButton;
                    viewbox.Child = null;

                    var border = new Border();
                    border.Name = "";
                    border.Child = radio;
                    border.Background = Brushes.White;

                    viewbox.Child = border;
                }

                var innerRadioButton = ((viewbox.Child as Border).Child as RadioButton);
               
                // GetBindingIsSelected on the XMLRadioChoice supplies the suffix appended to
                // "DataContext", and the RadioButton serves as its own binding source.
                var profile = newValue as XMLRadioChoice;
                innerRadioButton.DataContext = newValue;

                const string DataContextName = "DataContext";
                BindPropertyOwnSource(innerRadioButton, RadioButton.IsCheckedProperty, DataContextName + profile.GetBindingIsSelected());
            }
        }


        /// <summary>
        /// positionのポロパティ（PixelSX, PixelSY）が変更されたときイベント
        /// Sizeの変更を適応させる　※XML出力への反映は別処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void PositionPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A sender that is not an XMLRadioChoice is ignored instead of throwing. Other
            // property names fall through both checks, while PixelSX and PixelSY each push the new
            // size onto the stored _Control.
            var profile = sender as XMLRadioChoice;
            if (profile == null)
                return;

            if (e.PropertyName == "PixelSX")
            {
                profile.PixelSXWithControl(profile.PixelSX, _Control);
            }

            if (e.PropertyName == "PixelSY")
            {
                profile.PixelSYWithControl(profile.PixelSY, _Control);
            }
        }

    }
}
