// Stand-in for the Fluent.Ribbon control library, written for SPFormDesigner (not the vendor's code).
// Fluent.Ribbon の代用品（本プロジェクト用に作成）

using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Fluent
{
    /// <summary>
    /// ドロップダウン（<see cref="DropDownButton"/> / <see cref="ApplicationMenu"/>）の項目
    /// </summary>
    /// <remarks>
    /// WPF の MenuItem に、押下時に持ち主のドロップダウンを閉じる処理を加えたもの。
    /// キーチップは添付プロパティ <see cref="KeyTip.KeysProperty"/> で指定し、項目の右端（InputGestureText）に表示する。
    /// </remarks>
    public class MenuItem : System.Windows.Controls.MenuItem
    {
        #region Constructor

        /// <summary>
        /// コンストラクタ（キーチップを InputGestureText に表示する）
        /// </summary>
        public MenuItem()
        {
            this.SetBinding(InputGestureTextProperty, new Binding { Path = new PropertyPath(KeyTip.KeysProperty), RelativeSource = RelativeSource.Self });
        }

        #endregion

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
