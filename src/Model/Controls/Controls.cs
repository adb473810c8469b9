/*
 * Provides the shared base for the form-designer placeholders. Each subclass builds its element in
 * ContentControl, stores it in _Control and reports its AddControlType. The base supplies four
 * pieces: a binding helper that binds an element to a path under its own DataContext, and a
 * position handler that applies PixelSX/PixelSY changes to _Control. It also has a
 * DataContextChanged handler that moves that subscription from the old profile to the new one,
 * plus hover handlers that add and remove a dashed adorner.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Data;
using System.IO;
using CYBETO.FormDesigner.Model.InputFormProfiles;
using CYBETO.FormDesigner.Sources.Common.Interface;
using CYBETO.FormDesigner.Common.Const;
using CYBETO.FormDesigner.ViewModel.Manager;
using System.Windows.Documents;
using System.ComponentModel;
using CYBETO.FormDesigner.Properties;

namespace CYBETO.FormDesigner.Model.Controls
{
    public abstract class IControls : Control
    {
        /// <summary>
        /// Holds the element most recently built by ContentControl. The position handlers apply
        /// size changes to whatever this holds when a notification arrives.
        /// </summary>
        protected FrameworkElement _Control;

        protected IControls() { }

        public abstract Common.Const.CommonConstants.AddControlType Type();

        public abstract FrameworkElement ContentControl(bool isBindSizeWithDataContext =true);

        public virtual void BindPropertyOwnSource(FrameworkElement source, DependencyProperty property, string path, 
            UpdateSourceTrigger trigger = UpdateSourceTrigger.PropertyChanged, BindingMode mode = BindingMode.TwoWay)
        {
            // The element is its own binding source, so a path such as
            // "DataContext.Font.DisplayFontSize" is re-evaluated whenever that element's
            // DataContext changes, including an inherited one. TwoWay with PropertyChanged sends
            // edits, such as a Width change, straight back into the profile.
            Binding binding = new Binding();
            binding.Source = source;
            binding.Path = new PropertyPath(path);
            binding.UpdateSourceTrigger = trigger;
            binding.Mode = mode;
            source.SetBinding(property, binding);           
        }

        /// <summary>
        /// positionのポロパティ（PixelSX, PixelSY）が変更されたときイベント
        /// Sizeの変更を適応させる　※XML出力への反映は別処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void PositionPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // This is a direct cast, so a sender that is not an Iposition throws here.
            var position = (Iposition)sender;

            // The two checks are independent, and any other property name does nothing.
            if (e.PropertyName == "PixelSX")
            {
                position.PixelSXWithControl(position.PixelSX, _Control);
            }

            if (e.PropertyName == "PixelSY")
            {
                position.PixelSYWithControl(position.PixelSY, _Control);
            }
        }

        /// <summary>
        /// 各コントロールごとにDataContextChanged、PositionPropertyChangedをバインドしていたが、
        /// 面倒だがControl毎に_Controlの指定が違うため、仕方なく各コントロールごとに持つ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void ControlDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var oldValue = e.OldValue as XMLCommonProfile;
            if (oldValue != null)
                oldValue.Position.PropertyChanged -= PositionPropertyChanged;

            var newValue = e.NewValue as XMLCommonProfile;
            if (newValue != null)
            {
                // Removing before adding keeps a single subscription even when ContentControl
                // already subscribed this same profile.
                newValue.Position.PropertyChanged -= PositionPropertyChanged;
                newValue.Position.PropertyChanged += PositionPropertyChanged;
            }
        }

        protected void ControlMouseEnter(object sender, MouseEventArgs e)
        {
            var frameworkElement = sender as FrameworkElement;

            var aLayer = AdornerLayer.GetAdornerLayer(frameworkElement);
            // No adorner is added when the element has no adorner layer, or when the mobile
            // preview is on and the element is disabled.
            if (aLayer == null || ((CommonDataManager.Instance.ViewConnector.IsCheckedShowMobilePreview) 
                && (frameworkElement.IsEnabled == false) ))
                return;            

            aLayer.Add(new DashBorderAdorner(frameworkElement, true));
        }

        protected void ControlMouseLeave(object sender, MouseEventArgs e)
        {
            var frameworkElement = sender as FrameworkElement;

            var aLayer = AdornerLayer.GetAdornerLayer(frameworkElement);
            if (aLayer == null)
                return;

            var adorners = aLayer.GetAdorners(frameworkElement);
            if (adorners == null)
                return;

            foreach (var adorner in adorners)
            {
                // Only adorners with this name are removed, so any other adorners on the element
                // stay.
                if (adorner.Name == CommonConstants.ControlBorderDashLineName)
                {
                    aLayer.Remove(adorner);
                }
            }
        }

    }
}
