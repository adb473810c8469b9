/*
 * Undo/redo entry for one change to an ObservableCollection, built from the
 * NotifyCollectionChangedEventArgs that reported it. The constructor picks a pair of inverse
 * actions by change kind and keeps the items and indexes they need. Add and remove swap inserting
 * and removing, move swaps the two indexes, and replace writes back the old or new item. It also
 * captures the current tab and selected controls, which UpdateRelationView restores.
 */
using CYBETO.FormDesigner.ViewModel.Manager.UndoRedo;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace CYBETO.FormDesigner.ViewModel.Manager.UndoRedo
{
    public class UndoRedoListItemCommand<T> : IUndoRedoCommand
    {
        private ObservableCollection<T> _TargetList;
        private IList _Items;
        private int _ItemsIndex;
        private Action _UndoAction;
        private Action _RedoAction;
        private List<FrameworkElement> _SelectedControls;
        private TabItem _CurrentTabItem;
        private int _NewStartingIndex;
        private int _OldStartingIndex;
        private IList _NewItems;
        private IList _OldItems;

        /// <summary>
        /// eventArgs must describe a change already applied to targetList, since Undo reverses it
        /// from that state.
        /// </summary>
        public UndoRedoListItemCommand(ObservableCollection<T> targetList, NotifyCollectionChangedEventArgs eventArgs)
        {
            this._TargetList = targetList;
            switch (eventArgs.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    this._UndoAction = new Action(RemoveItem);
                    this._RedoAction = new Action(AddItem);
                    this._Items = eventArgs.NewItems;
                    this._ItemsIndex = eventArgs.NewStartingIndex;
                    break;
                case NotifyCollectionChangedAction.Move:
                    this._NewStartingIndex = eventArgs.NewStartingIndex;
                    this._OldStartingIndex = eventArgs.OldStartingIndex;
                    this._UndoAction = new Action(NewIndexToOldIndex);
                    this._RedoAction = new Action(OldIndexToNewIndex);
                    break;
                case NotifyCollectionChangedAction.Replace:
                    this._NewStartingIndex = eventArgs.NewStartingIndex;
                    this._NewItems = eventArgs.NewItems;
                    this._OldItems = eventArgs.OldItems;
                    this._UndoAction = new Action(ReplaceToOldItem);
                    this._RedoAction = new Action(ReplaceToNewItem);
                    break;
                // Remove and every other kind, including Reset, are handled as a removal of
                // OldItems at OldStartingIndex. For Reset, OldItems is null, so both actions do
                // nothing.
                case NotifyCollectionChangedAction.Remove:
                default:
                    this._UndoAction = new Action(AddItem);
                    this._RedoAction = new Action(RemoveItem);
                    this._Items = eventArgs.OldItems;
                    this._ItemsIndex = eventArgs.OldStartingIndex;
                    break;
            }

            this._CurrentTabItem = CommonDataManager.Instance.ViewConnector.CurrentTabItem;
            this._SelectedControls = new List<FrameworkElement>();
            // Every selected control is copied here, unlike in UndoRedoCommand, which filters out
            // radio choices with an empty DisplayValue.
            foreach (var control in CommonDataManager.Instance.ReadOnlySelectedControls)
            {
                this._SelectedControls.Add(control);                
            }
        }

        private void AddItem()
        {
            if (_TargetList == null || _Items == null) { return; }

            // Items are inserted one after another from the recorded index, keeping their order.
            // Null items are skipped and do not advance the index. Example: items [x, y] at index
            // 2 put x at 2 and y at 3.
            int index = _ItemsIndex;
            foreach(T item in _Items)
            {
                if (item != null)
                {
                    _TargetList.Insert(index++, item);
                }
            }
        }

        /// <summary>
        /// Undo of a move takes the item back from its new index to its old one; OldIndexToNewIndex
        /// does the reverse for Redo.
        /// </summary>
        private void NewIndexToOldIndex()
        {
            this.MoveItem(this._NewStartingIndex, this._OldStartingIndex);
        }

        private void OldIndexToNewIndex()
        {
            this.MoveItem(this._OldStartingIndex, this._NewStartingIndex);
        }

        private void MoveItem(int index, int movedIndex)
        {
            this._TargetList.Move(index, movedIndex);
        }

        private void ReplaceToNewItem()
        {
            this.ReplaceItem(this._NewItems);
        }

        private void ReplaceToOldItem()
        {
            this.ReplaceItem(this._OldItems);
        }

        private void ReplaceItem(IList raplaceItem)
        {
            if (this._TargetList == null || this._TargetList.Count <= 0 || raplaceItem == null || raplaceItem.Count <= 0)
            {
                return;
            }

            // Only the first item of the chosen list is written, always at NewStartingIndex. An
            // empty target list or empty item list changes nothing.
            this._TargetList[this._NewStartingIndex] = (T)raplaceItem[0];
        }

        private void RemoveItem()
        {
            if (_TargetList == null || _Items == null) { return; }

            // Each item is removed by value, and Remove drops the first equal occurrence, which
            // need not be the one at the recorded index.
            foreach (T item in _Items)
            {
                if (item != null)
                {
                    _TargetList.Remove(item);
                }
            }
        }

        public void Undo()
        {
            this._UndoAction();
        }

        public void Redo()
        {
            this._RedoAction();
        }

        /// <summary>
        /// Restores the saved tab, then replaces the selection with the controls that were selected
        /// when the change was recorded.
        /// </summary>
        public void UpdateRelationView()
        {
            if (this._CurrentTabItem != null)
            {
                CommonDataManager.Instance.ViewConnector.CurrentTabItem = this._CurrentTabItem;
                this._CurrentTabItem.IsSelected = true;
            }
            CommonDataManager.Instance.ClearSelectedControls();
            foreach (var selectedControl in this._SelectedControls)
            {
                CommonDataManager.Instance.UpdateSelectedControls(selectedControl, true);
            }
        }
    }
}
