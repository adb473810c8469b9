using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using CYBETO.FormDesigner.Model;
using CYBETO.FormDesigner.Sources.ViewModel;

namespace CYBETO.FormDesigner.Sources.View
{
    /// <summary>
    /// モバイルプレビューのグループ(ユーザーのグループとラジオグループ):見出しと配下の項目
    /// </summary>
    public class MobileDesignerGroupControl : MobileDesignerControlBase
    {
        #region 定数

        /// <summary>
        /// 枠の内側の余白
        /// </summary>
        private const double InnerPadding = 4;

        #endregion

        #region フィールド

        /// <summary>
        /// 見出し(ラジオグループではノードのコントロールとラベル)
        /// </summary>
        private readonly StackPanel _Header;

        /// <summary>
        /// 配下の項目を並べるパネル
        /// </summary>
        private readonly WrapPanel _Children;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="node">表示するノード(グループまたはラジオグループ)</param>
        public MobileDesignerGroupControl(MobileLayoutControlTreeNode node) : base(node)
        {
            // Supplies the TreeNode path used by the label binding below.
            DataContext = new MobileDesignerGroupControlViewModel(node);
            Margin = new Thickness(0, 0, 4, 4);

            var label = new TextBlock { TextWrapping = TextWrapping.Wrap, FontWeight = FontWeights.Bold };
            // Bound rather than set in UpdateContent, so the label follows the node without a
            // redraw.
            label.SetBinding(TextBlock.TextProperty, "TreeNode.LabelText");
            _Header = new StackPanel { Orientation = Orientation.Horizontal };
            _Header.Children.Add(label);
            _Children = new WrapPanel();

            var panel = new StackPanel();
            panel.Children.Add(_Header);
            panel.Children.Add(_Children);
            // The transparent background makes the padding and empty space hit-testable, so clicks
            // there reach the group's handler.
            Content = new Border
            {
                BorderBrush = Brushes.Gray,
                BorderThickness = new Thickness(1),
                Background = Brushes.Transparent,
                Padding = new Thickness(InnerPadding),
                Child = panel
            };
            UpdateContent();
        }

        #endregion

        #region メソッド

        /// <summary>
        /// 配下の項目を作り直す(ラジオグループではノードのコントロールを見出しに置く)
        /// </summary>
        internal void CreateChildren()
        {
            // A radio parent's own control goes first in the header. UnhandleNodePropertyChanged
            // removes it again, and must do so before this runs a second time.
            if (_node.IsRadioParent && _node.Control != null)
            {
                _Header.Children.Insert(0, _node.Control);
            }
            // Builds the children through the factory, so nested groups recurse from here.
            MobileDesignerPreviewControlFactory.CreatePreviewControls(_node, _Children);
        }

        /// <summary>
        /// 枠内の余白や見出しのクリックでグループを選択する(配下の項目のクリックはその項目の選択になる)
        /// </summary>
        /// <param name="sender">イベント元</param>
        /// <param name="e">イベント引数</param>
        protected override void OnSelectedControl(object sender, MouseButtonEventArgs e)
        {
            // An OriginalSource that is not a Visual, such as a text element, counts as a click on
            // the group itself.
            var source = e.OriginalSource as Visual;
            if (source == null || !_Children.IsAncestorOf(source))
            {
                base.OnSelectedControl(sender, e);
            }
        }

        /// <summary>
        /// ノードの状態(非表示、ラジオグループの読み取り専用)を表示に反映する
        /// </summary>
        protected override void UpdateContent()
        {
            Visibility = _node.IsHidden ? Visibility.Collapsed : Visibility.Visible;
            if (_node.IsRadioParent && _node.Control != null)
            {
                _node.Control.IsEnabled = !_node.IsReadonly;
            }
        }

        /// <summary>
        /// 幅いっぱいに広げ、配下の項目のサイズを枠の内側の幅で決める
        /// </summary>
        /// <param name="width">使える幅</param>
        public override void SizeAllocateMobileLayoutForms(double width)
        {
            // For example, a width of 360 gives a group width of 356. The inner width is 356 minus
            // 2 × (4 padding + 1 border) = 346.
            Width = width > Margin.Right ? width - Margin.Right : width;
            double innerWidth = Width - 2 * (InnerPadding + 1);
            // Line-break Borders fail the cast and are skipped.
            foreach (UIElement child in _Children.Children)
            {
                (child as MobileDesignerControlBase)?.SizeAllocateMobileLayoutForms(innerWidth);
            }
        }

        /// <summary>
        /// ノードの変更監視をやめ、配下の項目を外す
        /// </summary>
        public override void UnhandleNodePropertyChanged()
        {
            base.UnhandleNodePropertyChanged();
            // The radio control is taken out of the header before the children are released, so it
            // is free for reuse.
            if (_node.IsRadioParent && _node.Control != null)
            {
                _Header.Children.Remove(_node.Control);
            }
            // Also releases any nested groups.
            MobileDesignerPreviewControlFactory.ReleasePreviewControlStack(_Children);
        }

        #endregion
    }
}
