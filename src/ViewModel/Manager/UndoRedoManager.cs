/*
 * Keeps undo and redo histories as stacks of groups, where each group is a stack of commands
 * undone or redone as one step. Push records single-command groups unless accumulation mode is on.
 * In that mode commands gather in a pending group that becomes one step when the mode is switched
 * off. Pause/Resume and StartAccumulationMode/EndAccumulationMode save and restore the previous
 * flag, so these modes can be nested. IsProcessing blocks recording while Undo or Redo replays
 * commands, and there are two independent shared instances: the main one and one for the mobile
 * layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYBETO.FormDesigner.Common.Utils;
using CYBETO.FormDesigner.ViewModel.Manager;
using CYBETO.FormDesigner.Model.InputFormProfiles;
using CYBETO.FormDesigner.ViewModel.Manager.UndoRedo;
using System.Windows;
using CYBETO.FormDesigner.Common.Const;

namespace CYBETO.FormDesigner.ViewModel.Manager
{
    /// <summary>
    /// アンドゥ・リドゥの合計3種類のモードを管理するクラスを提供します。通常モード、一時停止モード、変更を貯めて取り消し可能なアイテムとして新規追加・更新モードに分かれています。
    /// </summary>
    public class UndoRedoManager
    {
        #region プロパティ
        public static UndoRedoManager Instance
        {
            get { return _Instance; }
        }
        public static UndoRedoManager MobileLayoutInstance
        {
            get { return _MobileLayoutInstance; }
        }
        /// <summary>
        /// The two instances do not share state, and Init replaces only the main one.
        /// </summary>
        private static UndoRedoManager _Instance = new UndoRedoManager();
        private static UndoRedoManager _MobileLayoutInstance = new UndoRedoManager();
        #endregion
        public System.Windows.FrameworkElement SpecifiedControl;
        /// <summary>
        /// Each inner stack is one undo step with its newest command on top; PushUndoStack caps the
        /// outer stack at MaxUndoRedoStackCount.
        /// </summary>
        private Stack<Stack<IUndoRedoCommand>> _UndoStack;
        private readonly Stack<Stack<IUndoRedoCommand>> _RedoStack;
        /// <summary>
        /// Pending group filled while accumulation mode is on.
        /// </summary>
        private Stack<IUndoRedoCommand> _UndoRedoCmdStack;
        /// <summary>
        /// Holds previous pause flags pushed by Pause and popped by Resume; the accumulation stack
        /// below works the same way for StartAccumulationMode and EndAccumulationMode.
        /// </summary>
        private Stack<bool> _IsPauseBefore;
        private bool _IsAccumulationMode;
        private Stack<bool> _IsAccumulationModeBefore;

        private UndoRedoManager()
        {
            this._UndoStack = new Stack<Stack<IUndoRedoCommand>>();
            this._RedoStack = new Stack<Stack<IUndoRedoCommand>>();
            // The pending stack must exist before IsAccumulationMode is assigned, because its
            // setter reads the pending count.
            this._UndoRedoCmdStack = new Stack<IUndoRedoCommand>();
            IsPause = false;
            IsAccumulationMode = false;
            IsProcessing = false;
            UndoRedoEventHandler = new System.Collections.Generic.List<Action>();
            _IsPauseBefore = new Stack<bool>();
            _IsAccumulationModeBefore = new Stack<bool>();
            SpecifiedControl = null;
        }


        public void Init()
        {
            _Instance = new UndoRedoManager();
        }
        
        public void Push(IUndoRedoCommand undo)
        {
            // Nothing is recorded while replaying or paused. Any recorded command clears the redo
            // history, even one that only joins the pending group.
            if (IsProcessing) return;
            if (IsPause) return;

            this._RedoStack.Clear();

            if (IsAccumulationMode)
            {
                _UndoRedoCmdStack.Push(undo);
                return;
            }

            Stack<IUndoRedoCommand> stack = new Stack<IUndoRedoCommand>();
            stack.Push(undo);
            PushUndoStack(stack);
        }

        /// <summary>
        /// 指定したコマンドを直前のアンドゥ単位の最初に実行されるコマンドとして追加します。
        /// </summary>
        public void PushXmlStatusOnly2LastUndo(IUndoRedoCommand undo)
        {
            if (IsPause || IsProcessing) return;
            // The given command goes to the bottom and the existing commands are pushed back
            // oldest first, keeping their order. A group A,B with B on top becomes X,A,B, so Undo
            // runs B, A, X and Redo runs X, A, B.
            var stack = new Stack<IUndoRedoCommand>();
            stack.Push(undo);
            if (_IsAccumulationMode)
            {
                foreach (var command in _UndoRedoCmdStack.Reverse())
                {
                    stack.Push(command);
                }
                _UndoRedoCmdStack = stack;
                return;
            }
            // With an empty history there is no group to extend and the command is dropped; unlike
            // Push, this method keeps the redo history.
            if (this._UndoStack.Count <= 0) return;
            foreach (var command in _UndoStack.Pop().Reverse())
            {
                stack.Push(command);
            }
            _UndoStack.Push(stack);
        }

        /// <summary>
        /// 指定したコマンドを直前のアンドゥ単位の一部として追加します。
        /// </summary>
        public void PushCommandAsPartOfLastUndo(IUndoRedoCommand undo)
        {
            if (IsPause || IsProcessing) return;

            // 繰り返し処理で２つ目以降もコマンド取得が出来るようなのでアキュムレーションモードでは
            // プッシュ処理のみ行う
            if (_IsAccumulationMode)
            {
                // In accumulation mode the command simply joins the pending group.
                _UndoRedoCmdStack.Push(undo);
                return;
            }

            // スタックに何もない場合（1回目の操作実施時）
            if (this._UndoStack.Count <= 0) return;

            // 現在開いているスタックの最後に値を積んでいく
            Stack<IUndoRedoCommand> inner = _UndoStack.Pop();
            // The command lands on top of the last group, so it is undone first and redone last.
            inner.Push(undo);
            _UndoStack.Push(inner);
        }

        /// <summary>
        /// インスタンスの保存しているアンドゥ情報を元の状態に戻します
        /// </summary>
        public  void Undo()
        {
            if (IsEnableUndo())
            {
                // IsUndoCommon is true only while the main instance undoes, and it is reset to
                // false at the end.
                CommonDataManager.Instance.IsUndoCommon = (this == Instance);
                this.IsProcessing = true;

                // The top (newest) command is updated and undone first, then the rest from newest
                // to oldest, because enumerating a Stack runs from top to bottom. It is pushed
                // back so the group keeps its order on the redo history.
                Stack<IUndoRedoCommand> stack = _UndoStack.Pop();
                IUndoRedoCommand command = stack.Pop();
                command.UpdateRelationView();

                // 表示用ViewModelに制御を入れている
                CommonDataManager.Instance.IsUndoCommon = (this == Instance);
                command.Undo();
                foreach (var d in stack)
                {
                    d.Undo();
                }

                stack.Push(command);
                this._RedoStack.Push(stack);
                // Listeners run while IsProcessing is still true, so any command they push is
                // ignored.
                ExecuteUndoRedoEvent();
                this.IsProcessing = false;
                CommonDataManager.Instance.IsUndoCommon = false;
            }
        }

        /// <summary>
        /// インスタンスの保存しているリドゥ情報を元の状態に戻します
        /// </summary>
        public  void Redo()
        {
            if (IsEnableRedo())
            {
                CommonDataManager.Instance.IsRedo = (this == Instance);
                this.IsProcessing = true;
                Stack<IUndoRedoCommand> stack = _RedoStack.Pop();
                IUndoRedoCommand command = stack.Pop();
                command.UpdateRelationView();
                // Redo reverses that order: Reverse enumerates from the bottom, so the oldest
                // command runs first and the top command last.
                foreach (var d in stack.Reverse())
                {
                    d.Redo();
                }
                command.Redo();

                stack.Push(command);
                // PushUndoStack does not clear the redo history, so further redos stay available.
                PushUndoStack(stack);
                ExecuteUndoRedoEvent();
                this.IsProcessing = false;
                CommonDataManager.Instance.IsRedo = false;
            }
        }

        /// <summary>
        /// UndoRedoモードを一時停止モード（通常とは異なる、一時的にアンドゥリドゥクラスのプッシュ・ポップの動作を停止するモード）
        /// になっているか確認し、設定を行います。
        /// trueの場合は一時停止モード、falseの通常モードになっています
        /// </summary>
        public bool IsPause { get; set; }
        /// <summary>
        /// 現在のモードを保持し、一時停止モードにします。
        /// 元のモードに戻す時はResumeを利用する。
        /// </summary>
        public void Pause()
        {
            // Calls during Undo or Redo are ignored and nothing is saved; a Resume during
            // processing is ignored as well.
            if (IsProcessing) return;

            _IsPauseBefore.Push(IsPause);
            IsPause = true;
        }
        public void Resume()
        {
            if (IsProcessing) return;
            // With no saved state, Resume falls back to not paused.
            bool before = false;
            if (_IsPauseBefore.Count > 0)
            {
                before = _IsPauseBefore.Pop();
            }
            IsPause = before;
        }

        /// <summary>
        /// アンドゥやリドゥ処理中に、アンドゥやリドゥ処理が発生しないようにするロックフラグを管理するプロパティを提供します
        /// trueの場合は、アンドゥやリドゥ処理を実施中でロックされた状態、falseの場合はアンドゥやリドゥ処理の実施していない状態を示しています。
        /// </summary>
        public bool IsProcessing { get; set; }
        /// <summary>
        /// アンドゥリドゥモードを変更を貯めて取り消し可能な新規追加・更新モードにするかどうかのフラグを管理するプロパティを提供します。
        /// trueの場合は変更を貯めて取り消し可能な新規追加・更新モード、falseの通常モードになっています。
        /// </summary>
        public bool IsAccumulationMode {
            get
            {
                return _IsAccumulationMode;
            }
            set
            {
                // Switching off with pending commands clears redo, moves the pending group onto
                // the history as one step and starts a fresh pending stack, since the history now
                // owns the old one. Switching off with nothing pending records nothing.
                if (!value && _UndoRedoCmdStack.Count > 0)
                {
                    _RedoStack.Clear();
                    PushUndoStack(_UndoRedoCmdStack);
                    _UndoRedoCmdStack = new Stack<IUndoRedoCommand>();
                }
                _IsAccumulationMode = value; 
            }
        }
        /// <summary>
        /// アンドゥリドゥモードを変更を貯めて取り消し可能な新規追加・更新モードにする。
        /// 通常モードに戻す時はEndAccumulationModeを利用する。
        /// </summary>
        public void StartAccumulationMode()
        {
            if (IsProcessing) return;

            // This sets the field directly, bypassing the setter, so starting never flushes.
            // Nesting works by depth: Start, Start, End restores true and keeps collecting, and
            // only the final End sets false and flushes.
            _IsAccumulationModeBefore.Push(_IsAccumulationMode);
            _IsAccumulationMode = true;
        }

        /// <summary>
        /// アンドゥリドゥモードを通常モードに戻す場合に使用する
        ///　変更を貯めて取り消し可能な新規追加・更新モードにする場合は
        /// StartAccumulationModeを利用する
        /// </summary>
        public void EndAccumulationMode()
        {
            if (IsProcessing) return;
            bool before = false;
            // An End without a saved state falls back to false, which flushes any pending
            // commands.
            if (_IsAccumulationModeBefore.Count > 0)
            {
                before = _IsAccumulationModeBefore.Pop();
            }
            IsAccumulationMode = before;
        }

        /// <summary>
        /// アンドゥ・リドゥ処理を行った際に、呼び出される出来事のリストを提供します
        /// </summary>
        public List<Action> UndoRedoEventHandler { get; set; }

        /// <summary>
        /// アンドゥ用のスタックに値をプッシュします。
        /// その時に、その上限値であるMaxUndoRedoStackCountを超えないように値が溢れないように調整します
        /// </summary>
        /// <param name="cmd">アンドゥスタックにプッシュする値</param>
        private void PushUndoStack(Stack<IUndoRedoCommand> cmd)
        {
                int addCount = 1;
                // When one more group would exceed the cap, the history is rebuilt without its
                // oldest group. Reverse yields oldest first, Skip(1) drops it, and the Stack
                // constructor pushes the rest so the newest stays on top. With a cap of 3 holding
                // G1, G2 and G3, G2 and G3 are kept and G4 is added.
                if (CommonConstants.MaxUndoRedoStackCount - (_UndoStack.Count + addCount) < 0)
                {
                    _UndoStack = new Stack<Stack<IUndoRedoCommand>>(_UndoStack.Reverse().Skip(addCount));
                }
                _UndoStack.Push(cmd);
        }
        public bool IsEnableUndo() { return this._UndoStack.Any(); }
        public bool IsEnableRedo() { return this._RedoStack.Any(); }
        /// <summary>
        /// インスタンスの保存しているアンドゥ、リドゥ情報を全て削除します。
        /// </summary>
        public void Clear()
        {
            // The pending stack is cleared before IsAccumulationMode is set false, so the setter
            // finds nothing to flush. The saved pause states are dropped, but IsPause itself keeps
            // its value.
            this._UndoStack.Clear();
            this._RedoStack.Clear();
            this._UndoRedoCmdStack.Clear();
            IsAccumulationMode = false;
            this._IsPauseBefore.Clear();
            this._IsAccumulationModeBefore.Clear();
        }
        private void ExecuteUndoRedoEvent()
        {
            // Handlers run in list order after each Undo or Redo that had a step to replay.
            foreach (var Event in this.UndoRedoEventHandler)
            {
                Event();
            }
        }
    }
}
