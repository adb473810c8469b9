/*
 * Base class for the controls drawn in the mobile layout designer, each tied to one layout tree
 * node. Releasing the left mouse button selects that node through CommonDataManager. After
 * HandleNodePropertyChanged, each change on the node calls UpdateContent and notifies
 * MobileLayoutDataManager. UnhandleNodePropertyChanged removes that handler, so the two calls must
 * be paired. GetMobileLayoutControlSize returns the default size for the node's control type from
 * the available width.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using CYBETO.FormDesigner.Common.Const;
using CYBETO.FormDesigner.Model;
using CYBETO.FormDesigner.Model.InputFormProfiles;
using CYBETO.FormDesigner.ViewModel.Manager;
using Binding = System.Windows.Data.Binding;

namespace CYBETO.FormDesigner.Sources.View
{
    public abstract class MobileDesignerControlBase : UserControl
    {
        protected MobileLayoutControlTreeNode _node;

        /// <summary>
        /// Leaves the node null and attaches no click handler, so selecting and subscribing do
        /// nothing.
        /// </summary>
        public MobileDesignerControlBase()
        {
        }

        public MobileDesignerControlBase( MobileLayoutControlTreeNode node )
        {
            _node = node;
            // As a tunnelling preview event, the mouse-up reaches this control before its child
            // elements get the bubbling event.
            PreviewMouseLeftButtonUp += OnSelectedControl;
        }

        protected abstract void UpdateContent();


        protected virtual void OnSelectedControl(object sender, MouseButtonEventArgs e)
        {
            if (_node != null && _node.Control != null)
            {
                CommonDataManager.Instance.UpdateSelectedMobileLayoutControls(_node, false);
            }
        }

        public void HandleNodePropertyChanged()
        {
            if (_node != null)
            {
                _node.PropertyChanged += OnNodePropertyChanged;
            }
        }

        private void OnNodePropertyChanged( object sender, PropertyChangedEventArgs e )
        {
            UpdateContent();
            MobileLayoutDataManager.Instance.OnChangeMobileLayoutDesign();
        }

        public virtual void UnhandleNodePropertyChanged()
        {
            if (_node != null)
            {
                _node.PropertyChanged -= OnNodePropertyChanged;
            }
        }

        public abstract void SizeAllocateMobileLayoutForms( double width );

        protected Size GetMobileLayoutControlSize(MobileLayoutControlTreeNode node, double parentWidth)
        {
            if (node == null || node.Control == null)
            {
                return Size.Empty;
            }

            // A width no larger than the right margin is replaced by the device minimum width.
            if(parentWidth <= Margin.Right)
            {
                parentWidth = CommonConstants.MobileLayoutDeviceMinSize;
            }
            // The right margin is subtracted only when this control's own _node, and not the node
            // argument, reports AdjustScrollWidth() of 0. With a width of 300 and a right margin
            // of 10, that gives 290, and otherwise 300.
            var width = _node.AdjustScrollWidth() == 0 ? parentWidth - Margin.Right : parentWidth;

            var data = node.Control.DataContext;

            // チェックボックスとラジオ
            if (data is XMLCheckBoxProfile || data is XMLRadioChoice)
            {
                // ラジオグループの親ノードは初期レイアウトの対象外
                if (node.IsRadioParent)
                {
                    return Size.Empty;
                }

                return new Size( 
                    CommonConstants.MobileLayoutCheckBoxUnitSize, 
                    CommonConstants.MobileLayoutCheckBoxUnitSize );
            }
            else if (data is XMLTextFieldProfile)
            {
                return GetTextFieldSize(node, width);
            }
            else if (data is XMLListBoxProfile)
            {
                // A missing list or list-box attribute counts as single select.
                var height = (data as XMLListBoxProfile).ListAttr?.ListBox?.IsMultiSelect == true
                    ? CommonConstants.MobileLayoutListBoxMultiSelectHeight
                    : CommonConstants.MobileLayoutTextFieldUnitHeight;

                return new Size(width,height);
            }
            else if(data is XMLComboBoxProfile)
            {
                return new Size( width, CommonConstants.MobileLayoutTextFieldUnitHeight );
            }

            // Any other control type gets Size.Empty.
            return Size.Empty;
        }

        private Size GetTextFieldSize(MobileLayoutControlTreeNode node, double parentWidth)
        {
            var textfield = node.Control.DataContext as XMLTextFieldProfile;

            // 手寫フィールドの場合は縦横比が一定になる様に、
            // XMLのサイズに合わせる
            if ((textfield.TextFieldFormAttribute?.Handwriting 
                ?? CommonConstXML.Handwriting.OFF) != CommonConstXML.Handwriting.OFF)
            {
                // A missing form attribute is treated as Handwriting.OFF. For handwriting fields
                // the height keeps the Position aspect ratio, so a width of 290 with a Position of
                // 200 by 100 gives 290 by 145. Until Control.Width is positive (WPF leaves it NaN
                // when unset), Size.Empty is returned.
                var size = Size.Empty;
                // 初期化時に描画メソッド通過前に呼び出される場合とControl初期化未完了のケースを考慮して0の場合は空の値で返す
                if (node.Control.Width > 0)
                {
                    // アスペクト比を崩さないように
                    size = new Size(
                        parentWidth,
                        parentWidth * textfield.Position.ActualHeight / textfield.Position.ActualWidth );
                }
                return size;
            }

            // Other text fields use the full width and the fixed unit height.
            return new Size( parentWidth, CommonConstants.MobileLayoutTextFieldUnitHeight );
        }


    }
}
