// Stand-in for the Fluent.Ribbon control library, written for SPFormDesigner (not the vendor's code).
// Fluent.Ribbon の代用品（本プロジェクト用に作成）

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Fluent
{
    /// <summary>
    /// 色の一覧（<see cref="DropDownButton"/> に置く色見本のギャラリー）
    /// </summary>
    /// <remarks>
    /// 項目（ItemsSource）は <see cref="Color"/> の並び。色を押すと <see cref="SelectedColor"/> に設定し、
    /// 持ち主のドロップダウンを閉じる（選択は解除するので、同じ色を続けて選べる）。
    /// </remarks>
    public class ColorGallery : ListBox
    {
        #region Constructor

        /// <summary>
        /// 静的コンストラクタ（既定スタイルの登録）
        /// </summary>
        static ColorGallery()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ColorGallery), new FrameworkPropertyMetadata(typeof(ColorGallery)));
        }

        #endregion

        #region SelectedColor

        /// <summary>
        /// 選ばれた色
        /// </summary>
        public static readonly DependencyProperty SelectedColorProperty =
            DependencyProperty.Register("SelectedColor", typeof(Color?), typeof(ColorGallery),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// 選ばれた色
        /// </summary>
        public Color? SelectedColor
        {
            get { return (Color?)GetValue(SelectedColorProperty); }
            set { SetValue(SelectedColorProperty, value); }
        }

        #endregion

        #region Override

        /// <summary>
        /// 色が押された際の処理（色を設定してから持ち主のドロップダウンを閉じる）
        /// </summary>
        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            if (!(this.SelectedItem is Color))
            {
                return;
            }

            this.SelectedColor = (Color)this.SelectedItem;
            this.SelectedIndex = -1;

            DependencyObject owner = LogicalTreeHelper.GetParent(this);
            while (owner != null && !(owner is DropDownButton))
            {
                owner = LogicalTreeHelper.GetParent(owner);
            }

            if (owner != null)
            {
                ((DropDownButton)owner).IsDropDownOpen = false;
            }
        }

        #endregion
    }
}
