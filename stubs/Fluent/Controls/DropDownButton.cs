// Stand-in for the Fluent.Ribbon control library, written for SPFormDesigner (not the vendor's code).
// Fluent.Ribbon の代用品（本プロジェクト用に作成）

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Fluent
{
    /// <summary>
    /// 押下するとポップアップに項目（Items）を一覧表示するボタン
    /// </summary>
    /// <remarks>
    /// 見出しは Header、項目は Items（通常は <see cref="MenuItem"/>）。
    /// 見た目は Themes/Generic.xaml の既定スタイル。
    /// </remarks>
    public class DropDownButton : HeaderedItemsControl
    {
        #region Constructor

        /// <summary>
        /// 静的コンストラクタ（既定スタイルの登録）
        /// </summary>
        static DropDownButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DropDownButton), new FrameworkPropertyMetadata(typeof(DropDownButton)));
            FocusableProperty.OverrideMetadata(typeof(DropDownButton), new FrameworkPropertyMetadata(false));
        }

        #endregion

        #region Event

        /// <summary>
        /// ドロップダウンが開かれた際のイベント
        /// </summary>
        public event EventHandler DropDownOpened;

        /// <summary>
        /// ドロップダウンが閉じられた際のイベント
        /// </summary>
        public event EventHandler DropDownClosed;

        #endregion

        #region IsDropDownOpen

        /// <summary>
        /// ドロップダウンが開いているか
        /// </summary>
        public static readonly DependencyProperty IsDropDownOpenProperty =
            DependencyProperty.Register("IsDropDownOpen", typeof(bool), typeof(DropDownButton),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnIsDropDownOpenChanged));

        /// <summary>
        /// ドロップダウンが開いているか
        /// </summary>
        public bool IsDropDownOpen
        {
            get { return (bool)GetValue(IsDropDownOpenProperty); }
            set { SetValue(IsDropDownOpenProperty, value); }
        }

        /// <summary>
        /// ドロップダウンの開閉時処理（開閉イベントの発行）
        /// </summary>
        private static void OnIsDropDownOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DropDownButton dropDownButton = (DropDownButton)d;
            if ((bool)e.NewValue)
            {
                dropDownButton.OnDropDownOpened(EventArgs.Empty);
            }
            else
            {
                dropDownButton.OnDropDownClosed(EventArgs.Empty);
            }
        }

        #endregion

        #region Method

        /// <summary>
        /// DropDownOpened イベントを発行する
        /// </summary>
        protected virtual void OnDropDownOpened(EventArgs e)
        {
            this.DropDownOpened?.Invoke(this, e);
        }

        /// <summary>
        /// DropDownClosed イベントを発行する
        /// </summary>
        protected virtual void OnDropDownClosed(EventArgs e)
        {
            this.DropDownClosed?.Invoke(this, e);
        }

        /// <summary>
        /// Escキーでドロップダウンを閉じる
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Escape && this.IsDropDownOpen)
            {
                this.IsDropDownOpen = false;
                e.Handled = true;
            }

            base.OnKeyDown(e);
        }

        #endregion
    }
}
