/*
 * An undo/redo entry for the mobile-layout tree whose actual change is supplied as two delegates.
 * Undo and Redo each run one of them with the stored target node, parent, index and related nodes,
 * then renumber the whole tree, redraw the preview and reselect the target. Without event args,
 * both calls do nothing.
 */
using System;
using System.Linq;
using CYBETO.FormDesigner.Model;
using CYBETO.FormDesigner.ViewModel.Manager;
using CYBETO.FormDesigner.ViewModel.Manager.UndoRedo;

namespace CYBETO.FormDesigner.Sources.ViewModel.Manager.UndoRedo
{
    class MobileLayoutUndoRedoCustomCommand : IUndoRedoCommand
    {
        private MobileLayoutControlTreeNode _targetNode;

        /// <summary>
        /// Both delegates receive the target node, its parent node, an index and the related nodes,
        /// in that order.
        /// </summary>
        private Action<MobileLayoutControlTreeNode, MobileLayoutControlTreeNode, int, MobileLayoutControlTreeNode[]> _undoAction;

        private Action<MobileLayoutControlTreeNode, MobileLayoutControlTreeNode, int, MobileLayoutControlTreeNode[]> _redoAction;

        private MobileLayoutUndoRedoEventArgs _undoRedoArgs;

        public MobileLayoutUndoRedoCustomCommand(MobileLayoutControlTreeNode targetNode, Action<MobileLayoutControlTreeNode, MobileLayoutControlTreeNode, int, MobileLayoutControlTreeNode[]> undoAction, Action<MobileLayoutControlTreeNode, MobileLayoutControlTreeNode, int, MobileLayoutControlTreeNode[]> redoAction, MobileLayoutUndoRedoEventArgs undoRedoArgs)
        {
            _targetNode = targetNode;
            _undoAction = undoAction;
            _redoAction = redoAction;
            _undoRedoArgs = undoRedoArgs;
        }

        public void Redo()
        {
            if (this._undoRedoArgs != null) 
            {
                // Related nodes arrive ordered from the highest ControlTreePos down, or as null
                // when there are none.
                _redoAction?.Invoke(this._targetNode, this._undoRedoArgs.ParentNode, this._undoRedoArgs.Index, _undoRedoArgs.RelativeNodes?.OrderByDescending(x => x.ControlTreePos)?.ToArray());
                int index = 0;
                // Renumbering starts at 0 from the tree root and runs after the delegate, so the
                // numbers reflect the changed structure before the preview redraws.
                MobileLayoutDataManager.Instance.ReIndexTreeNodes(MobileLayoutDataManager.Instance.ViewConnector.MobileLayoutTreeRoot, ref index);
                MobileLayoutDataManager.Instance.NotifyRedrawPreview();
                RestoreSelectedState(_targetNode, _undoRedoArgs.RelativeNodes);
            }
        }

        private void RestoreSelectedState(MobileLayoutControlTreeNode targetNode, MobileLayoutControlTreeNode[] relativeNodes)
        {
            if (targetNode == null)
            {
                return;
            }

            // A target with no parent node leaves nothing selected. Otherwise the target becomes
            // the selection.
            if (targetNode.ParentNode == null)
            {
                CommonDataManager.Instance.ClearSelectedControls();
                return;
            }

            CommonDataManager.Instance.UpdateSelectedMobileLayoutControls(targetNode, false);
        }

        public void Undo()
        {
            if (this._undoRedoArgs != null) 
            {
                _undoAction?.Invoke(this._targetNode, this._undoRedoArgs.ParentNode, this._undoRedoArgs.Index, _undoRedoArgs.RelativeNodes?.OrderByDescending(x => x.ControlTreePos)?.ToArray());
                int index = 0;
                MobileLayoutDataManager.Instance.ReIndexTreeNodes(MobileLayoutDataManager.Instance.ViewConnector.MobileLayoutTreeRoot, ref index);
                MobileLayoutDataManager.Instance.NotifyRedrawPreview();
                RestoreSelectedState(_targetNode, _undoRedoArgs.RelativeNodes);
            }
        }

        /// <summary>
        /// There is no related view to refresh here, since the selection is already restored inside
        /// Undo and Redo.
        /// </summary>
        public void UpdateRelationView()
        {
        }
    }
}
