// Stand-in for the Fluent.Ribbon control library, written for SPFormDesigner (not the vendor's code).
// Fluent.Ribbon の代用品（本プロジェクト用に作成）

using System.Windows.Controls;

namespace Fluent
{
    /// <summary>
    /// ドロップダウン（<see cref="DropDownButton"/> / <see cref="ApplicationMenu"/>）の項目
    /// </summary>
    /// <remarks>
    /// WPF の MenuItem に、押下時に持ち主のドロップダウンを閉じる処理を加えたもの。
    /// キーチップは添付プロパティ <see cref="KeyTip.KeysProperty"/> で指定する。
    /// </remarks>
    public class MenuItem : System.Windows.Controls.MenuItem
    {
        #region Override

        /// <summary>
        /// 押下時処理（持ち主のドロップダウンを閉じてからコマンドを実行する）
        /// </summary>
        protected override void OnClick()
        {
            if (!this.HasItems)
            {
                // サブメニューを辿って持ち主のドロップダウンを探す
                ItemsControl owner = ItemsControl.ItemsControlFromItemContainer(this);
                while (owner is System.Windows.Controls.MenuItem)
                {
                    ((System.Windows.Controls.MenuItem)owner).IsSubmenuOpen = false;
                    owner = ItemsControl.ItemsControlFromItemContainer(owner);
                }

                DropDownButton dropDownButton = owner as DropDownButton;
                if (dropDownButton != null)
                {
                    dropDownButton.IsDropDownOpen = false;
                }
            }

            base.OnClick();
        }

        #endregion
    }
}
