using System;

namespace CYBETO.FormDesigner.Sources.ViewModel.Manager.UndoRedo
{
    /// <summary>
    /// モバイルレイアウトUNDO/Redo用追加イベントハンドラー
    /// </summary>
    public class MobileLayoutUndoRedoEventArgs : EventArgs
    {
        public int Index { get; set; }
        public Model.MobileLayoutControlTreeNode ParentNode { get; set; }
        public Model.MobileLayoutControlTreeNode[] RelativeNodes { get; set; }
    }
}
