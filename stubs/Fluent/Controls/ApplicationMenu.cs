// Stand-in for the Fluent.Ribbon control library, written for SPFormDesigner (not the vendor's code).
// Fluent.Ribbon の代用品（本プロジェクト用に作成）

using System.Windows;

namespace Fluent
{
    /// <summary>
    /// リボン左端の「ファイル」メニュー（<see cref="Ribbon.Menu"/> に置くドロップダウン）
    /// </summary>
    /// <remarks>
    /// 動作は <see cref="DropDownButton"/> と同じで、見た目（色）だけが異なる。
    /// </remarks>
    public class ApplicationMenu : DropDownButton
    {
        #region Constructor

        /// <summary>
        /// 静的コンストラクタ（既定スタイルの登録）
        /// </summary>
        static ApplicationMenu()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ApplicationMenu), new FrameworkPropertyMetadata(typeof(ApplicationMenu)));
        }

        #endregion
    }
}
