using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace CYBETO.FormDesigner.Sources.View.Extension
{
    /// <summary>
    /// ドラッグ&ドロップ時の挿入位置を示す線を描画するAdorner
    /// </summary>
    public class CarretLineAdorner : Adorner
    {
        /// <summary>
        /// 線のペン
        /// </summary>
        private static readonly Pen _LinePen = CreatePen();

        /// <summary> 線の始点 </summary>
        private readonly Point _Start;

        /// <summary> 線の終点 </summary>
        private readonly Point _End;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="adornedElement">装飾対象の要素</param>
        /// <param name="start">線の始点</param>
        /// <param name="end">線の終点</param>
        /// <param name="mouse">マウス位置(描画には使わない)</param>
        public CarretLineAdorner(UIElement adornedElement, Point start, Point end, Point mouse) : base(adornedElement)
        {
            _Start = start;
            _End = end;
            // Not hit-testable, so the element under the line still receives mouse and drop
            // events.
            IsHitTestVisible = false;
        }

        /// <summary>
        /// ペンを生成する
        /// </summary>
        private static Pen CreatePen()
        {
            // Freezing makes the pen immutable, so one static instance can be shared by every
            // adorner.
            var pen = new Pen(Brushes.DodgerBlue, 2);
            pen.Freeze();
            return pen;
        }

        /// <summary>
        /// 描画処理:挿入位置の線と、その左端の印を描画する
        /// </summary>
        /// <param name="drawingContext">描画コンテキスト</param>
        protected override void OnRender(DrawingContext drawingContext)
        {
            // A negative start X is clamped to 0 so the line never begins left of the adorned
            // element. For example, a start of (-5, 10) draws from (0, 10). The end point is used
            // unclamped.
            double left = _Start.X < 0 ? 0 : _Start.X;
            drawingContext.DrawLine(_LinePen, new Point(left, _Start.Y), _End);
            // The dot has radius 3 and is centred on the clamped start.
            drawingContext.DrawEllipse(Brushes.DodgerBlue, null, new Point(left, _Start.Y), 3, 3);
        }
    }
}
