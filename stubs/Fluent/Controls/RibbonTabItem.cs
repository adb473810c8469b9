// Stand-in for the Fluent.Ribbon control library, written for SPFormDesigner (not the vendor's code).
// Fluent.Ribbon の代用品（本プロジェクト用に作成）

using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Fluent
{
    /// <summary>
    /// リボンのタブ（見出しは Header、中身は <see cref="RibbonGroupBox"/> の並び）
    /// </summary>
    /// <remarks>
    /// 子要素のグループは <see cref="Groups"/> に入り、横並びのパネルを Content として表示する。
    /// </remarks>
    [ContentProperty("Groups")]
    public class RibbonTabItem : TabItem
    {
        #region Field

        /// <summary>
        /// グループ
        /// </summary>
        private readonly ObservableCollection<RibbonGroupBox> _Groups = new ObservableCollection<RibbonGroupBox>();

        /// <summary>
        /// グループを横に並べるパネル
        /// </summary>
        private readonly StackPanel _GroupsPanel = new StackPanel { Orientation = Orientation.Horizontal };

        #endregion

        #region Constructor

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public RibbonTabItem()
        {
            this.Content = this._GroupsPanel;
            this._Groups.CollectionChanged += this.GroupsCollectionChanged;
        }

        #endregion

        #region Property

        /// <summary>
        /// グループ
        /// </summary>
        public ObservableCollection<RibbonGroupBox> Groups
        {
            get { return this._Groups; }
        }

        #endregion

        #region Method

        /// <summary>
        /// グループの増減をパネルに反映する
        /// </summary>
        private void GroupsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    for (int i = 0; i < e.NewItems.Count; i++)
                    {
                        this._GroupsPanel.Children.Insert(e.NewStartingIndex + i, (RibbonGroupBox)e.NewItems[i]);
                    }
                    break;

                case NotifyCollectionChangedAction.Remove:
                    foreach (RibbonGroupBox group in e.OldItems)
                    {
                        this._GroupsPanel.Children.Remove(group);
                    }
                    break;

                default:
                    this._GroupsPanel.Children.Clear();
                    foreach (RibbonGroupBox group in this._Groups)
                    {
                        this._GroupsPanel.Children.Add(group);
                    }
                    break;
            }
        }

        #endregion
    }
}
