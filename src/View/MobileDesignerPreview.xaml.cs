/*
 * Builds the mobile layout preview from the shared view connector's layout tree and keeps its item
 * widths in step with this control's width. The constructor subscribes DesignTreeRootNodeChanged
 * to the connector's mobile design change event and then calls it once. Each rebuild releases the
 * previous panel through the factory, creates a new one with a 10-pixel margin and installs it as
 * Content. Width changes, and each rebuild, run a recursive pass that descends into WrapPanels and
 * hands each MobileDesignerControlBase the width left after the margins and any vertical scroll
 * bar.
 */
using CYBETO.FormDesigner.Model.CommonDataComponents;
using CYBETO.FormDesigner.Sources.View;
using CYBETO.FormDesigner.ViewModel.Manager;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace CYBETO.FormDesigner.View
{
    /// <summary>
    /// モバイルデザイナーのプレビューを表示するユーザーコントロール
    /// </summary>
    public partial class MobileDesignerPreview : UserControl
    {
        /// <summary>
        /// 共通データ管理クラスのインスタンス
        /// </summary>
        private CommonDataManager _commonDataManager;

        /// <summary>
        /// 共通データ管理クラスのプロパティ
        /// </summary>
        public CommonDataManager CommonDataManager { get { return _commonDataManager; } }

        /// <summary>
        /// モバイルプレビュー
        /// </summary>
        private Panel _contentPanel;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MobileDesignerPreview()
        {
            InitializeComponent();

            // Shared singleton; the preview reads the layout tree and subscribes to change events
            // through its ViewConnector.
            _commonDataManager = CommonDataManager.Instance;

            // モバイルデザイナープレビュー更新イベントを受け取る
            _commonDataManager.ViewConnector.MobileDesignChangedEvent += DesignTreeRootNodeChanged;

            // Runs once here so a tree that already exists is shown without waiting for the first
            // change event.
            DesignTreeRootNodeChanged();
        }

        /// <summary>
        /// デザインのツリールートノードが更新された時
        /// </summary>
        public void DesignTreeRootNodeChanged()
        {
            // With no tree, the current panel and Content stay as they are, so _contentPanel may
            // still be null afterwards.
            if (_commonDataManager.ViewConnector.MobileLayoutTreeRoot == null)
            {
                return;
            }

            // 既存プレビュー用のコントロールは解放
            if (_contentPanel != null)
            {
                // The old panel goes back to the factory before a new one replaces it.
                MobileDesignerPreviewControlFactory.ReleasePreviewControlStack(_contentPanel);
            }

            // モバイルプレビューを作成する
            _contentPanel = MobileDesignerPreviewControlFactory.CreatePreviewControlsStack(_commonDataManager.ViewConnector.MobileLayoutTreeRoot);
            // The left and right margins are subtracted from the width given to each item, 20
            // pixels in total.
            _contentPanel.Margin = new Thickness(10, 10, 10, 10);

            this.Content = _contentPanel;

            // 表示項目サイズを再計算する
            this.SizeAllocateMobileLayoutForms(_contentPanel.Children);
        }

        /// <summary>
        /// サイズが変更された時
        /// </summary>
        /// <param name="e">イベント引数</param>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            // This override sees every dependency property change, so only ActualWidth changes
            // while visible trigger resizing; the null-conditional covers the case where no panel
            // was ever built.
            base.OnPropertyChanged(e);

            // プロパティ名がウィンドウのサイズの場合
            if (e.Property.Name == "ActualWidth" && this.Visibility == Visibility.Visible)
            {
                // 表示項目サイズを再計算する
                this.SizeAllocateMobileLayoutForms(_contentPanel?.Children);
            }
        }

        /// <summary>
        /// モバイルフォームに表示する項目のサイズを再計算する
        /// </summary>
        /// <param name="elementCollection">表示項目のリスト</param>
        private void SizeAllocateMobileLayoutForms(UIElementCollection elementCollection)
        {
            // Width is NaN, WPF's default, when no explicit width is set, so without one no sizing
            // happens.
            if (elementCollection == null || this.ActualWidth == 0 || double.IsNaN(this.Width))
            {
                return;
            }

            foreach (UIElement item in elementCollection)
            {
                // WrapPanels hold the default pair of side-by-side controls; their children are
                // sized with the same full available width through recursion.
                if (item is WrapPanel)
                {
                    // ２つのコントロールを水平に配置するデフォルト配置の実装
                    this.SizeAllocateMobileLayoutForms((item as WrapPanel).Children);
                    continue;
                }

                // Only MobileDesignerControlBase items are sized; any other element is skipped.
                if (item is MobileDesignerControlBase)
                {
                    ScrollViewer scrollViewer = this.Parent as ScrollViewer;
                    // The scroll bar is found only when the parent is a ScrollViewer whose
                    // template names a part PART_VerticalScrollBar; otherwise no scroll bar width
                    // is subtracted.
                    ScrollBar scrollBar = scrollViewer?.Template?.FindName("PART_VerticalScrollBar", scrollViewer)
                        as ScrollBar;

                    (item as MobileDesignerControlBase).SizeAllocateMobileLayoutForms(
                        this.ActualWidth -
                        (_contentPanel.Margin.Left + _contentPanel.Margin.Right) -
                        (scrollBar != null ? scrollBar.Width : 0));
                }
            }
        }
    }
}
