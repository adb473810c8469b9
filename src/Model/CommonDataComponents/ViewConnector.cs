/*
 * Shared state that the views and view models bind to. It covers which property tabs are shown,
 * whether the control tree is shown, the focused tab and its field-name text box, the mouse-wheel
 * magnification callback, and the mobile-layout preview settings. Each bindable value is stored
 * through SetProperty from the base class. Setting CurrentTabItem looks up
 * CurrentFieldNameTextControl again in the tab's content, and other classes read both from here.
 * UpdateMagnificationFromMouseWheelEvent has an effect only after an action has been registered
 * through RegistUpdateMagnificationFromMouseWheelEvent.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using CYBETO.FormDesigner.Common.Const;
using CYBETO.FormDesigner.View;

namespace CYBETO.FormDesigner.Model.CommonDataComponents
{
    public sealed class ViewConnector : ViewModel.NotificationPropertyBase
    {
        /// <summary>
        /// コントロールツリーを表示するかどうかのフラグ
        /// </summary>
        bool _IsCheckedControlTree;

        /// <summary>
        /// 全般のプロパティを表示かどうかのフラグ
        /// </summary>
        bool _IsShowGeneralPropertyTab;

        /// <summary>
        /// 表示のプロパティを表示かどうかのフラグ
        /// </summary>
        bool _IsShowDispPropertyTab;

        /// <summary>
        /// オプションのプロパティを表示かどうかのフラグ
        /// </summary>
        bool _IsShowOptionPropertyTab;

        /// <summary>
        /// SkyPDFExpansionのプロパティを表示かどうかのフラグ
        /// </summary>
        bool _IsShowSkyPDFExpansionPropertyTab;

        /// <summary>
        /// フォーカスしているタブ
        /// </summary>
        TabItem _CurrentTabItem;

        /// <summary>
        /// フォーカスしているフィールド名の入力コントロール
        /// </summary>
        TextBox _CurrentFieldNameTextControl;

        /// <summary>
        /// Magnification値が更新された際の通知フラグ<br />
        /// マウスホイールでMagnificationの値変更時にメニューリボンに変更通知を渡す為のもの
        /// </summary>
        bool _UpdateNotificationGenerateMenu;

        /// <summary>
        /// モバイルプレビューがチェックされているかどうか
        /// </summary>
        bool _IsCheckedShowMobilePreview;

        double _mobileUndoRedoClearChk;

        bool _enableMobileLayout;

        /// <summary>
        /// The mobile design size starts from the designer default constants.
        /// </summary>
        double _mobileWidth = CommonConstants.MobileDesignerDefaultWidth;
        double _mobileHeight = CommonConstants.MobileDesignerDefaultHeight;
        /// <summary>
        /// The mobile layout tree root is a node of type Others with an empty name and
        /// ControlTreePos -1.
        /// </summary>
        MobileLayoutControlTreeNode _mobileDesignTree = new MobileLayoutControlTreeNode(
            CommonConstants.MobileLayoutControlTreeNodeTypes.Others, string.Empty) { ControlTreePos= -1 };



        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ViewConnector()
        {
            // The control tree starts shown and every property tab starts hidden. The null
            // assignments to CurrentTabItem and CurrentFieldNameTextControl are ignored by their
            // setters, so those fields keep their default null.
            this.IsCheckedControlTree = true;
            this.IsShowGeneralPropertyTab = false;
            this.IsShowDispPropertyTab = false;
            this.IsShowOptionPropertyTab = false;
            this.IsShowSkyPDFExpansionPropertyTab = false;
            this.CurrentTabItem = null;
            this.CurrentFieldNameTextControl = null;
            // Until an action is registered, UpdateMagnificationFromMouseWheelEvent does nothing.
            this._UpdateMagnificationFromMouseWheelEvent = null;
            this._UpdateNotificationGenerateMenu = false;
            IsCheckedShowMobilePreview = false;
        }

        /// <summary>
        /// プロパティ:コントロールツリーを表示するかどうか
        /// </summary>
        public bool IsCheckedControlTree
        {
            get
            {
                return this._IsCheckedControlTree;
            }
            set
            {
                this.SetProperty(ref _IsCheckedControlTree, value);
            }
        }

        /// <summary>
        /// プロパティ:全般のプロパティを表示をするかどうか
        /// </summary>
        public bool IsShowGeneralPropertyTab
        {
            get
            {
                return this._IsShowGeneralPropertyTab;
            }
            set
            {
                this.SetProperty(ref _IsShowGeneralPropertyTab, value);
            }
        }

        /// <summary>
        /// プロパティ:表示のプロパティを表示をするかどうか
        /// </summary>
        public bool IsShowDispPropertyTab
        {
            get
            {
                return this._IsShowDispPropertyTab;
            }
            set
            {
                this.SetProperty(ref _IsShowDispPropertyTab, value);
            }
        }

        /// <summary>
        /// プロパティ:オプションのプロパティを表示をするかどうか
        /// </summary>
        public bool IsShowOptionPropertyTab
        {
            get
            {
                return this._IsShowOptionPropertyTab;
            }
            set
            {
                this.SetProperty(ref _IsShowOptionPropertyTab, value);
            }
        }

        /// <summary>
        /// プロパティ:SkyPDFExpansionのプロパティを表示をするかどうか
        /// </summary>
        public bool IsShowSkyPDFExpansionPropertyTab
        {
            get
            {
                return this._IsShowSkyPDFExpansionPropertyTab;
            }
            set
            {
                this.SetProperty(ref _IsShowSkyPDFExpansionPropertyTab, value);
            }
        }

        /// <summary>
        /// プロパティ:フォーカスしているタブ<br />
        /// GUI側で制御する
        /// </summary>
        public TabItem CurrentTabItem
        {
            get
            {
                return this._CurrentTabItem;
            }
            set
            {
                // Null is ignored, so the last focused tab stays current.
                if (value == null)
                {
                    return;
                }
                this.SetProperty(ref _CurrentTabItem, value);

                // フィールド名の編集コントロールの再取得
                StackPanel controlPanel = (value.Content as ContentControl).Content as StackPanel;
                this.CurrentFieldNameTextControl = controlPanel.FindName(CommonConstants.FieldName) as TextBox;
            }
        }

        /// <summary>
        /// プロパティ:フォーカスしているフィールド名の入力コントロール<br />
        /// アンドゥなどの処理でコントロール内のフィールド名が変わったときにも対処する
        /// </summary>
        public TextBox CurrentFieldNameTextControl
        {
            get
            {
                return this._CurrentFieldNameTextControl;
            }
            // Only non-null values are stored, and the setter is private, so the reference changes
            // only when CurrentTabItem is set.
            private set
            {
                if (value != null)
                {
                    this.SetProperty(ref _CurrentFieldNameTextControl, value);
                }
            }
        }

        /// <summary>
        /// フィールド名の編集コントロールをフォーカスする
        /// </summary>
        public void Move2FocusFieldName()
        {
            // Does nothing until a field-name box has been found.
            if (this.CurrentFieldNameTextControl != null)
            {
                this.CurrentFieldNameTextControl.Focus();
            }
        }

        /// <summary>
        /// マウスホイールでMagnificationの値変更するイベントを登録する
        /// </summary>
        /// <param name="action">処理を登録する</param>
        public void RegistUpdateMagnificationFromMouseWheelEvent(Action<bool> action)
        {
            // Only one action is held, and a later registration replaces the earlier one.
            this._UpdateMagnificationFromMouseWheelEvent = action;
        }

        /// <summary>
        /// マウスホイールでMagnificationの値変更する
        /// </summary>
        private Action<bool> _UpdateMagnificationFromMouseWheelEvent { get; set; }

        /// <summary>
        /// マウスホイールのイベントでMagnification変更を実行する
        /// </summary>
        /// <param name="isUpMagnification">true:上限従来にMagnification変更する、false:下限従来にMagnification変更する</param>
        public void UpdateMagnificationFromMouseWheelEvent(bool isUpMagnification)
        {
            // Does nothing when no action has been registered.
            if (this._UpdateMagnificationFromMouseWheelEvent != null)
            {
                this._UpdateMagnificationFromMouseWheelEvent(isUpMagnification);
            }
        }

        /// <summary>
        /// プロパティ:Magnification値が更新された際の通知フラグ
        /// </summary>
        public bool UpdateNotificationGenerateMenu
        {
            get
            {
                return _UpdateNotificationGenerateMenu;
            }
            set
            {
                this.SetProperty(ref _UpdateNotificationGenerateMenu, value);
            }
        }

        public bool IsCheckedShowMobilePreview
        {
            get
            {
                return _IsCheckedShowMobilePreview;
            }
            set
            {
                this.SetProperty(ref _IsCheckedShowMobilePreview, value);
            }
        }

        // デザイン幅
        public double MobileWidth
        {
            get => _mobileWidth;
            set => this.SetProperty(ref _mobileWidth, value);
        }

        // デザイン高さ
        public double MobileHeight
        {
            get => _mobileHeight;
            set => this.SetProperty(ref _mobileHeight, value);
        }

        // モバイルのレイアウトのUndo、Redoクリア用変数
        public double MobileUndoRedoClearChk
        {
            get => _mobileUndoRedoClearChk;
            set => this.SetProperty(ref _mobileUndoRedoClearChk, value);
        }

        public MobileLayoutControlTreeNode MobileLayoutTreeRoot
        {
            get => _mobileDesignTree;
            set => this.SetProperty(ref _mobileDesignTree, value);
        }

        /// <summary>
        /// A plain settable delegate: assigning it raises no change notification, unlike the bound
        /// values above.
        /// </summary>
        public Action MobileDesignChangedEvent { get; set; }

        // モバイルレイアウト表示状態
        public bool EnableMobileLayout
        {
            get => _enableMobileLayout;
            set => this.SetProperty(ref _enableMobileLayout, value);
        }

        public Action IsCreateButtonChangedEvent { get; set; }
    }
}
