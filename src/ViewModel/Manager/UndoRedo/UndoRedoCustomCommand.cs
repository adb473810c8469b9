/*
 * Undo/redo entry whose undo and redo are two separate callbacks, each given the same optional
 * element. It remembers the tab that was current when it was created. UpdateRelationView returns
 * to that tab and clears the selection without restoring any.
 */
using CYBETO.FormDesigner.ViewModel.Manager.UndoRedo;
using System;
using System.Windows;
using System.Windows.Controls;

namespace CYBETO.FormDesigner.ViewModel.Manager.UndoRedo
{
    public class UndoRedoCustomCommand : IUndoRedoCommand
    {
        private Action<FrameworkElement> _UndoAction;
        private Action<FrameworkElement> _RedoAction;
        private FrameworkElement _ControlArg;
        private TabItem _CurrentTabItem;

        public UndoRedoCustomCommand(Action<FrameworkElement> undoAction, Action<FrameworkElement> redoAction, FrameworkElement controlArg = null)
        {
            this._UndoAction = undoAction;
            this._RedoAction = redoAction;
            // controlArg may be null and is passed unchanged to both callbacks.
            this._ControlArg = controlArg;
            this._CurrentTabItem = CommonDataManager.Instance.ViewConnector.CurrentTabItem;
        }

        public void Undo()
        {
            this._UndoAction(this._ControlArg);
        }

        public void Redo()
        {
            this._RedoAction(this._ControlArg);
        }

        public void UpdateRelationView()
        {
            if (this._CurrentTabItem != null)
            {
                CommonDataManager.Instance.ViewConnector.CurrentTabItem = this._CurrentTabItem;
                this._CurrentTabItem.IsSelected = true;
            }
            CommonDataManager.Instance.ClearSelectedControls();
        }
    }
}
