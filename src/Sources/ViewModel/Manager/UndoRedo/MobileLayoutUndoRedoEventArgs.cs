using System;

namespace CYBETO.FormDesigner.Sources.ViewModel.Manager.UndoRedo
{
    /// <summary>
    /// モバイルレイアウトUNDO/Redo用追加イベントハンドラー
    /// </summary>
    public class MobileLayoutUndoRedoEventArgs : EventArgs
    {
        public int Index { get; set; }
        public global::CYBETO.FormDesigner.Model.MobileLayoutControlTreeNode ParentNode { get; set; }
        public global::CYBETO.FormDesigner.Model.MobileLayoutControlTreeNode[] RelativeNodes { get; set; }
    }
}
