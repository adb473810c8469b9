// Stand-in for the Fluent.Ribbon control library, written for SPFormDesigner (not the vendor's code).
// Fluent.Ribbon の代用品（本プロジェクト用に作成）

using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Fluent
{
    /// <summary>
    /// リボン本体
    /// </summary>
    /// <remarks>
    /// 子要素（<see cref="RibbonTabItem"/>）は <see cref="Tabs"/> に入り、内部の <see cref="RibbonTabControl"/> の項目になる
    /// （タブの Parent は <see cref="RibbonTabControl"/>）。<see cref="Menu"/> はタブ見出しの左端に表示する。
    /// </remarks>
    [ContentProperty("Tabs")]
    public class Ribbon : Control
    {
        #region Field

        /// <summary>
        /// タブ
        /// </summary>
        private readonly ObservableCollection<RibbonTabItem> _Tabs = new ObservableCollection<RibbonTabItem>();

        /// <summary>
        /// タブを表示するタブコントロール
        /// </summary>
        private readonly RibbonTabControl _TabControl = new RibbonTabControl();

        #endregion

        #region Constructor

        /// <summary>
        /// 静的コンストラクタ（既定スタイルの登録）
        /// </summary>
        static Ribbon()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Ribbon), new FrameworkPropertyMetadata(typeof(Ribbon)));
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Ribbon()
        {
            this.AddLogicalChild(this._TabControl);
            this._TabControl.SelectionChanged += this.TabControlSelectionChanged;
            this._Tabs.CollectionChanged += this.TabsCollectionChanged;
        }

        #endregion

        #region Event

        /// <summary>
        /// 選択タブが変わった際のイベント
        /// </summary>
        public event SelectionChangedEventHandler SelectedTabChanged;

        #endregion

        #region Property

        /// <summary>
        /// タブ
        /// </summary>
        public ObservableCollection<RibbonTabItem> Tabs
        {
            get { return this._Tabs; }
        }

        /// <summary>
        /// タブを表示するタブコントロール（テンプレートから表示する）
        /// </summary>
        public RibbonTabControl TabControl
        {
            get { return this._TabControl; }
        }

        /// <summary>
        /// 論理ツリー上の子要素
        /// </summary>
        protected override IEnumerator LogicalChildren
        {
            get
            {
                List<object> children = new List<object> { this._TabControl };
                if (this.Menu != null)
                {
                    children.Add(this.Menu);
                }

                return children.GetEnumerator();
            }
        }

        #endregion

        #region Menu

        /// <summary>
        /// アプリケーションメニュー（通常は <see cref="ApplicationMenu"/>）
        /// </summary>
        public static readonly DependencyProperty MenuProperty =
            DependencyProperty.Register("Menu", typeof(object), typeof(Ribbon), new PropertyMetadata(null, OnMenuChanged));

        /// <summary>
        /// アプリケーションメニュー（通常は <see cref="ApplicationMenu"/>）
        /// </summary>
        public object Menu
        {
            get { return GetValue(MenuProperty); }
            set { SetValue(MenuProperty, value); }
        }

        /// <summary>
        /// アプリケーションメニュー変更時処理（論理ツリーの付け替えとタブコントロールへの受け渡し）
        /// </summary>
        private static void OnMenuChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Ribbon ribbon = (Ribbon)d;
            if (e.OldValue != null)
            {
                ribbon.RemoveLogicalChild(e.OldValue);
            }

            if (e.NewValue != null)
            {
                ribbon.AddLogicalChild(e.NewValue);
            }

            ribbon._TabControl.Menu = e.NewValue;
        }

        #endregion

        #region Method

        /// <summary>
        /// タブの増減をタブコントロールの項目に反映する
        /// </summary>
        private void TabsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    for (int i = 0; i < e.NewItems.Count; i++)
                    {
                        this._TabControl.Items.Insert(e.NewStartingIndex + i, e.NewItems[i]);
                    }
                    break;

                case NotifyCollectionChangedAction.Remove:
                    foreach (object item in e.OldItems)
                    {
                        this._TabControl.Items.Remove(item);
                    }
                    break;

                default:
                    this._TabControl.Items.Clear();
                    foreach (RibbonTabItem tab in this._Tabs)
                    {
                        this._TabControl.Items.Add(tab);
                    }
                    break;
            }
        }

        /// <summary>
        /// タブコントロールの選択変更を SelectedTabChanged として発行する
        /// </summary>
        private void TabControlSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // タブ内のコンボボックス等から伝わってきた選択変更は対象外
            if (e.OriginalSource != this._TabControl)
            {
                return;
            }

            this.SelectedTabChanged?.Invoke(this, e);
        }

        #endregion
    }
}
