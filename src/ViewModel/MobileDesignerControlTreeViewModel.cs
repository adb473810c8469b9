/*
 * Backs the mobile layout control tree view. The root is read from the shared view connector, and
 * a tree selection is forwarded to CommonDataManager. Moves and name lookups go through
 * MobileLayoutDataManager. MoveNode works out a target parent and index for the direction, asks
 * the data manager to move the node, and redraws the preview only if the node actually landed
 * there.
 */
using System.Linq;
using CYBETO.FormDesigner.Model;
using CYBETO.FormDesigner.Properties;
using CYBETO.FormDesigner.ViewModel.Manager;
using static CYBETO.FormDesigner.Common.Const.CommonConstants;

namespace CYBETO.FormDesigner.ViewModel
{
    /// <summary>
    /// モバイルレイアウトのコントロールツリーのViewModel
    /// </summary>
    public class MobileDesignerControlTreeViewModel : NotificationPropertyBase
    {
        #region プロパティ

        /// <summary>
        /// ツリーのルートノード(モバイルレイアウトのツリー)
        /// </summary>
        public MobileLayoutControlTreeNode RootTreeNode
        {
            // Read on each access rather than cached, so it reflects whatever root the view
            // connector currently holds.
            get { return CommonDataManager.Instance.ViewConnector.MobileLayoutTreeRoot; }
        }

        #endregion

        #region メソッド

        /// <summary>
        /// ツリーで選択したノードをプレビューでも選択する
        /// </summary>
        /// <param name="dataContext">ツリーアイテムのデータ(ノード)</param>
        /// <param name="isKeyDownControl">Ctrlキー押下中(追加選択)か</param>
        public void UpdateSelectedControls(object dataContext, bool isKeyDownControl)
        {
            // Data contexts that are not tree nodes are ignored.
            var node = dataContext as MobileLayoutControlTreeNode;
            if (node != null)
            {
                CommonDataManager.Instance.UpdateSelectedMobileLayoutControls(node, isKeyDownControl);
            }
        }

        /// <summary>
        /// ルートの最後のノード(その下へのドロップが最後尾への移動になる)か
        /// </summary>
        /// <param name="node">ノード</param>
        /// <returns>最後のノードならtrue</returns>
        public bool IsLastNodeOnGroup(MobileLayoutControlTreeNode node)
        {
            // Only a direct child of the root qualifies; the last node inside a group returns
            // false.
            return node != null && node.ParentNode == RootTreeNode && RootTreeNode.ControlTreeNodes.LastOrDefault() == node;
        }

        /// <summary>
        /// ノードを移動する(上下:兄弟と入れ替え、右:直前のグループの末尾へ、左:グループの外(グループの直後)へ)
        /// </summary>
        /// <param name="node">移動するノード</param>
        /// <param name="direction">移動方向</param>
        /// <returns>移動した場合はtrue</returns>
        public bool MoveNode(MobileLayoutControlTreeNode node, ControlMoveToDirection direction)
        {
            MobileLayoutControlTreeNode parent = node?.ParentNode;
            if (parent == null)
            {
                return false;
            }

            int index = parent.ControlTreeNodes.IndexOf(node);
            MobileLayoutControlTreeNode destParent = parent;
            int destIndex;
            switch (direction)
            {
                case ControlMoveToDirection.Up:
                    // For the first child this gives -1, which is rejected below.
                    destIndex = index - 1;
                    break;
                case ControlMoveToDirection.Down:
                    // For the last child -1 is used, so it is rejected in the same way as moving
                    // the first child up.
                    destIndex = index + 1 < parent.ControlTreeNodes.Count ? index + 1 : -1;
                    break;
                case ControlMoveToDirection.Right:
                    // Right needs the previous sibling to be a group; the node is appended at its
                    // end. For example, a node at index 2 goes to the end of the group at index 1.
                    destParent = index > 0 ? parent.ControlTreeNodes[index - 1] as MobileLayoutControlTreeNode : null;
                    if (destParent == null || destParent.NodeType != MobileLayoutControlTreeNodeTypes.Group)
                    {
                        return false;
                    }
                    destIndex = destParent.ControlTreeNodes.Count;
                    break;
                default:
                    // Left, and any other direction, moves the node to the grandparent, right
                    // after its current parent. A node at the root has no grandparent and returns
                    // false. For example, a parent at index 3 gives destIndex 4.
                    destParent = parent.ParentNode;
                    if (destParent == null)
                    {
                        return false;
                    }
                    destIndex = destParent.ControlTreeNodes.IndexOf(parent) + 1;
                    break;
            }
            if (destIndex < 0)
            {
                return false;
            }

            MobileLayoutDataManager.Instance.MoveNode(node, destParent, destIndex);
            // The result is checked against the requested parent and index. If they differ, false
            // is returned and the preview is not redrawn.
            if (node.ParentNode != destParent || destParent.ControlTreeNodes.IndexOf(node) != destIndex)
            {
                return false;
            }
            MobileLayoutDataManager.Instance.NotifyRedrawPreview();
            return true;
        }

        /// <summary>
        /// 追加するグループ・テキストの名前を自動生成する(基本名+未使用の連番)
        /// </summary>
        /// <param name="nodeType">ノードの種類</param>
        /// <returns>名前</returns>
        public string GetAutoGenerationName(MobileLayoutControlTreeNodeTypes nodeType)
        {
            string baseName = nodeType == MobileLayoutControlTreeNodeTypes.Group ? Resources.BaseGroupName : Resources.BaseTextName;
            // Names are gathered from every node under the root, whether it is a group or a text.
            var usedNames = MobileLayoutDataManager.Instance.GetAllTreeNodes(RootTreeNode).Select(x => x.FieldNameText).ToList();
            int number = 1;
            // Searches upward from 1 for the lowest unused number. If base1 and base2 are used,
            // base3 is returned; if only base2 is used, base1 is returned.
            while (usedNames.Contains(baseName + number))
            {
                number++;
            }
            return baseName + number;
        }

        #endregion
    }
}
