using System.Windows;
using System.Windows.Controls;
using CYBETO.FormDesigner.Model;

namespace CYBETO.FormDesigner.Sources.View
{
    /// <summary>
    /// モバイルプレビューのテキスト(見出しなどの文字だけの項目)
    /// </summary>
    public class MobileDesignerTextControl : MobileDesignerControlBase
    {
        /// <summary>
        /// 文字
        /// </summary>
        private readonly TextBlock _Text;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="node">表示するノード(テキスト)</param>
        public MobileDesignerTextControl(MobileLayoutControlTreeNode node) : base(node)
        {
            // The right margin of 4 is the amount subtracted in SizeAllocateMobileLayoutForms.
            Margin = new Thickness(0, 0, 4, 4);
            _Text = new TextBlock { TextWrapping = TextWrapping.Wrap };
            Content = _Text;
            UpdateContent();
        }

        /// <summary>
        /// ノードの状態(文字、非表示)を表示に反映する
        /// </summary>
        protected override void UpdateContent()
        {
            _Text.Text = _node.LabelText;
            Visibility = _node.IsHidden ? Visibility.Collapsed : Visibility.Visible;
        }

        /// <summary>
        /// 幅いっぱいに広げる
        /// </summary>
        /// <param name="width">使える幅</param>
        public override void SizeAllocateMobileLayoutForms(double width)
        {
            // For example, 360 gives 356. A width not larger than the margin is used as is.
            Width = width > Margin.Right ? width - Margin.Right : width;
        }
    }
}
