using System.Windows;

namespace CYBETO.FormDesigner.Sources.Common.Interface
{
    /// <summary>
    /// PDF displayの表示倍率を取得するインタフェース
    /// </summary>
    interface Iposition
    {
        /// <summary>
        /// 表示倍率
        /// </summary>
        float Magnification
        {
            // Magnification is a float, while every coordinate below is a double, so combining
            // them widens it to double.
            get;
            set;
        }

        /// <summary>
        /// ピクセル x
        /// </summary>
        double PixelSX
        {
            get;
            set;
        }

        /// <summary>
        /// ピクセル y
        /// </summary>
        double PixelSY
        {
            get;
            set;
        }

        /// <summary>
        /// ポイント x
        /// </summary>
        double PointSX
        {
            get;
            set;
        }

        /// <summary>
        /// ポイント y
        /// </summary>
        double PointSY
        {
            get;
            set;
        }

        /// <summary>
        /// 環境非依存の文字列の大きさ
        /// </summary>
        double ProfileWidth
        {
            // Widths and heights each come in a profile and an actual variant.
            get;
            set;
        }

        /// <summary>
        /// 実際のコントロールの大きさ
        /// </summary>
        double ActualWidth
        {
            get;
            set;
        }

        /// <summary>
        /// 環境非依存の文字列の大きさ
        /// </summary>
        double ProfileHeight
        {
            get;
            set;
        }

        /// <summary>
        /// 実際のコントロールの大きさ
        /// </summary>
        double ActualHeight
        {
            get;
            set;
        }

        /// <summary>
        /// ピクセル x
        /// </summary>
        void PixelSXWithControl(double x, FrameworkElement control);

        /// <summary>
        /// ピクセル y
        /// </summary>
        void PixelSYWithControl(double x, FrameworkElement control);

        /// <summary>
        /// ポイント x
        /// </summary>
        void PointSXWithControl(double x, FrameworkElement control);

        /// <summary>
        /// ポイント y
        /// </summary>
        void PointSYWithControl(double x, FrameworkElement control);

        /// <summary>
        /// 環境非依存の文字列の大きさ
        /// </summary>
        void WidthWithControl(double x, FrameworkElement control);

        /// <summary>
        /// 環境非依存の文字列の大きさ
        /// </summary>
        void HeightWithControl(double x, FrameworkElement control);
    }
}
