/*
 * Draws a tab-order number as white text on a black box near the top-left of an adorned element,
 * and repaints whenever the element's profile data context reports a property change. The
 * constructor stores the number, subscribes weakly to the profile and routes mouse-button presses
 * to the adorned element. OnRender builds the label each time it runs, so a new TabOrderNumber
 * only shows after the next render.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using CYBETO.FormDesigner.Model.InputFormProfiles;
using System.ComponentModel;
using CYBETO.FormDesigner.Common.Const;
using System.Windows.Input;

namespace CYBETO.FormDesigner.Sources.View.Extension
{
    /// <summary>
    /// タブ順序表示用のAdorner
    /// </summary>
    public class TabOrderRectengleAdorner : Adorner
    {
        #region メンバー変数
        /// <summary>矩形の範囲</summary>
        private Point point = new Point(0.0, 0.0);
        /// <summary>表示用visual</summary>
        private VisualCollection _VisualChilderns;
        /// <summary>Pen</summary>
        private Pen _DrawBorderPen;
        #endregion

        #region Public Property
        /// <summary>XML Profile</summary>
        private XMLCommonProfile _Xml { get; }

        /// <summary>
        /// タブ順序の番号を取得、設定
        /// </summary>
        public double TabOrderNumber
        {
            get;
            set;
        }
        #endregion

        #region 抽象メソッドの実装
        /// <summary>
        /// View Children Count
        /// </summary>
        protected override int VisualChildrenCount
        {
            get { return _VisualChilderns.Count; }
        }
        /// <summary>
        /// Get Child
        /// </summary>
        /// <returns></returns>
        protected override Visual GetVisualChild(int index)
        {
            return _VisualChilderns[index];
        }
        #endregion
       
        #region Constructor
        /// <summary>
        /// コンストラクター
        /// </summary>
        public TabOrderRectengleAdorner(UIElement element, double tabOrderNumber)
            :base(element)
        {
            _VisualChilderns = new VisualCollection(this);
            this.TabOrderNumber = tabOrderNumber;
            // With hit testing off, mouse input over the label goes to the elements beneath the
            // adorner instead of being caught by it.
            this.IsHitTestVisible = false;

            FrameworkElement frameworkElement = element as FrameworkElement;

            // The profile comes from the adorned element's DataContext; when that is not an
            // XMLCommonProfile, _Xml stays null and no repaint subscription is made.
            _Xml = frameworkElement.DataContext as XMLCommonProfile;
            if (_Xml != null)
            {
                // PropertyChangedEventManager holds the handler weakly, so the profile does not
                // keep this adorner alive, and the empty property name subscribes to changes of
                // every property.
                PropertyChangedEventManager.AddHandler(_Xml, _Xml_PropertyChanged, string.Empty);
            }

            this.Name = CommonConstants.ControlTabOrderAdorner;

            this.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(TabOrderRectengleAdorner_PreviewMouseLeftButtonDown);
            // The left and right button preview events both go to the same handler, which
            // re-raises them on the adorned element.
            this.PreviewMouseRightButtonDown += new MouseButtonEventHandler(TabOrderRectengleAdorner_PreviewMouseLeftButtonDown);
        }



        /// <summary>
        /// Adorner上のマウスボタン押下イベント
        /// 上位階層にイベントを投げる
        /// </summary>
        private void TabOrderRectengleAdorner_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Re-raising the same event args on AdornedElement lets handlers attached to the
            // element see presses that land on the label.
            this.AdornedElement.RaiseEvent(e);
        }
        #endregion

        #region private Method
        /// <summary>
        /// XML属性が更新されたときに、再度描画を実行する。
        /// </summary>
        private void _Xml_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.InvalidateVisual();
        }

        /// <summary>
        /// Draw Number
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {

            FormattedText formattedText = new FormattedText(TabOrderNumber.ToString(), System.Globalization.CultureInfo.GetCultureInfo("en-us"),
                                            FlowDirection.LeftToRight, new Typeface("MS UI Gothic"), 15, Brushes.White);


            // The label width is the smaller of the DesiredSize width and the text width, and both
            // the wrap width and the box use twice that. For example, TabOrderNumber 3.0 prints as
            // "3"; with a text width of 8 and a DesiredSize width of 100, the box is 16 wide with
            // the digit centered in it.
            double tabOrderLableWidth = this.DesiredSize.Width < formattedText.Width ? this.DesiredSize.Width : formattedText.Width;

            formattedText.MaxTextWidth = tabOrderLableWidth * 2;

            formattedText.TextAlignment = TextAlignment.Center;

            // The box and the text share the origin (4, 0), so the text's top-left lines up with
            // the box.
            point = new Point(4, 0);

            Rect rect = new Rect(point, new Size(tabOrderLableWidth * 2, formattedText.Height));
            
            drawingContext.DrawRectangle(Brushes.Black, this._DrawBorderPen, rect);

            drawingContext.DrawText(formattedText, point);
        }
        #endregion
    }

}
