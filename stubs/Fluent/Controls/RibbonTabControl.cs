// Stand-in for the Fluent.Ribbon control library, written for SPFormDesigner (not the vendor's code).
// Fluent.Ribbon の代用品（本プロジェクト用に作成）

using System.Windows;
using System.Windows.Controls;

namespace Fluent
{
    /// <summary>
    /// リボンのタブコントロール（<see cref="Ribbon"/> が内部に持つ）
    /// </summary>
    /// <remarks>
    /// 上段にアプリケーションメニューとタブ見出し、下段に選択タブのグループを表示する。
    /// </remarks>
    public class RibbonTabControl : TabControl
    {
        #region Constructor

        /// <summary>
        /// 静的コンストラクタ（既定スタイルの登録）
        /// </summary>
        static RibbonTabControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RibbonTabControl), new FrameworkPropertyMetadata(typeof(RibbonTabControl)));
        }

        #endregion

        #region Menu

        /// <summary>
        /// タブ見出しの左端に表示するメニュー（<see cref="Ribbon.Menu"/> から設定される。論理上の親は <see cref="Ribbon"/>）
        /// </summary>
        public static readonly DependencyProperty MenuProperty =
            DependencyProperty.Register("Menu", typeof(object), typeof(RibbonTabControl), new PropertyMetadata(null));

        /// <summary>
        /// タブ見出しの左端に表示するメニュー
        /// </summary>
        public object Menu
        {
            get { return GetValue(MenuProperty); }
            set { SetValue(MenuProperty, value); }
        }

        #endregion
    }
}
