/*
 * Backs the mobile-layout option panel. It turns the current selection of designer controls into
 * tree nodes, shows their title, label and hidden, read-only and line-break states, and computes
 * the flags that gate the add, remove and move commands. SelectedControlsChanged drives it all: it
 * writes the panel's values back to the node that was shown, rebuilds _selectedNodes, fills the
 * fields for one node or blanks them for several, and refreshes the flags. Setting IsHidden,
 * IsReadonly or IsLineBreak also writes the value to the selected nodes. The commands hand their
 * parameter to the control tree's own methods and do nothing when it is not a
 * MobileDesignerControlTree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using CYBETO.FormDesigner.Common.Const;
using CYBETO.FormDesigner.ViewModel;
using CYBETO.FormDesigner.View;
using CYBETO.FormDesigner.Model;
using CYBETO.FormDesigner.Model.InputFormProfiles;
using CYBETO.FormDesigner.ViewModel.Manager;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Controls;

namespace CYBETO.FormDesigner.Sources.ViewModel.TabProperties
{
    /// <summary>
    /// モバイルレイアウト編集オプションのViewModelクラス
    /// </summary>
    public class MobileDesignerOptionViewModel : NotificationPropertyBase
    {
        /// <summary>
        /// プロパティODフィールド。
        /// </summary>
        private string _title = string.Empty;

        /// <summary>
        /// プロパティLBフィールド。
        /// </summary>
        private string _labelText = string.Empty;

        /// <summary>
        /// プロパティHDフィールド。
        /// </summary>
        private bool? _isHidden = false;

        /// <summary>
        /// プロパティRFフィールド。
        /// </summary>
        private bool? _isReadonly = false;

        /// <summary>
        /// プロパティLBKフィールド。
        /// </summary>
        private bool? _isLineBreak = false;

        /// <summary>
        /// Holds the first selected node while the resizable flag is true and null otherwise;
        /// within this class it is assigned only through the IsSelectedMobileResizable setter.
        /// </summary>
        private MobileLayoutControlTreeNode _CurrentSelectedResizableNode;

        /// <summary>
        /// 選択中ノード。
        /// コレクション取得後にLINQで処理しているので保持しておく。
        /// </summary>
        private IEnumerable<MobileLayoutControlTreeNode> _selectedNodes;

        #region プロパティ

        public ICommand AddGroupCommand { get; set; }

        public ICommand AddTextCommand { get; set; }

        public ICommand RemoveCommand { get; set; }

        public ICommand ClearCommand { get; set; }

        public ICommand ControlMoveUpCommand { get; set; }

        public ICommand ControlMoveDownCommand { get; set; }

        public ICommand ControlMoveRightCommand { get; set; }

        public ICommand ControlMoveLeftCommand { get; set; }
        public MobileLayoutControlTreeNode CurrentSelectedResizableNode
        {
            get
            {
                return _CurrentSelectedResizableNode;
            }
            set
            {
                SetProperty(ref _CurrentSelectedResizableNode, value, nameof(this.CurrentSelectedResizableNode));
            }
        }
        /// <summary>
        /// プロパティOD。
        /// </summary>
        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                SetProperty(ref _title, value, "Title");
            }
        }

        /// <summary>
        /// プロパティLB。
        /// </summary>
        public string LabelText
        {
            get
            {
                return _labelText;
            }
            set
            {
                SetProperty(ref _labelText, value, "LabelText");
            }
        }

        /// <summary>
        /// プロパティHD。
        /// </summary>
        public bool? IsHidden
        {
            get
            {
                return _isHidden;
            }
            set
            {
                // Unlike the other two flags, the nodes are updated before the backing field, so
                // during that push the getter still returns the old value.
                SetIsHiddenToSelectedNode(value);
                SetProperty(ref _isHidden, value, "IsHidden");
            }
        }

        /// <summary>
        /// プロパティRF。
        /// </summary>
        public bool? IsReadonly
        {
            get
            {
                return _isReadonly;
            }
            set
            {
                SetProperty(ref _isReadonly, value, "IsReadonly");
                // A null value, used for a mixed multi-selection, is stored for display but
                // written to no node, because the push methods return on null.
                SetIsReadonlyToSelectedNode(value);
            }
        }

        /// <summary>
        /// プロパティLBK。
        /// </summary>
        public bool? IsLineBreak
        {
            get
            {
                return _isLineBreak;
            }
            set
            {
                SetProperty(ref _isLineBreak, value, "IsLineBreak");
                SetIsLineBreakToSelectedNode(value);
            }
        }


        /// <summary>
        /// プロパティSRC。
        /// </summary>
        private bool _isSelectedRadioChoice;
        /// <summary>
        /// プロパティSRC。
        /// </summary>
        /// ラジオ選択肢が選択に含まれているか。
        public bool IsSelectedRadioChoice
        {
            get
            {
                return _isSelectedRadioChoice;
            }
            set
            {
                SetProperty(ref _isSelectedRadioChoice, value, "IsSelectedRadioChoice");
            }
        }

        /// <summary>
        /// プロパティISN。
        /// </summary>
        private bool _isSelectedNode;
        /// <summary>
        /// プロパティISN。
        /// </summary>
        /// 何かのコントロールを含めたグループが1つ以上か。
        public bool IsSelectedNode
        {
            get
            {
                return _isSelectedNode;
            }
            set
            {
                SetProperty(ref _isSelectedNode, value, "IsSelectedNode");
            }
        }

        /// <summary>
        /// プロパティISSN。
        /// </summary>
        private bool _isSelectedSingleNode;
        /// <summary>
        /// プロパティISSN。
        /// </summary>
        /// 何かのコントロールを含めたグループがちょうど1つだけか。
        public bool IsSelectedSingleNode
        {
            get
            {
                return _isSelectedSingleNode;
            }
            set
            {
                SetProperty(ref _isSelectedSingleNode, value, "IsSelectedSingleNode");
            }
        }

        /// <summary>
        /// プロパティISMR。
        /// </summary>
        private bool _isSelectedMobileResizable;
        /// <summary>
        /// プロパティISMR。
        /// </summary>
        /// 選択数が１かつ、ラベルなど以外のコントロール
        public bool IsSelectedMobileResizable
        {
            get
            {
                return _isSelectedMobileResizable;
            }
            set
            {
                SetProperty(ref _isSelectedMobileResizable, value, "IsSelectedMobileResizable");
                // The first node is taken only when the flag turns true, which
                // ChangeEnableLayoutEditButton does only when exactly one node is selected, so it
                // is that node.
                CurrentSelectedResizableNode = value ? _selectedNodes.First() : null;
            }
        }

        /// <summary>
        /// プロパティISMA。
        /// </summary>
        private bool _isSelectedMobileArrangable;
        /// <summary>
        /// プロパティISMA。
        /// </summary>
        /// 選択属性がArrangableのみ
        public bool IsSelectedMobileArrangable
        {
            get
            {
                return _isSelectedMobileArrangable;
            }
            set
            {
                SetProperty(ref _isSelectedMobileArrangable, value, "IsSelectedMobileArrangable");
            }
        }


        /// <summary>
        /// プロパティ(SelectGroupText)フィールド。
        /// </summary>
        private bool _isGroupTextSelected;
        /// <summary>
        /// プロパティ(SelectGroupText)。
        /// </summary>
        public bool IsEnableRemove
        {
            get
            {
                return _isGroupTextSelected;
            }
            set
            {
                SetProperty(ref _isGroupTextSelected, value, "IsEnableRemove");
            }
        }

        #endregion
        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MobileDesignerOptionViewModel()
        {
            // The second lambda of each command is its availability check: add and move need at
            // least one selected node, Remove needs IsEnableRemove, and Clear has no check.
            this.AddGroupCommand = this.CreateCommand(control => AddNode(control, CommonConstants.MobileLayoutControlTreeNodeTypes.Group), _ => this.IsSelectedNode);
            this.AddTextCommand = this.CreateCommand(control => AddNode(control, CommonConstants.MobileLayoutControlTreeNodeTypes.Text), _ => this.IsSelectedNode);
            this.RemoveCommand = this.CreateCommand(control => RemoveNode(control), _ => this.IsEnableRemove);
            this.ClearCommand = this.CreateCommand(control => ClearMobileLayout());
            this.ControlMoveUpCommand = this.CreateCommand(control => MoveTreeItemTo(control, CommonConstants.ControlMoveToDirection.Up), _ => this.IsSelectedNode);
            this.ControlMoveDownCommand = this.CreateCommand(control => MoveTreeItemTo(control, CommonConstants.ControlMoveToDirection.Down), _ => this.IsSelectedNode);
            this.ControlMoveRightCommand = this.CreateCommand(control => MoveTreeItemTo(control, CommonConstants.ControlMoveToDirection.Right), _ => this.IsSelectedNode);
            this.ControlMoveLeftCommand = this.CreateCommand(control => MoveTreeItemTo(control, CommonConstants.ControlMoveToDirection.Left), _ => this.IsSelectedNode);
            
            // Design Suiteでは選択データの監視をしない
            if (CommonDataManager.Instance.HasSkyFormPlugin(CommonConstants.PLUGIN_FORMDESIGNER_MOBILELAYOUT))
            {
                // Without this subscription SelectedControlsChanged never runs, so _selectedNodes
                // stays null and every selection flag keeps its initial false value.
                CommonDataManager.Instance.AddSelectedControlsCollectionChanged(this.SelectedControlsChanged);
            }
        }
        #endregion

        #region コントロール選択状態の変更

        /// <summary>
        /// プロパティ変更イベント
        /// </summary>
        private void SelectedControlsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Before the selection is replaced, the panel's label and any non-null hidden,
            // read-only and line-break values are copied back to the node that was shown, so an
            // unpushed edit is kept; that node is then unsubscribed.
            if (_propertyDisplayNode != null)
            {
                // オプションで設定した論理名をRelationNodeにも設定させることで、レイアウト編集画面に反映させる。
                if (_propertyDisplayNode.LabelText != this.LabelText)
                {
                    _propertyDisplayNode.LabelText = this.LabelText;
                }

                if (this.IsHidden != null)
                {
                    // 非表示情報をRelationNodeに設定することで、SelectedNodeが非表示として扱われる。
                    if (_propertyDisplayNode.IsHidden != this.IsHidden)
                    {
                        _propertyDisplayNode.IsHidden = (bool)this.IsHidden;
                    }
                }

                if (this.IsReadonly != null)
                {
                    // 読み取り専用情報をRelationNodeに設定することで、RelationNodeの読み取り専用扱いが反映される。
                    if (_propertyDisplayNode.IsReadonly != this.IsReadonly)
                    {
                        _propertyDisplayNode.IsReadonly = (bool)this.IsReadonly;
                    }
                }

                if (this.IsLineBreak != null)
                {
                    // 改行情報をRelationNodeに設定することで、SelectedNodeが改行して表示される。
                    if (_propertyDisplayNode.HasLineBreakBefore != this.IsLineBreak)
                    {
                        _propertyDisplayNode.HasLineBreakBefore = (bool)this.IsLineBreak;
                    }
                }

                // 選択が外れたノードの参照を外す
                _propertyDisplayNode.PropertyChanged -= this.OnSelectedNodePropertyChanged;
            }

            // A sender that is not an ObservableCollection<FrameworkElement> ends the handler
            // here, after the old node was unsubscribed but while _propertyDisplayNode still
            // refers to it.
            ObservableCollection<FrameworkElement> selection = sender as ObservableCollection<FrameworkElement>;
            if (selection == null)
            {
                return;
            }

            // Controls without a tree node are dropped, so the counts used below can be lower than
            // the number of selected controls.
            _selectedNodes = selection.Select(x => MobileLayoutDataManager.Instance.GetTreeNode(x)).Where(x => x != null);

            this.IsSelectedRadioChoice = _selectedNodes.Any(x => x.Control.DataContext is XMLRadioChoice);


            // 要件
            // #1954【レイアウト編集】属性の編集　改行・表示・読み取り専用　の項目表示に関する新規仕様
            // 
            // 複数選択の場合は、[表示]属性　と　[読取専用]属性　と　[改行]属性　の項目を空欄
            if (_selectedNodes != null && _selectedNodes.Count() == 1)
            {
                // With exactly one node, it becomes the displayed node, and its PropertyChanged
                // keeps the panel in sync through UpdateSelectedProperty.
                _propertyDisplayNode = _selectedNodes.First();

                _propertyDisplayNode.PropertyChanged += this.OnSelectedNodePropertyChanged;

                UpdateSelectedProperty();
            }
            else
            {
                _propertyDisplayNode = null;
                Title = string.Empty;
                LabelText = string.Empty;

                // 複数選択の場合
                if (_selectedNodes.Any())
                {
                    // Null blanks the three tri-state boxes for a mixed selection; the setters
                    // still run, but the push methods return on null, so no node changes.
                    IsHidden = null;
                    IsReadonly = null;
                    IsLineBreak = null;
                }
                // 選択なし
                else
                {
                    // With nothing selected the boxes show false, and the push methods find no
                    // nodes to change.
                    IsHidden = false;
                    IsReadonly = false;
                    IsLineBreak = false;
                }
            }

            this.ChangeEnableLayoutEditButton(_selectedNodes);
        }

        private void OnSelectedNodePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateSelectedProperty();
        }

        /// <summary>
        /// Copying the node's values through the public setters sends them back to the selected
        /// nodes. The hidden and read-only pushes skip equal values, while the line-break push
        /// writes the same value again.
        /// </summary>
        private void UpdateSelectedProperty()
        {
            if (_propertyDisplayNode != null)
            {
                Title = _propertyDisplayNode.Title;
                LabelText = _propertyDisplayNode.LabelText;
                IsHidden = _propertyDisplayNode.IsHidden;
                IsReadonly = _propertyDisplayNode.IsReadonly;
                IsLineBreak = _propertyDisplayNode.HasLineBreakBefore;
            }
        }

        /// <summary>
        /// ツリーアイテムを移動させる。
        /// </summary>
        /// <param name="control"></param>
        /// <param name="direction"></param>
        private void MoveTreeItemTo(object control, CommonConstants.ControlMoveToDirection direction)
        {
            MobileDesignerControlTree ctrl = control as MobileDesignerControlTree;
            if (ctrl == null)
            {
                return;
            }

            ctrl.MoveTreeItem(direction);
        }

        /// <summary>
        /// ツリーアイテムを追加する。
        /// </summary>
        /// <param name="control"></param>
        /// <param name="nodeType"></param>
        private void AddNode(object control, CommonConstants.MobileLayoutControlTreeNodeTypes nodeType)
        {
            MobileDesignerControlTree ctrl = control as MobileDesignerControlTree;
            if (ctrl == null)
            {
                return;
            }

            ctrl.AddNode(nodeType);
        }

        /// <summary>
        /// レイアウト編集かつ対象ボタンの活性情報を変更する
        /// </summary>
        /// <param name="selectedNodes"></param>
        private void ChangeEnableLayoutEditButton(IEnumerable<MobileLayoutControlTreeNode> selectedNodes)
        {
            // A null sequence clears every flag; otherwise each flag comes from the same deferred
            // query, which is re-evaluated for each Any, Count and All call.
            if (selectedNodes == null)
            {
                // 選択なし
                this.IsSelectedNode = false;
                this.IsSelectedSingleNode = false;
                this.IsEnableRemove = false;
                this.IsSelectedMobileResizable = false;
                this.IsSelectedMobileArrangable = false;
            }
            else
            {
                // Example: one node whose control type has the Resizable bit makes IsSelectedNode,
                // IsSelectedSingleNode and IsSelectedMobileResizable all true. Two nodes make
                // Resizable false however they are flagged, and Arrangable is true only if both
                // carry that bit. An empty, non-null selection makes Arrangable true, because All
                // over no items is true.
                this.IsSelectedNode = selectedNodes.Any();
                this.IsSelectedSingleNode = selectedNodes.Count() == 1;
                // Remove is enabled while at least one selected node has a type other than Others,
                // even when other selected nodes are Others.
                this.IsEnableRemove = selectedNodes.Any(x => x.NodeType != CommonConstants.MobileLayoutControlTreeNodeTypes.Others);
                // 選択数が１つのみかつ、リサイズ可能コントロール
                this.IsSelectedMobileResizable
                    = selectedNodes.Count() == 1
                        && selectedNodes.Any(x => (x.GetControlType() & CommonConstants.SelectedMobileControlType.Resizable) != 0);
                // 全ての選択ノードが配置変更可能コントロール
                this.IsSelectedMobileArrangable
                    = selectedNodes.All(x => (x.GetControlType() & CommonConstants.SelectedMobileControlType.Arrangable) != 0);
            }

            // InvalidateRequerySuggested asks WPF to raise RequerySuggested, so commands listening
            // to it re-check their availability against the new flags.
            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// ツリーアイテムを削除する。
        /// </summary>
        /// <param name="control"></param>
        private void RemoveNode(object control)
        {
            MobileDesignerControlTree ctrl = control as MobileDesignerControlTree;
            if (ctrl == null)
            {
                return;
            }

            ctrl.RemoveGroupOrText();

            // 選択解除のほうが属性パネルの取りこぼしが無くなるので直接呼び出す
            CommonDataManager.Instance.ClearSelectedControls();
        }
        #endregion

        #region モバイルレイアウトをクリアする。
        /// <summary>
        /// レイアウトをクリアする。
        /// </summary>
        private void ClearMobileLayout()
        {
            // Nothing happens unless the confirmation returns true. The undo history is cleared
            // because recorded moves hold references to nodes of the layout just reset. The change
            // event is raised only when it has a subscriber.
            if (CYBETO.FormDesigner.View.Message.Confirm.ShowConfirmDestroyMobileLayout())
            {
                // データをクリア
                MobileLayoutDataManager.Instance.InitializeMobileLayout(false);
                // 選択解除
                CommonDataManager.Instance.ClearSelectedControls();
                // Undo/Redoクリア
                UndoRedoManager.MobileLayoutInstance.Clear();
                CommonDataManager.Instance.ViewConnector.MobileDesignChangedEvent?.Invoke(); // モバイルレイアウト編集の変更フラグを変更
            }
        }
        #endregion

        public void SetLabelTextToSelectedNode(string text)
        {
            // The label is written only when exactly one node is selected and the text differs
            // from the node's label.
            if (_selectedNodes == null || _selectedNodes.Count() != 1)
            {
                return;
            }

            // プロパティパネルに表示されているものは1つなのでFirstでOK
            var selectedNode = _selectedNodes.First();
            if (text != selectedNode.LabelText)
            {
                selectedNode.LabelText = text;
            }
        }

        public void SetIsHiddenToSelectedNode(bool? isChecked)
        {
            if (isChecked == null || _selectedNodes == null)
            {
                return;
            }

            // Sending a node its current value changes nothing, including its adorner. For a radio
            // choice only the radio parent's flag is set, yet the adorner is removed or restored
            // for every node whose value differs. Restoring passes whether the node is the first
            // one in the selection.
            foreach (var node in _selectedNodes)
            {
                if (isChecked != node.IsHidden)
                {
                    if (!(node.Control.DataContext is XMLRadioChoice) || node.IsRadioParent)
                    {
                        node.IsHidden = (bool)isChecked;
                    }

                    if ((bool)isChecked)
                    {
                        CommonDataManager.Instance.RemoveAdorner(node.Control);
                    }
                    else
                    {
                        CommonDataManager.Instance.RegistSelectedBorderAdornerLayer(node.Control, node == _selectedNodes.ElementAt(0), node.GetControlType());
                    }
                }
            }
        }

        public void SetIsReadonlyToSelectedNode(bool? isChecked)
        {
            if (isChecked == null || _selectedNodes == null)
            {
                return;
            }

            foreach (var node in _selectedNodes)
            {
                // As with the hidden flag, radio choices other than the radio parent keep their
                // read-only flag.
                if (isChecked != node.IsReadonly)
                {
                    if (!(node.Control.DataContext is XMLRadioChoice) || node.IsRadioParent)
                    {
                        node.IsReadonly = (bool)isChecked;
                    }
                }
            }
        }

        public void SetIsLineBreakToSelectedNode(bool? isChecked)
        {
            // Only nodes whose control type has the Arrangable bit receive the value; other nodes
            // keep their line break, and matching nodes are written even when the value is
            // unchanged.
            if (isChecked == null || _selectedNodes == null || _selectedNodes.Count() == 0)
            {
                return;
            }

            var isLineBreak = (bool)isChecked;

            foreach (var node in _selectedNodes)
            {
                if ((node.GetControlType() & CommonConstants.SelectedMobileControlType.Arrangable) != 0)
                {
                    node.HasLineBreakBefore = isLineBreak;
                }
            }
        }

        /// <summary>
        /// The node whose values the panel shows. It is set only while exactly one node is
        /// selected, and the handler stays subscribed to its PropertyChanged for that time.
        /// </summary>
        private MobileLayoutControlTreeNode _propertyDisplayNode;
    }
}
