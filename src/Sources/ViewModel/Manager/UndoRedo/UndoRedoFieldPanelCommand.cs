/*
 * An undo/redo entry for moving one field within a field panel's node list. The constructor
 * records the two positions, the current tab and a copy of the selection. Undo and Redo move the
 * node back or forward, and UpdateRelationView restores the tab and selection captured at
 * construction.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using CYBETO.FormDesigner.ViewModel.Manager;
using CYBETO.FormDesigner.ViewModel.Manager.UndoRedo;
using CYBETO.FormDesigner.Model;

namespace CYBETO.FormDesigner.Sources.ViewModel.Manager.UndoRedo
{
    /// <summary>
    /// フィールドパネルのスタート位置を戻す・やり直すコマンドクラス
    /// </summary>
    /// <typeparam name="T">stringやFuncなど</typeparam>
    class UndoRedoFieldPanelCommand<T> : IUndoRedoCommand
    {
        protected ControlTreeNode _TargetList;
        private TabItem _CurrentTabItem;

        /// <summary>
        /// newIndex is where the field ended up and oldIndex is where it started. A move from 2 to
        /// 5 redoes as Move(2, 5) and undoes as Move(5, 2).
        /// </summary>
        private int _NewStartingIndex;
        private int _OldStartingIndex;

        private Action _UndoAction;
        private Action _RedoAction;

        private List<FrameworkElement> _SelectedControls;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="targetList"></param>
        /// <param name="newIndex"></param>
        /// <param name="oldIndex"></param>
        public UndoRedoFieldPanelCommand(ControlTreeNode targetList, int newIndex, int oldIndex)
        {
            this._TargetList = targetList;

            // Undo and Redo call through these delegates, which are fixed once here.
            this._UndoAction = NewIndexToOldIndex;
            this._RedoAction = OldIndexToNewIndex;

            _NewStartingIndex = newIndex;
            _OldStartingIndex = oldIndex;

            this._CurrentTabItem = CommonDataManager.Instance.ViewConnector.CurrentTabItem;
            this._SelectedControls = new List<FrameworkElement>();
            // The selection is copied into a new list, so later selection changes don't alter what
            // UpdateRelationView restores.
            foreach (var item in CommonDataManager.Instance.ReadOnlySelectedControls)
            {
                this._SelectedControls.Add(item);
            }
        }

        /// <summary>
        /// フィールドパネルの入れ替え前にもどす
        /// </summary>
        private void NewIndexToOldIndex()
        {
            this.MoveItem(_NewStartingIndex, _OldStartingIndex);

        }

        /// <summary>
        /// フィールドパネルの中を入れ替え
        /// </summary>
        /// <param name="index"></param>
        /// <param name="movedIndex"></param>
        protected virtual void MoveItem(int index, int movedIndex)
        {
            // Move on ObservableCollection raises a move notification, and field positions are
            // then updated from the new order. The method is virtual so a subclass can move
            // something else.
            _TargetList.ControlTreeNodes.Move(index, movedIndex);
            CommonDataManager.Instance.UpdateFieldPositionAfterChangeFieldPanel(_TargetList.ControlTreeNodes);
        }

        /// <summary>
        /// フィールドパネルの入れ替え後にもどす
        /// </summary>
        private void OldIndexToNewIndex()
        {
            this.MoveItem(_OldStartingIndex, _NewStartingIndex);
        }

        /// <summary>
        /// やり直し
        /// </summary>
        public void Redo()
        {
            _RedoAction();
        }

        /// <summary>
        /// 元に戻す
        /// </summary>
        public void Undo()
        {
            _UndoAction();
        }

        /// <summary>
        ///  関連Viewの表示を更新する
        /// </summary>
        public void UpdateRelationView()
        {
            if (_CurrentTabItem != null)
            {
                CommonDataManager.Instance.ViewConnector.CurrentTabItem = _CurrentTabItem;
                _CurrentTabItem.IsSelected = true;
            }
            // The current selection is cleared first so that only the captured controls end up
            // selected.
            CommonDataManager.Instance.ClearSelectedControls();
            foreach (var item in this._SelectedControls)
            {
                CommonDataManager.Instance.UpdateSelectedControls(item, true, 1);
            }
        }
    }
}
