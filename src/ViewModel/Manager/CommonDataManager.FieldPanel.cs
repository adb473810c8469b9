/*
 * Connects the field panel tree and the tab-order display to the shared manager. Both drop flags
 * use one setter that opens an undo accumulation when the first flag turns on and closes it when
 * both are off, so a whole drag in the panel is one undo step. The tree helpers search item
 * container generators and the visual tree depth-first. Reordering writes list indexes into
 * ControlTreePos or the radio child position. The tab-order display is rebuilt by removing every
 * tracked adorner and adding three new ones for each field on the canvas.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using CYBETO.FormDesigner.Common.Const;
using CYBETO.FormDesigner.Model;
using CYBETO.FormDesigner.Model.InputFormProfiles;
using CYBETO.FormDesigner.Sources.View.Extension;
using CYBETO.FormDesigner.View.Adorners;

namespace CYBETO.FormDesigner.ViewModel.Manager
{
    /// <summary>
    /// 共通データ管理:フィールドパネル(コントロールツリー)とタブ順序
    /// </summary>
    public sealed partial class CommonDataManager
    {
        #region フィールドパネル

        /// <summary> フィールドパネルの移動中(フィールド) </summary>
        private bool _IsFieldDropped;

        /// <summary> フィールドパネルの移動中(ラジオボタン) </summary>
        private bool _IsRadioDropped;

        /// <summary>
        /// フィールドパネルのViewModel(生成時に自身を登録する)
        /// </summary>
        public ControlTreeViewModel ControlTreeViewModel { get; set; }

        /// <summary>
        /// フィールドパネルで名前を編集中のテキストボックス
        /// </summary>
        public TextBox CurrentFieldNameTextControl { get; set; }

        /// <summary>
        /// フィールドパネルの名前編集用テキストボックスが表示されているか
        /// </summary>
        public bool IsEditBoxVisible
        {
            // False while no text box has been registered, as well as when the box is hidden.
            get { return this.CurrentFieldNameTextControl != null && this.CurrentFieldNameTextControl.IsVisible; }
        }

        /// <summary>
        /// フィールドパネルでフィールドを移動中か(最初の移動でアンドゥの単位を開き、移動完了でfalseにされて閉じる)
        /// </summary>
        public bool IsFieldDropped
        {
            get { return this._IsFieldDropped; }
            // Both flags share SetFieldPanelDropped, so they open and close a single undo unit
            // between them.
            set { this.SetFieldPanelDropped(ref this._IsFieldDropped, value); }
        }

        /// <summary>
        /// フィールドパネルでラジオボタンを移動中か(最初の移動でアンドゥの単位を開き、移動完了でfalseにされて閉じる)
        /// </summary>
        public bool IsRadioDropped
        {
            get { return this._IsRadioDropped; }
            set { this.SetFieldPanelDropped(ref this._IsRadioDropped, value); }
        }

        /// <summary>
        /// 移動中フラグを設定し、一連の移動を一つのアンドゥ単位にまとめる
        /// </summary>
        /// <param name="field">設定するフラグ</param>
        /// <param name="value">値</param>
        private void SetFieldPanelDropped(ref bool field, bool value)
        {
            // The unit opens only on the change from neither flag on to at least one on, and
            // closes only when both are off. Example: field on opens it, radio on does nothing,
            // field off does nothing, radio off closes it. Setting a flag to true twice does not
            // open a second unit.
            bool isDroppedBefore = this._IsFieldDropped || this._IsRadioDropped;
            field = value;
            bool isDropped = this._IsFieldDropped || this._IsRadioDropped;
            if (!isDroppedBefore && isDropped)
            {
                UndoRedoManager.Instance.StartAccumulationMode();
            }
            else if (isDroppedBefore && !isDropped)
            {
                UndoRedoManager.Instance.EndAccumulationMode();
            }
        }

        /// <summary>
        /// 項目(配下の項目も含む)に対応するTreeViewItemを取得する
        /// </summary>
        /// <param name="generator">探し始める階層のジェネレーター</param>
        /// <param name="item">項目</param>
        /// <returns>TreeViewItem(見つからない場合はnull)</returns>
        public TreeViewItem GetTreeViewItemFromObject(ItemContainerGenerator generator, object item)
        {
            // Returns null when either argument is null, which also ends the recursion below.
            if (generator == null || item == null)
            {
                return null;
            }

            // A direct match at this level is tried first.
            TreeViewItem treeViewItem = generator.ContainerFromItem(item) as TreeViewItem;
            // The loop searches children depth-first and stops at the first match. Children whose
            // containers have not been generated give null and are skipped.
            for (int i = 0; treeViewItem == null && i < generator.Items.Count; i++)
            {
                TreeViewItem child = generator.ContainerFromIndex(i) as TreeViewItem;
                treeViewItem = this.GetTreeViewItemFromObject(child?.ItemContainerGenerator, item);
            }

            return treeViewItem;
        }

        /// <summary>
        /// 配下の要素のうち、指定の型のものを表示順に全て取得する
        /// </summary>
        /// <typeparam name="T">型</typeparam>
        /// <param name="parent">親要素</param>
        /// <returns>要素の一覧</returns>
        public IEnumerable<T> GetItemsRecursively<T>(DependencyObject parent) where T : DependencyObject
        {
            List<T> items = new List<T>();
            // Collects depth-first in pre-order, so a parent comes before its descendants,
            // including matches nested inside other matches.
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                if (child is T)
                {
                    items.Add((T)child);
                }
                items.AddRange(this.GetItemsRecursively<T>(child));
            }

            return items;
        }

        /// <summary>
        /// フィールドパネルでの並び順をページのフィールドのタブ順序(ControlTreePos)にする
        /// ラジオボタンはグループの順序を持つ
        /// </summary>
        /// <param name="nodes">ページの項目</param>
        public void UpdateFieldPositionAfterChangeFieldPanel(ObservableCollection<ControlTreeNode> nodes)
        {
            // Top-level nodes get their index, and their children share the parent's index.
            // Example: [A (a1, a2), B] gives A, a1 and a2 the value 0 and B the value 1.
            for (int i = 0; i < nodes.Count; i++)
            {
                nodes[i].ControlTreePos = i;
                foreach (ControlTreeNode child in nodes[i].ControlTreeNodes)
                {
                    child.ControlTreePos = i;
                }
            }

            // The tab-order display is rebuilt only while it is shown, so the new numbers appear
            // at once.
            if (this.IsTabOrderToggleDisplay)
            {
                this.ReflectTabOrderDisplay();
            }
        }

        /// <summary>
        /// フィールドパネルでの並び順をグループ内のラジオボタンの順序にする
        /// </summary>
        /// <param name="nodes">グループの項目</param>
        public void UpdateRadioChildPositionAfterChangeFieldPanel(ObservableCollection<ControlTreeNode> nodes)
        {
            // Nodes without a radio choice are skipped, but they still use up an index, so the
            // radio positions can have gaps.
            for (int i = 0; i < nodes.Count; i++)
            {
                XMLRadioChoice radioChoice = nodes[i].Control?.DataContext as XMLRadioChoice;
                if (radioChoice != null)
                {
                    radioChoice.ControlTreePositionRadioChild = i;
                }
            }
        }

        /// <summary>
        /// 選択されたコントロールが見える位置まで表示をスクロールする
        /// </summary>
        /// <param name="controls">選択されたコントロール</param>
        public void setControlOffset(ObservableCollection<FrameworkElement> controls)
        {
            // Scrolls only to the first control; an empty collection does nothing.
            controls.FirstOrDefault()?.BringIntoView();
        }

        #endregion

        #region タブ順序

        /// <summary> タブ順序を表示するか </summary>
        private bool _IsTabOrderToggleDisplay;

        /// <summary> タブ順序表示のコマンド </summary>
        private ICommand _TabOrderDisplayEvent;

        /// <summary> タブ順序(行順)のコマンド </summary>
        private ICommand _HorizontalTabOrderEvent;

        /// <summary> タブ順序(列順)のコマンド </summary>
        private ICommand _VerticalTabOrderEvent;

        /// <summary>
        /// 表示中のタブ順序のAdorner(番号、フィールド名と破線の枠)
        /// </summary>
        public ObservableCollection<object> DisplayTabOrder { get; } = new ObservableCollection<object>();

        /// <summary>
        /// 表示中のページのフィールドにタブ順序を表示するか(ページ切替・拡大率変更でfalseになる)
        /// </summary>
        public bool IsTabOrderToggleDisplay
        {
            get { return this._IsTabOrderToggleDisplay; }
            set
            {
                // The display is rebuilt only when SetProperty returns true.
                if (this.SetProperty(ref this._IsTabOrderToggleDisplay, value))
                {
                    this.ReflectTabOrderDisplay();
                }
            }
        }

        /// <summary>
        /// タブ順序の表示を切り替えるコマンド(コンテキストメニュー用)
        /// </summary>
        public ICommand TabOrderDisplayEvent
        {
            get
            {
                // Created on first read and cached. It can run only while a PDF is open.
                return this._TabOrderDisplayEvent ?? (this._TabOrderDisplayEvent = this.CreateCommand(
                    v => this.IsTabOrderToggleDisplay = !this.IsTabOrderToggleDisplay,
                    v => PDFFileManager.Instance.IsOpen));
            }
        }

        /// <summary>
        /// 表示中のページのタブ順序を位置の行順(上から、同じ高さは左から)にするコマンド
        /// </summary>
        public ICommand HorizontalTabOrderEvent
        {
            get
            {
                // Does nothing while no field panel view model is registered.
                return this._HorizontalTabOrderEvent ?? (this._HorizontalTabOrderEvent = this.CreateCommand(
                    v => this.ControlTreeViewModel?.UpdateTabOrderByPosition(CommonConstants.HorizontalTabOrder),
                    v => PDFFileManager.Instance.IsOpen));
            }
        }

        /// <summary>
        /// 表示中のページのタブ順序を位置の列順(左から、同じ横位置は上から)にするコマンド
        /// </summary>
        public ICommand VerticalTabOrderEvent
        {
            get
            {
                return this._VerticalTabOrderEvent ?? (this._VerticalTabOrderEvent = this.CreateCommand(
                    v => this.ControlTreeViewModel?.UpdateTabOrderByPosition(CommonConstants.VerticalTabOrder),
                    v => PDFFileManager.Instance.IsOpen));
            }
        }

        /// <summary>
        /// タブ順序の表示を作り直す(表示中ならキャンバス上の各フィールドに番号とフィールド名を表示する)
        /// </summary>
        private void ReflectTabOrderDisplay()
        {
            // Old adorners are removed from their layers before the list is cleared, which also
            // covers turning the display off.
            foreach (Adorner adorner in this.DisplayTabOrder)
            {
                AdornerLayer.GetAdornerLayer(adorner.AdornedElement)?.Remove(adorner);
            }
            this.DisplayTabOrder.Clear();
            // After clearing, the display stays empty when it is switched off or there is no
            // canvas.
            if (!this.IsTabOrderToggleDisplay || this.ControlCanvas == null)
            {
                return;
            }

            // This goes over every FrameworkElement on the canvas, not only the ones
            // GetCanvasControls returns, so the add-mode preview gets numbers too.
            foreach (FrameworkElement control in this.ControlCanvas.Children.OfType<FrameworkElement>())
            {
                XMLCommonProfile xml = control.DataContext as XMLCommonProfile;
                AdornerLayer layer = AdornerLayer.GetAdornerLayer(control);
                // Children without a profile or an adorner layer get no tab-order display.
                if (xml == null || layer == null)
                {
                    continue;
                }

                //タブ順序表示用の色付き枠線
                //コントロールを覆うように表示させたいので、tabOrderの
                //Adornerとは別のAdornerを使用する
                foreach (Adorner adorner in new Adorner[] { new TabOrderRectengleAdorner(control, xml.ControlTreePos + 1), new FieldNameStyleAdorner(control), new DashBorderAdorner(control, false) })
                {
                    // Each field gets a numbered rectangle, where ControlTreePos 0 shows 1, plus a
                    // name label and a dashed border. Every adorner is tracked so the next rebuild
                    // can remove it.
                    layer.Add(adorner);
                    this.DisplayTabOrder.Add(adorner);
                }
            }
        }

        #endregion
    }
}
