/*
 * Selects a mobile layout tree node's preview control and draws a selection border on it.
 * UpdateSelectedMobileLayoutControls passes the control to the shared selection update. Only if
 * the control is still selected afterwards does it redraw the border, using RemoveAdorner and then
 * RegistSelectedBorderAdornerLayer. The new border's first-item mark and resize handles follow the
 * resulting selection and the node's control type.
 */
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using CYBETO.FormDesigner.Model;
using static CYBETO.FormDesigner.Common.Const.CommonConstants;

namespace CYBETO.FormDesigner.ViewModel.Manager
{
    /// <summary>
    /// 共通データ管理クラス(モバイルレイアウトの選択と選択枠)
    /// </summary>
    public sealed partial class CommonDataManager
    {
        #region モバイルレイアウトの選択

        /// <summary>
        /// モバイルレイアウトのノードを選択する(プレビューのコントロールを選択中コントロールに入れ、種類に合った選択枠を付ける)
        /// </summary>
        /// <param name="node">選択するノード</param>
        /// <param name="isKeyDownControl">Ctrlキー押下中(追加選択)か</param>
        public void UpdateSelectedMobileLayoutControls(MobileLayoutControlTreeNode node, bool isKeyDownControl)
        {
            // A node without a preview control cannot be selected, so neither the selection nor
            // any border changes.
            if (node?.Control == null)
            {
                return;
            }

            UpdateSelectedControls(node.Control, isKeyDownControl);
            // With Ctrl held the update may have taken the control out of the selection; in that
            // case no border is drawn.
            if (ReadOnlySelectedControls.Contains(node.Control))
            {
                // The old border is removed first so that reselecting a control does not stack a
                // second border on it.
                RemoveAdorner(node.Control);
                if (!node.IsHidden)
                {
                    // A hidden node stays selected but gets no border; isFirst is true only when
                    // this control heads the selection.
                    RegistSelectedBorderAdornerLayer(node.Control, ReadOnlySelectedControls.First() == node.Control, node.GetControlType());
                }
            }
        }

        #endregion

        #region 選択枠

        /// <summary>
        /// プレビューのコントロールに選択枠を付ける
        /// </summary>
        /// <param name="control">対象コントロール</param>
        /// <param name="isFirst">選択中の先頭(基準)コントロールか</param>
        /// <param name="type">コントロールの状態(リサイズ可能ならハンドル付き)</param>
        public void RegistSelectedBorderAdornerLayer(FrameworkElement control, bool isFirst, SelectedMobileControlType type)
        {
            AdornerLayer layer = control == null ? null : AdornerLayer.GetAdornerLayer(control);
            // A null control, or one with no adorner layer above it in the visual tree, gets no
            // border.
            if (layer == null)
            {
                return;
            }
            // Resize handles are shown only when the type carries the Resizable flag; the full
            // type is also passed through.
            layer.Add(new SelectedBorderAdorner(control, type.HasFlag(SelectedMobileControlType.Resizable), isFirst, type));
        }

        /// <summary>
        /// コントロールの選択枠を外す
        /// </summary>
        /// <param name="control">対象コントロール</param>
        public void RemoveAdorner(FrameworkElement control)
        {
            if (control != null)
            {
                RemoveAdorners(control, nameof(SelectedBorderAdorner));
            }
        }

        #endregion
    }
}
