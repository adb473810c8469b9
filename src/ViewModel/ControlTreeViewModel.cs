/*
 * Mirrors the form's fields as a tree. Each PDF page gets a node, ordinary fields sit under their
 * page, and radio buttons sit under a group node titled with their field name. After every change,
 * the order of each list is written back as tab order through CommonDataManager. The constructor
 * subscribes to field add/remove events and to page-count changes. A removed field's indices are
 * remembered so that adding the same profile back restores it to its old place. The class also
 * turns tree clicks into canvas selection, computes targets for keyboard and drag-and-drop
 * reordering, and pushes undo commands for each move. It sorts a page by field coordinates and
 * commits in-place renames after validation. _IsDropBefore is shared between the drop-target
 * lookup and the move itself.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CYBETO.FormDesigner.Common.Const;
using CYBETO.FormDesigner.Model;
using CYBETO.FormDesigner.Model.CommonDataComponents;
using CYBETO.FormDesigner.Model.InputFormProfiles;
using CYBETO.FormDesigner.Properties;
using CYBETO.FormDesigner.Sources.ViewModel.Manager.UndoRedo;
using CYBETO.FormDesigner.View.Message;
using CYBETO.FormDesigner.ViewModel.Manager;

namespace CYBETO.FormDesigner.ViewModel
{
    /// <summary>
    /// フィールドパネル(コントロールツリー)のViewModel
    /// ページの項目の下にフィールド(ラジオボタンはグループの下)を並べ、その並び順がタブ順序になる
    /// </summary>
    public class ControlTreeViewModel : NotificationPropertyBase
    {
        #region Variables

        /// <summary> 名前を編集中の項目 </summary>
        private ControlTreeNode _EditNode;

        /// <summary> マウスドロップで対象の前に入れるか(falseの場合はページ・グループの末尾に入れる) </summary>
        private bool _IsDropBefore;

        /// <summary> 名前の変更中か(エラー表示中の再入を防ぐ) </summary>
        private bool _IsChangingFieldName;

        /// <summary> 削除されたフィールドの元の位置(ページ内の位置、グループ内の位置)。削除の取り消しで戻す </summary>
        private readonly Dictionary<XMLCommonProfile, int[]> _RemovedPositions = new Dictionary<XMLCommonProfile, int[]>();

        #endregion

        #region Property

        /// <summary>
        /// ページの項目(ツリーの最上位)
        /// </summary>
        public ObservableCollection<ControlTreeNode> ControlTreeNodes { get; }

        /// <summary>
        /// 単独で選択された項目(名前の編集対象、複数選択時はnull)
        /// </summary>
        public TreeViewItem treeViewItem { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// コンストラクタ:フィールドの追加・削除とPDFのページ数に追従する
        /// </summary>
        public ControlTreeViewModel()
        {
            this.ControlTreeNodes = new ObservableCollection<ControlTreeNode>();
            // モバイルレイアウトの追加処理もControlTreePosを書くので、それより後に振り直すよう先に登録させる
            _ = MobileLayoutDataManager.Instance;
            // From here on, additions and removals in the form model drive AddXMLEvent and
            // RemoveXMLEvent.
            CommonDataManager.Instance.InputFormInfo.AddXMLEventHandler.Add(this.AddXMLEvent);
            CommonDataManager.Instance.InputFormInfo.RemoveXMLEventHandler.Add(this.RemoveXMLEvent);
            PDFFileManager.Instance.PropertyChanged += this.PDFFileManagerPropertyChanged;
            // Registers this instance so CommonDataManager can reach it.
            CommonDataManager.Instance.ControlTreeViewModel = this;
            // Page nodes are built at once for the current page count, so fields added later
            // always find their page.
            this.UpdatePageNodes();
        }

        #endregion

        #region ツリーの構築

        /// <summary>
        /// PDFのページ数が変わったらページの項目を合わせる
        /// </summary>
        private void PDFFileManagerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change of page count rebuilds page nodes; other PDF property changes are
            // ignored.
            if (e.PropertyName == nameof(PDFFileManager.PageNum))
            {
                this.UpdatePageNodes();
            }
        }

        /// <summary>
        /// PDFの全ページの項目を用意する
        /// </summary>
        private void UpdatePageNodes()
        {
            int pageNum = PDFFileManager.Instance.PageNum;
            // Pages beyond the new count are emptied, which unhooks their nodes, and then removed.
            // ToList takes a snapshot because the collection is changed inside the loop. Going
            // from 5 pages to 3 removes pages 4 and 5.
            foreach (ControlTreeNode pageNode in this.ControlTreeNodes.Where(p => p.Page > pageNum).ToList())
            {
                this.ClearPageNode(pageNode);
                this.ControlTreeNodes.Remove(pageNode);
            }
            // Existing pages keep their fields; GetPageNode only creates the missing ones. Going
            // from 3 pages to 5 adds pages 4 and 5.
            for (int page = 1; page <= pageNum; page++)
            {
                this.GetPageNode(page);
            }
        }

        /// <summary>
        /// ページの項目を取得する(無ければページ順の位置に作る)
        /// </summary>
        private ControlTreeNode GetPageNode(int page)
        {
            ControlTreeNode pageNode = this.FindPageNode(page);
            if (pageNode == null)
            {
                pageNode = new ControlTreeNode(Resources.controlPage + " " + page, page);
                // The insert index is the count of pages with a lower number, which keeps pages
                // ascending. With pages 1, 2 and 4 present, page 3 goes in at index 2.
                this.ControlTreeNodes.Insert(this.ControlTreeNodes.Count(p => p.Page < page), pageNode);
            }
            return pageNode;
        }

        /// <summary>
        /// ページの項目を探す
        /// </summary>
        private ControlTreeNode FindPageNode(int page)
        {
            return this.ControlTreeNodes.FirstOrDefault(p => p.Page == page);
        }

        /// <summary>
        /// 項目の親(ページまたはラジオボタンのグループ)を探す
        /// </summary>
        private ControlTreeNode GetParentNode(ControlTreeNode node)
        {
            // Only pages and their direct children (groups) can be parents, because the tree is at
            // most page, group, button. A page node itself yields null.
            return this.ControlTreeNodes.Concat(this.ControlTreeNodes.SelectMany(p => p.ControlTreeNodes))
                .FirstOrDefault(p => p.ControlTreeNodes.Contains(node));
        }

        /// <summary>
        /// ページにあるラジオボタンのグループを名前で探す
        /// </summary>
        private ControlTreeNode FindGroupNode(ControlTreeNode pageNode, string name)
        {
            // Radio buttons on the same page with the same field name share one group, found by
            // its title.
            return pageNode.ControlTreeNodes.FirstOrDefault(n => n.IsRadioParent && n.Title == name);
        }

        /// <summary>
        /// ラジオボタンのグループの項目を作り、ページの指定の位置に入れる
        /// </summary>
        private ControlTreeNode AddGroupNode(ControlTreeNode pageNode, XMLRadioChoice xml, int index)
        {
            // The group wraps a new FrameworkElement rather than a canvas control, so looking up a
            // canvas control never returns the group node itself.
            ControlTreeNode groupNode = new ControlTreeNode(new FrameworkElement { Name = CommonConstants.ParentRadio }, xml, pageNode.Page, "", true);
            pageNode.ControlTreeNodes.Insert(index, groupNode);
            return groupNode;
        }

        /// <summary>
        /// フィールド追加時:項目を作る。新しいフィールドは末尾に、削除を取り消したフィールドは元の位置に入れる
        /// (グループが無ければ作る)
        /// </summary>
        /// <param name="control">追加されたコントロール</param>
        /// <param name="xml">そのXML情報(ラジオボタンはボタン毎)</param>
        private void AddXMLEvent(FrameworkElement control, XMLCommonProfile xml)
        {
            if (control == null || xml == null)
            {
                return;
            }

            ControlTreeNode pageNode = this.GetPageNode(xml.Position.Page);
            int[] position;
            // Without a remembered position, both slots hold int.MaxValue, which Math.Min clamps
            // to the end of the list, so new fields are appended.
            if (!this._RemovedPositions.TryGetValue(xml, out position))
            {
                position = new int[] { int.MaxValue, int.MaxValue };
            }
            // A remembered position is used only once; a later add of the same profile appends.
            this._RemovedPositions.Remove(xml);
            // If the page has shrunk since the removal, the index is clamped. A field removed at
            // index 7 from a page that now has 5 items goes in at index 5.
            int index = Math.Min(position[0], pageNode.ControlTreeNodes.Count);
            XMLRadioChoice radioChoice = xml as XMLRadioChoice;
            if (radioChoice == null)
            {
                pageNode.ControlTreeNodes.Insert(index, new ControlTreeNode(control, xml, pageNode.Page));
            }
            else
            {
                // If a group with this name already exists, the page index is ignored and only the
                // index inside the group is used. Otherwise a new group is created at the
                // remembered page index.
                ControlTreeNode groupNode = this.FindGroupNode(pageNode, xml.DisplayFieldName) ?? this.AddGroupNode(pageNode, radioChoice, index);
                ControlTreeNode node = new ControlTreeNode(control, xml, pageNode.Page, radioChoice.DisplayValue);
                // Only radio button nodes are watched, so a change of their field name can move
                // them to another group.
                node.PropertyChanged += this.RadioNodePropertyChanged;
                groupNode.ControlTreeNodes.Insert(Math.Min(position[1], groupNode.ControlTreeNodes.Count), node);
                // The group's order is written back before the page's order below.
                CommonDataManager.Instance.UpdateRadioChildPositionAfterChangeFieldPanel(groupNode.ControlTreeNodes);
            }
            CommonDataManager.Instance.UpdateFieldPositionAfterChangeFieldPanel(pageNode.ControlTreeNodes);
        }

        /// <summary>
        /// フィールド削除時:項目を取り除く(空になったグループも取り除く)
        /// </summary>
        /// <param name="control">削除されたコントロール</param>
        /// <param name="xml">そのXML情報</param>
        /// <param name="howToRemove">削除方法(単体・ページ・全体)</param>
        private void RemoveXMLEvent(FrameworkElement control, XMLCommonProfile xml, InputFormInfo.HowToRemove howToRemove)
        {
            // A full removal empties every page but keeps the page nodes. It also drops all
            // remembered positions, so fields added afterwards are appended.
            if (howToRemove == InputFormInfo.HowToRemove.All)
            {
                this.ControlTreeNodes.ToList().ForEach(this.ClearPageNode);
                this._RemovedPositions.Clear();
                return;
            }
            // A page removal clears only that page's fields. Remembered positions are kept, and no
            // tab order is rewritten.
            if (howToRemove == InputFormInfo.HowToRemove.Page)
            {
                ControlTreeNode removedPageNode = this.FindPageNode(xml.Position.Page);
                if (removedPageNode != null)
                {
                    this.ClearPageNode(removedPageNode);
                }
                return;
            }

            // Searches every level under the pages (fields, groups and radio buttons) by control
            // identity.
            ControlTreeNode node = this.ControlTreeNodes.SelectMany(p => p.ControlTreeNodes.Concat(p.ControlTreeNodes.SelectMany(n => n.ControlTreeNodes)))
                .FirstOrDefault(n => n.Control == control);
            if (node == null || xml == null)
            {
                return;
            }

            ControlTreeNode parentNode = this.GetParentNode(node);
            ControlTreeNode pageNode = this.FindPageNode(node.Page);
            // A top-level field records its page index and 0. A radio button records its group's
            // page index and its index inside the group. For example, the third button of a group
            // at page index 4 records 4 and 2, which AddXMLEvent reads back the same way.
            this._RemovedPositions[xml] = parentNode == pageNode
                ? new int[] { pageNode.ControlTreeNodes.IndexOf(node), 0 }
                : new int[] { pageNode.ControlTreeNodes.IndexOf(parentNode), parentNode.ControlTreeNodes.IndexOf(node) };
            // Called for each node that leaves the tree, as ClearPageNode does when it empties a
            // page.
            node.RemovePropertyChangedEventHandler(node.Control.DataContext as XMLCommonProfile);
            parentNode.ControlTreeNodes.Remove(node);
            if (parentNode != pageNode)
            {
                // An emptied group is removed from the page. Its recorded page index still lets a
                // later add recreate the group in the same place.
                if (parentNode.ControlTreeNodes.Count == 0)
                {
                    pageNode.ControlTreeNodes.Remove(parentNode);
                }
                CommonDataManager.Instance.UpdateRadioChildPositionAfterChangeFieldPanel(parentNode.ControlTreeNodes);
            }
            CommonDataManager.Instance.UpdateFieldPositionAfterChangeFieldPanel(pageNode.ControlTreeNodes);
        }

        /// <summary>
        /// ページの項目を空にする
        /// </summary>
        private void ClearPageNode(ControlTreeNode pageNode)
        {
            // Visits fields, groups and radio buttons; the page node itself stays in the tree.
            foreach (ControlTreeNode node in pageNode.ControlTreeNodes.Concat(pageNode.ControlTreeNodes.SelectMany(n => n.ControlTreeNodes)))
            {
                node.RemovePropertyChangedEventHandler(node.Control.DataContext as XMLCommonProfile);
            }
            pageNode.ControlTreeNodes.Clear();
        }

        /// <summary>
        /// ラジオボタンのフィールド名が変わったら、その名前のグループへ移す(無ければ元のグループの次に作る)
        /// </summary>
        private void RadioNodePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ControlTreeNode node = sender as ControlTreeNode;
            // Only a change of ParentTitle is handled, and the old group is the node's current
            // parent.
            ControlTreeNode oldGroupNode = e.PropertyName == nameof(ControlTreeNode.ParentTitle) ? this.GetParentNode(node) : null;
            // Nothing happens when the node has no parent or its group already has the new title.
            if (oldGroupNode == null || oldGroupNode.Title == node.ParentTitle)
            {
                return;
            }

            ControlTreeNode pageNode = this.FindPageNode(node.Page);
            oldGroupNode.ControlTreeNodes.Remove(node);
            // A new group goes right after the old one. The index is taken while the old group is
            // still in the page. An old group at index 2 puts the new one at 3.
            ControlTreeNode newGroupNode = this.FindGroupNode(pageNode, node.ParentTitle)
                ?? this.AddGroupNode(pageNode, node.Control.DataContext as XMLRadioChoice, pageNode.ControlTreeNodes.IndexOf(oldGroupNode) + 1);
            // The moved button is appended at the end of its new group.
            newGroupNode.ControlTreeNodes.Add(node);
            // The old group is removed only after the new group's index was computed from its
            // position.
            if (oldGroupNode.ControlTreeNodes.Count == 0)
            {
                pageNode.ControlTreeNodes.Remove(oldGroupNode);
            }
            // Both groups and then the page get their order written back, because all three lists
            // changed.
            CommonDataManager.Instance.UpdateRadioChildPositionAfterChangeFieldPanel(oldGroupNode.ControlTreeNodes);
            CommonDataManager.Instance.UpdateRadioChildPositionAfterChangeFieldPanel(newGroupNode.ControlTreeNodes);
            CommonDataManager.Instance.UpdateFieldPositionAfterChangeFieldPanel(pageNode.ControlTreeNodes);
        }

        #endregion

        #region 選択

        /// <summary>
        /// キャンバスの選択の変更を通知してもらう
        /// </summary>
        /// <param name="handler">通知先</param>
        public void AddSelectedControlsCollectionChanged(NotifyCollectionChangedEventHandler handler)
        {
            CommonDataManager.Instance.AddSelectedControlsCollectionChanged(handler);
        }

        /// <summary>
        /// 表示中のページの項目を探す
        /// </summary>
        /// <param name="items">ツリーの最上位の項目</param>
        /// <returns>ページの項目(無い場合はnull)</returns>
        public object FindCurrentPageTreeViewObject(ItemCollection items)
        {
            // Returns null when the displayed page has no node.
            return items.OfType<ControlTreeNode>().FirstOrDefault(p => p.Page == PDFFileManager.Instance.CurrentPage);
        }

        /// <summary>
        /// コントロールの項目を探す。グループのラジオボタンが全て選択されている場合は、最初のボタンに対してグループの項目を返す
        /// </summary>
        /// <param name="items">ページの項目の配下</param>
        /// <param name="control">キャンバスのコントロール</param>
        /// <returns>項目(無い場合はnull)</returns>
        public object FindCurrentControlTreeViewObject(ItemCollection items, FrameworkElement control)
        {
            // Checks each item and its direct children, which covers fields, groups and their
            // buttons.
            foreach (ControlTreeNode node in items.OfType<ControlTreeNode>())
            {
                ControlTreeNode child = node.ControlTreeNodes.FirstOrDefault(c => c.Control == control);
                if (node.Control == control)
                {
                    return node;
                }
                if (child != null)
                {
                    bool isAllSelected = node.ControlTreeNodes.All(c => CommonDataManager.Instance.ReadOnlySelectedControls.Contains(c.Control));
                    // When every button of the group is selected, the group node stands for the
                    // whole selection. It is returned for the first button and null for the
                    // others, so the group is picked only once. Otherwise the button's own node is
                    // returned.
                    return !isAllSelected ? child : (child == node.ControlTreeNodes[0] ? node : null);
                }
            }
            return null;
        }

        /// <summary>
        /// 項目のページを表示する
        /// </summary>
        /// <param name="dataContext">項目</param>
        public void UpdateDisplayPDFPage(object dataContext)
        {
            ControlTreeNode node = dataContext as ControlTreeNode;
            // Turns the page only for a valid page number that differs from the one shown.
            if (node != null && node.Page > 0 && node.Page != PDFFileManager.Instance.CurrentPage)
            {
                PDFFileManager.Instance.UpdatePageNum(node.Page);
            }
        }

        /// <summary>
        /// 項目のコントロール(グループはその全てのボタン)をキャンバスで選択する
        /// </summary>
        /// <param name="dataContext">項目</param>
        /// <param name="isKeyDownControl">追加選択か(Ctrl押下時は切替、範囲選択では追加のみ)</param>
        public void UpdateSelectedControls(object dataContext, bool isKeyDownControl)
        {
            ControlTreeNode node = dataContext as ControlTreeNode;
            // Nodes without a Type cannot be selected; the same check guards renaming and the
            // last-node test.
            if (node == null || node.Type == null)
            {
                return;
            }

            ReadOnlyObservableCollection<FrameworkElement> selectedControls = CommonDataManager.Instance.ReadOnlySelectedControls;
            // Toggling needs both the additive flag and the Ctrl key held. A range selection
            // passes the flag without Ctrl, so it only adds.
            bool isToggle = isKeyDownControl && Keyboard.Modifiers.HasFlag(ModifierKeys.Control);
            List<FrameworkElement> controls = node.IsRadioParent ? node.ControlTreeNodes.Select(c => c.Control).ToList() : new List<FrameworkElement> { node.Control };
            // Taken before the selection is cleared, so it reflects the selection as it was before
            // this click.
            bool isAllSelected = controls.All(selectedControls.Contains);
            if (!isKeyDownControl)
            {
                CommonDataManager.Instance.ClearSelectedControls();
            }
            foreach (FrameworkElement control in controls)
            {
                // A plain click clears the selection and calls UpdateSelectedControls for every
                // control. With Ctrl held and all controls already selected, it is called for each
                // control. Otherwise it is called only for controls not yet selected.
                if (!isKeyDownControl || (isToggle && isAllSelected) || !selectedControls.Contains(control))
                {
                    CommonDataManager.Instance.UpdateSelectedControls(control, true);
                }
            }
        }

        #endregion

        #region 並び替え(タブ順序)

        /// <summary>
        /// ページの最初または最後の項目
        /// マウスドロップの開始時に呼ばれるので、ドロップ先の扱いを末尾への追加に戻す
        /// </summary>
        /// <param name="page">ページ番号</param>
        /// <param name="side">MouseDropUpSideは最初、それ以外は最後</param>
        /// <returns>項目(無い場合はnull)</returns>
        public ControlTreeNode LastNodeOnPage(int page, string side)
        {
            // Resets to append mode, so a drop that never reaches TargetControlWhileMouseDrop
            // moves the node to the end of its list.
            this._IsDropBefore = false;
            ObservableCollection<ControlTreeNode> nodes = this.FindPageNode(page)?.ControlTreeNodes;
            // Returns null when the page has no node or no items.
            return side == CommonConstants.MouseDropUpSide ? nodes?.FirstOrDefault() : nodes?.LastOrDefault();
        }

        /// <summary>
        /// ページの最後の項目か
        /// </summary>
        /// <param name="node">項目</param>
        public bool IsLastNodeOnPage(ControlTreeNode node)
        {
            // Nodes without a Type are never reported as the last node.
            return node != null && node.Type != null && this.FindPageNode(node.Page)?.ControlTreeNodes.LastOrDefault() == node;
        }

        /// <summary>
        /// グループの最後のラジオボタンの項目(グループでなければその項目)
        /// </summary>
        /// <param name="node">グループの項目</param>
        public ControlTreeNode TargetLastRadioChild(ControlTreeNode node)
        {
            // A field node has no children, so the node itself is returned.
            return node.ControlTreeNodes.LastOrDefault() ?? node;
        }

        /// <summary>
        /// マウスドロップ先の項目を、移動する項目と同じ並び(ページまたはグループ)の項目にする。以降の移動は対象の前に入れる
        /// </summary>
        /// <param name="targetNode">ドロップ先の項目</param>
        /// <param name="dragNode">移動する最初の項目</param>
        /// <param name="dragType">操作の種類</param>
        /// <returns>同じ並びの移動先(無い場合はnull)</returns>
        public ControlTreeNode TargetControlWhileMouseDrop(ControlTreeNode targetNode, ControlTreeNode dragNode, string dragType)
        {
            // Switches UpdateFieldPanel to insert-before mode for the move that follows.
            this._IsDropBefore = true;
            ControlTreeNode parentNode = this.GetParentNode(dragNode);
            ControlTreeNode targetParentNode = this.GetParentNode(targetNode);
            // A target already in the same list is used as is. A dragged node with no parent, such
            // as a page, gives null.
            if (parentNode == null || parentNode.ControlTreeNodes.Contains(targetNode))
            {
                return parentNode == null ? null : targetNode;
            }
            // ラジオボタンの上に落としたフィールドはそのグループの前へ
            if (parentNode.ControlTreeNodes.Contains(targetParentNode))
            {
                // The target is a radio button whose group is a sibling of the dragged field, so
                // the field is placed before that group.
                return targetParentNode;
            }
            // 自グループの上に落としたラジオボタンはグループの先頭へ
            return targetNode == parentNode ? parentNode.ControlTreeNodes.FirstOrDefault() : null;
        }

        /// <summary>
        /// キー操作の移動先(同じ並びの一つ前または一つ後の項目)
        /// </summary>
        /// <param name="dragNode">移動する項目</param>
        /// <param name="page">表示中のページ</param>
        /// <param name="dragType">ArrowKeyUpは前、それ以外は後</param>
        /// <returns>移動先(無い場合はnull)</returns>
        public ControlTreeNode TargetControlTreeNode(ControlTreeNode dragNode, int page, string dragType)
        {
            // Keyboard moves work only on the page being displayed.
            ControlTreeNode parentNode = this.GetParentNode(dragNode);
            if (parentNode == null || dragNode.Page != page)
            {
                return null;
            }
            // Up subtracts one and any other key adds one. From index 3, Up gives 2. Past either
            // end the result is null, so the node does not move.
            int index = parentNode.ControlTreeNodes.IndexOf(dragNode) + (dragType == CommonConstants.ArrowKeyUp ? -1 : 1);
            return (index < 0 || index >= parentNode.ControlTreeNodes.Count) ? null : parentNode.ControlTreeNodes[index];
        }

        /// <summary>
        /// 項目を移動先へ移し、タブ順序を振り直してアンドゥに積む
        /// キー操作は移動先の位置へ、マウスドロップは移動先の前(移動先が末尾指定なら最後)へ移す
        /// </summary>
        /// <param name="dragNode">移動する項目</param>
        /// <param name="target">移動先</param>
        /// <param name="dragType">操作の種類</param>
        public void UpdateFieldPanel(ControlTreeNode dragNode, ControlTreeNode target, string dragType)
        {
            ControlTreeNode parentNode = this.GetParentNode(dragNode);
            // Moves happen only inside one list. A target in another page or group, or the node
            // itself, is ignored.
            if (target == null || target == dragNode || parentNode == null || !parentNode.ControlTreeNodes.Contains(target))
            {
                return;
            }

            ObservableCollection<ControlTreeNode> nodes = parentNode.ControlTreeNodes;
            int oldIndex = nodes.IndexOf(dragNode);
            int newIndex = nodes.IndexOf(target);
            if (dragType == CommonConstants.MouseDrop)
            {
                // In append mode the node goes to the last index. In insert-before mode a downward
                // move subtracts one, because removing the node shifts the target left. In
                // [A,B,C,D], dropping A before C gives index 1 and [B,A,C,D]. Dropping D before B
                // gives index 1 and [A,D,B,C].
                newIndex = !this._IsDropBefore ? nodes.Count - 1 : (oldIndex < newIndex ? newIndex - 1 : newIndex);
            }
            // Dropping a node just before the node that already follows it leaves the order
            // unchanged.
            if (newIndex == oldIndex)
            {
                return;
            }

            ControlTreeNode pageNode = this.FindPageNode(dragNode.Page);
            if (parentNode.IsRadioParent)
            {
                // The flag is set to true here and reset to false after a sort by position.
                CommonDataManager.Instance.IsRadioDropped = true;
                nodes.Move(oldIndex, newIndex);
                CommonDataManager.Instance.UpdateRadioChildPositionAfterChangeFieldPanel(nodes);
                // The undo command receives the page, the group's list, and the new and old
                // indices.
                UndoRedoManager.Instance.Push(new UndoRedoFieldPanelRadioCommand<int>(pageNode, nodes, newIndex, oldIndex));
            }
            else
            {
                CommonDataManager.Instance.IsFieldDropped = true;
                nodes.Move(oldIndex, newIndex);
                CommonDataManager.Instance.UpdateFieldPositionAfterChangeFieldPanel(nodes);
                UndoRedoManager.Instance.Push(new UndoRedoFieldPanelCommand<int>(pageNode, newIndex, oldIndex));
            }
        }

        /// <summary>
        /// 表示中のページのタブ順序を位置で振り直す(一つのアンドゥ単位)
        /// </summary>
        /// <param name="tabOrderType">HorizontalTabOrderは行順(上から、同じ高さは左から)、VerticalTabOrderは列順(左から、同じ横位置は上から)</param>
        public void UpdateTabOrderByPosition(string tabOrderType)
        {
            ControlTreeNode pageNode = this.FindPageNode(PDFFileManager.Instance.CurrentPage);
            if (pageNode == null)
            {
                return;
            }

            // Groups are sorted first so that the page sort, which uses each group's first button,
            // sees the sorted order.
            foreach (ControlTreeNode groupNode in pageNode.ControlTreeNodes.Where(n => n.IsRadioParent).ToList())
            {
                this.SortByPosition(groupNode.ControlTreeNodes, tabOrderType);
            }
            this.SortByPosition(pageNode.ControlTreeNodes, tabOrderType);
            // The moves made by the sort set these flags through UpdateFieldPanel, so they are
            // cleared here.
            CommonDataManager.Instance.IsFieldDropped = false;
            CommonDataManager.Instance.IsRadioDropped = false;
        }

        /// <summary>
        /// 並び(ページまたはグループ)を位置の順に並べ替える(グループは最初のボタンの位置)
        /// </summary>
        private void SortByPosition(ObservableCollection<ControlTreeNode> nodes, string tabOrderType)
        {
            bool isHorizontal = tabOrderType == CommonConstants.HorizontalTabOrder;
            // The horizontal order sorts by the Y coordinate and then by X, and the vertical order
            // sorts by X and then by Y. A group uses its first button's profile.
            List<ControlTreeNode> sortedNodes = nodes
                .Select(n => new { Node = n, Xml = (n.ControlTreeNodes.FirstOrDefault() ?? n).Control.DataContext as XMLCommonProfile })
                .OrderBy(n => isHorizontal ? n.Xml.GetPointSY() : n.Xml.GetPointSX())
                .ThenBy(n => isHorizontal ? n.Xml.GetPointSX() : n.Xml.GetPointSY())
                .Select(n => n.Node).ToList();
            // Each pass moves the node that belongs at position i to i with a keyboard-style move,
            // so earlier positions stay fixed. For [C,A,B] sorted to [A,B,C], i=0 gives [A,C,B],
            // i=1 gives [A,B,C], and i=2 does nothing. Each real move pushes its own undo command.
            for (int i = 0; i < sortedNodes.Count; i++)
            {
                this.UpdateFieldPanel(sortedNodes[i], nodes[i], CommonConstants.ArrowKeyUp);
            }
        }

        #endregion

        #region 名前の変更

        /// <summary>
        /// 項目の名前を編集する(ページの項目は編集しない)
        /// </summary>
        /// <param name="item">項目のTreeViewItem</param>
        public void EditFieldPanelName(TreeViewItem item)
        {
            // Falls back to the single selected treeViewItem when no item is passed.
            ControlTreeNode node = (item ?? this.treeViewItem)?.DataContext as ControlTreeNode;
            if (node == null || node.Type == null)
            {
                return;
            }
            // Only one node is editable at a time; the previous one is closed first.
            this.RemoveEditMode();
            this._EditNode = node;
            node.IsEditable = true;
        }

        /// <summary>
        /// 名前の編集を終える
        /// </summary>
        public void RemoveEditMode()
        {
            if (this._EditNode != null)
            {
                this._EditNode.IsEditable = false;
                this._EditNode = null;
            }
        }

        /// <summary>
        /// 編集した名前(FieldNameText)を反映する。フィールドとグループはフィールド名(プロパティの基本タブと同じ規則)、
        /// ラジオボタンは値を変える。反映できない場合はエラーを表示し、元の名前に戻す
        /// </summary>
        /// <param name="node">項目</param>
        public void ChangeFieldName(ControlTreeNode node)
        {
            // The flag stops a second commit from starting while one is in progress, for example
            // while its error message is shown.
            if (node == null || node.Type == null || this._IsChangingFieldName)
            {
                return;
            }

            this._IsChangingFieldName = true;
            string name = node.FieldNameText;
            // A group uses its first button's profile, because all its buttons share the field
            // name.
            XMLCommonProfile xml = (node.ControlTreeNodes.FirstOrDefault() ?? node).Control.DataContext as XMLCommonProfile;
            // Only a single radio button node renames its value. Groups and ordinary fields rename
            // the field name.
            XMLRadioChoice radioChoice = node.IsRadioParent ? null : xml as XMLRadioChoice;
            string oldName = radioChoice != null ? radioChoice.DisplayValue : xml.DisplayFieldName;
            // An unchanged name does nothing but still resets the text below. Field names are
            // checked first and show their own error; button values are not checked here.
            if (name != oldName && (radioChoice != null || IsEnableFieldName(name, xml)))
            {
                UndoRedoManager.Instance.StartAccumulationMode();
                if (radioChoice != null)
                {
                    radioChoice.DisplayValue = name;
                }
                else
                {
                    // A group rename writes the name into every button's profile so that they stay
                    // one group.
                    foreach (ControlTreeNode target in node.IsRadioParent ? node.ControlTreeNodes.ToList() : new List<ControlTreeNode> { node })
                    {
                        (target.Control.DataContext as XMLCommonProfile).DisplayFieldName = name;
                    }
                    // Re-derives BaseControlXMLParent from BaseControlXML after the field name has
                    // changed.
                    CommonDataManager.Instance.BaseControlXMLSettings.BaseControlXMLParent =
                        CommonDataManager.Instance.InputFormInfo.GetParentProfileFromChild(CommonDataManager.Instance.BaseControlXMLSettings.BaseControlXML);
                }
                UndoRedoManager.Instance.EndAccumulationMode();
                // If the value read back differs from the one assigned, the profile kept its old
                // value. Its error is then shown and cleared.
                if (radioChoice != null && radioChoice.DisplayValue != name)
                {
                    Error.ShowPropertyErrorMsg(radioChoice);
                    radioChoice.ClearError(nameof(radioChoice.DisplayValue));
                }
            }
            // The edit box is reset to the value the model actually holds, so a rejected or
            // unchanged name shows the current one.
            node.FieldNameText = radioChoice != null ? radioChoice.DisplayValue : (node.IsRadioParent ? node.Title : xml.DisplayFieldName);
            this._IsChangingFieldName = false;
        }

        /// <summary>
        /// フィールド名として使えるか(プロパティの基本タブと同じ規則)。使えない場合はエラーを表示する
        /// </summary>
        /// <param name="name">フィールド名</param>
        /// <param name="xml">変更するフィールドのXML情報</param>
        private static bool IsEnableFieldName(string name, XMLCommonProfile xml)
        {
            // Uses the same rule as the properties panel and shows the error here before returning
            // false.
            if (!PropertyViewModel.IsEnableFieldName(name, xml))
            {
                BaseControlXMLSettings.ShowFieldNameError(name);
                return false;
            }
            return true;
        }

        #endregion
    }
}
