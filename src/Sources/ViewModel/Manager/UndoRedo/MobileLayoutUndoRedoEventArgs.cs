/*
 * Event data carrying an index, a parent node and an array of related nodes for mobile-layout undo
 * and redo additions.
 */
using System;
using CYBETO.FormDesigner.Model;

namespace CYBETO.FormDesigner.Sources.ViewModel.Manager.UndoRedo
{
    /// <summary>
    /// モバイルレイアウトUNDO/Redo用追加イベントハンドラー
    /// </summary>
    public class MobileLayoutUndoRedoEventArgs : EventArgs
    {
        public int Index { get; set; }
        public MobileLayoutControlTreeNode ParentNode { get; set; }
        public MobileLayoutControlTreeNode[] RelativeNodes { get; set; }
    }
}
