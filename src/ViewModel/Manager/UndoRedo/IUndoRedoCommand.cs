namespace CYBETO.FormDesigner.ViewModel.Manager.UndoRedo
{
    /// <summary>
    /// Undo/Redo操作を実行するクラスが満たすべきインターフェース
    /// </summary>
    public interface IUndoRedoCommand
    {
        /// <summary>
        /// Undoを行う
        /// </summary>
        void Undo();

        /// <summary>
        /// Redoを行う
        /// </summary>
        void Redo();

        /// <summary>
        /// 視覚的な影響を反映させたい場合に呼ぶ
        /// </summary>
        void UpdateRelationView();
    }
}
