using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CYBETO.FormDesigner.Model;
using static CYBETO.FormDesigner.Common.Const.CommonConstants;

namespace CYBETO.FormDesigner.Sources.View
{
    /// <summary>
    /// モバイルプレビューの表示項目をツリーから作る
    /// </summary>
    public static class MobileDesignerPreviewControlFactory
    {
        /// <summary>
        /// ツリーのルート配下の表示項目を作る(StackPanelの中のWrapPanelに並べる)
        /// </summary>
        /// <param name="root">モバイルレイアウトのルートノード</param>
        /// <returns>プレビューの内容</returns>
        public static Panel CreatePreviewControlsStack(MobileLayoutControlTreeNode root)
        {
            // The top-level items share one WrapPanel inside a StackPanel. Pass the result to
            // ReleasePreviewControlStack when it is discarded.
            var row = new WrapPanel();
            CreatePreviewControls(root, row);
            var stack = new StackPanel();
            stack.Children.Add(row);
            return stack;
        }

        /// <summary>
        /// 親ノードの子の表示項目を作ってパネルに並べる(改行ありの項目の前には改行用のBorderを置く)
        /// </summary>
        /// <param name="parent">親ノード</param>
        /// <param name="row">並べるパネル</param>
        internal static void CreatePreviewControls(MobileLayoutControlTreeNode parent, Panel row)
        {
            foreach (MobileLayoutControlTreeNode node in parent.ControlTreeNodes)
            {
                // A node with nothing to show gets neither an item nor a line break.
                MobileDesignerControlBase control = CreatePreviewControl(node);
                if (control == null)
                {
                    continue;
                }
                if (node.HasLineBreakBefore)
                {
                    // An empty Border placed before the item marks the line break. It is released
                    // with the row like any other child.
                    row.Children.Add(new Border { BorderBrush = Brushes.Transparent });
                }
                row.Children.Add(control);
                // Subscribed only after the item is added. ReleasePreviewControlStack undoes this.
                control.HandleNodePropertyChanged();
            }
        }

        /// <summary>
        /// ノード1つの表示項目を作る(グループ・テキストは自身をノードのControlとし、次の表示でも使う)
        /// </summary>
        /// <param name="node">ノード</param>
        /// <returns>表示項目(表示するものがなければnull)</returns>
        private static MobileDesignerControlBase CreatePreviewControl(MobileLayoutControlTreeNode node)
        {
            // Radio parents are shown as groups too, but their Control stays the radio control,
            // because the header displays it.
            if (node.NodeType == MobileLayoutControlTreeNodeTypes.Group || node.IsRadioParent)
            {
                // For a radio parent, node.Control is not a group, so a new group is built every
                // time. For an ordinary group, the stored control is reused and its children are
                // rebuilt.
                var group = node.Control as MobileDesignerGroupControl ?? new MobileDesignerGroupControl(node);
                if (!node.IsRadioParent)
                {
                    node.Control = group;
                }
                group.CreateChildren();
                return group;
            }
            if (node.NodeType == MobileLayoutControlTreeNodeTypes.Text)
            {
                var text = node.Control as MobileDesignerTextControl ?? new MobileDesignerTextControl(node);
                node.Control = text;
                return text;
            }
            // Form items are always new wrappers around the node's existing control. A node
            // without a control shows nothing.
            return node.Control == null ? null : new MobileDesignerFormControl(node);
        }

        /// <summary>
        /// 表示項目を解放する(ノードの変更監視をやめ、ノードのControlをパネルから外す)
        /// </summary>
        /// <param name="panel">プレビューの内容</param>
        public static void ReleasePreviewControlStack(Panel panel)
        {
            // Each item is released before recursing. A group control is not a Panel, so it
            // releases its own children through UnhandleNodePropertyChanged.
            foreach (UIElement child in panel.Children)
            {
                (child as MobileDesignerControlBase)?.UnhandleNodePropertyChanged();
                if (child is Panel)
                {
                    ReleasePreviewControlStack((Panel)child);
                }
            }
            // Cleared after the loop, because changing Children during the foreach would break the
            // enumeration.
            panel.Children.Clear();
        }
    }
}
