using System;
using System.Windows;
using System.Windows.Controls;
using CYBETO.FormDesigner.Model;
using CYBETO.FormDesigner.Model.InputFormProfiles;

namespace CYBETO.FormDesigner.Sources.View
{
    /// <summary>
    /// モバイルプレビューのフィールド(ラベルとフィールドのコントロール)
    /// </summary>
    public class MobileDesignerFormControl : MobileDesignerControlBase
    {
        #region フィールド

        /// <summary>
        /// ラベルとノードのコントロールを並べるパネル
        /// </summary>
        private readonly StackPanel _Panel;

        /// <summary>
        /// ラベル
        /// </summary>
        private readonly TextBlock _Label;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="node">表示するノード(Controlを持つフィールド)</param>
        public MobileDesignerFormControl(MobileLayoutControlTreeNode node) : base(node)
        {
            // The right margin of 4 is the Margin.Right that the base sizing subtracts from the
            // available width.
            Margin = new Thickness(0, 0, 4, 4);
            _Label = new TextBlock { TextWrapping = TextWrapping.Wrap, VerticalAlignment = VerticalAlignment.Center };
            var data = node.Control.DataContext;

            // チェックボックス・ラジオ・ボタンはコントロールの右にラベル、それ以外はコントロールの上にラベル
            _Panel = new StackPanel();
            if (data is XMLCheckBoxProfile || data is XMLRadioChoice || data is XMLPushButtonProfile)
            {
                _Panel.Orientation = Orientation.Horizontal;
                _Label.Margin = new Thickness(4, 0, 0, 0);
                // The order of insertion decides the layout: the control comes first and the label
                // sits to its right.
                _Panel.Children.Add(node.Control);
                _Panel.Children.Add(_Label);
            }
            else
            {
                // The label is added first, so it sits above the control.
                _Panel.Children.Add(_Label);
                _Panel.Children.Add(node.Control);
            }
            Content = _Panel;
            // Must run after _Label and _Panel exist, because it writes to the label.
            UpdateContent();
        }

        #endregion

        #region メソッド

        /// <summary>
        /// ノードの状態(ラベル、非表示、読み取り専用)を表示に反映する
        /// </summary>
        protected override void UpdateContent()
        {
            _Label.Text = _node.LabelText;
            Visibility = _node.IsHidden ? Visibility.Collapsed : Visibility.Visible;
            if (_node.Control != null)
            {
                _node.Control.IsEnabled = !_node.IsReadonly;
            }
        }

        /// <summary>
        /// 幅に合わせてコントロールのサイズを決める(指定されたサイズはそのまま)
        /// </summary>
        /// <param name="width">使える幅</param>
        public override void SizeAllocateMobileLayoutForms(double width)
        {
            FrameworkElement control = _node.Control;
            if (control == null)
            {
                return;
            }

            // Uses the larger of the given width and the parent's actual width. A parent that is
            // not a FrameworkElement counts as 0.
            _node.ResizeLineBreakBorder(Math.Max(width, (Parent as FrameworkElement)?.ActualWidth ?? 0));
            if (_Panel.Orientation == Orientation.Vertical)
            {
                // Only a label stacked above the control is capped and wrapped. A side label is
                // left unbounded.
                _Label.MaxWidth = width;
            }

            Size size = GetMobileLayoutControlSize(_node, width);
            if (!size.IsEmpty)
            {
                // A width the user specified is kept unless the node uses the app defaults.
                if (_node.UseAppDefault || !_node.IsWidthSpecified)
                {
                    control.Width = size.Width;
                }
                if (_node.UseAppDefault)
                {
                    control.Height = size.Height;
                }
                else if (!_node.IsHeightSpecified)
                {
                    // The height follows the width just set, keeping the original ratio. For
                    // example, a width of 200 with a ratio of 0.5 gives 100.
                    control.Height = control.Width * _node.GetOriginalAspectRatio();
                }
            }
            // Cleared even when no size was computed.
            _node.FirstAssign = false;
        }

        /// <summary>
        /// 選択枠のハンドルでサイズを変える
        /// </summary>
        /// <param name="width">幅</param>
        /// <param name="height">高さ</param>
        public void ResizeNodeControl(double width, double height)
        {
            _node.ResizeControlFromAdorner(width, height);
        }

        /// <summary>
        /// ノードの変更監視をやめ、ノードのコントロールをこの表示から外す(コントロールは次の表示で使う)
        /// </summary>
        public override void UnhandleNodePropertyChanged()
        {
            base.UnhandleNodePropertyChanged();
            // Detaches node.Control from this panel so the next preview can add it elsewhere. A
            // WPF element can have only one parent.
            _Panel.Children.Clear();
        }

        #endregion
    }
}
