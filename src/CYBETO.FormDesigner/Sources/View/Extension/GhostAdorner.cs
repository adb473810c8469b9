using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace CYBETO.FormDesigner.Sources.View.Extension
{
    /// <summary>
    /// ドラッグ中の要素を半透明で表示するAdorner
    /// </summary>
    public class GhostAdorner : Adorner
    {
        /// <summary>
        /// 要素の見た目を写したブラシ
        /// </summary>
        private readonly Brush _Ghost;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="adornedElement">装飾対象の要素</param>
        public GhostAdorner(UIElement adornedElement) : base(adornedElement)
        {
            _Ghost = new VisualBrush(adornedElement) { Opacity = 0.5 };
            IsHitTestVisible = false;
        }

        /// <summary>
        /// 自身をAdornerLayerから取り除く
        /// </summary>
        public void Detach()
        {
            AdornerLayer.GetAdornerLayer(AdornedElement)?.Remove(this);
        }

        /// <summary>
        /// 描画処理
        /// </summary>
        /// <param name="drawingContext">描画コンテキスト</param>
        protected override void OnRender(DrawingContext drawingContext)
        {
            drawingContext.DrawRectangle(_Ghost, null, new Rect(AdornedElement.RenderSize));
        }
    }
}
