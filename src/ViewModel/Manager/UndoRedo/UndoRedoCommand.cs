/*
 * Undo/redo entry that replays one action against a target element, using a stored before argument
 * or after argument. The constructor captures the target (the given control or the manager's
 * SpecifiedControl), the current tab and the selected controls. Undo and Redo call the same action
 * with different arguments. UpdateRelationView restores the tab and selection saved at
 * construction.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using CYBETO.FormDesigner.ViewModel.Manager.UndoRedo;
using CYBETO.FormDesigner.Common;

namespace CYBETO.FormDesigner.ViewModel.Manager.UndoRedo
{
    /// <summary>
    /// 引数付きのUndoRedoCommandクラス
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class UndoRedoCommand<T> : IUndoRedoCommand
    {
        /// <summary>
        /// Called as action(argument, target element, isSpecified).
        /// </summary>
        private Action<T, FrameworkElement, bool> _Action;
        private T _UndoArg;
        private T _RedoArg;
        private bool _IsSpecifiedBefore;
        private List<FrameworkElement> _SelectedControls;
        private TabItem _CurrentTabItem;
        private FrameworkElement _TargetControl;

        public UndoRedoCommand(
            Action<T, FrameworkElement, bool> action,
            T undoArg,
            T redoArg,
            bool isSpecifiedBefore,
            FrameworkElement control = null)
        {
            this._Action = action;
            this._UndoArg = undoArg;
            this._RedoArg = redoArg;
            this._IsSpecifiedBefore = isSpecifiedBefore;
            // When no control is given, the manager's current SpecifiedControl is captured now, so
            // later changes to it do not affect this command.
            this._TargetControl = control != null ? control : UndoRedoManager.Instance.SpecifiedControl;

            this._CurrentTabItem = CommonDataManager.Instance.ViewConnector.CurrentTabItem;
            this._SelectedControls = new List<FrameworkElement>();
            foreach (var selectedControl in CommonDataManager.Instance.ReadOnlySelectedControls)
            {
                // Radio choices with an empty DisplayValue are left out of the saved selection.
                // Every other selected control is kept, including one with no profile.
                if (!((selectedControl?.DataContext as Model.InputFormProfiles.XMLCommonProfile) is Model.InputFormProfiles.XMLRadioChoice) ||
                    !string.IsNullOrEmpty((selectedControl?.DataContext as Model.InputFormProfiles.XMLRadioChoice).DisplayValue))
                {
                    this._SelectedControls.Add(selectedControl);
                }                
            }
        }

        public void Undo()
        {
            // Undo passes the isSpecifiedBefore flag given at construction, while Redo always
            // passes true.
            this.DoAction(this._UndoArg, this._IsSpecifiedBefore);
        }

        public void Redo()
        {
            this.DoAction(this._RedoArg, true);
        }

        private void DoAction(T arg, bool isSpecified)
        {
            FrameworkElement targetControl = this._TargetControl;
            // With no captured target, the first saved selected control is used; with neither, the
            // action receives null.
            if (targetControl == null && this._SelectedControls.Count > 0)
            {
                targetControl = this._SelectedControls[0];
            }
            this._Action(arg, targetControl, isSpecified);
        }

        public void UpdateRelationView()
        {
            if (this._CurrentTabItem != null)
            {
                // The saved tab is made current and selected before the selection is rebuilt from
                // the saved controls.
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
