/*
 * Code-behind for a mobile layout panel whose width and height editors follow the node currently
 * selected in its view model. The constructor makes the view model the DataContext, listens to its
 * PropertyChanged, and starts both numeric editors in mobile mode and locked. When
 * CurrentSelectedResizableNode changes to null, the editors' bindings are cleared and they are
 * locked again. When it changes to a node with a control, width, width limits and height are bound
 * by path to that node. The label text box commits its text when it loses focus, and a click
 * elsewhere in the panel forces that loss of focus.
 */
using CYBETO.FormDesigner.Sources.ViewModel.TabProperties;
using CYBETO.FormDesigner.View.Other;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

namespace CYBETO.FormDesigner.View.TabProperties
{
    /// <summary>
    /// MobileDesignerOption.xaml の相互作用ロジック
    /// </summary>
    public partial class MobileDesignerOption : UserControl
    {
        public MobileDesignerOptionViewModel MobileDesignerOptionViewModel { get; private set; }

        public MobileDesignerOption()
        {
            InitializeComponent();
            this.MobileDesignerOptionViewModel = new MobileDesignerOptionViewModel();
            DataContext = MobileDesignerOptionViewModel;
            MobileDesignerOptionViewModel.PropertyChanged += this.UpdateDisplayDimension;
            MobileDisplayWidth.InMobileDesign = true;
            MobileDisplayHeight.InMobileDesign = true;
            // Both editors stay locked until a node with a control is selected.
            MobileDisplayWidth.SetUnchangableStatus();
            MobileDisplayHeight.SetUnchangableStatus();
        }

        private void LabelTextTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox textBox = e.Source as TextBox;
            // The label text reaches the selected node only here, on lost focus, not on every
            // keystroke.
            MobileDesignerOptionViewModel.SetLabelTextToSelectedNode(textBox.Text);
        }

        private void MobileDesignerOptionMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // A click anywhere in the panel other than the label box, while that box has focus,
            // moves focus away so the lost-focus handler above commits the text.
            if (e.OriginalSource != labelTextBox && labelTextBox.IsFocused)
            {
                LostFocus(labelTextBox);
            }
        }

        private void LostFocus(Control control)
        {
            // The walk starts at the control's Parent and then climbs the visual tree. The first
            // focusable UIElement takes focus and the walk stops. If none is found, focus stays
            // where it was.
            for (DependencyObject obj = control.Parent; obj != null; obj = VisualTreeHelper.GetParent(obj))
            {
                UIElement element = obj as UIElement;
                if (element != null && element.Focusable)
                {
                    element.Focus();
                    return;
                }
            }
        }

        private void UpdateDisplayDimension(object sender, PropertyChangedEventArgs e)
        {
            // All other property notifications fall through without effect.
            var isSelectedChanged = e.PropertyName == "CurrentSelectedResizableNode";
            var viewModel = sender as MobileDesignerOptionViewModel;

            if (isSelectedChanged)
            {
                var currentNode = viewModel.CurrentSelectedResizableNode;
                if (currentNode == null)
                {
                    // Width loses its value, maximum and minimum bindings, while height loses only
                    // its value binding, since height is never bound to limits.
                    BindingOperations.ClearBinding(
                        this.MobileDisplayWidth,
                        NumericUpDownCustom.ValueProperty
                        );
                    BindingOperations.ClearBinding(
                        this.MobileDisplayWidth,
                        NumericUpDownCustom.MaxValueProperty
                        );
                    BindingOperations.ClearBinding(
                        this.MobileDisplayWidth,
                        NumericUpDownCustom.MinValueProperty
                        );
                    BindingOperations.ClearBinding(
                        this.MobileDisplayHeight,
                        NumericUpDownCustom.ValueProperty
                        );
                    MobileDisplayWidth.SetUnchangableStatus();
                    MobileDisplayHeight.SetUnchangableStatus();
                    return;
                }
                // A node without a control returns here, leaving the current bindings and lock
                // state unchanged.
                if (currentNode.Control == null) return;

                // SetBinding with a string path resolves against the DataContext, which is the
                // view model. Each path therefore goes through CurrentSelectedResizableNode and
                // follows whichever node is current.
                MobileDisplayWidth.SetBinding(
                    NumericUpDownCustom.ValueProperty,
                    GetBindingPathMobileWidth()
                    );
                MobileDisplayWidth.SetBinding(
                    NumericUpDownCustom.MaxValueProperty,
                    GetBindingPathMobileMaxWidthLimit()
                    );
                MobileDisplayWidth.SetBinding(
                    NumericUpDownCustom.MinValueProperty,
                    GetBindingPathMobileMinWidthLimit()
                    );
                MobileDisplayHeight.SetBinding(
                    NumericUpDownCustom.ValueProperty,
                    GetBindingPathMobileHeight()
                    );
            }
        }

        private string GetBindingPathMobileWidth()
        {
            return "CurrentSelectedResizableNode.ControlWidth";
        }

        private string GetBindingPathMobileHeight()
        {
            return "CurrentSelectedResizableNode.ControlHeight";
        }

        private string GetBindingPathMobileMaxWidthLimit()
        {
            return "CurrentSelectedResizableNode.MaxWidthLimit";
        }

        private string GetBindingPathMobileMinWidthLimit()
        {
            return "CurrentSelectedResizableNode.MinWidthLimit";
        }

        private void ResetBtn_Click(object sender, RoutedEventArgs e)
        {
            var currentNode = MobileDesignerOptionViewModel.CurrentSelectedResizableNode;
            // Reset does nothing unless a node with a control is selected.
            if (currentNode == null || currentNode.Control == null) return;
            currentNode.RestoreDefault();
        }
    }
}
