/*
 * Adorner that draws a 1-pixel gray dashed rectangle on the adorned element's render bounds. It
 * uses one frozen pen shared by every instance. A mouse-over frame gets a fixed name so it can be
 * found and removed later.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using CYBETO.FormDesigner.Common.Const;

/// <summary>
/// コントロールの外周に破線の枠を描画するAdorner
/// </summary>
public class DashBorderAdorner : Adorner
{
    /// <summary>
    /// 破線のペン
    /// </summary>
    private static readonly Pen _DashPen = CreateDashPen();

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="adornedElement">装飾対象の要素</param>
    /// <param name="isMouseOver">マウスオーバー時の枠の場合true(マウスが離れた時に名前で検索して削除される)</param>
    public DashBorderAdorner(UIElement adornedElement, bool isMouseOver) : base(adornedElement)
    {
        // Hit testing is off, so clicks on the frame reach the control beneath it.
        IsHitTestVisible = false;
        if (isMouseOver)
        {
            Name = CommonConstants.ControlBorderDashLineName;
        }
    }

    /// <summary>
    /// 破線のペンを生成する
    /// </summary>
    private static Pen CreateDashPen()
    {
        var pen = new Pen(Brushes.Gray, 1) { DashStyle = DashStyles.Dash };
        // Freezing makes the shared static pen read-only and usable by all instances.
        pen.Freeze();
        return pen;
    }

    /// <summary>
    /// 描画処理
    /// </summary>
    /// <param name="drawingContext">描画コンテキスト</param>
    protected override void OnRender(DrawingContext drawingContext)
    {
        // The rectangle starts at the local origin with RenderSize, so it sits exactly on the
        // element's own bounds.
        drawingContext.DrawRectangle(null, _DashPen, new Rect(AdornedElement.RenderSize));
    }
}
