/*
 * Records property changes of view-model objects as undo/redo commands on an UndoRedoManager,
 * which starts as the shared UndoRedoManager.Instance and can be replaced with SetManager.
 * Property setters call SetPropertyWithUndo, which pushes a command holding the old and new value
 * and then stores the value and raises the change through SetProperty. The other helpers only
 * build commands: they push one unconditionally, or attach one to the last undo entry, and never
 * write the field. After deserialization the manager is taken from the StreamingContext's Context,
 * so a copy made without passing a manager holds null, and every helper then pushes nothing
 * because each call goes through ?.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Windows;
using CYBETO.FormDesigner.ViewModel.Manager;
using CYBETO.FormDesigner.ViewModel.Manager.UndoRedo;

namespace CYBETO.FormDesigner.ViewModel
{
    /// <summary>
    /// 通知プロパティ(Undo, Redo適応機能付き)
    /// </summary>
    [Serializable]
    public abstract class NotificationPropertyUndoRedo : NotificationPropertyBase
    {
        /// <summary> UndoRedoManager </summary>
        [NonSerialized] private UndoRedoManager _undoRedoManager = UndoRedoManager.Instance;

        /// <summary>
        ///  UndoRedoManagerの設定
        /// </summary>
        public void SetManager(UndoRedoManager manager) { _undoRedoManager = manager; }

        /// <summary>
        ///  ディープコピーにはコピー元が渡したUndoRedoManagerを設定する(渡さないコピーはUndo/Redoを登録しない)
        /// </summary>
        [OnDeserialized]
        private void SetManagerAfterCopy(StreamingContext context) { _undoRedoManager = context.Context as UndoRedoManager; }

        /// <summary>
        ///     通知プロパティを値として設定するためのヘルパーメソッド
        /// </summary>
        /// <param name="action">Undo,Redoアクション</param>
        /// <param name="field">ストレージフィールド</param>
        /// <param name="value">プロパティの値</param>
        /// <param name="isSpecifiedBefore">コマンド挿入位置の指定</param>
        /// <param name="propertyName">
        ///     プロパティの名前。<see cref="System.Runtime.CompilerServices.CallerMemberNameAttribute"/>を設定するか
        ///     もしくは<see langword="null"/>を明示的に渡す必要がある。
        /// </param>
        /// <typeparam name="T">プロパティの型</typeparam>
        /// <returns>
        ///     値が変更された場合は<see langword="true"/>、値が変更されなかった場合は<see langword="false"/>
        /// </returns>
        protected bool SetPropertyWithUndo<T>(Action<T, FrameworkElement, bool> action, ref T field, T value, bool isSpecifiedBefore = false, [CallerMemberName] string propertyName = null)
        {
            // The static Equals compares null on either side, so an unchanged value, including
            // null to null, returns before any command is pushed or notification raised.
            if (Equals(field, value))
            {
                return false;
            }
            // The command is built while field still holds the old value; pushing after
            // SetProperty would record the new value as both old and new.
            _undoRedoManager?.Push(new UndoRedoCommand<T>(action, field, value, isSpecifiedBefore, null));
            SetProperty(ref field, value, propertyName);
            return true;
        }

        /// <summary>
        /// Unlike SetPropertyWithUndo, this pushes even when field and value are equal, stores
        /// nothing, and passes the caller's control through to the command.
        /// </summary>
        protected void SetForceUndo<T>(Action<T, FrameworkElement, bool> action, T field, T value, bool isSpecifiedBefore, FrameworkElement control = null)
        {
            _undoRedoManager?.Push(new UndoRedoCommand<T>(action, field, value, isSpecifiedBefore, control));
        }

        protected void PushXmlStatusOnly2LastUndo<T>(Action<T, FrameworkElement, bool> action, T field, T value)
        {
            // Equal values are dropped here, so no empty XML-status command reaches the last undo
            // entry.
            if (Equals(field, value)) return;
            // The command is handed to the manager's PushXmlStatusOnly2LastUndo with
            // isSpecifiedBefore false and no control; the field itself is not written.
            _undoRedoManager?.PushXmlStatusOnly2LastUndo(new UndoRedoCommand<T>(action, field, value, false, null));
        }

        protected void PushCommandAsPartOfLastUndo<T>(Action<T, FrameworkElement, bool> action, T field, T value)
        {
            if (Equals(field, value)) return;
            // The command joins the most recent undo entry instead of starting a new one, so one
            // undo reverts it together with that entry.
            _undoRedoManager?.PushCommandAsPartOfLastUndo(new UndoRedoCommand<T>(action, field, value, false, null));
        }
    }
}
