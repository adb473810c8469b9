/*
 * Builds the design-surface placeholder for a push button: a flat light-gray Button whose content
 * is a centered TextBlock, with a new XMLPushButtonProfile as its DataContext. Width, height,
 * caption and font size are bound through each element's own DataContext, so editing the profile
 * updates the button. The base class handlers apply the profile's position changes to the stored
 * _Control, and a local handler passes a replacement profile down to the caption TextBlock.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CYBETO.FormDesigner.Model.InputFormProfiles;

namespace CYBETO.FormDesigner.Model.Controls
{
    public class ControlButton : IControls
    {
        public ControlButton()
        {

        }

        public override Common.Const.CommonConstants.AddControlType Type()
        {
            return Common.Const.CommonConstants.AddControlType.Push;
        }

        /// <summary>
        /// プッシュボタン
        /// </summary>
        /// <returns></returns>
        public override FrameworkElement ContentControl(bool isBindSizeWithDataContext = true)
        {
            var profile = new XMLPushButtonProfile();

            profile.Position.PropertyChanged += PositionPropertyChanged;
            profile.ChangeAllSpecified(true);

            var textBlock = new TextBlock();
            textBlock.Text = profile.PushButtonItemAttr.PushButton.Caption;
            textBlock.TextAlignment = TextAlignment.Center;
            textBlock.VerticalAlignment = VerticalAlignment.Center;

            var button = new Button();            
            button.Name = "";
            button.Background = Brushes.LightGray;
            button.Content = textBlock;
            button.BorderThickness = new Thickness(0);

            // This handler is registered before the base handler, so both run when the DataContext
            // is assigned below. On that first assignment _Control is not yet this button, because
            // it is stored at the end, so the TextBlock lookup in ContentDataContextChanged only
            // takes effect on later DataContext changes.
            button.DataContextChanged += ContentDataContextChanged;
            button.DataContextChanged += ControlDataContextChanged;   
            button.DataContext = profile;

            // Paths are joined by plain concatenation with no separator. For example,
            // "DataContext" + ".Font.DisplayFontSize" gives "DataContext.Font.DisplayFontSize".
            const string DataContextName = "DataContext";

            if (isBindSizeWithDataContext)
            {
                BindPropertyOwnSource(button, Button.WidthProperty, DataContextName + profile.GetBindingPathActualWidth());
                BindPropertyOwnSource(button, Button.HeightProperty, DataContextName + profile.GetBindingPathActualHeight());
            }

            BindPropertyOwnSource(textBlock, TextBlock.TextProperty, DataContextName + ".PushButtonItemAttr.PushButton.Caption");
            BindPropertyOwnSource(textBlock, TextBlock.FontSizeProperty, DataContextName + ".Font.DisplayFontSize");

            // The 50 by 20 default is assigned after the position handler and the size bindings
            // are attached, so any notification these setters raise reaches them.
            profile.Position.ProfileWidth = 50;
            profile.Position.ProfileHeight = 20;

            button.MouseEnter += ControlMouseEnter;
            button.MouseLeave += ControlMouseLeave;
            // If the "ButtonStyle" resource is missing, the cast yields a null Style and the
            // button keeps its default look.
            button.Style = Application.Current.MainWindow.Resources["ButtonStyle"] as Style;

            _Control = button;
            return button;
        }

        private void ContentDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Only an XMLPushButtonProfile is forwarded; a null value or another type leaves the
            // caption's DataContext unchanged.
            var profile = e.NewValue as XMLPushButtonProfile;

            if (profile != null)
            {
                var textBlock = (_Control as Button)?.Content as TextBlock;
                if (textBlock != null)
                {
                    textBlock.DataContext = profile;
                }
            }
        }
    }
}
