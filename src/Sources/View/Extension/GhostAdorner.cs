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
        /// 要素の位置からの表示のずれ
        /// </summary>
        private Vector _Offset;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="adornedElement">装飾対象の要素</param>
        public GhostAdorner(UIElement adornedElement) : base(adornedElement)
        {
            // A VisualBrush reflects the element as it is drawn, so the ghost follows its changes,
            // at half opacity.
            _Ghost = new VisualBrush(adornedElement) { Opacity = 0.5 };
            // Not hit-testable, so the mouse reaches drop targets under the ghost.
            IsHitTestVisible = false;
        }

        /// <summary>
        /// 自身をAdornerLayerから取り除く
        /// </summary>
        public void Detach()
        {
            // GetAdornerLayer returns null when no adorner layer is found, for example after the
            // element leaves the visual tree. In that case nothing is removed.
            AdornerLayer.GetAdornerLayer(AdornedElement)?.Remove(this);
        }

        /// <summary>
        /// マウスの高さに合わせて表示を上下に移す
        /// </summary>
        /// <param name="mouse">要素を基準にしたマウス位置</param>
        public void MoveTo(Point mouse)
        {
            // The shift is vertical only and centres the ghost on the mouse. With height 40 and
            // mouse Y 100 the offset is 80, so the ghost spans 80 to 120.
            _Offset = new Vector(0, mouse.Y - AdornedElement.RenderSize.Height / 2);
            InvalidateVisual();
        }

        /// <summary>
        /// 描画処理
        /// </summary>
        /// <param name="drawingContext">描画コンテキスト</param>
        protected override void OnRender(DrawingContext drawingContext)
        {
            drawingContext.DrawRectangle(_Ghost, null, new Rect((Point)_Offset, AdornedElement.RenderSize));
        }
    }
}
