/*
 * Code-behind for the ribbon menu: it builds the ribbon's view model, binds it as the data
 * context, and hands the view model callbacks that its commands invoke later (open, create, save,
 * load, close, mouse-wheel zoom). File commands go through ConfirmationSave, CreatePDF, SaveXML
 * and SaveMobileLayoutXML, which show dialogs and call view-model save or load methods. Those
 * methods report cancellation through an isCancel out flag, and their success paths may set
 * Environment.ExitCode before the process exits. Each dropdown menu attaches a KeyDown handler to
 * the main window while it is open, so single-letter keys fire commands, and detaches it on close.
 * Switching to or from the mobile designer tab asks to discard undo/redo history and hides or
 * restores the control tree.
 */
using Fluent;
using CYBETO.FormDesigner.Common.Const;
using CYBETO.FormDesigner.Sources.Common.Utils;
using CYBETO.FormDesigner.View.Message;
using CYBETO.FormDesigner.View.Other;
using CYBETO.FormDesigner.ViewModel;
using CYBETO.FormDesigner.ViewModel.Manager;
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using ComboBox = Fluent.ComboBox;
using MenuItem = Fluent.MenuItem;

namespace CYBETO.FormDesigner.View
{
    /// <summary>
    /// RiBbonMenu.xaml の相互作用ロジック
    /// </summary>
    public partial class RibbonMenu : UserControl
    {
        /// <summary>
        /// Created once in the constructor and used as the ribbon's data context; every handler
        /// below reads and writes state through it.
        /// </summary>
        public RibbonMenuViewModel RibbonMenuViewModel { get; private set; }

        //モバイルプレビュー実行時にツリー表示の状態を記憶する見、そしてデフォルトを表示に設定する
        private bool isCheckedControlTree = true;
        
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public RibbonMenu()
        {
            // Must run before the code below, which touches the named XAML elements Portrait,
            // Horizon and the FontList2 resource.
            InitializeComponent();

            // ViewModelの作成
            RibbonMenuViewModel = new RibbonMenuViewModel();

            // Picks the orientation radio button from the stored size; a tie counts as portrait.
            // For example, height 640 and width 360 checks Portrait.
            if (this.RibbonMenuViewModel.MobileHeight >= this.RibbonMenuViewModel.MobileWidth)
            {
                this.Portrait.IsChecked = true;
                // The access key "O" goes only to the radio button that is not checked;
                // PortraitRadioButton_Checked and HorizonRadioButton_Checked move it when the
                // orientation flips.
                this.Horizon.KeyTip = "O";
            }
            else
            {
                this.Horizon.IsChecked = true;
                this.Portrait.KeyTip = "O";
            }


            //言語設定
            this.Language = XmlLanguage.GetLanguage(Thread.CurrentThread.CurrentCulture.Name);

            // ViewModelとの紐づけ
            RibbonMenuControl.DataContext = RibbonMenuViewModel;

            //ウィンドウが閉じられる際の確認処理を登録
            Application.Current.MainWindow.Closing += this.MainWindowClosing;

            // Each Create/Regist call passes a method of this control to the view model, so its
            // commands call back into the dialog-driven code here.
            RibbonMenuViewModel.RegistUpdateMagnificationFromMouseWheelEvent(this.UpdateMagnificationFromMouseWheel);
            RibbonMenuViewModel.CreateFileOpenEvent(this.ExecuteOpenFile);
            RibbonMenuViewModel.CreateFileCreateEvent(this.ExecuteCreateFile);
            RibbonMenuViewModel.CreateSaveXMLEvent(this.ExecuteSaveXML);
            RibbonMenuViewModel.CreateSaveXMLEventAll(this.ExecuteSaveXMLAll);
            RibbonMenuViewModel.CreateLoadXMLEvent(this.ExecuteLoadXML);
            RibbonMenuViewModel.CreateCloseApplicationEvent(this.CloseApplication);

            //フォント名のデータセットは時間がかかるため、バインディングイベントを実施後、イベント設定をする
            System.Windows.Data.CollectionViewSource collectionViewSource = Resources["FontList2"] as System.Windows.Data.CollectionViewSource;
            // If the resource is missing or is not a CollectionViewSource, the font list stays
            // unbound and no error is raised.
            if (collectionViewSource != null)
            {
                collectionViewSource.Source = RibbonMenuViewModel.FontNames;
            }
        }

        /// <summary>
        /// アプリケーションの終了
        /// </summary>
        private void MainWindowClosing(object sender, CancelEventArgs e)
        {
            // When ConfirmationSave returns true, the process ends with Environment.Exit using the
            // current ExitCode, which CreatePDF or SaveMobileLayoutXML may have set during the
            // confirmation.
            bool isCancel = false;
            // ダイアログを出して終了確認
            if (ConfirmationSave(out isCancel))
            {
                // モバイルレイアウトの情報を登録
                if (CommonDataManager.Instance.HasSkyFormPlugin(CommonConstants.PLUGIN_FORMDESIGNER_MOBILELAYOUT))
                {
                    // Mobile layout settings are written only when the mobile layout plugin is
                    // present, and always before the process is terminated.
                    MobileLayoutDataManager.Instance.WriteMobileLayoutRegistryInfo();
                }

                //正常終了
                System.Environment.Exit(System.Environment.ExitCode);
            }
            else if (isCancel)
            {
                // Cancelling the Closing event keeps the window open after the user chose Cancel
                // or a save step failed.
                e.Cancel = isCancel;
            }
        }

        /// <summary>
        /// サブメニュー/リボンタブの閉じる処理(メニュー限定)
        /// </summary>
        private void MenuItemMouseLeave(object sender, MouseEventArgs e)
        {
            // イベント発行元チェック
            MenuItem menuItem = sender as MenuItem;
            // The handler can be attached to elements that are not Fluent menu items; those are
            // ignored.
            if (menuItem == null)
            {
                return;
            }

            // サブメニュー/リボンタブが開いているか
            if (menuItem.IsSubmenuOpen)
            {
                // 閉じる
                menuItem.IsSubmenuOpen = false;
            }
        }

        /// <summary>
        /// メニューが開かれた際のイベント
        /// </summary>
        private void FileMenuBarDropDownOpened(object sender, EventArgs e)
        {
            // キー押下イベントを登録
            Application.Current.MainWindow.KeyDown -= this.FileMenuBarPreviewKeyDown;
            // Unsubscribing first keeps exactly one subscription even if the menu opens
            // repeatedly; without it, each key press would run its command once per extra
            // subscription.
            Application.Current.MainWindow.KeyDown += this.FileMenuBarPreviewKeyDown;
        }

        /// <summary>
        /// メニューが閉じられた際のイベント
        /// </summary>
        private void FileMenuBarDropDownClosed(object sender, EventArgs e)
        {
            // キー押下イベントを解除
            Application.Current.MainWindow.KeyDown -= this.FileMenuBarPreviewKeyDown;
        }

        /// <summary>
        /// メニューバーのキー押下イベント
        /// </summary>
        private void FileMenuBarPreviewKeyDown(object sender, KeyEventArgs e)
        {
            //メニューを閉じる
            (sender as MainWindow).RibbonMenuControl.FileMenuBar.IsDropDownOpen = false;

            // The dropdown is closed before the switch, so any key, matched or not, dismisses the
            // file menu.
            switch (e.Key)
            {
                //ファイルメニュー_開く
                case Key.O:
                    // Each letter matches the KeyTip assigned in XAML, and every command goes
                    // through FileMenuBarExecuteCommand, so a null command or one whose CanExecute
                    // is false is skipped.
                    this.FileMenuBarExecuteCommand(this.RibbonMenuViewModel.FileOpenEvent, null);
                    break;

                //ファイルメニュー_作成
                case Key.S:
                    this.FileMenuBarExecuteCommand(this.RibbonMenuViewModel.FileCreateEvent, null);
                    break;

                //ファイルメニュー_XMLに保存
                case Key.A:
                    this.FileMenuBarExecuteCommand(this.RibbonMenuViewModel.SaveXMLEvent, null);
                    break;

                //ファイルメニュー_XMLに保存(ネームスペースも保存する)
                case Key.N:
                    this.FileMenuBarExecuteCommand(this.RibbonMenuViewModel.SaveXMLEventAll, null);
                    break;

                //ファイルメニュー_XMLから開く
                case Key.I:
                    this.FileMenuBarExecuteCommand(this.RibbonMenuViewModel.LoadXMLEvent, null);
                    break;

                //ファイルメニュー_終了
                case Key.E:
                    this.FileMenuBarExecuteCommand(this.RibbonMenuViewModel.CloseApplicationEvent, null);
                    break;

                default:
                    break;
            }
        }

        private void FileMenuBarExecuteCommand(ICommand command, object parameter)
        {
            // The null check covers view-model command properties that are not set, and CanExecute
            // is asked with the same parameter that Execute receives.
            if (command != null && command.CanExecute(parameter))
            {
                command.Execute(parameter);
            }
        }

        /// <summary>
        /// 保存チェック
        /// </summary>
        private bool ConfirmationSave(out bool isCancel)
        {
            // Returns true when the caller may go on (close, open or load), and false with
            // isCancel set when the user cancelled or a save step failed.
            isCancel = false;
            // Nothing to confirm: no profile edits, and either no mobile layout plugin or no
            // mobile layout edits. The method then returns true without any dialog.
            if (!RibbonMenuViewModel.IsExistUpdateProfile)
            {
                if (!CommonDataManager.Instance.HasSkyFormPlugin(CommonConstants.PLUGIN_FORMDESIGNER_MOBILELAYOUT)
                 || !MobileLayoutDataManager.Instance.IsExistUpdateMobileLayout())
                {
                    return true;
                }
            }

            // The plain XML save path is used only when the view connector has mobile layout
            // disabled and the program was not started with an XML path. Otherwise the PDF form
            // confirmation below is used.
            if (!CommonDataManager.Instance.ViewConnector.EnableMobileLayout && !RibbonMenuViewModel.IsStartUpWithXmlPathSpecified())
            {
                // The dialog offers Yes, No and Cancel. No falls through to return true, so the
                // edits are discarded.
                MessageBoxResult confirmResult = Confirm.ShowDestroyEditFormAndClose();

                if (confirmResult == MessageBoxResult.Cancel)
                {
                    isCancel = true;
                    return false;
                }

                if (confirmResult == MessageBoxResult.Yes)
                {
                    // Empty list or combo boxes block saving before any file dialog opens, and the
                    // action is treated as cancelled.
                    if (RibbonMenuViewModel.HasEmptyListBoxAndComboBox())
                    {
                        Error.ShowListChoicesNotRegistered();
                        isCancel = true;
                        return false;
                    }

                    if (RibbonMenuViewModel.IsExistUpdateProfile)
                    {
                        // isSaveAllAsNew is false here, the same as the ordinary Save XML menu
                        // command.
                        SaveXML(out isCancel, false);
                    }

                    // Runs only when the profile save was not cancelled, so cancelling the first
                    // file dialog skips the mobile layout dialog too.
                    if (MobileLayoutDataManager.Instance.IsExistUpdateMobileLayout() && !isCancel)
                    {
                        // A file dialog is shown only when no mobile layout XML path was given at
                        // startup; otherwise SaveMobileLayoutXML passes an empty path to the view
                        // model.
                        SaveMobileLayoutXML(out isCancel, !RibbonMenuViewModel.IsStartUpWithMobileLayoutXmlPathSpecified());
                    }
                }

                return !isCancel;
            }
            //PDF帳票作成確認
            if (Confirm.ShowCreatePDFForm())
            {
                bool result = true;
                if (RibbonMenuViewModel.IsExistUpdateProfile)
                {
                    // CreatePDF runs before SaveMobileLayoutXML so that its ContinueWithForm exit
                    // code can become ContinueWithFormAndMobile there.
                    result = this.CreatePDF(out isCancel);
                }

                if (MobileLayoutDataManager.Instance.IsExistUpdateMobileLayout() && !isCancel)
                {
                    SaveMobileLayoutXML(out isCancel, !RibbonMenuViewModel.IsStartUpWithMobileLayoutXmlPathSpecified());
                }

                // Both steps must succeed; for example, CreatePDF failing sets isCancel, skips the
                // mobile step and returns false.
                return result && !isCancel;
            }

            // Declining the PDF form confirmation proceeds without saving anything.
            return true;
        }


        /// <summary>
        /// ファイル開く
        /// </summary>
        private void ExecuteOpenFile()
        {
            this.OpenFile();
        }

        /// <summary>
        /// ファイル作成
        /// </summary>
        private void ExecuteCreateFile()
        {
            this.CreateFile();
        }

        /// <summary>
        /// 編集中データの保存機能
        /// </summary>
        private void ExecuteSaveXML()
        {
            bool isCancel = false;
            this.SaveXML(out isCancel, false);
        }

        /// <summary>
        /// 編集中データの保存機能
        /// </summary>
        private void ExecuteSaveXMLAll()
        {
            bool isCancel = false;
            this.SaveXML(out isCancel, true);
        }

        /// <summary>
        /// XMLから開く
        /// </summary>
        private void ExecuteLoadXML()
        {
            this.LoadXML();
        }

        /// <summary>
        /// サブメニューを閉じる
        /// </summary>
        private void CloseSubMenu(MenuItem menuItem)
        {
            // Overload for Fluent MenuItem, which closes through IsSubmenuOpen.
            menuItem.IsSubmenuOpen = false;
        }

        /// <summary>
        /// サブメニューを閉じる
        /// </summary>
        private void CloseSubMenu(ApplicationMenu menuItem)
        {
            // Overload for ApplicationMenu, which closes through IsDropDownOpen instead.
            menuItem.IsDropDownOpen = false;
        }

        /// <summary>
        /// PDFファイルの開く機能
        /// </summary>
        private void OpenFile()
        {
            // Only isCancel from ConfirmationSave is checked here; its return value is not used to
            // stop the open.
            bool isCancel = false;

            // 編集中データの保存確認
            ConfirmationSave(out isCancel);

            // キャンセルボタンが押されたらキャンセル
            if (isCancel)
            {
                return;
            }

            string filePath = "";
            //ファイル選択ダイアログを表示
            if (!OtherSubView.ShowSelectOpenPDF(ref filePath))
            {
                return;
            }

            // The first attempt uses an empty password; any result other than Success or
            // InvalidPassword goes straight to the error dialog below.
            CommonConstStatusCode.PDFOpenResult result = RibbonMenuViewModel.OpenPDFFilePath(filePath, "");
            if (result == CommonConstStatusCode.PDFOpenResult.Success)
            {
                return;
            }

            //パスワードを求められる場合、入力ダイアログを表示し再処理を行う
            this.FileOpenWithPassword(filePath, ref result);

            // A password dialog closed with DialogResult false leaves result at InvalidPassword,
            // so that case also ends here with the error message.
            if (result != CommonConstStatusCode.PDFOpenResult.Success)
            {
                Error.ShowCouldNotOpenPDFFile();
                return;
            }

        }

        /// <summary>
        /// パスワードを求められる場合、入力ダイアログを表示し再処理を行う
        /// </summary>
        private void FileOpenWithPassword(string filePath, ref CommonConstStatusCode.PDFOpenResult result)
        {
            // Repeats the password prompt as long as the view model reports InvalidPassword, so
            // the user can retry any number of times.
            while (result == CommonConstStatusCode.PDFOpenResult.InvalidPassword)
            {
                InputPassword inputPass = new InputPassword();
                inputPass.ShowDialog();
                // Close after ShowDialog releases the window, while DialogResult and Password can
                // still be read below.
                inputPass.Close();

                if (inputPass.DialogResult == false)
                {
                    return;
                }

                result = RibbonMenuViewModel.OpenPDFFilePath(filePath, inputPass.Password);
            }
        }

        /// <summary>
        /// PDF新規作成機能
        /// </summary>
        private void CreateFile()
        {
            bool isCancel = false;
            // The PDF subset is written only when the profile has edits; otherwise isCancel stays
            // false and the method goes straight to the exit path.
            if (RibbonMenuViewModel.IsExistUpdateProfile)
            {
                this.CreatePDF(out isCancel);
            }

            if (!isCancel)
            {
                //編集中データの保存確認
                if (CommonDataManager.Instance.HasSkyFormPlugin(CommonConstants.PLUGIN_FORMDESIGNER_MOBILELAYOUT))
                {
                    if (MobileLayoutDataManager.Instance.IsExistUpdateMobileLayout())
                    {
                        // Same rule as ConfirmationSave: a file dialog appears only when no mobile
                        // layout XML path was given at startup.
                        this.SaveMobileLayoutXML(out isCancel, !RibbonMenuViewModel.IsStartUpWithMobileLayoutXmlPathSpecified());
                        if (isCancel)
                        {
                            return;
                        }
                    }
                    // Written even when the mobile layout had no edits, as long as the plugin is
                    // present, and before the process exits below.
                    MobileLayoutDataManager.Instance.WriteMobileLayoutRegistryInfo();
                }

                //正常終了
                System.Environment.Exit(System.Environment.ExitCode);
            }
        }

        /// <summary>
        /// PDFファイル作成機能
        /// </summary>
        private bool CreatePDF(out bool isCancel)
        {
            isCancel = false;
            // Resets the shared flag that SaveXML may have set to true; CreatePDF always writes
            // the subset with the flag off.
            CommonDataManager.Instance.IsSaveAllAsNew = false;

            //コマンドラインから起動してきた場合の処理
            if (RibbonMenuViewModel.IsStartUpWithXmlPathSpecified())
            {
                // When started with an XML path, the subset is written to that existing target,
                // which is why an empty path is passed and no file dialog is shown.
                var result = RibbonMenuViewModel.SaveXMLSubSet(string.Empty);
                //リスト選択肢が登録されていない場合
                if (result == CommonConstStatusCode.SaveXMLSubSetResult.ListChoicesNotRegisteredError)
                {
                    // Each failure result shows its own message and returns false with isCancel
                    // set, so callers stop closing.
                    Error.ShowListChoicesNotRegistered();
                    isCancel = true;
                    return false; //falseで戻してキャンセルさせる
                }
                //ラジオボタン選択肢が登録されていない場合
                else if (result == CommonConstStatusCode.SaveXMLSubSetResult.RadioChoicesNotSelectedError)
                {
                    Error.ShowRadioChoicesNotSelected();
                    isCancel = true;
                    return false; //falseで戻してキャンセルさせる
                }
                else if (result != CommonConstStatusCode.SaveXMLSubSetResult.Success)
                {
                    //XML登録が失敗の場合アラートを出す
                    Error.ShowCouldNotCreateXMLFile();
                    isCancel = true;
                    return false; //falseで戻してキャンセルさせる

                }
                // This exit code tells whoever launched the program that form data was produced;
                // SaveMobileLayoutXML checks it later to build the combined code.
                System.Environment.ExitCode = (int)CommonConstStatusCode.ExitCode.ContinueWithForm;
                return true;
            }

            //ファイル選択ダイアログを表示してファイルパスを取得する
            string filePath = "";
            // Without a startup path, the user picks the destination; cancelling the dialog counts
            // as cancelling the whole action.
            if (!OtherSubView.ShowSelectSaveXML(ref filePath))
            {
                isCancel = true;
                return false;
            }

            //PDFの生成処理を呼び出し生成した結果が失敗の場合
            if (RibbonMenuViewModel.SaveXMLSubSet(filePath) != CommonConstStatusCode.SaveXMLSubSetResult.Success)
            {
                Error.ShowCouldNotCreateXMLFile();
                isCancel = true;
                return false;
            }
            // This interactive path does not change Environment.ExitCode.
            return true;
        }

        /// <summary>
        /// XML保存機能
        /// </summary>
        private void SaveXML(out bool isCancel, bool isSaveAllAsNew)
        {
            // Sets a shared flag on CommonDataManager before saving; true comes from the
            // save-with-namespaces command and false from every other caller.
            CommonDataManager.Instance.IsSaveAllAsNew = isSaveAllAsNew;
            isCancel = false;

            //ファイル選択ダイアログを表示してファイルパスを取得する
            string filePath = "";
            // Cancelling the file dialog sets isCancel, which ConfirmationSave uses to skip the
            // mobile layout save.
            if (!OtherSubView.ShowSelectSaveXML(ref filePath))
            {
                isCancel = true;
                return;
            }

            //XMLの生成処理を呼び出し生成した結果が失敗の場合
            if (!RibbonMenuViewModel.SaveXMLFullSet(filePath))
            {
                // A failed full save is reported and treated as a cancel, which keeps the main
                // window open when this runs during close.
                Error.ShowCouldNotCreateXMLFile();
                isCancel = true;
                return;
            }
        }

        /// <summary>
        /// XMLから開く機能
        /// </summary>
        private void LoadXML()
        {
            // Same order as OpenFile: confirm unsaved edits, then pick a file, then load.
            bool isCancel = false;

            // 編集中データの保存確認
            ConfirmationSave(out isCancel);

            // キャンセルボタンが押されたらキャンセル
            if (isCancel)
            {
                return;
            }

            //ファイル選択ダイアログを表示し、結果が失敗の場合はキャンセル
            string filePath = "";
            if (!OtherSubView.ShowSelectOpenXML(ref filePath))
            {
                return;
            }

            //XMLの展開処理を呼び出し生成した結果が失敗の場合
            if (!RibbonMenuViewModel.LoadXML(filePath))
            {
                // The general property tab is refreshed only after a successful load.
                Error.ShowExistCouldNotOpenXMLFile();
                return;
            }

            //取り込んだ一般プロパティを表示する
            CommonDataManager.Instance.BaseControlXMLSettings.ShowGeneralPropertyTab();
        }

        /// <summary>
        /// 終了
        /// </summary>
        private void CloseApplication()
        {
            // Closing the main window raises Closing, so exiting from the menu goes through
            // MainWindowClosing and its save confirmation.
            Application.Current.MainWindow.Close();
        }

        /// <summary>
        /// アプリケーションメニューの表示
        /// </summary>
        private void CopyDropDownButtonDropDownOpened(object sender, EventArgs e)
        {
            // キー押下イベントを登録
            Application.Current.MainWindow.KeyDown -= this.CopyDropDownButtonPreviewKeyDown;
            // Same unsubscribe-then-subscribe pattern as the file menu, so at most one copy of the
            // handler is attached.
            Application.Current.MainWindow.KeyDown += this.CopyDropDownButtonPreviewKeyDown;
        }

        /// <summary>
        /// アプリケーションメニューの非表示
        /// </summary>
        private void CopyDropDownButtonDropDownClosed(object sender, EventArgs e)
        {
            // キー押下を解除
            Application.Current.MainWindow.KeyDown -= this.CopyDropDownButtonPreviewKeyDown;
        }

        /// <summary>
        /// アプリケーションメニューのキー押下時処理
        /// </summary>
        private void CopyDropDownButtonPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Unlike the other dropdown key handlers, this one does not close the dropdown, and it
            // calls Execute without checking CanExecute.
            switch (e.Key)
            {
                //コピー
                case Key.C:
                    this.RibbonMenuViewModel.CopyEvent.Execute(null);
                    break;
                //複製
                case Key.R:
                    this.RibbonMenuViewModel.ReplicationEvent.Execute(null);
                    break;

            }
        }

        /// <summary>
        /// アプリケーションメニューの表示
        /// </summary>
        private void AlignDropDownButtonDropDownOpened(object sender, EventArgs e)
        {
            // キー押下イベントを登録
            Application.Current.MainWindow.KeyDown -= this.AlignDropDownButtonPreviewKeyDown;
            // Same single-subscription pattern as the other dropdowns.
            Application.Current.MainWindow.KeyDown += this.AlignDropDownButtonPreviewKeyDown;
        }

        /// <summary>
        /// アプリケーションメニューの非表示
        /// </summary>
        private void AlignDropDownButtonDropDownClosed(object sender, EventArgs e)
        {
            // キー押下を解除
            Application.Current.MainWindow.KeyDown -= this.AlignDropDownButtonPreviewKeyDown;
        }

        /// <summary>
        /// アプリケーションメニューのキー押下時処理
        /// </summary>
        private void AlignDropDownButtonPreviewKeyDown(object sender, KeyEventArgs e)
        {
            (sender as MainWindow).RibbonMenuControl.AlignDropDownButton.IsDropDownOpen = false;
            // The dropdown is closed first; the letters match the KeyTips of the alignment items,
            // and other keys do nothing.
            switch (e.Key)
            {
                //左揃え
                case Key.L:
                    this.RibbonMenuViewModel.AlignLeftEvent.Execute(null);
                    break;

                //左右
                case Key.F:
                    this.RibbonMenuViewModel.AlignLeftRightCenterEvent.Execute(null);
                    break;

                //上下
                case Key.E:
                    this.RibbonMenuViewModel.AlignTopBottomCenterEvent.Execute(null);
                    break;

                //下揃え
                case Key.B:
                    this.RibbonMenuViewModel.AlignBottomEvent.Execute(null);
                    break;

                //右揃え
                case Key.R:
                    this.RibbonMenuViewModel.AlignRightEvent.Execute(null);
                    break;

                //上揃え
                case Key.T:
                    this.RibbonMenuViewModel.AlignTopEvent.Execute(null);
                    break;
            }
        }

        /// <summary>
        /// アプリケーションメニューの表示
        /// </summary>
        private void FitDropDownButtonDropDownOpened(object sender, EventArgs e)
        {
            // キー押下イベントを登録
            Application.Current.MainWindow.KeyDown -= this.FitDropDownButtonPreviewKeyDown;
            // Same single-subscription pattern as the other dropdowns.
            Application.Current.MainWindow.KeyDown += this.FitDropDownButtonPreviewKeyDown;
        }

        /// <summary>
        /// アプリケーションメニューの非表示
        /// </summary>
        private void FitDropDownButtonDropDownClosed(object sender, EventArgs e)
        {
            // キー押下を解除
            Application.Current.MainWindow.KeyDown -= this.FitDropDownButtonPreviewKeyDown;
        }

        /// <summary>
        /// アプリケーションメニューのキー押下時処理
        /// </summary>
        private void FitDropDownButtonPreviewKeyDown(object sender, KeyEventArgs e)
        {
            (sender as MainWindow).RibbonMenuControl.FitDropDownButton.IsDropDownOpen = false;
            // After closing the dropdown, H, B and W run the height, width-and-height and width
            // match commands; other keys do nothing.
            switch (e.Key)
            {

                //高さ一致
                case Key.H:
                    this.RibbonMenuViewModel.SizeFitHeightEvent.Execute(null);
                    break;

                //幅高さ一致
                case Key.B:
                    this.RibbonMenuViewModel.SizeFitWidthHeightEvent.Execute(null);
                    break;

                //幅一致
                case Key.W:
                    this.RibbonMenuViewModel.SizeFitWidthEvent.Execute(null);
                    break;
            }
        }

        /// <summary>
        /// フォントプルダウンのキー押下時処理
        /// </summary>
        private void FontNameComboBoxPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Enterキー押下
            if (e.Key.Equals(Key.Enter))
            {
                // Enter applies typed text right away instead of waiting for focus to leave.
                this.UpdateFontNameView(sender as ComboBox);
            }
        }

        /// <summary>
        /// フォントプルダウンのフォーカスが外れた際のイベント
        /// </summary>
        private void FontNameComboBoxLostFocus(object sender, RoutedEventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            if (comboBox == null)
            {
                return;
            }

            // プルダウンが開いている場合
            if (comboBox.IsDropDownOpen)
            {
                // While the list is open, losing focus is ignored; FontNameComboBoxDropDownClosed
                // applies the value when the list closes.
                return;
            }

            this.UpdateFontNameView(comboBox);
        }

        /// <summary>
        /// フォントプルダウンの是が地時以外に閉じる際のイベント
        /// </summary>
        private void FontNameComboBoxDropDownClosed(object sender, EventArgs e)
        {
            this.UpdateFontNameView(sender as ComboBox);
        }

        /// <summary>
        /// フォントプルダウンの更新処理
        /// </summary>
        private void UpdateFontNameView(ComboBox comboBox)
        {
            if (comboBox == null)
            {
                return;
            }

            // An empty entry is not sent, so clearing the box leaves the selected controls' fonts
            // unchanged.
            if (comboBox.Text == "")
            {
                return;
            }

            // Whatever text is in the box, typed or picked, is applied to every selected control
            // through the view model.
            this.RibbonMenuViewModel.UpdateSelectedControlsFontNames(comboBox.Text);
        }

        /// <summary>
        /// フォントプルダウンのキー押下時処理
        /// </summary>
        private void FontSizeComboBoxPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Enterキー押下
            if (e.Key.Equals(Key.Enter))
            {
                this.UpdateFontSizeView(sender as ComboBox);
            }
        }

        /// <summary>
        /// フォントプルダウンのフォーカスが外れた際のイベント
        /// </summary>
        private void FontSizeComboBoxLostFocus(object sender, RoutedEventArgs e)
        {
            // Same guards as the font name box: a null sender or an open list means no update.
            ComboBox comboBox = sender as ComboBox;
            if (comboBox == null)
            {
                return;
            }

            // プルダウンが開いている場合
            if (comboBox.IsDropDownOpen)
            {
                return;
            }

            this.UpdateFontSizeView(comboBox);
        }

        /// <summary>
        /// フォントプルダウンの是が地時以外に閉じる際のイベント
        /// </summary>
        private void ComboBoxDropDownClosed(object sender, EventArgs e)
        {
            this.UpdateFontSizeView(sender as ComboBox);
        }

        /// <summary>
        /// フォントプルダウンの更新処理
        /// </summary>
        private void UpdateFontSizeView(ComboBox comboBox)
        {
            if (comboBox == null)
            {
                return;
            }

            string selectedItemLabelText = "";
            // The view model checks the text and, on failure, returns the label of the size that
            // was selected before, for example restoring the previous size after the user types
            // letters.
            if (!this.RibbonMenuViewModel.UpdateSelectedControlsFontSizes(comboBox.Text, out selectedItemLabelText))
            {
                //不正な値が入力された場合、、警告ダイアログを表示し、選択されていたフォントサイズに戻す
                Error.ShowInvalidFontSize();
                comboBox.Text = selectedItemLabelText;
            }
        }

        /// <summary>
        /// マウスホイールのイベントを受け取り写像率を更新する
        /// </summary>
        private void UpdateMagnificationFromMouseWheel(bool isUpMagnification)
        {
            if (isUpMagnification)
            {
                //拡大
                if (this.Magnifications.SelectedIndex + 1 < this.Magnifications.Items.Count - 1)
                {
                    // Zooming in stops once the next index would reach Count - 1. With 10 items,
                    // index 7 moves to 8, but from 8 the check 9 < 9 fails, so the wheel never
                    // selects the last item.
                    this.Magnifications.SelectedIndex++;
                    this.UpdateMagnificationView(this.Magnifications);
                }
            }
            else
            {
                //縮小
                if (this.Magnifications.SelectedIndex > 0)
                {
                    // Zooming out stops at index 0.
                    this.Magnifications.SelectedIndex--;
                    this.UpdateMagnificationView(this.Magnifications);
                }
            }
        }

        /// <summary>
        /// 写像率プルダウンのキー押下時処理
        /// </summary>
        private void MagnificationComboBoxPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Enterキー押下
            if (e.Key.Equals(Key.Enter))
            {
                this.UpdateMagnificationView(sender as ComboBox);
            }
        }

        /// <summary>
        /// 写像率プルダウンのフォーカスが外れた際のイベント
        /// </summary>
        private void MagnificationComboBoxLostFocus(object sender, RoutedEventArgs e)
        {
            // Unlike the font boxes, this handler does not check IsDropDownOpen, so losing focus
            // always applies the current text.
            this.UpdateMagnificationView(sender as ComboBox);
        }

        /// <summary>
        /// 写像率プルダウンのドロップダウンが外れた際のイベント
        /// </summary>
        private void MagnificationsDropDownClosed(object sender, EventArgs e)
        {
            this.UpdateMagnificationView(sender as ComboBox);
        }

        /// <summary>
        /// 写像率プルダウンの更新処理
        /// </summary>
        private void UpdateMagnificationView(ComboBox comboBox)
        {
            if (comboBox == null)
            {
                return;
            }

            string message = "";
            // MagnificationUtils parses the text and applies it, with FitFullPageSizeEvent passed
            // in for fit-to-page entries. message receives the text to show afterwards.
            if (!MagnificationUtils.UpdateSelectedControlsMagnification(comboBox.Text, out message, this.RibbonMenuViewModel.FitFullPageSizeEvent))
            {
                Error.ShowInvalidMagnification();
            }

            // The box text is replaced by message whether or not the input was valid, so an
            // invalid entry is overwritten after the error dialog.
            comboBox.Text = message;
        }

        /// <summary>
        /// フォント色ドロップダウンが閉じられた際の処理
        /// </summary>
        private void FontColorDropDownButtonClosed(object sender, EventArgs e)
        {
            // Only a Fluent DropDownButton sender triggers the color update; the chosen color
            // itself is read by the view model.
            if (!(sender is DropDownButton))
            {
                return;
            }

            this.RibbonMenuViewModel.UpdateSelectedControlsFontColors();
        }

        /// <summary>
        /// リボンメニューのタブ変更時処理
        /// </summary>
        private void RibbonMenuControl_SelectedTabChanged(object sender, SelectionChangedEventArgs e)
        {
            // Any switch into or out of the mobile designer tab clears both undo/redo histories
            // and the current selection; the tab handlers below ask the user before such a switch.
            if (e.AddedItems.Contains(this.MobileDesignerTab) || e.RemovedItems.Contains(this.MobileDesignerTab))
            {
                UndoRedoManager.Instance.Clear();
                UndoRedoManager.MobileLayoutInstance.Clear();

                CommonDataManager.Instance.ClearSelectedControlsWithAddControl();
            }

            // Mobile preview is on exactly while the mobile designer tab is the newly selected
            // tab.
            this.RibbonMenuViewModel.IsCheckedShowMobilePreview = e.AddedItems.Contains(this.MobileDesignerTab);
            if (this.RibbonMenuViewModel.IsCheckedShowMobilePreview)
            {
                // The control tree state is saved, then the tree is hidden on the mobile tab, and
                // restored on leaving. The field starts at true, so leaving before any save shows
                // the tree.
                this.isCheckedControlTree = this.RibbonMenuViewModel.IsCheckedControlTree;
                this.RibbonMenuViewModel.IsCheckedControlTree = false;
                CommonDataManager.Instance.ViewConnector.MobileDesignChangedEvent?.Invoke();
            }
            else
            {
                this.RibbonMenuViewModel.IsCheckedControlTree = this.isCheckedControlTree;
            }
        }

        /// <summary>
        /// Undo/Redoクリア確認
        /// </summary>
        private bool ConfirmUndoRedoClear()
        {
            // Asks only when either history, normal or mobile layout, has something to undo or
            // redo; with all four checks false it returns true with no dialog.
            return (!UndoRedoManager.Instance.IsEnableUndo()
                   && !UndoRedoManager.Instance.IsEnableRedo()
                   && !UndoRedoManager.MobileLayoutInstance.IsEnableUndo()
                   && !UndoRedoManager.MobileLayoutInstance.IsEnableRedo())
                || Confirm.ShowConfirmClearUndoRedo();
        }

        /// <summary>
        /// モバイルレイアウトXML保存処理
        /// </summary>
        private bool SaveMobileLayoutXML(out bool isCancel, bool isSaveAsNew)
        {
            isCancel = false;

            // With mobile layout disabled, the method returns success without writing a file or
            // changing the exit code.
            if (!this.RibbonMenuViewModel.IsEnableMobileLayout())
            {
                return true;
            }

            string filePath = string.Empty;
            //ファイル選択ダイアログを表示してファイルパスを取得する
            if (isSaveAsNew && !OtherSubView.ShowSelectSaveXML(ref filePath))
            {
                // A cancelled file dialog returns true with isCancel set, so callers that check
                // isCancel stop, while the return value still reads as success.
                isCancel = true;
                return true;
            }

            // filePath stays empty when no dialog was shown, and the view model receives it as is.
            if (!this.RibbonMenuViewModel.SaveMobileLayoutXML(filePath))
            {
                //XML作成処理が失敗の場合アラートを出す
                Error.ShowCouldNotCreateXMLFile();
                isCancel = true;
                return false;
            }

            //正常終了コード追加
            if (Environment.ExitCode == (int)CommonConstStatusCode.ExitCode.ContinueWithForm /* xml作成処理成功 */)
            {
                // For example, if CreatePDF set ContinueWithForm earlier, the code becomes
                // ContinueWithFormAndMobile; any other prior value becomes ContinueWithMobile.
                Environment.ExitCode = (int)CommonConstStatusCode.ExitCode.ContinueWithFormAndMobile;
            }
            else
            {
                Environment.ExitCode = (int)CommonConstStatusCode.ExitCode.ContinueWithMobile;
            }

            return true;
        }

        /// <summary>
        /// Swaps width and height only when the current size is not already portrait; for example
        /// 640 x 360 becomes 360 x 640. The KeyTip then moves to the other radio button.
        /// </summary>
        void PortraitRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            if (this.RibbonMenuViewModel.MobileWidth >= this.RibbonMenuViewModel.MobileHeight)
            {
                double temp = this.RibbonMenuViewModel.MobileWidth;
                this.RibbonMenuViewModel.MobileWidth = this.RibbonMenuViewModel.MobileHeight;
                this.RibbonMenuViewModel.MobileHeight = temp;

                this.Portrait.KeyTip = null;
                this.Horizon.KeyTip = "O";
            }
        }

        void HorizonRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            // Mirror of the portrait handler: a portrait or square size, such as 360 x 640,
            // becomes 640 x 360.
            if (this.RibbonMenuViewModel.MobileHeight >= this.RibbonMenuViewModel.MobileWidth)
            {
                double temp = this.RibbonMenuViewModel.MobileWidth;
                this.RibbonMenuViewModel.MobileWidth = this.RibbonMenuViewModel.MobileHeight;
                this.RibbonMenuViewModel.MobileHeight = temp;

                this.Horizon.KeyTip = null;
                this.Portrait.KeyTip = "O";
            }
        }

        /// <summary>
        /// リボンタブが押下された際の処理
        /// </summary>
        private void Tab_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Runs in the preview phase, before the ribbon changes tabs, so the switch can still
            // be blocked.
            RibbonTabItem targetTab = e.Source as RibbonTabItem;
            if (targetTab == null)
            {
                return;
            }

            RibbonTabControl ribbonTabControl = targetTab.Parent as RibbonTabControl;
            if (ribbonTabControl == null)
            {
                return;
            }

            RibbonTabItem selectedTab = ribbonTabControl.SelectedItem as RibbonTabItem;
            if (selectedTab == null)
            {
                return;
            }

            // Clicking the tab that is already selected does nothing.
            if (selectedTab.Header != targetTab.Header)
            {
                if (targetTab == this.MobileDesignerTab || selectedTab == this.MobileDesignerTab)
                {
                    // Only switches that involve the mobile designer tab need the undo/redo
                    // confirmation.
                    if (ConfirmUndoRedoClear())
                    {
                        targetTab.IsSelected = true;
                    }
                    else
                    {
                        // Marking the click handled stops the ribbon from switching tabs, so the
                        // current tab and its history stay.
                        e.Handled = true;
                    }
                }
            }
        }

        /// <summary>
        /// リボンタブの移動
        /// </summary>
        private void RibbonTabItem_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            RibbonTabItem ribbonTabItem = sender as RibbonTabItem;
            if (ribbonTabItem == null)
            {
                return;
            }

            // Both flags stay false for keys other than Left and Right, so those keys are never
            // blocked.
            bool isCheckTransitionVal = false;
            bool isMobileLayoutTab = false;

            //リボンメニューの左キーを押した場合
            if (e.Key == Key.Left)
            {
                int nowIndex = this.RibbonMenuControl.Tabs.IndexOf(ribbonTabItem);
                // Left wraps around; for example, with 5 tabs, Left from index 0 targets index 4.
                int previousSelectedTabIndex = nowIndex - 1 >= 0 ? nowIndex - 1 : this.RibbonMenuControl.Tabs.Count - 1;

                isCheckTransitionVal = (this.RibbonMenuControl.Tabs[previousSelectedTabIndex] == this.MobileDesignerTab);
                isMobileLayoutTab = (ribbonTabItem == this.MobileDesignerTab);
            }

            //リボンメニューの右キーを押した場合
            else if (e.Key == Key.Right)
            {
                int nowIndex = this.RibbonMenuControl.Tabs.IndexOf(ribbonTabItem);
                // Right wraps the same way, so Right from the last tab targets index 0.
                int nextSelectedTabIndex = nowIndex + 1 < this.RibbonMenuControl.Tabs.Count ? nowIndex + 1 : 0;

                isCheckTransitionVal = (this.RibbonMenuControl.Tabs[nextSelectedTabIndex] == this.MobileDesignerTab);
                isMobileLayoutTab = (ribbonTabItem == this.MobileDesignerTab);
            }

            // Confirmation is needed when the key would move onto the mobile designer tab or away
            // from it.
            if (isCheckTransitionVal || isMobileLayoutTab)
            {
                bool confirmResult = ConfirmUndoRedoClear();
                // Declining the confirmation marks the key handled, which keeps the current tab.
                e.Handled = !confirmResult;
            }
        }
    }
}
