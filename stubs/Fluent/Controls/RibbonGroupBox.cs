// Stand-in for the Fluent.Ribbon control library, written for SPFormDesigner (not the vendor's code).
// Fluent.Ribbon の代用品（本プロジェクト用に作成）

using System.Windows;
using System.Windows.Controls;

namespace Fluent
{
    /// <summary>
    /// リボンのグループ（項目を横に並べ、下に見出し Header を表示する）
    /// </summary>
    public class RibbonGroupBox : HeaderedItemsControl
    {
        #region Constructor

        /// <summary>
        /// 静的コンストラクタ（既定スタイルの登録）
        /// </summary>
        static RibbonGroupBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RibbonGroupBox), new FrameworkPropertyMetadata(typeof(RibbonGroupBox)));
            FocusableProperty.OverrideMetadata(typeof(RibbonGroupBox), new FrameworkPropertyMetadata(false));
        }

        #endregion
    }
}
