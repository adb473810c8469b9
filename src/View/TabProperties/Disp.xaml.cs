/*
 * Code-behind for the display properties panel: position, size, border, colors and font. The
 * constructor creates a DispViewModel over the border style items, takes its language from the
 * current thread culture, feeds the view model's font names to the FontList1 collection view
 * source, and subscribes to PropertyChanged. That handler copies the movable maximum values onto
 * the four numeric up-down controls. When the current profile changes, it also clears and rebuilds
 * their Value bindings from paths the view model supplies. Other handlers pass border style, color
 * and font size edits to the view model, and put back the old font size when a new one is
 * rejected.
 */
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using CYBETO.FormDesigner.Common.Converter;
using CYBETO.FormDesigner.Common.Utils;
using CYBETO.FormDesigner.View.Message;
using CYBETO.FormDesigner.View.Other;
using CYBETO.FormDesigner.ViewModel.Manager;
using CYBETO.FormDesigner.ViewModel.TabProperties;

namespace CYBETO.FormDesigner.View.TabProperties
{
    /// <summary>
    /// DispのViewModelを保持するツールバー
    /// </summary>
    public partial class Disp : UserControl
    {
        /// <summary>
        /// DispのViewModel
        /// </summary>
        public DispViewModel DispViewModel { get; private set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Disp()
        {
            InitializeComponent();

            DispViewModel = new DispViewModel(BorderStyles.Items);
            // WPF elements default to en-US formatting. Setting Language from the thread culture
            // makes culture-dependent formatting in this control's bindings follow the current
            // culture.
            this.Language = System.Windows.Markup.XmlLanguage.GetLanguage(Thread.CurrentThread.CurrentCulture.Name);
            this.DataContext = DispViewModel;
            // Subscribing here keeps the numeric controls' maximum values and Value bindings in
            // step with the view model from the first change on.
            DispViewModel.PropertyChanged += DispViewModelPropertyChanged;

            //フォントリストの設定
            CollectionViewSource fontlist = Resources["FontList1"] as CollectionViewSource;
            // If the resource is missing or is not a CollectionViewSource, the font list is left
            // without a source.
            if (fontlist != null)
            {
                fontlist.Source = DispViewModel.FontNames;
            }
        }

        /// <summary>
        /// DispViewModelのPropertyChangedへの対応
        ///   移動可能な最大値を反映し、表示対象の変更時はValueのバインディングを作り直す
        /// </summary>
        /// <param name="sender">イベント発行元</param>
        /// <param name="e">イベント引数</param>
        private void DispViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Each EnableMovedMax property maps onto the MaxValue of one numeric control: SX, SY,
            // Width or Height.
            if (e.PropertyName == "EnableMovedMaxControlCanvasSX")
            {
                var view = sender as DispViewModel;
                this.DisplaySX.MaxValue = view.EnableMovedMaxControlCanvasSX;
            }
            else if (e.PropertyName == "EnableMovedMaxControlCanvasSY")
            {
                var view = sender as DispViewModel;
                this.DisplaySY.MaxValue = view.EnableMovedMaxControlCanvasSY;
            }
            else if (e.PropertyName == "EnableMovedMaxControlCanvasWidth")
            {
                var view = sender as DispViewModel;
                this.DisplayWidth.MaxValue = view.EnableMovedMaxControlCanvasWidth;
            }
            else if (e.PropertyName == "EnableMovedMaxControlCanvasHeight")
            {
                var view = sender as DispViewModel;
                this.DisplayHeight.MaxValue = view.EnableMovedMaxControlCanvasHeight;
            }
            else if (e.PropertyName == "CurrentXMLProfile")
            {
                //Valueのバインディングを今までのものから剥がす
                BindingOperations.ClearAllBindings(DisplaySX);
                // ClearAllBindings removes every binding on each control, not only Value, so all
                // four controls are rebound below.
                BindingOperations.ClearAllBindings(DisplaySY);
                BindingOperations.ClearAllBindings(DisplayWidth);
                BindingOperations.ClearAllBindings(DisplayHeight);
                //バインディングパスに変更があるためValueのバインディングを作り直す
                CommonDataManager.Instance.IsChangeInNumricUpDownValueRange = !CommonDataManager.Instance.IsChangeInNumricUpDownValueRange;
                // The binding paths come from the view model because they depend on the profile
                // that is now current.
                DisplaySX.SetBinding(NumericUpDownCustom.ValueProperty, DispViewModel.GetBindingPathPointSX());
                DisplaySY.SetBinding(NumericUpDownCustom.ValueProperty, DispViewModel.GetBindingPathPointSY());
                DisplayWidth.SetBinding(NumericUpDownCustom.ValueProperty, DispViewModel.GetBindingPathWidth());
                DisplayHeight.SetBinding(NumericUpDownCustom.ValueProperty, DispViewModel.GetBindingPathHeight());
            }
        }

        /// <summary>
        /// ボーダースタイル変更時
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント引数</param>
        private void BorderStylesSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The border style is passed as the selected item's Tag; when no ComboBoxItem is
            // selected, nothing changes.
            ComboBoxItem item = (sender as ComboBox).SelectedItem as ComboBoxItem;
            if (item != null)
            {
                DispViewModel.UpdateBorderStyle(item.Tag.ToString());
            }
        }

        #region カラー関連

        /// <summary>
        /// 枠線カラー変更開始
        /// </summary>
        /// <param name="sender">イベント発行元</param>
        /// <param name="e">イベント引数</param>
        private void BorderColorDropDown_MouseEnter(object sender, MouseEventArgs e)
        {
            // Rebinding on hover means the color picked afterwards goes straight to the profile's
            // border color.
            SetBackgroundPropertyBinding("CurrentXMLProfile.Border.BorderColor", e);
        }
        /// <summary>
        /// 背景カラー変更開始
        /// </summary>
        /// <param name="sender">イベント発行元</param>
        /// <param name="e">イベント引数</param>
        private void FillColorDropDown_MouseEnter(object sender, MouseEventArgs e)
        {
            // The same hover rebinding, applied to the profile's background color.
            SetBackgroundPropertyBinding("CurrentXMLProfile.BackGround.BackGroundColor", e);
        }
        /// <summary>
        /// フォントカラー変更開始
        /// </summary>
        /// <param name="sender">イベント発行元</param>
        /// <param name="e">イベント引数</param>
        private void FontColorDropDown_MouseEnter(object sender, MouseEventArgs e)
        {
            SetBackgroundPropertyBinding("CurrentXMLParent.Font.FontColor", e);
        }
        /// <summary>
        /// 背景プロパティのバインディングを切り替える
        /// </summary>
        /// <param name="bindingpath">バインディングパス</param>
        /// <param name="e">MouseEventArgs</param>
        private void SetBackgroundPropertyBinding(string bindingpath, MouseEventArgs e)
        {
            // The two-way brush binding updates the profile on every change; a null binding leaves
            // the element unchanged.
            var Binding = BindingUtils.SetBinding(bindingpath, new ColorToSolidColorBrush(), BindingMode.TwoWay, UpdateSourceTrigger.PropertyChanged);
            if (null != Binding)
            {
                // The binding is set on the element directly under the mouse, not on the sender.
                var dependencyobj = e.MouseDevice.DirectlyOver as FrameworkElement;
                dependencyobj.SetBinding(Control.BackgroundProperty, Binding);
            }
        }
        #endregion

        #region Fonts
        /// <summary>
        /// 手入力でComboBoxの文字サイズを更新した時
        /// </summary>
        /// <param name="sender">イベント発行元</param>
        /// <param name="e">イベント</param>
        private void FontSizeComboBoxPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Enter commits a typed font size at once, without waiting for focus to leave.
            if (e.Key.Equals(Key.Return))
            {
                UpdateFontSizeView(sender as ComboBox);
            }
        }

        /// <summary>
        /// 手入力でComboBoxの文字サイズを更新して、フォーカスが外れた時
        /// </summary>
        /// <param name="sender">イベント発行元</param>
        /// <param name="e">イベント</param>
        private void FontSizeComboBoxLostFocus(object sender, RoutedEventArgs e)
        {
            // Leaving the combo box also commits its text, so a size typed without pressing Enter
            // is still applied or rejected.
            UpdateFontSizeView(sender as ComboBox);
        }

        /// <summary>
        /// ComboBoxで文字サイズを更新する
        /// </summary>
        /// <param name="comboBox">ComboBox</param>
        private void UpdateFontSizeView(ComboBox comboBox)
        {
            // A sender that is not a ComboBox gives null, and nothing is done.
            if (null == comboBox)
            {
                return;
            }

            string oldFontSize = "";
            // When the text is rejected, the view model returns false with the previous size in
            // oldFontSize. The error is shown and the box text is put back, so invalid input never
            // stays on screen.
            if (!DispViewModel.UpdateSelectedControlsFontSizes(comboBox.Text, out oldFontSize))
            {
                Error.ShowInvalidFontSize();
                comboBox.Text = oldFontSize;
            }
        }
        #endregion

    }
}
