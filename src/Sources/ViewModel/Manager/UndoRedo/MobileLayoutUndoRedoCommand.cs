/*
 * Records one move of a mobile-layout tree node as references to the node plus its old and new
 * parent and child index, and replays that move on demand. Redo moves the node to the new position
 * and Undo moves it back to the old one. Both then run the same steps in the same order: renumber
 * the whole tree, redraw the preview and select the moved node.
 */
using CYBETO.FormDesigner.Model;
using CYBETO.FormDesigner.ViewModel.Manager;
using CYBETO.FormDesigner.ViewModel.Manager.UndoRedo;

namespace CYBETO.FormDesigner.Sources.ViewModel.Manager.UndoRedo
{
    /// <summary>
    /// モバイルレイアウト用Undo/Redo処理
    /// </summary>
    internal class MobileLayoutUndoRedoCommand : IUndoRedoCommand
    {
        // 移動先親ノード
        private MobileLayoutControlTreeNode _newParentNode;
        // 移動先Index
        private int _newIndex;
        // 移動元親ノード
        private MobileLayoutControlTreeNode _oldParentNode;
        // 移動元Index
        private int _oldIndex;
        // 移動ノード
        private MobileLayoutControlTreeNode _moveNode;



        public MobileLayoutUndoRedoCommand(MobileLayoutControlTreeNode targetNode, MobileLayoutControlTreeNode newParentNode, int newIndex, MobileLayoutControlTreeNode oldParentNode, int oldIndex)
        {
            this._moveNode = targetNode;
            this._newParentNode = newParentNode;
            this._newIndex = newIndex;
            this._oldParentNode = oldParentNode;
            this._oldIndex = oldIndex;
        }

        public void Redo()
        {
            // 移動
            MobileLayoutDataManager.Instance.MoveNode(this._moveNode, this._newParentNode, this._newIndex);
            // Indexの再付与
            int index = 0;
            // The counter starts at 0 and is passed by ref, so numbering restarts from the tree
            // root after every move and continues through the whole walk.
            MobileLayoutDataManager.Instance.ReIndexTreeNodes(MobileLayoutDataManager.Instance.ViewConnector.MobileLayoutTreeRoot, ref index);
            MobileLayoutDataManager.Instance.NotifyRedrawPreview();
            // 移動ノードの枠線表示
            CommonDataManager.Instance.UpdateSelectedMobileLayoutControls(this._moveNode, false);
        }

        public void Undo()
        {
            // 移動
            MobileLayoutDataManager.Instance.MoveNode(this._moveNode, this._oldParentNode, this._oldIndex);
            // Indexの再付与
            int index = 0;
            MobileLayoutDataManager.Instance.ReIndexTreeNodes(MobileLayoutDataManager.Instance.ViewConnector.MobileLayoutTreeRoot, ref index);
            MobileLayoutDataManager.Instance.NotifyRedrawPreview();
            // 移動ノードの枠線表示
            CommonDataManager.Instance.UpdateSelectedMobileLayoutControls(this._moveNode, false);
        }

        /// <summary>
        /// The body is empty, so calling this on a move command has no effect.
        /// </summary>
        public void UpdateRelationView()
        {
        }
    }
}
