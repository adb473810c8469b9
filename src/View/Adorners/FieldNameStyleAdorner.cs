/*
 * Draws a navy box over the adorned control showing the field name from the control's
 * XMLCommonProfile data context, centred and shortened with an ellipsis to fit. It caches a draw
 * delegate that OnRender invokes, and it rebuilds that delegate and redraws when the profile
 * raises DisplayFieldName. Mouse events raised on the adorner are re-raised on the adorned
 * element.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Documents;
using CYBETO.FormDesigner.Common.Const;
using CYBETO.FormDesigner.Model.InputFormProfiles;
using CYBETO.FormDesigner.Model.InputFormProfiles.Common;

namespace CYBETO.FormDesigner.View.Adorners
{
    public class FieldNameStyleAdorner : Adorner
    {
        /// <summary>
        /// No children are ever added here, so VisualChildrenCount is zero and all drawing happens
        /// in OnRender.
        /// </summary>
        VisualCollection _VisualChilderns = null;
        Action<DrawingContext> _DrawFieldNameBoxAction = null;

        Pen _DrawBorderPen;

        /// <summary>
        /// ビジュアル要素の数を返却する
        /// </summary>
        protected override int VisualChildrenCount
        {
            get
            {
                return this._VisualChilderns.Count;
            }
        }

        /// <summary>
        /// 指定されたインデックスの位置にあるビジュアル要素を返却する
        /// </summary>
        /// <param name="index">インデックス</param>
        protected override Visual GetVisualChild(int index)
        
{
            return this._VisualChilderns[index];
        }

        private XMLCommonProfile _Xml { get; }

        public bool IsVisibleBorder { get; set; } = true;

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="element">装飾する要素</param>
        public FieldNameStyleAdorner(UIElement element):base(element)
        {
            this._VisualChilderns = new VisualCollection(this);
            this.Name = CommonConstants.ControlFieldName;
            this.IsHitTestVisible = false;

            FrameworkElement fe = element as FrameworkElement;
            _Xml = fe?.DataContext as XMLCommonProfile;

            if (_Xml != null)
            {
                // PropertyChangedEventManager holds the handler weakly, so the profile does not
                // keep this adorner alive. Only DisplayFieldName changes are delivered.
                PropertyChangedEventManager.AddHandler(_Xml, TextboxPropertyChanged, "DisplayFieldName");

                // Copied once at construction, so later changes on the profile are not picked up.
                this.IsVisibleBorder = _Xml.IsVisibleBorder;
            }

            this._DrawFieldNameBoxAction = this.GetFieldNameBoxAction();

            //マウスの移動などを通知
            this.MouseEnter += this.RaiseBorderStyleAdornerMouseEvent;
            this.MouseLeave += this.RaiseBorderStyleAdornerMouseEvent;
            this.PreviewMouseMove += this.RaiseBorderStyleAdornerMouseEvent;
            this.PreviewMouseLeftButtonUp += this.RaiseBorderStyleAdornerMouseButtonEvent;
            this.PreviewMouseLeftButtonDown += this.RaiseBorderStyleAdornerMouseButtonEvent;
            this.PreviewMouseRightButtonDown += this.RaiseBorderStyleAdornerMouseButtonEvent;
        }
        #endregion

        private void TextboxPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "DisplayFieldName")
            {               
                this._DrawFieldNameBoxAction = this.GetFieldNameBoxAction();
                this.InvalidateVisual();
            }           
        }

        private Action<DrawingContext> GetFieldNameBoxAction()
        {
            return drowFieldNameBox;
        }
        /// <summary>
        /// 再描画処理
        /// </summary>
        /// <param name="drawingContext"></param>
        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            this._DrawFieldNameBoxAction.Invoke(drawingContext);
        }

        void drowFieldNameBox(DrawingContext drawingContext)
        {
            if (_Xml == null) return;
            // Radio choices always show DisplayFieldName. Other fields show NewFieldName unless it
            // equals string.Empty.
            var formattedText = new FormattedText(strTrimming(_Xml is XMLRadioChoice? _Xml.DisplayFieldName:((_Xml.NewFieldName == string.Empty) ? _Xml.DisplayFieldName  :_Xml.NewFieldName)), 
                CultureInfo.GetCultureInfo("ja-JP"),
                FlowDirection.LeftToRight,
                new Typeface("Meiryo UI"),
                10,
                Brushes.White);
            // The box is never wider than the adorner. For example, with a width of 100 and text
            // 60 wide, the box is 60 wide and sits at left 20; with text 140 wide, the box is 100
            // wide at left 0.
            double textBoxWidth = DesiredSize.Width < formattedText.Width ? DesiredSize.Width : formattedText.Width;
            formattedText.MaxTextWidth = textBoxWidth;

            double textBoxLeft =DesiredSize.Width < formattedText.Width? 0: (DesiredSize.Width - formattedText.Width) / 2;
            // Centres the text vertically; the rectangle uses the same origin, so the text sits on
            // the box.
            var pointText = new Point(textBoxLeft, (DesiredSize.Height - formattedText.Height) / 2);

            var rect= new Rect(pointText, new Size(textBoxWidth, formattedText.Height));

            drawingContext.DrawRectangle(Brushes.Navy, _DrawBorderPen, rect);
            drawingContext.DrawText(formattedText, pointText);                   
        }

        /// <summary>
        /// Drops one character at a time and measures the text with "…" appended. It stops once the
        /// result fits or two characters remain. For "ABCDE", if "ABC…" fits, the result is "ABC…";
        /// if even "AB…" is too wide, the result is "A…".
        /// </summary>
        string strTrimming(string targetString)
        {
            var  formattedText = new FormattedText(targetString,
                  CultureInfo.GetCultureInfo("ja-JP"),
                  FlowDirection.LeftToRight,
                  new Typeface("Meiryo UI"),
                  10,
                  Brushes.White);
            formattedText.Trimming = TextTrimming.CharacterEllipsis;

            if (DesiredSize.Width < formattedText.Width)
            {
                while (targetString.Length > 2)
                {
                    targetString = targetString.Substring(0, targetString.Length - 1);
                    formattedText = new FormattedText(targetString + "…",
                        CultureInfo.GetCultureInfo("ja-JP"),
                        FlowDirection.LeftToRight,
                        new Typeface("Meiryo UI"),
                        10,
                        Brushes.White);

                    if (formattedText.Width < DesiredSize.Width || targetString.Length == 2)
                        break;
                }

                // The last candidate is used as is when it fits; otherwise one more character is
                // dropped. A too-wide one-character string is returned unchanged. A two-character
                // string skips the loop and becomes its first character plus "…".
                if (targetString.Length > 1)
                { 
                       targetString = (formattedText.Width < DesiredSize.Width ? targetString : targetString.Substring(0, targetString.Length - 1)) + "…";
                 }    

        }
           return targetString;
        }

        /// <summary>
        /// マウス関連イベントを親要素に通知する
        /// </summary>  
        /// <param name="sender">送信元</param>
        /// <param name="e">マウスイベントの引数</param>
        private void RaiseBorderStyleAdornerMouseEvent(object sender, MouseEventArgs e)
        {
            // Re-raising the same event object on the adorned element lets that element's handlers
            // react as if the element itself had been hit.
            this.AdornedElement.RaiseEvent(e);
        }

        /// <summary>
        /// マウス関連イベントを親要素に通知する
        /// </summary>  
        /// <param name="sender">送信元</param>
        /// <param name="e">マウスボタンイベントの引数</param>
        private void RaiseBorderStyleAdornerMouseButtonEvent(object sender, MouseButtonEventArgs e)
        {            
            this.AdornedElement.RaiseEvent(e);
        }
    }
}
