/*
 * Draws a styled border over a form-designer control as a WPF adorner and recolours control
 * backgrounds for the required and fill settings. The constructor reads an XMLCommonProfile from
 * the adorned element's DataContext and subscribes to its Border, BackGround and own
 * PropertyChanged events. It also caches a draw delegate, pen and brush built from that profile.
 * OnRender passes the adorned element's desired size to the cached delegate, and border property
 * changes swap the delegate or pen and invalidate. The background handlers act on the controls in
 * CommonDataManager.Instance.ReadOnlySelectedControls rather than on the adorned element alone.
 */
using CYBETO.FormDesigner.Common.Const;
using CYBETO.FormDesigner.Common.Converter;
using CYBETO.FormDesigner.Common.Utils;
using CYBETO.FormDesigner.Model.InputFormProfiles;
using CYBETO.FormDesigner.ViewModel.Manager;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

/// <summary>
/// Mouse and key input that lands on the adorner is re-raised on the adorned element, so the
/// control underneath still receives it.
/// </summary>
public class RectangleStyleAdorner : Adorner
{
    /// <summary>
    /// Backs VisualChildrenCount and GetVisualChild; the border itself is drawn in OnRender, not
    /// through child visuals.
    /// </summary>
    private VisualCollection _VisualChilderns;
    /// <summary>
    /// One of the drow* methods, chosen by GetDrawRectAction from the border style and called by
    /// OnRender with the desired width and height.
    /// </summary>
    private System.Action<DrawingContext, double, double> _DrawBorderAction;
    /// <summary>
    /// Shared, mutable pen whose Thickness is rewritten on every render by UpdateEnableThickness or
    /// drowUnderLineBorder.
    /// </summary>
    private Pen _DrawBorderPen;
    private Brush _DrawBorderBrush;
    /// <summary>
    /// Requested border width in pixels, set by GetDrawBorderPen. It is kept apart from the pen's
    /// Thickness so a clamp on a small render does not carry over to a later, larger one.
    /// </summary>
    private double _DrawBorderThickness;

    protected override int VisualChildrenCount
    {
        get { return _VisualChilderns.Count; }
    }

    /// <summary>
    /// Null when the adorned element is not a FrameworkElement or its DataContext is not an
    /// XMLCommonProfile; set only in the constructor.
    /// </summary>
    private XMLCommonProfile _Xml
    {
        get;
    }

    /// <summary>
    /// Defaults to true and is overwritten from the profile in the constructor; while false,
    /// IsStroke changes cannot make the adorner visible.
    /// </summary>
    public bool IsVisibleBorder
    {
        get;
        set;
    } = true;

    public RectangleStyleAdorner(UIElement element) : base(element)
    {
        _VisualChilderns = new System.Windows.Media.VisualCollection(this);
        this.Name = CYBETO.FormDesigner.Common.Const.CommonConstants.ControlBorderStyleName;
        var frameworkElement = element as System.Windows.FrameworkElement;
        _Xml = frameworkElement?.DataContext as XMLCommonProfile;
        CYBETO.FormDesigner.Model.InputFormProfiles.Common.Border border = null;
        // The subscriptions below dereference Border and BackGround directly, so both must be
        // non-null at this point.
        if (_Xml != null)
        {
            _Xml.Border.PropertyChanged += BorderPropertyChanged;
            _Xml.BackGround.PropertyChanged += BackGroundPropertyChanged;
            _Xml.PropertyChanged += ControlPropertyChanged;
            border = _Xml.Border;
            IsVisibleBorder = _Xml.IsVisibleBorder;
        }
        else
        {
            // Without a profile, a default Border is used only for the IsStroke visibility check
            // below.
            border = new CYBETO.FormDesigner.Model.InputFormProfiles.Common.Border();
        }

        // The adorner is hidden when either the profile hides the border or the border has no
        // stroke.
        if (!IsVisibleBorder || !border.IsStroke)
        {
            this.Visibility = System.Windows.Visibility.Hidden;
        }

        // With no profile, a null style and a null border are passed; GetDrawBorderPen substitutes
        // a default Border for the null.
        _DrawBorderAction = GetDrawRectAction(_Xml?.Border?.BorderStyle);
        _DrawBorderPen = GetDrawBorderPen(_Xml?.Border);
        _DrawBorderBrush = _Xml != null ? GetDrawBorderBrush(_Xml) : null;

        // The IsRequired test below uses this manager-held profile, not _Xml.
        var controlXml=CommonDataManager.Instance.BaseControlXMLSettings.BaseControlXMLParent;

        // For a required Viewbox, a radio choice takes the cached brush on its child Border,
        // provided the manager's profile is a radio profile with at least one choice; any other
        // Viewbox content is recoloured by ChangeBackColorWhileCopy.
        if (element is System.Windows.Controls.Viewbox && controlXml.IsRequired )
        {
            if((element as System.Windows.Controls.Viewbox).DataContext is XMLRadioChoice)
            {
                var radioXml = controlXml as XMLRadioButtonProfile;
                if (radioXml!=null && radioXml.RadioChoices.RadioChoiceList.Count>0 )
                {
                    (((element as System.Windows.Controls.Viewbox).Child as Border)).Background = _DrawBorderBrush;
                }
            }
            else
            {
                ChangeBackColorWhileCopy(element as System.Windows.FrameworkElement);
            }          
        }

        // The same event args are re-raised, so handlers on the adorned element see the original
        // input.
        this.MouseEnter += RaiseBorderStyleAdornerMouseEvent;
        this.MouseLeave += RaiseBorderStyleAdornerMouseEvent;
        this.PreviewMouseMove += RaiseBorderStyleAdornerMouseEvent;
        this.PreviewKeyDown += RaiseBorderStyleAdornerKeyEvent;
        this.PreviewMouseLeftButtonUp += RaiseBorderStyleAdornerMouseButtonEvent;
        this.PreviewMouseLeftButtonDown += RaiseBorderStyleAdornerMouseButtonEvent;
    }

    private void RaiseBorderStyleAdornerMouseEvent(object sender, System.Windows.Input.MouseEventArgs e)
    {
        this.AdornedElement.RaiseEvent(e);
    }

    private void RaiseBorderStyleAdornerMouseButtonEvent(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
        AdornedElement.RaiseEvent(e);
    }

    private void RaiseBorderStyleAdornerKeyEvent(object sender, System.Windows.Input.KeyEventArgs e)
    {
        AdornedElement.RaiseEvent(e);
    }

    /// <summary>
    /// Each watched property rebuilds only the piece it affects, then invalidates so OnRender draws
    /// again with the new delegate or pen.
    /// </summary>
    private void BorderPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        var data = sender as CYBETO.FormDesigner.Model.InputFormProfiles.Common.Border;
        if (data == null) return;

        if (e.PropertyName == "BorderStyle")
        {
            _DrawBorderAction = GetDrawRectAction(data.BorderStyle);
            this.InvalidateVisual();
        }

        if (e.PropertyName == "BorderColor" || e.PropertyName == "BorderWidth")
        {
            // GetDrawBorderPen also refreshes _DrawBorderThickness, which the clamping code reads
            // on the next render.
            _DrawBorderPen = GetDrawBorderPen(data);
            this.InvalidateVisual();
        }

        // While IsVisibleBorder is false, stroke changes are ignored and the adorner stays hidden.
        if (e.PropertyName == "IsStroke" && IsVisibleBorder)
        {
            BooleanToVisibility booleanToVisibility = new BooleanToVisibility();
            this.Visibility = (System.Windows.Visibility)booleanToVisibility.Convert(data.IsStroke, null, null, null);
        }
    }

    /// <summary>
    /// Expects a Viewbox whose Child is a Border. For a required profile it sets RGB 255,153,153
    /// with alpha 255 when filled and 128 when not, e.g. IsFill false gives ARGB 128,255,153,153.
    /// </summary>
    private void ChangeBackColorWhileCopy(FrameworkElement element)
    {
        Viewbox viewBox = element as Viewbox;
        if (_Xml != null && _Xml.IsRequired)
        {
            byte opacity = 255;
            if (!_Xml.BackGround.IsFill)
            {
                opacity = 128;
            }
            (viewBox.Child as Border).Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(opacity, 255, 153, 153));
        }
    }

    /// <summary>
    /// Only IsFill is handled. Every selected control keeps its RGB and gets alpha 255 when filled
    /// or 128 when not, e.g. 255,200,200,200 becomes 128,200,200,200 on clearing IsFill.
    /// </summary>
    private void BackGroundPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        var data = sender as CYBETO.FormDesigner.Model.InputFormProfiles.Common.BackGround;
        if (data == null) return;
        if (e.PropertyName == "IsFill")
        {
            foreach (var control in CommonDataManager.Instance.ReadOnlySelectedControls)
            {
                if (control is Viewbox)
                {
                    // Viewbox entries are recoloured through their child Border, and the loop
                    // moves on so the Control branch is skipped.
                    var border = (control as Viewbox).Child as Border;
                    BackGroundChanged(border, data);
                    continue;
                }
                Control element = control as Control;
                if (element != null)
                {
                    // The current colour is read through SolidColorBrush.ColorProperty so only its
                    // RGB is reused under the new alpha.
                    var color = (System.Windows.Media.Color)element.Background.GetValue(SolidColorBrush.ColorProperty);
                    if (data.IsFill)
                    {
                        element.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, color.R, color.G, color.B));
                    }
                    else
                    {
                        element.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(128, color.R, color.G, color.B));
                    }
                }
            }
            // Re-renders this adorner; the selected controls repaint from their new Background
            // values.
            this.InvalidateVisual();
        }
    }

    /// <summary>
    /// Same alpha rule as the Control branch of BackGroundPropertyChanged, applied to a Viewbox's
    /// child Border; a null border is skipped.
    /// </summary>
    private void BackGroundChanged(Border border, CYBETO.FormDesigner.Model.InputFormProfiles.Common.BackGround background)
    {
        if (border != null)
        {
            var color = (System.Windows.Media.Color)border.Background.GetValue(SolidColorBrush.ColorProperty);
            if (background.IsFill)
            {
                border.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, color.R, color.G, color.B));
            }
            else
            {
                border.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(128, color.R, color.G, color.B));
            }
        }
    }

    /// <summary>
    /// Only IsRequired is handled, and only the first selected control is changed, so the selection
    /// must hold at least one control. The existing alpha is kept while RGB switches between
    /// 255,153,153 for required and LightGray otherwise.
    /// </summary>
    private void ControlPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == "IsRequired")
        {
            var control = CommonDataManager.Instance.ReadOnlySelectedControls[0];
            // Viewbox controls go to ViewBoxBoxBackgroundChange, which uses White instead of
            // LightGray for the not-required colour.
            if (control is Viewbox)
            {
                ViewBoxBoxBackgroundChange(control);
                return;
            }
            Control element = control as Control;
            if (element != null)
            {
                var opacity = ((System.Windows.Media.Color)element.Background.GetValue(SolidColorBrush.ColorProperty)).A;
                if (_Xml.IsRequired)
                {
                    element.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(opacity, 255, 153, 153));
                }
                else
                {
                    element.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(opacity, System.Windows.Media.Colors.LightGray.R, System.Windows.Media.Colors.LightGray.G, System.Windows.Media.Colors.LightGray.B));
                }
            }
        }
    }

    /// <summary>
    /// Keeps the child Border's current alpha and swaps RGB between 255,153,153 when _Xml is
    /// required and White when not; it does nothing if the Viewbox child is not a Border.
    /// </summary>
    private void ViewBoxBoxBackgroundChange(FrameworkElement _control)
    {
        var border = (_control as Viewbox).Child as Border;
        if (border != null)
        {
            var opacity = ((System.Windows.Media.Color)border.Background.GetValue(SolidColorBrush.ColorProperty)).A;
            if (_Xml.IsRequired)
            {
                border.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(opacity, 255, 153, 153));
            }
            else
            {
                border.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(opacity, System.Windows.Media.Colors.White.R, System.Windows.Media.Colors.White.G, System.Windows.Media.Colors.White.B));
            }
        }
    }

    /// <summary>
    /// Compares the style string against the known constants; any style that matches none of them
    /// falls through to the plain solid rectangle.
    /// </summary>
    private System.Action<DrawingContext, double, double> GetDrawRectAction(string style)
    {
        if (style == CommonConstXML.BorderStyle.DashedLine)
        {
            return drowDashedLineBorder;
        }
        if (style == CommonConstXML.BorderStyle.Bevel)
        {
            return drowBebelLineBorder;
        }
        if (style == CommonConstXML.BorderStyle.Notch)
        {
            return drowCutLineBorder;
        }
        if (style == CommonConstXML.BorderStyle.Underline)
        {
            return drowUnderLineBorder;
        }
        return drowLineBorder;
    }

    /// <summary>
    /// Converts the width from points to pixels and stores it in _DrawBorderThickness as a side
    /// effect, so callers that rebuild the pen also reset the clamp baseline.
    /// </summary>
    private Pen GetDrawBorderPen(CYBETO.FormDesigner.Model.InputFormProfiles.Common.Border border)
    {
        if (border == null)
        {
            border = new CYBETO.FormDesigner.Model.InputFormProfiles.Common.Border();
        }
        var penColor = new SolidColorBrush(border.BorderColor);
        _DrawBorderThickness = UnitConversionUtils.PointToPixel(border.BorderWidth);
        return new Pen(penColor, _DrawBorderThickness);
    }

    /// <summary>
    /// Creates and assigns a BackGround on the profile when it is missing. The alpha is 255 when
    /// filled or 128 when not, and the RGB is LightGray when not required or 255,153,153 when
    /// required.
    /// </summary>
    private Brush GetDrawBorderBrush(XMLCommonProfile xml)
    {
        if (xml.BackGround == null)
        {
            xml.BackGround = new CYBETO.FormDesigner.Model.InputFormProfiles.Common.BackGround();
        }
        byte opacity = 255;
        if (!xml.BackGround.IsFill)
        {
            opacity = 128;
        }
        SolidColorBrush brush = null;
        if (!xml.IsRequired)
        {
            brush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(opacity, System.Windows.Media.Colors.LightGray.R, System.Windows.Media.Colors.LightGray.G, System.Windows.Media.Colors.LightGray.B));
        }
        else
        {
            brush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(opacity, 255, 153, 153));
        }
        return brush;
    }

    /// <summary>
    /// The adorner takes exactly the size it is given.
    /// </summary>
    protected override System.Windows.Size ArrangeOverride(System.Windows.Size finalSize)
    {
        base.ArrangeOverride(finalSize);
        return finalSize;
    }

    protected override Visual GetVisualChild(int index)
    {
        return _VisualChilderns[index];
    }

    /// <summary>
    /// Uses the adorned element's DesiredSize, so the border follows the measured size rather than
    /// the arranged size.
    /// </summary>
    protected override void OnRender(DrawingContext drawingContext)
    {
        base.OnRender(drawingContext);
        double desireWidth = this.AdornedElement.DesiredSize.Width;
        double desireHeight = this.AdornedElement.DesiredSize.Height;
        _DrawBorderAction(drawingContext, desireWidth, desireHeight);
    }

    private void drowLineBorder(DrawingContext drawingContext, double desireWidth, double desireHeight)
    {
        var rect = GetDrawRect(desireWidth, desireHeight);
        drawingContext.DrawRectangle(null, _DrawBorderPen, rect);
    }

    /// <summary>
    /// Insets the rectangle by half the pen thickness because a stroke is centred on the rectangle
    /// edge. For example, 100x40 with thickness 4 gives Rect(2,2,96,36), keeping the stroke inside
    /// the element. Negative sizes are clamped to 0.
    /// </summary>
    private System.Windows.Rect GetDrawRect(double desireWidth, double desireHeight)
    {
        // Must run first, because the inset below reads the pen thickness it may have clamped.
        UpdateEnableThickness(desireWidth, desireHeight);
        var point = _DrawBorderPen.Thickness / 2;
        var width = desireWidth - _DrawBorderPen.Thickness;
        if (width < 0) width = 0;
        var height = desireHeight - _DrawBorderPen.Thickness;
        if (height < 0) height = 0;
        var rect = new System.Windows.Rect(point, point, width, height);
        return rect;
    }

    /// <summary>
    /// Resets the pen to the requested thickness, then caps it at half the smaller side so opposite
    /// strokes cannot overlap. For example, thickness 10 on 100x12 gives doubled 20 &gt; 12, so the
    /// thickness becomes 6.
    /// </summary>
    private void UpdateEnableThickness(double desireWidth, double desireHeight)
    {
        var minValue = Math.Min(desireWidth, desireHeight);
        var doubleThickness = _DrawBorderThickness * 2;
        _DrawBorderPen.Thickness = _DrawBorderThickness;
        if (doubleThickness > minValue)
        {
            _DrawBorderPen.Thickness = minValue / 2;
        }
    }

    /// <summary>
    /// Caps the thickness at the height and centres the line half a thickness above the bottom. For
    /// example, height 30 and thickness 4 put the line at y=28, so the stroke ends flush with the
    /// bottom edge.
    /// </summary>
    private void drowUnderLineBorder(DrawingContext drawingContext, double desireWidth, double desireHeight)
    {
        _DrawBorderPen.Thickness = _DrawBorderThickness;
        if (_DrawBorderPen.Thickness > desireHeight)
        {
            _DrawBorderPen.Thickness = desireHeight;
        }
        this.drowHorizontalLine(drawingContext, 0, desireWidth, desireHeight - (_DrawBorderPen.Thickness / 2), _DrawBorderPen);
    }

    private void drowHorizontalLine(DrawingContext drawingContext, double startPintX, double endPointX, double pointY, Pen pen)
    {
        System.Windows.Point startPoint = new System.Windows.Point(startPintX, pointY);
        System.Windows.Point endPoint = new System.Windows.Point(endPointX, pointY);
        drawingContext.DrawLine(pen, startPoint, endPoint);
    }

    /// <summary>
    /// GetDrawRect runs before the pen is copied, so the dashed pen takes the already clamped
    /// thickness.
    /// </summary>
    private void drowDashedLineBorder(DrawingContext drawingContext, double desireWidth, double desireHeight)
    {
        var rect = GetDrawRect(desireWidth, desireHeight);
        var pen = new Pen(_DrawBorderPen.Brush, _DrawBorderPen.Thickness);
        pen.DashStyle = DashStyles.Dash;
        drawingContext.DrawRectangle(null, pen, rect);
    }

    /// <summary>
    /// Paints four fixed 5-pixel strips, dim gray on the top and left and dark gray on the right
    /// and bottom, then draws the configured border rectangle over them.
    /// </summary>
    private void drowCutLineBorder(DrawingContext drawingContext, double desireWidth, double desireHeight)
    {
        var penLeft = new Pen(Brushes.DarkGray, 1);
        var penRight = new Pen(Brushes.DimGray, 1);
        var desDarkGray = new SolidColorBrush(System.Windows.Media.Colors.DarkGray);
        var desDimGray = new SolidColorBrush(System.Windows.Media.Colors.DimGray);

        var thickness = 5;
        var geometryN = getGeometryN(desireWidth, desireHeight, thickness);
        var geometryW = getGeometryW(desireWidth, desireHeight, thickness);
        var geometryE = getGeometryE(desireWidth, desireHeight, thickness);
        var geometryS = getGeometryS(desireWidth, desireHeight, thickness);

        drawingContext.DrawGeometry(desDimGray, penRight, geometryN);
        drawingContext.DrawGeometry(desDimGray, penRight, geometryW);
        drawingContext.DrawGeometry(desDarkGray, penLeft, geometryE);
        drawingContext.DrawGeometry(desDarkGray, penLeft, geometryS);

        var rect = GetDrawRect(desireWidth, desireHeight);
        drawingContext.DrawRectangle(null, _DrawBorderPen, rect);
    }

    /// <summary>
    /// Same strip layout as drowCutLineBorder with light strips on the top and left and dark strips
    /// on the right and bottom, so the shading is reversed.
    /// </summary>
    private void drowBebelLineBorder(DrawingContext drawingContext, double desireWidth, double desireHeight)
    {
        var penDark = new Pen(Brushes.DarkGray, 1);
        var penLight = new Pen(Brushes.GhostWhite, 1);
        var desDarkGray = new SolidColorBrush(System.Windows.Media.Colors.DarkGray);
        var desGhostWhite = new SolidColorBrush(System.Windows.Media.Colors.GhostWhite);

        var thickness = 5;
        var geometryN = getGeometryN(desireWidth, desireHeight, thickness);
        var geometryW = getGeometryW(desireWidth, desireHeight, thickness);
        var geometryE = getGeometryE(desireWidth, desireHeight, thickness);
        var geometryS = getGeometryS(desireWidth, desireHeight, thickness);

        drawingContext.DrawGeometry(desGhostWhite, penLight, geometryN);
        drawingContext.DrawGeometry(desGhostWhite, penLight, geometryW);
        drawingContext.DrawGeometry(desDarkGray, penDark, geometryE);
        drawingContext.DrawGeometry(desDarkGray, penDark, geometryS);

        var rect = GetDrawRect(desireWidth, desireHeight);
        drawingContext.DrawRectangle(null, _DrawBorderPen, rect);
    }

    /// <summary>
    /// In path markup the pairs after M are joined by implicit line segments, and the open figure
    /// is closed when filled. For a width of 100 the data is "M 0,0 100,0 95,5 5,5", a trapezoid
    /// along the top edge. Invariant formatting keeps '.' as the decimal point, because the comma
    /// separates coordinates.
    /// </summary>
    private System.Windows.Media.Geometry getGeometryN(double desireWidth, double desireHeight, int thickness)
    {
        var nDatas = new string[]{
                 "0,0"
                ,string.Format(CultureInfo.InvariantCulture, "{0},0",desireWidth)
                ,string.Format(CultureInfo.InvariantCulture, "{0},{1}",desireWidth-thickness,thickness)
                ,string.Format("{0},{1}",thickness,thickness)
            };
        return Geometry.Parse("M " + string.Join(" ", nDatas));
    }

    /// <summary>
    /// Left strip with corners (0,0), (0,h), (t,h-t) and (t,t), meeting the top and bottom strips
    /// along diagonals.
    /// </summary>
    private System.Windows.Media.Geometry getGeometryW(double desireWidth, double desireHeight, int thickness)
    {
        var nDatas = new string[]{
                 "0,0"
                ,string.Format(CultureInfo.InvariantCulture, "0,{0}",desireHeight)
                ,string.Format(CultureInfo.InvariantCulture, "{0},{1}",thickness,desireHeight-thickness)
                , string.Format("{0},{1}",thickness,thickness)
            };
        return Geometry.Parse("M " + string.Join(" ", nDatas));
    }

    /// <summary>
    /// Right strip with corners (w,0), (w-t,t), (w-t,h-t) and (w,h).
    /// </summary>
    private System.Windows.Media.Geometry getGeometryE(double desireWidth, double desireHeight, int thickness)
    {
        var nDatas = new string[]{
                 string.Format(CultureInfo.InvariantCulture, "{0},0",desireWidth)
                ,string.Format(CultureInfo.InvariantCulture, "{0},{1}",desireWidth-thickness,thickness)
                ,string.Format(CultureInfo.InvariantCulture, "{0},{1}",desireWidth-thickness,desireHeight-thickness)
                ,string.Format(CultureInfo.InvariantCulture, "{0},{1}",desireWidth,desireHeight)
            };
        return Geometry.Parse("M " + string.Join(" ", nDatas));
    }

    /// <summary>
    /// Bottom strip with corners (w,h), (w-t,h-t), (t,h-t) and (0,h), closing the frame with the
    /// other three strips.
    /// </summary>
    private System.Windows.Media.Geometry getGeometryS(double desireWidth, double desireHeight, int thickness)
    {
        var nDatas = new string[]{
                 string.Format(CultureInfo.InvariantCulture, "{0},{1}",desireWidth,desireHeight)
                ,string.Format(CultureInfo.InvariantCulture, "{0},{1}",desireWidth-thickness,desireHeight-thickness)
                ,string.Format(CultureInfo.InvariantCulture, "{0},{1}",thickness,desireHeight-thickness)
                , string.Format(CultureInfo.InvariantCulture, "0,{0}", desireHeight)
            };
        return Geometry.Parse("M " + string.Join(" ", nDatas));
    }
}
