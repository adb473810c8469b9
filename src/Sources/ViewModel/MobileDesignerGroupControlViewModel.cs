/*
 * Wraps a single mobile-layout tree node for a group control and passes each replacement of it
 * through SetProperty under the name "TreeNode".
 */
using CYBETO.FormDesigner.Model;
using CYBETO.FormDesigner.ViewModel;

namespace CYBETO.FormDesigner.Sources.ViewModel
{
    public class MobileDesignerGroupControlViewModel : NotificationPropertyBase
    {
        private MobileLayoutControlTreeNode _treeNode;
        public MobileLayoutControlTreeNode TreeNode
        {
            get
            {
                return _treeNode;
            }
            set
            {
                SetProperty(ref _treeNode, value, "TreeNode");
            }
        }

        public MobileDesignerGroupControlViewModel(MobileLayoutControlTreeNode node)
        {
            TreeNode = node;
        }
    }
}
