/*
 * Keeps a mobile layout tree, rooted at ViewConnector.MobileLayoutTreeRoot, in step with the
 * form's displayed controls and with a layout XML file. Controls enter the tree through
 * AddXMLEventHandler and leave through RemoveXMLEventHandler; both are registered on the shared
 * InputFormInfo when the mobile layout plugin is present. Loading a file rebuilds the tree from
 * the current controls and then replays the file's groups with SortMobileLayout to regroup and
 * reorder those nodes. User edits (MoveNode, AddGroup, RemoveGroup, AddText, RemoveText) change
 * the tree and push commands onto UndoRedoManager.MobileLayoutInstance. Each design change
 * rebuilds a Groups snapshot and compares it with the one taken at load time to decide whether
 * there is anything to save. Preview size and an undo/redo option are read from and written to the
 * current user's registry.
 */
using CYBETO.FormDesigner.Common.Const;
using CYBETO.FormDesigner.Common.Helper;
using CYBETO.FormDesigner.Model;
using CYBETO.FormDesigner.Model.CommonDataComponents;
using CYBETO.FormDesigner.Model.InputFormProfiles;
using CYBETO.FormDesigner.Properties;
using CYBETO.FormDesigner.Sources.ViewModel.Manager.UndoRedo;
using CYBETO.FormDesigner.View.Message;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using Microsoft.Win32;

namespace CYBETO.FormDesigner.ViewModel.Manager
{
    /// <summary>
    /// The single instance comes from the static field initializer; the private constructor stops
    /// other code from creating more.
    /// </summary>
    public class MobileLayoutDataManager
    {
        // DLL import for GetPrivateProfileString API
        [DllImport("kernel32.dll", EntryPoint = "GetPrivateProfileStringW", CharSet = CharSet.Unicode, SetLastError = true)]
        static extern uint GetPrivateProfileString(
           string lpAppName,
           string lpKeyName,
           string lpDefault,
           StringBuilder lpReturnedString,
           uint nSize,
           string lpFileName);

        /// <summary>
        /// Filled by ExistsSPDPrinterInfo from the ini file and used as the last segment of the
        /// registry path in LoadMobileLayoutRegistryInfo.
        /// </summary>
        string DriverGroupName = string.Empty;
        /// <summary>
        /// Registry subkey under HKEY_CURRENT_USER; WriteMobileLayoutRegistryInfo reuses it, so it
        /// holds a real path only after LoadMobileLayoutRegistryInfo has run.
        /// </summary>
        string RegkeySkyPDF = string.Empty;

        /// <summary>
        /// Subscribes to MobileDesignChangedEvent so that every design change refreshes the update
        /// snapshot and the change flag.
        /// </summary>
        private MobileLayoutDataManager() {
            _initialMobileLayoutInfo = new InputFormLayout();
            _updateMobileLayoutInfo = new InputFormLayout();
            ViewConnector = CommonDataManager.Instance.ViewConnector;
            ViewConnector.MobileDesignChangedEvent += OnChangeMobileLayoutDesign;
            // Without the mobile layout plugin the add and remove handlers are not registered, so
            // control edits on the form do not reach the tree.
            if (CommonDataManager.Instance.HasSkyFormPlugin(CommonConstants.PLUGIN_FORMDESIGNER_MOBILELAYOUT)) {
                CommonDataManager.Instance.InputFormInfo.AddXMLEventHandler.Add(AddXMLEventHandler);
                CommonDataManager.Instance.InputFormInfo.RemoveXMLEventHandler.Add(RemoveXMLEventHandler);
            }
        }  

        public static MobileLayoutDataManager Instance
        {
            get { return _instance; }
        }

        public ViewConnector ViewConnector { get; set; }

        /// <summary>
        /// The initializer runs the constructor, which reads CommonDataManager.Instance, so that
        /// instance and its ViewConnector must exist before this type is first used.
        /// </summary>
        private static MobileLayoutDataManager _instance = new MobileLayoutDataManager();
        /// <summary>
        /// Groups snapshot taken right after a file load; it is the baseline
        /// OnChangeMobileLayoutDesign compares against.
        /// </summary>
        private InputFormLayout _initialMobileLayoutInfo;
        /// <summary>
        /// Groups snapshot rebuilt on each design change; this is the content SaveMobileLayoutXML
        /// writes.
        /// </summary>
        private InputFormLayout _updateMobileLayoutInfo;
        /// <summary>
        /// True while the current tree's groups differ from the load snapshot.
        /// </summary>
        private bool _isExistsUpdate = false;
        /// <summary>
        /// Set by SortMobileLayout whenever it processes a non-empty group list, including its
        /// recursive calls.
        /// </summary>
        private bool _isLoadedMobileLayout = false;
        /// <summary>
        /// Set when InitializeMobileLayout rebuilds the tree outside an initial load.
        /// </summary>
        private bool _isClearedMobileLayout = false;

        /// <summary>
        /// Returns false only when deserializing or replaying throws; if Deserialize returns null,
        /// the tree is left untouched and the method still returns true. The finally block clears
        /// both undo stacks on success and on failure, so no history recorded before the load
        /// remains.
        /// </summary>
        public bool LoadMobileLayoutXML(string mobileLayoutXMLPath)
        {
            try {
                InputFormLayout mobileLayoutInfo = InputFormLayout.Deserialize(mobileLayoutXMLPath);
                if (mobileLayoutInfo != null) {
                    LoadMobileLayoutInfo(mobileLayoutInfo);
                }
            }
            catch (Exception) {
                return false;
            }
            finally {
                UndoRedoManager.Instance.Clear();
                UndoRedoManager.MobileLayoutInstance.Clear();
            }
            return true;
        }

        /// <summary>
        /// The order matters: the tree is first rebuilt from the current controls, then the file's
        /// groups rearrange it, then the baseline snapshot is taken, and then positions are
        /// renumbered. The final event runs OnChangeMobileLayoutDesign, which compares the new tree
        /// with that fresh baseline.
        /// </summary>
        private void LoadMobileLayoutInfo(InputFormLayout mobileLayoutInfo) {
            if (mobileLayoutInfo == null || mobileLayoutInfo.Groups == null) {
                return;
            }
            InitializeMobileLayout(true);
            SortMobileLayout(mobileLayoutInfo.Groups, ViewConnector.MobileLayoutTreeRoot);
            _initialMobileLayoutInfo.Groups =
                ViewConnector.MobileLayoutTreeRoot.GetMobileLayoutInfo();
            int index = 0;
            ReIndexTreeNodes(ViewConnector.MobileLayoutTreeRoot, ref index);
            ViewConnector.MobileDesignChangedEvent?.Invoke();
        }

        /// <summary>
        /// Clears every node and then creates one node per displayed control on every page. With
        /// isInitialLoad false, the layout is marked as cleared; after an earlier load this makes
        /// IsExistUpdateMobileLayout true and makes SaveMobileLayoutXML write empty groups.
        /// </summary>
        public void InitializeMobileLayout(bool isInitialLoad) {
            ClearMobileLayout(ViewConnector.MobileLayoutTreeRoot);
            foreach (InputFormPageInfo pageInfo in CommonDataManager.Instance.InputFormInfo.PageInfos) {
                if (pageInfo.XMLControlPairInDiaplay.Any()) {
                    foreach (XMLCommonProfile xml in pageInfo.XMLControlPairInDiaplay.Keys) {
                        CreateMobileLayoutControl(pageInfo, xml);
                    }
                }
            }
            if (isInitialLoad == false) {
                _isClearedMobileLayout = true;
            }
        }

        /// <summary>
        /// Calls Clear on each node of the flattened descendant list built by GetAllTreeNodes.
        /// </summary>
        private void ClearMobileLayout(MobileLayoutControlTreeNode mobileLayoutTreeRoot) {
            foreach (var subNode in GetAllTreeNodes(mobileLayoutTreeRoot)) {
                subNode.Clear();
            }
        }

        /// <summary>
        /// A radio button gets one node per choice, each paired with its own control through
        /// GetMatchedXmlControl. Any other profile uses the first control paired with it. Choices
        /// or profiles with no control are skipped.
        /// </summary>
        private void CreateMobileLayoutControl(InputFormPageInfo pageInfo, XMLCommonProfile xml) {
            if (xml is XMLRadioButtonProfile) {
                foreach (var radioChoice in ((XMLRadioButtonProfile)xml).RadioChoices.RadioChoiceList) {
                    var radioControl = pageInfo.GetMatchedXmlControl(pageInfo.XMLControlPairInDiaplay[xml], radioChoice);
                    if (radioControl != null) {
                        AddXMLEventHandler(radioControl, radioChoice);
                    }
                }
            }
            else {
                var control = pageInfo.XMLControlPairInDiaplay[xml].FirstOrDefault();
                if (control != null) {
                    AddXMLEventHandler(control, xml);
                }
            }
        }

        /// <summary>
        /// Numbers nodes depth-first in pre-order, carrying index by ref so numbering continues
        /// through recursive calls. Example, starting at 0: root children A (with child A1) and B
        /// get A=0, A1=1, B=2. It also relinks each child's ParentNode to its parent, which
        /// requires every node below the root to be a MobileLayoutControlTreeNode.
        /// </summary>
        public void ReIndexTreeNodes(ControlTreeNode parentNode, ref int index) {
            if (parentNode == null || parentNode.ControlTreeNodes.Any() == false) {
                return;
            }
            for (int i = 0; i < parentNode.ControlTreeNodes.Count; i++) {
                parentNode.ControlTreeNodes[i].SetControlTreePosWithNoNotification(index);
                (parentNode.ControlTreeNodes[i] as MobileLayoutControlTreeNode).ParentNode = (MobileLayoutControlTreeNode)parentNode;
                index++;
                if (parentNode.ControlTreeNodes[i].ControlTreeNodes != null && parentNode.ControlTreeNodes[i].ControlTreeNodes.Any()) {
                    ReIndexTreeNodes(parentNode.ControlTreeNodes[i], ref index);
                }
            }
        }

        /// <summary>
        /// Handles groups in ascending numeric Order. Group and Text entries become new nodes;
        /// their own children are placed recursively before they are inserted. Any other entry
        /// looks up the existing control node by name anywhere under the root, copies the file's
        /// settings into it and moves it under parentNode. Names with no matching node are skipped.
        /// </summary>
        private void SortMobileLayout(Group[] groupsInfo, MobileLayoutControlTreeNode parentNode) {
            if (groupsInfo == null || groupsInfo.Any() == false) {
                return;
            }
            // Order must be a decimal integer string; int.Parse throws otherwise, and
            // LoadMobileLayoutXML catches that and returns false.
            var orderedGroups = groupsInfo.OrderBy(x => int.Parse(x.Order));
            foreach (var group in orderedGroups) {
                var nodeType = XMLProfilesHelper.GetMobileLayoutType(group.Type, group.SubType);
                if (nodeType == CommonConstants.MobileLayoutControlTreeNodeTypes.Group ||
                        nodeType == CommonConstants.MobileLayoutControlTreeNodeTypes.Text) {
                    MobileLayoutControlTreeNode node = new MobileLayoutControlTreeNode(nodeType, group.Name);
                    node.UpdateMobileLayoutInfo(group);
                    SortMobileLayout(group.Groups, node);
                    // An order past the end becomes an append. Example: Order "5" with 3 existing
                    // children inserts at 3.
                    int order = int.Parse(group.Order);
                    if (order >= parentNode.ControlTreeNodes.Count) {
                        order = parentNode.ControlTreeNodes.Count;
                    }
                    parentNode.ControlTreeNodes.Insert(order, node);
                    node.ParentNode = parentNode;
                }
                else {
                    var matched = ViewConnector.MobileLayoutTreeRoot.GetChildTreeNode(group.Name);
                    if (matched != null) {
                        matched.UpdateMobileLayoutInfo(group);
                        int order = int.Parse(group.Order);
                        if (order >= parentNode.ControlTreeNodes.Count) {
                            order = parentNode.ControlTreeNodes.Count;
                        }
                        // Move requires an existing index, so within the same parent the target is
                        // capped again at Count - 1. Example: 3 children and order 3 after the
                        // first clamp moves the node to index 2, the last slot.
                        if (parentNode == matched.ParentNode) {
                            matched.ParentNode.ControlTreeNodes.Move(matched.ParentNode.ControlTreeNodes.IndexOf(matched), Math.Min(order, parentNode.ControlTreeNodes.Count - 1));
                        }
                        else {
                            // A node under a different parent is detached first and then inserted
                            // at the clamped order in the new parent.
                            matched.ParentNode.ControlTreeNodes.Remove(matched);
                            parentNode.ControlTreeNodes.Insert(order, matched);
                            matched.ParentNode = parentNode;
                        }
                    }
                }
            }
            _isLoadedMobileLayout = true;
        }

        /// <summary>
        /// Runs on each MobileDesignChangedEvent. It rebuilds the current snapshot and sets the
        /// change flag by Equals against the load baseline, then lets the view re-evaluate the
        /// create button.
        /// </summary>
        internal void OnChangeMobileLayoutDesign()
        {
            _updateMobileLayoutInfo.Groups =
                ViewConnector.MobileLayoutTreeRoot.GetMobileLayoutInfo();
            _isExistsUpdate = !_initialMobileLayoutInfo.Equals(_updateMobileLayoutInfo);
            ViewConnector.IsCreateButtonChangedEvent?.Invoke();
        }

		/// <summary>
		/// True after an edit since load, or when a loaded layout was later rebuilt by
		/// InitializeMobileLayout(false), even if the rebuilt tree matches the baseline.
		/// </summary>
		public bool IsExistUpdateMobileLayout() {
			return _isExistsUpdate || (_isLoadedMobileLayout && _isClearedMobileLayout);
		}

		/// <summary>
		/// When the only change is that reset, Groups is replaced by an empty array so the written
		/// file no longer carries the old layout. In every case the last snapshot is serialized and
		/// Serialize's result is returned.
		/// </summary>
		public bool SaveMobileLayoutXML(string filePath) {
			if (_isExistsUpdate == false && _isLoadedMobileLayout && _isClearedMobileLayout) {
				_updateMobileLayoutInfo.Groups = new Group[] { };
			}
			return _updateMobileLayoutInfo.Serialize(filePath);
		}

        /// <summary>
        /// Undo recording is paused for the whole call and resumed before both exits, so building
        /// nodes here leaves no undo entries. Ungrouped profiles become direct children of the
        /// root. Grouped profiles (radio choices) go under a radio-parent node matched by title and
        /// profile type, which is created on demand. Profiles flagged IsControlDeletedFromTree are
        /// put back by their stored position instead of appended.
        /// </summary>
        public void AddXMLEventHandler(FrameworkElement control, XMLCommonProfile xml)
        {
            UndoRedoManager.MobileLayoutInstance.Pause();
            int page = xml.Position.Page;
            if (xml.IsEnableGroup == false) {
                FrameworkElement groupChild = CommonDataManager.Instance.InputFormInfo.CreateMobileLayoutControl(control, xml);
                MobileLayoutControlTreeNode subNode = new MobileLayoutControlTreeNode(control, groupChild, xml, page, "", false);
                // A control coming back into the tree is inserted by its existing ControlTreePos
                // through InsertOriginalPos, not at the end.
                if (xml.IsControlDeletedFromTree) {
				    InsertOriginalPos(ViewConnector.MobileLayoutTreeRoot.ControlTreeNodes, subNode);
                    subNode.ParentNode = ViewConnector.MobileLayoutTreeRoot;
                    UndoRedoManager.MobileLayoutInstance.Resume();
                    return;
                }
				// A new control records the root's child count as its position, which is the slot
				// it is appended to. With an empty root, its existing ControlTreePos is kept.
				if (ViewConnector.MobileLayoutTreeRoot.ControlTreeNodes.Count > 0) {
					xml.ControlTreePos = ViewConnector.MobileLayoutTreeRoot.ControlTreeNodes.Count;
				}
                ViewConnector.MobileLayoutTreeRoot.ControlTreeNodes.Add(subNode);
                subNode.ParentNode = ViewConnector.MobileLayoutTreeRoot;
            }
            else {
                // In the grouped branch, the profile is read as an XMLRadioChoice; its
                // ControlTreePositionRadioChild is set below.
                XMLRadioChoice radioChoice = xml as XMLRadioChoice;
                // The radio parent is looked up only among the root's direct children, by
                // DisplayFieldName and by the profile's runtime type.
                MobileLayoutControlTreeNode groupParent = (MobileLayoutControlTreeNode)ViewConnector.MobileLayoutTreeRoot
                    .ControlTreeNodes.FirstOrDefault(value => value.Title == xml.DisplayFieldName && value.Type == xml.GetType());
                if (groupParent == null) {
                    // The parent node wraps a new radio control named ParentRadio. Its profile
                    // takes the choice's field name and page, so later lookups by title and page
                    // find this parent.
                    FrameworkElement radioParent = XMLControlsHelper.CreateControl(CommonConstants.AddControlType.Radio).ContentControl(false);
                    radioParent.Name = CommonConstants.ParentRadio;
                    (radioParent.DataContext as XMLCommonProfile).FieldName = xml.DisplayFieldName;
                    (radioParent.DataContext as XMLCommonProfile).Position.Page = xml.Position.Page;
                    // Both branches append the new parent to the root; only the branch for a
                    // control not previously deleted also records the choice's ControlTreePos as
                    // that end slot.
                    if (xml.IsControlDeletedFromTree) {
                        groupParent = new MobileLayoutControlTreeNode(null, radioParent, xml, page, "", true);
                        ViewConnector.MobileLayoutTreeRoot.ControlTreeNodes.Add(groupParent);
                        groupParent.ParentNode = ViewConnector.MobileLayoutTreeRoot;
                    }
                    else{
						if (ViewConnector.MobileLayoutTreeRoot.ControlTreeNodes.Count > 0) {
							xml.ControlTreePos = ViewConnector.MobileLayoutTreeRoot.ControlTreeNodes.Count;
						}
						groupParent = new MobileLayoutControlTreeNode(null, radioParent, xml, page, "", true);
                        ViewConnector.MobileLayoutTreeRoot.ControlTreeNodes.Add(groupParent);
                        groupParent.ParentNode = ViewConnector.MobileLayoutTreeRoot;
                    }
                }

                if (xml.IsControlDeletedFromTree == false)
                {
                    // During undo or redo the choice keeps its stored positions. Otherwise it
                    // takes the next child slot. Example: a parent with 2 children gives the
                    // choice ControlTreePositionRadioChild 2, and the choice also takes the
                    // parent's ControlTreePos. An empty parent gives 0 and leaves ControlTreePos
                    // as it was.
                    if (!CommonDataManager.Instance.IsUndoCommon && !CommonDataManager.Instance.IsRedo)
                    {
                        if (groupParent.ControlTreeNodes.Count > 0)
                        {
                            radioChoice.ControlTreePositionRadioChild = groupParent.ControlTreeNodes.Count;
                            xml.ControlTreePos = groupParent.ControlTreePos;
                        } 
                        else
                        {
                            radioChoice.ControlTreePositionRadioChild = groupParent.ControlTreeNodes.Count;
                        }
                    }
				}

                FrameworkElement groupChild = CommonDataManager.Instance.InputFormInfo.CreateMobileLayoutControl(control, xml);
                MobileLayoutControlTreeNode subChildNode = new MobileLayoutControlTreeNode(control, groupChild, xml, page, 
                    XMLProfilesHelper.GetSubTitle(xml), false);

                // 라디오 child 일 때 변경 속성 사용할 수 있도록 이벤트 추가
                subChildNode.PropertyChanged += new PropertyChangedEventHandler(GroupChildNodePropertyChanged);

                // A restored choice is added and the children are re-sorted by
                // ControlTreePositionRadioChild, which puts it back among its siblings. This
                // assigns a new collection, so code still holding the old collection no longer
                // sees later changes.
                if (xml.IsControlDeletedFromTree)
                {
                    groupParent.ControlTreeNodes.Add(subChildNode);
                    groupParent.ControlTreeNodes = new ObservableCollection<ControlTreeNode>(groupParent.ControlTreeNodes.OrderBy(i => (i.Control.DataContext as XMLRadioChoice).ControlTreePositionRadioChild));
                    subChildNode.ParentNode = groupParent;
                }
                else
                {
                    groupParent.ControlTreeNodes.Add(subChildNode);
                    subChildNode.ParentNode = groupParent;
                }
            }
            UndoRedoManager.MobileLayoutInstance.Resume();
        }

        /// <summary>
        /// Inserts before the first node whose ControlTreePos is larger than the node's own, or at
        /// the end if there is none. Example: positions 0, 2, 5 and a node at 3 give index 2.
        /// </summary>
        private void InsertOriginalPos(ObservableCollection<ControlTreeNode> collection, MobileLayoutControlTreeNode node) {
            ControlTreeNode nextNode = collection.FirstOrDefault(x => x.ControlTreePos > node.ControlTreePos); 
            int index = (nextNode == null) ? collection.Count : collection.IndexOf(nextNode);
            if (index < 0) {
                index = 0;
            }
			else if (index > collection.Count) {
				index = collection.Count;
			}
            collection.Insert(index, node);
        }

        /// <summary>
        /// Only a ParentTitle change is handled. The radio child is removed from the group named by
        /// its previous title (UpdateBeforeParentTitle) and re-added, which places it under the
        /// parent matching its current DisplayFieldName.
        /// </summary>
        private void GroupChildNodePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var changedNode = sender as MobileLayoutControlTreeNode;
            if (changedNode == null) return;

            if (e.PropertyName == "ParentTitle")
            {
                var control = changedNode.Control;
                var xml = control.DataContext as XMLCommonProfile;
                RemoveXML(control, xml, changedNode.UpdateBeforeParentTitle);
                AddXMLEventHandler(control, xml);
                return;
            }
        }

        /// <summary>
        /// Radio choices with an empty DisplayValue are ignored. An ungrouped control clears the
        /// node whose OriginalControl is that control. A grouped one finds its group by ParentTitle
        /// and type, clears the child by control or, failing that, by a shared DataContext, and
        /// clears the group once it has no children left. First throws when nothing matches, and
        /// the empty catch turns that into no change.
        /// </summary>
        private void RemoveXML(FrameworkElement control, XMLCommonProfile xml, string title)
        {
            if (xml is XMLRadioChoice && string.IsNullOrEmpty(((XMLRadioChoice)xml).DisplayValue))
            {
                return;
            }

            IEnumerable<MobileLayoutControlTreeNode> allNodes = GetAllTreeNodes(ViewConnector.MobileLayoutTreeRoot);
            try
            {
                if (xml.IsEnableGroup == false)
                {
                    allNodes.First(x => x.OriginalControl == control).Clear();
                    return;
                }

                MobileLayoutControlTreeNode matched = allNodes.First(value => value.ParentTitle == title && value.Type == xml.GetType());
                var subNode = matched.ControlTreeNodes.FirstOrDefault(x => (x as MobileLayoutControlTreeNode)?.OriginalControl == control) as MobileLayoutControlTreeNode;
                if (subNode != null)
                {
                    subNode.Clear();
                }   
                else
                {
                    (matched.ControlTreeNodes.FirstOrDefault(x => (x as MobileLayoutControlTreeNode)?.OriginalControl.DataContext == control.DataContext) as MobileLayoutControlTreeNode)?.Clear();
                }

                if (matched.IsChildrenNodeExsits == false)
                {
                    matched.Clear();                     
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// All clears the root's children directly; Page clears every node on the profile's page;
        /// any other value removes one control. In every case positions are renumbered and the
        /// change event is raised afterwards.
        /// </summary>
        public void RemoveXMLEventHandler(FrameworkElement control, XMLCommonProfile xml, InputFormInfo.HowToRemove howToRemove)
        {
            if (howToRemove == InputFormInfo.HowToRemove.All) {
                ViewConnector.MobileLayoutTreeRoot.ControlTreeNodes.Clear();
            }
            else if (howToRemove == InputFormInfo.HowToRemove.Page) {
                int page = xml.Position.Page;
                // ToList fixes the set of page nodes before Clear starts changing the tree that
                // GetAllTreeNodes enumerates lazily.
                foreach (MobileLayoutControlTreeNode node in GetAllTreeNodes(ViewConnector.MobileLayoutTreeRoot).Where(x => x.Page == page).ToList()) {
                    node.Clear();
                }
            }
            else {
                RemoveXML(control, xml, xml.DisplayFieldName);
            }
            NotifyRedrawPreview();
        }

        /// <summary>
        /// A request that breaks a rule returns silently. The rules are: both nodes and the mover's
        /// control and parent must exist; destIndex must be within 0..Count, where Count means
        /// append; a radio choice may move only within its own parent; a radio parent accepts only
        /// choices; and a node cannot become its own parent. Groups must also pass the depth limit
        /// check.
        /// </summary>
        public void MoveNode(MobileLayoutControlTreeNode moveNode, MobileLayoutControlTreeNode destParentNode, int destIndex)
        {
            if (moveNode == null || destParentNode == null) {
                return;
            }
            if (moveNode.Control == null || moveNode.ParentNode == null) {
                return;
            }
            if (destIndex < 0 || destParentNode.ControlTreeNodes.Count < destIndex) {
                return;
            }
            if (moveNode.Control.DataContext is XMLRadioChoice && !moveNode.IsRadioParent) {
                if (destParentNode != moveNode.ParentNode) {
                    return;
                }
            }
            if (destParentNode.Control != null && destParentNode.IsRadioParent && (!(moveNode.Control.DataContext is XMLRadioChoice) || moveNode.IsRadioParent)) {
                return;
            }
            if (moveNode == destParentNode) {
                return;
            }
            if (moveNode.NodeType == CommonConstants.MobileLayoutControlTreeNodeTypes.Group) {
                // Example: a destination one group deep and a moved group whose deepest nested
                // chain is 2 give a total of 3, which is rejected when it reaches
                // MobileLayoutGroupDepthLimit.
                if (GetGroupDepth(destParentNode) + GetChildDepth(moveNode) >= CommonConstants.MobileLayoutGroupDepthLimit) {
                    Error.ShowErrorMsg(Resources.errorMsgGroupDepthLimit);
                    return;
                }
            }
            MobileLayoutControlTreeNode oldParent = moveNode.ParentNode;
            // Parent and index are captured before the move so the pushed command can put the node
            // back.
            int oldIndex = moveNode.ParentNode.ControlTreeNodes.IndexOf(moveNode);
            if (moveNode.ParentNode != destParentNode) {
                moveNode.ParentNode.ControlTreeNodes.Remove(moveNode);
                destParentNode.ControlTreeNodes.Insert(destIndex, moveNode);
                moveNode.ParentNode = destParentNode;
            }
            else { 
                // Within the same parent, Move needs an existing index, so destIndex equal to
                // Count becomes the last slot.
                destParentNode.ControlTreeNodes.Move(destParentNode.ControlTreeNodes.IndexOf(moveNode), Math.Min(destIndex, destParentNode.ControlTreeNodes.Count - 1));
            }
			UndoRedoManager.MobileLayoutInstance.Push(new MobileLayoutUndoRedoCommand(moveNode, destParentNode, destIndex, oldParent, oldIndex));
		}

		/// <summary>
		/// Flattens every descendant of node, not node itself, and sorts the result by
		/// ControlTreePos. The result matches tree order only after ReIndexTreeNodes has numbered
		/// the nodes. The query is lazy, so the tree is walked each time it is enumerated.
		/// </summary>
		public IEnumerable<MobileLayoutControlTreeNode> GetAllTreeNodes(ControlTreeNode node) {
			return node.ControlTreeNodes
				.Select(x => x as MobileLayoutControlTreeNode)
				.Concat(node.ControlTreeNodes.SelectMany(x => GetAllTreeNodes(x)))
				.OrderBy(x => x.ControlTreePos);
		}

        /// <summary>
        /// Renumbers first so positions match the tree, then raises the event that refreshes the
        /// snapshot and change flag.
        /// </summary>
        public void NotifyRedrawPreview()
        {
            int i = 0;
            ReIndexTreeNodes(ViewConnector.MobileLayoutTreeRoot, ref i);
            ViewConnector.MobileDesignChangedEvent?.Invoke();
        }

        /// <summary>
        /// The group goes into the parent of the related node with the smallest ControlTreePos, at
        /// that node's index. Aggregate throws when relativeNodes is empty.
        /// </summary>
        public void AddGroup(MobileLayoutControlTreeNode groupNode, MobileLayoutControlTreeNode[] relativeNodes) {
            if (groupNode == null || relativeNodes == null) {
                return;
            }
            MobileLayoutControlTreeNode minPosNode = relativeNodes.Aggregate((min, node) => min.ControlTreePos < node.ControlTreePos ? min : node);
            if (minPosNode != null) {
                int index = minPosNode.ParentNode.ControlTreeNodes.IndexOf(minPosNode);
                AddGroup(groupNode, minPosNode.ParentNode, index, relativeNodes);
            }
        }

        /// <summary>
        /// Related nodes without a parent are dropped. The rest become the group's children,
        /// ordered by ControlTreePos, and are then detached from their old parents. The index
        /// recorded for undo is read after those removals. Example: parent [A, B, C, D] with group
        /// G at 1 holding B and C becomes [A, G, B, C, D], then [A, G, D], and index 1 is recorded.
        /// </summary>
        public void AddGroup(MobileLayoutControlTreeNode groupNode, MobileLayoutControlTreeNode parentNode, int index, MobileLayoutControlTreeNode[] relativeNodes) {
            relativeNodes = relativeNodes.Where(x => x.ParentNode != null).ToArray();
            if (groupNode == null || parentNode == null || parentNode.ControlTreeNodes == null || parentNode.ControlTreeNodes.Count < index || relativeNodes == null) {
                return;
            }
            groupNode.ControlTreeNodes = new ObservableCollection<ControlTreeNode>(relativeNodes.OrderBy(x => x.ControlTreePos));
            parentNode.ControlTreeNodes.Insert(index, groupNode);
            groupNode.ParentNode = parentNode;
            for (int i = 0; i < relativeNodes.Length; i++) {
                relativeNodes[i].ParentNode.ControlTreeNodes.Remove(relativeNodes[i]);
                relativeNodes[i].ParentNode = groupNode;
            }
            var args = new MobileLayoutUndoRedoEventArgs() {
                ParentNode = groupNode.ParentNode,
                Index = groupNode.ParentNode.ControlTreeNodes.IndexOf(groupNode),
                RelativeNodes = relativeNodes
            };
            // The command pairs RemoveGroup as undo with AddGroup as redo, using the same
            // arguments.
            UndoRedoManager.MobileLayoutInstance.Push(new MobileLayoutUndoRedoCustomCommand(groupNode, RemoveGroup, AddGroup, args));
        }

        /// <summary>
        /// Ignores nodes that are not Group nodes.
        /// </summary>
        public void RemoveGroup(MobileLayoutControlTreeNode node, MobileLayoutControlTreeNode[] relativeNodes) {
            if (node == null || node.NodeType != CommonConstants.MobileLayoutControlTreeNodeTypes.Group) {
                return;
            }
            RemoveGroup(node, node.ParentNode, node.ParentNode.ControlTreeNodes.IndexOf(node), relativeNodes);
        }

        /// <summary>
        /// Each related node is moved back to the group's parent at the same index through
        /// MoveNode, so each one lands ahead of the previous one and ahead of the group, which is
        /// removed last. The moves' own entries are gathered by accumulation mode before this
        /// command is pushed.
        /// </summary>
        private void RemoveGroup(MobileLayoutControlTreeNode node, MobileLayoutControlTreeNode parentNode, int index, MobileLayoutControlTreeNode[] relativeNodes){
            var args = new MobileLayoutUndoRedoEventArgs() {
                ParentNode = parentNode,
                Index = index,
                RelativeNodes = relativeNodes
            };
            UndoRedoManager.MobileLayoutInstance.StartAccumulationMode();
            if (relativeNodes != null && relativeNodes.Any()) {
                foreach (var child in relativeNodes) {
                    MoveNode(child, parentNode, index);
                }
            }
            UndoRedoManager.MobileLayoutInstance.EndAccumulationMode();
            parentNode.ControlTreeNodes.Remove(node);
            node.ParentNode = null;
            UndoRedoManager.MobileLayoutInstance.Push(new MobileLayoutUndoRedoCustomCommand(node, AddGroup, RemoveGroup, args));
        }

        /// <summary>
        /// The text node is inserted in front of the selected node within the selected node's
        /// parent; nothing happens when that parent is null.
        /// </summary>
        public void AddText(MobileLayoutControlTreeNode node, MobileLayoutControlTreeNode selectedNode) {
            if (selectedNode == null) {
                return;
            }
            MobileLayoutControlTreeNode parentNode = selectedNode.ParentNode;
            if (parentNode != null) {
                int index = parentNode.ControlTreeNodes.IndexOf(selectedNode);
                AddText(node, parentNode, index);
            }
        }

        /// <summary>
        /// The unused relativeNodes parameter gives this method the signature the custom undo
        /// command calls back with.
        /// </summary>
        private void AddText(MobileLayoutControlTreeNode node, MobileLayoutControlTreeNode parentNode, int index, MobileLayoutControlTreeNode[] relativeNodes = null) {
            parentNode.ControlTreeNodes.Insert(index, node);
            node.ParentNode = parentNode;
            var args = new MobileLayoutUndoRedoEventArgs() {
                ParentNode = parentNode,
                Index = index,
                RelativeNodes = relativeNodes
            };
            UndoRedoManager.MobileLayoutInstance.Push(new MobileLayoutUndoRedoCustomCommand(node, RemoveText, AddText, args));
        }

        /// <summary>
        /// Ignores nodes that are not Text nodes.
        /// </summary>
        public void RemoveText(MobileLayoutControlTreeNode node) {
            if (node == null || node.NodeType != CommonConstants.MobileLayoutControlTreeNodeTypes.Text) {
                return;
            }
            RemoveText(node, node.ParentNode, node.ParentNode.ControlTreeNodes.IndexOf(node));
        }

        /// <summary>
        /// Records the parent and index before removing the node so the paired AddText can reinsert
        /// it at the same spot.
        /// </summary>
        private void RemoveText(MobileLayoutControlTreeNode node, MobileLayoutControlTreeNode parentNode, int index, MobileLayoutControlTreeNode[] relativeNode = null) {
            var args = new MobileLayoutUndoRedoEventArgs() {
                ParentNode = parentNode,
                Index = index,
                RelativeNodes = relativeNode
            };
            parentNode.ControlTreeNodes.Remove(node);
            node.ParentNode = null;
            UndoRedoManager.MobileLayoutInstance.Push(new MobileLayoutUndoRedoCustomCommand(node, AddText, RemoveText, args));
        }

        // SPDPrinterInfo.ini 파일에 따라서 DriverGroupName 가져오는 함수
        public bool ExistsSPDPrinterInfo()
        {
            // Returns false when the ini file is missing or the key yields no characters, since
            // the default value is empty. GetPrivateProfileString cuts longer values to fit the
            // 256-character buffer.
            if (!File.Exists(CommonConstants.SPDPrinterInfoPath)) { return false; }

            StringBuilder buffer = new StringBuilder(256);
            if (GetPrivateProfileString(CommonConstants.SPDPrinterInfoSection, CommonConstants.SPDPrinterInfoKey, string.Empty, buffer, Convert.ToUInt32(buffer.Capacity), CommonConstants.SPDPrinterInfoPath) <= 0)
            {
                return false;
            }

            DriverGroupName = buffer.ToString();
            return true;
        }

        // Load Mobile Layout Registry value
        public void LoadMobileLayoutRegistryInfo()
        {
            // Registry key
            RegkeySkyPDF = ExistsSPDPrinterInfo() ? "SOFTWARE\\CybeTo\\" + DriverGroupName : "SOFTWARE\\CybeTo\\SkyPDF";

            // Registry read
            RegistryKey regkey = Registry.CurrentUser.OpenSubKey(RegkeySkyPDF);
            // When the key is missing, the current ViewConnector values stay as they are. Each
            // value is a string applied only when present and parseable as a double.
            if (regkey == null)
            {
                return;
            }

            // Mobile width
            string width = (string)regkey.GetValue(CommonConstants.RegkeyMobileLayoutPreviewWidth);
            if (width != null && double.TryParse(width, out double mWidth))
            {
                ViewConnector.MobileWidth = mWidth;
            }

            // Mobile height
            string height = (string)regkey.GetValue(CommonConstants.RegkeyMobileLayoutPreviewHeight);
            if (height != null && double.TryParse(height, out double mHeight))
            {
                ViewConnector.MobileHeight = mHeight;
            }

            // Mobile undo redo clear check
            string undoRedoClear = (string)regkey.GetValue(CommonConstants.RegkeyMobileLayoutUndoRedoClearCheck);
            if (undoRedoClear != null && double.TryParse(undoRedoClear, out double mUndoRedoClear))
            {
                ViewConnector.MobileUndoRedoClearChk = mUndoRedoClear;
            }
            regkey.Close();
        }

        // Mobile Layout registry info write
        public void WriteMobileLayoutRegistryInfo()
        {
            RegistryKey regkey = Registry.CurrentUser.OpenSubKey(RegkeySkyPDF, true);
            // The key is opened writable and only if it already exists; when it does not, nothing
            // is written.
            if (regkey == null)
            {
                return;
            }
            regkey.SetValue(CommonConstants.RegkeyMobileLayoutPreviewWidth, ViewConnector.MobileWidth.ToString());
            regkey.SetValue(CommonConstants.RegkeyMobileLayoutPreviewHeight, ViewConnector.MobileHeight.ToString());
            regkey.SetValue(CommonConstants.RegkeyMobileLayoutUndoRedoClearCheck, ViewConnector.MobileUndoRedoClearChk.ToString());
            regkey.Close();
        }

        /// <summary>
        /// Counts ancestors between node and the root that are not radio parents, not counting the
        /// root. Example: root &gt; G1 &gt; G2 &gt; field gives 2.
        /// </summary>
        public int GetGroupDepth(MobileLayoutControlTreeNode node) {
            int result = 0;
            for (var parent = node.ParentNode; parent != null; parent = parent.ParentNode) {
                if (parent == ViewConnector.MobileLayoutTreeRoot){
                    break;
                }
                if (!parent.IsRadioParent){
                    result++;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the length of the longest chain of nested children, with 0 for a node without
        /// children. A radio parent counts as 1 and its choices add nothing. Example: a group
        /// holding a group that holds a field gives 2.
        /// </summary>
        internal int GetChildDepth(MobileLayoutControlTreeNode node) {
            if (!node.IsChildrenNodeExsits) {
                return 0;
            }
            int result = 0;
            foreach (MobileLayoutControlTreeNode child in node.ControlTreeNodes) {
                int curResult = 0;
                if (child.IsRadioParent) {
                    curResult = 1;
                } else {
                    curResult = 1 + 
                        GetChildDepth(child);
                }
                if (result < curResult) {
                    result = curResult;
                }
            }
            return result;
        }

        /// <summary>
        /// Searches nodes in ControlTreePos order for one whose Control equals control, skipping
        /// nodes without a control, and returns null when none matches.
        /// </summary>
        public MobileLayoutControlTreeNode GetTreeNode(FrameworkElement control) {
            foreach (MobileLayoutControlTreeNode node in GetAllTreeNodes(ViewConnector.MobileLayoutTreeRoot)) {
                if (node.Control?.Equals(control) ?? false) {
                    return node;
                }
            }
            return null;
        }

    }
}
