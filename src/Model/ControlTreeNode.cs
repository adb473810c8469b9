/*
 * Represents one node in the designer's control tree. Each node holds a title, an icon, a page
 * number and its child nodes, and raises change notifications through the undo/redo-aware base
 * class. The three constructors build a plain node, a page node, or a node bound to a placed
 * control and its XML profile. The control constructor also subscribes a handler to the profile's
 * PropertyChanged, so that changes in the profile flow into Title, FieldNameText or ParentTitle.
 * Which handler it picks depends on whether the node is a group parent and whether the profile is
 * grouped. To drop that subscription, pass the same profile to RemovePropertyChangedEventHandler.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using CYBETO.FormDesigner.Common;
using CYBETO.FormDesigner.Common.Const;
using CYBETO.FormDesigner.ViewModel;
using CYBETO.FormDesigner.Model.InputFormProfiles;
using System.ComponentModel;
using CYBETO.FormDesigner.ViewModel.Manager.UndoRedo;

namespace CYBETO.FormDesigner.Model
{
    /// <summary>
    /// ツリーのアイテムクラス
    /// </summary>
    [Serializable()]
    public class ControlTreeNode : NotificationPropertyUndoRedo
    {
        /// <summary>
        /// The designer element this node stands for. It is null for plain and page nodes. The
        /// ControlTreePos setter reads this element's DataContext to keep the profile's position in
        /// step.
        /// </summary>
        public FrameworkElement Control
        {
            get { return _Control; }
            set { SetProperty(ref _Control, value, nameof(Control)); }
        }
        private FrameworkElement _Control;
        /// <summary>
        /// タイトル
        /// </summary>
        public string Title
        {
            get { return _Title; }
            set { SetProperty(ref _Title, value, nameof(Title)); }
        }
        private string _Title;

        /// <summary>
        /// テーキストフィールドに表示する文字
        /// </summary>
        public string FieldNameText
        {
            // For radio choices this is set from DisplayValue, and for other profiles from
            // DisplayFieldName. The profile handlers below keep it up to date when those values
            // change.
            get { return _FieldNameText; }
            set { SetProperty(ref _FieldNameText, value, nameof(FieldNameText)); }
        }
        private string _FieldNameText;

        /// <summary>
        /// 配下要素
        /// </summary>
        public ObservableCollection<ControlTreeNode> ControlTreeNodes
        {
            get
            {
                return this._ControlTreeNodes;
            }
            set
            {
                SetProperty(ref _ControlTreeNodes, value, nameof(ControlTreeNodes));
            }
        }
        private ObservableCollection<ControlTreeNode> _ControlTreeNodes;

        /// <summary>
        /// アイコンのImageSource
        /// </summary>
        public string ImageSource { get; protected set; }

        /// <summary>
        /// 編集可能か? falseの場合は、テキストブロックを表示し、trueの場合は、テキストフィールドを表示する
        /// </summary>
        public bool IsTextFieldVisible
        {
            get
            {
                return this._IsTextFieldVisible;
            }
            set
            {
                SetProperty(ref _IsTextFieldVisible, value, nameof(IsTextFieldVisible));
            }
        }
        /// <summary>
        /// The two flags start as false and true, so a new node shows its text block rather than
        /// its text field.
        /// </summary>
        public bool _IsTextFieldVisible;
        public bool IsTextBlockVisible
        {
            get
            {
                return this._IsTextBlockVisible;
            }
            set
            {
                SetProperty(ref _IsTextBlockVisible, value, nameof(IsTextBlockVisible));
            }
        }
        public bool _IsTextBlockVisible = true;

        /// <summary>
        /// 編集中か?(XAMLが参照する。IsTextFieldVisible/IsTextBlockVisibleをまとめて切り替える)
        /// </summary>
        public bool IsEditable
        {
            get { return this.IsTextFieldVisible; }
            // IsEditable has no backing field, so after the two setters raise their own
            // notifications it raises one for itself. Setting true hides the block and shows the
            // field; false does the reverse.
            set { this.IsTextBlockVisible = !value; this.IsTextFieldVisible = value; this.InvokePropertyChanged(nameof(IsEditable)); }
        }

        /// <summary>
        /// The runtime type of the profile for control nodes; null for plain and page nodes.
        /// </summary>
        public Type Type { get; protected set; }

        /// <summary>
        /// -1 for the parameterless constructor; otherwise the page passed in.
        /// </summary>
        public int Page { get; protected set; }

        public string ParentTitle
        {
            get { return _ParentTitle; }
            set { SetProperty(ref _ParentTitle, value, nameof(ParentTitle)); }
        }
        private string _ParentTitle;

        /// <summary>
        /// Holds the ParentTitle value from before the last DisplayFieldName change on a grouped
        /// child profile.
        /// </summary>
        public string UpdateBeforeParentTitle { get; set; }
        public bool IsChildrenNodeExsits
        {
            get
            {
                return this.ControlTreeNodes.Count > 0 ? true : false;
            }
        }

        public int ControlTreePos
        {
            get
            {
                return this._ControlTreePos;
            }
            set
            {
                // When the control is bound to an XML profile, the new position is written to that
                // profile first so that profile and node agree.
                // SetControlTreePosWithNoNotification skips both this copy and the notification.
                if (this.Control != null && this.Control.DataContext != null && this.Control.DataContext is XMLCommonProfile)
                {
                    (this.Control.DataContext as XMLCommonProfile).ControlTreePos = value;
                }
                SetProperty(ref _ControlTreePos, value, nameof(ControlTreePos));
            }
        }
        private int _ControlTreePos;

        /// <summary>
        /// True only when the node was built for a control whose Name equals
        /// CommonConstants.ParentRadio.
        /// </summary>
        public bool IsRadioParent;

        /// <summary>
        /// The delegate attached to the profile in the control constructor, kept so that
        /// RemovePropertyChangedEventHandler detaches the same instance. It is null for group
        /// parents and for the other constructors.
        /// </summary>
        private PropertyChangedEventHandler _PropertyChangedEventHandler;

        /// <summary>
        /// Builds an empty node with no control, icon or type, and page -1. ParentTitle and
        /// UpdateBeforeParentTitle start as the empty title.
        /// </summary>
        public ControlTreeNode()
        {
            this.Control = null;
            this.Title = string.Empty;
            this.ControlTreeNodes = new ObservableCollection<ControlTreeNode>();
            this.ImageSource = null;
            this.Type = null;
            this.Page = -1;
            this.ParentTitle = this.Title;
            this.UpdateBeforeParentTitle = this.ParentTitle;
        }

        /// <summary>
        /// Builds a page node with a fixed page icon resource, the given title and page, and no
        /// control.
        /// </summary>
        public ControlTreeNode(string title, int page)
        {
            this.Control = null;
            this.Title = title;
            this.ControlTreeNodes = new ObservableCollection<ControlTreeNode>();
            this.ImageSource = "pack://application:,,,/SPFormDesigner;component/assets/Page.png";
            this.Type = null;
            this.Page = page;
            this.ParentTitle = this.Title;
            this.UpdateBeforeParentTitle = this.ParentTitle;
        }

        /// <summary>
        /// Builds a node for a placed control. An empty title falls back to the profile's
        /// DisplayFieldName, and a group parent gets the radio-group icon instead of the profile's
        /// own. xml must not be null, since its members are read directly.
        /// </summary>
        public ControlTreeNode(FrameworkElement control, XMLCommonProfile xml, int page, string title = "", bool isGroupParent = false)
        {
            this.Control = control;
            this.Title = (String.IsNullOrEmpty(title) ? xml.DisplayFieldName : title);
            this.ControlTreeNodes = new ObservableCollection<ControlTreeNode>();
            this.ImageSource = isGroupParent ? "pack://application:,,,/SPFormDesigner;component/assets/RadioGroup.png" : xml.ImageSource;
            this.Type = xml.GetType();
            this.Page = page;
            this.ParentTitle = xml.DisplayFieldName;
            this.UpdateBeforeParentTitle = this.ParentTitle;
            // A radio choice that is not the parent radio control takes its position and text from
            // the choice itself, using DisplayValue. Everything else, including the parent radio
            // control, uses DisplayFieldName. Assigning ControlTreePos here also writes the value
            // to the control's DataContext profile.
            if ((xml.GetType() == typeof(XMLRadioChoice)) && !CommonConstants.ParentRadio.Equals(control?.Name))
            {
                XMLRadioChoice radioChoice = xml as XMLRadioChoice;
                ControlTreePos = radioChoice.ControlTreePos;
                this.FieldNameText = radioChoice.DisplayValue;
            }
            else
            {
                ControlTreePos = xml.ControlTreePos;
                this.FieldNameText = xml.DisplayFieldName;
            }

            if (control != null && control.Name.Equals(CommonConstants.ParentRadio))
            {
                this.IsRadioParent = true;
            }
            else
            {
                this.IsRadioParent = false;
            }
            // A handler is attached only if one was chosen; group parents get none.
            this._PropertyChangedEventHandler = this.GetPropertyChangedEventHandler(xml, isGroupParent);
            if (this._PropertyChangedEventHandler != null)
            {
                xml.PropertyChanged += this._PropertyChangedEventHandler;
            }
        }

        /// <summary>
        /// Detaches the handler stored at construction. Pass the profile given to that constructor;
        /// removing the delegate from a profile it was never added to changes nothing.
        /// </summary>
        public void RemovePropertyChangedEventHandler(XMLCommonProfile xml)
        {
            if (this._PropertyChangedEventHandler != null)
            {
                xml.PropertyChanged -= this._PropertyChangedEventHandler;
            }
        }

        /// <summary>
        /// Group parents get no handler. Profiles with IsEnableGroup get ChildXmlPropertyChanged,
        /// which acts only when the sender is an XMLRadioChoice. All other profiles get
        /// XmlPropertyChanged.
        /// </summary>
        private PropertyChangedEventHandler GetPropertyChangedEventHandler(XMLCommonProfile xml, bool isGroupParent)
        {
            if (isGroupParent)
            {
                return null;
            }

            if (xml != null && xml.IsEnableGroup)
            {
                return new PropertyChangedEventHandler(this.ChildXmlPropertyChanged);
            }
            return new PropertyChangedEventHandler(this.XmlPropertyChanged);
        }

        private void XmlPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            XMLCommonProfile xml = sender as XMLCommonProfile;
            if (xml == null)
            {
                return;
            }

            // On a rename, the title and the text field follow the profile, and the profile's
            // NewFieldName is set to the same value.
            if (e.PropertyName == nameof(xml.DisplayFieldName))
            {
                this.Title = xml.DisplayFieldName;
                xml.NewFieldName = xml.DisplayFieldName;
                this.FieldNameText = xml.DisplayFieldName;
            }
        }

        private void ChildXmlPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            XMLRadioChoice xml = sender as XMLRadioChoice;
            if (xml == null)
            {
                return;
            }

            // A change to the choice's own label updates the title and text. A change to the
            // group's field name only updates ParentTitle.
            if (e.PropertyName == nameof(xml.DisplayValue))
            {
                this.Title = xml.DisplayValue;
                this.FieldNameText = xml.DisplayValue;
            }
            else if (e.PropertyName == nameof(xml.DisplayFieldName))
            {
                // The old ParentTitle must be copied before it is overwritten, or the previous
                // value is lost.
                this.UpdateBeforeParentTitle = this.ParentTitle;
                this.ParentTitle = xml.DisplayFieldName;
            }
        }

        /// <summary>
        /// Skips SetProperty, so no PropertyChanged is raised. The value is also not copied to the
        /// control's profile, unlike in the ControlTreePos setter.
        /// </summary>
        public void SetControlTreePosWithNoNotification(int treePos)
        {
            this._ControlTreePos = treePos;
        }
    }
}
