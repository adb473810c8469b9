/*
 * Supplies the designer ribbon's commands and bound state, mostly by forwarding to shared
 * singletons (CommonDataManager, PDFFileManager, CopyManager, MobileLayoutDataManager). The
 * constructor builds the editing and display commands at once, but the file-menu commands stay
 * null until the view hands in its own actions through the Create*Event methods. Many properties
 * have no storage here and read or write CommonDataManager.Instance.ViewConnector directly. Two
 * subscriptions keep the bindings current: the zoom text follows PDFFileManager, and the
 * control-tree toggle follows ViewConnector. The save and load methods delegate to InputFormInfo
 * or MobileLayoutDataManager, and use the command-line paths when the caller passes no path.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using CYBETO.FormDesigner.Common.Const;
using CYBETO.FormDesigner.Common.ControlOperation;
using CYBETO.FormDesigner.Common.Utils;
using CYBETO.FormDesigner.ViewModel.Manager;
using static CYBETO.FormDesigner.Common.Const.CommonConstStatusCode;

namespace CYBETO.FormDesigner.ViewModel
{
    /// <summary>
    /// リボンメニューのViewModel
    /// </summary>
    public class RibbonMenuViewModel : NotificationPropertyBase
    {
        #region Field

        /// <summary>
        /// フォント色ドロップダウンで選ばれた色(閉じた際に選択中コントロールへ反映する。未選択はnull)
        /// </summary>
        private Color? _FontColor;

        /// <summary>
        /// 現在の表示倍率(%書式)
        /// </summary>
        private string _CurrentMagnification;

        #endregion

        #region Constructor

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public RibbonMenuViewModel()
        {
            // The can-execute lambdas below capture this local, so they read
            // manager.IsSelectedMultiple each time WPF queries them rather than once at
            // construction. Every alignment command is enabled only while that flag is true.
            CommonDataManager manager = CommonDataManager.Instance;

            // 整列
            this.AlignLeftEvent = this.CreateCommand(v => AlignChange.Left(), v => manager.IsSelectedMultiple);
            this.AlignLeftRightCenterEvent = this.CreateCommand(v => AlignChange.LeftRightCenter(), v => manager.IsSelectedMultiple);
            this.AlignRightEvent = this.CreateCommand(v => AlignChange.Right(), v => manager.IsSelectedMultiple);
            this.AlignTopEvent = this.CreateCommand(v => AlignChange.Top(), v => manager.IsSelectedMultiple);
            this.AlignTopBottomCenterEvent = this.CreateCommand(v => AlignChange.TopBottomCenter(), v => manager.IsSelectedMultiple);
            this.AlignBottomEvent = this.CreateCommand(v => AlignChange.Bottom(), v => manager.IsSelectedMultiple);

            // サイズ合わせ
            this.SizeFitWidthEvent = this.CreateCommand(v => SizeFit.Width(), v => manager.IsSelectedMultiple);
            // The size-matching commands use the same selection check as the alignment commands,
            // so both groups enable and disable together.
            this.SizeFitHeightEvent = this.CreateCommand(v => SizeFit.Height(), v => manager.IsSelectedMultiple);
            this.SizeFitWidthHeightEvent = this.CreateCommand(v => SizeFit.WidthHeight(), v => manager.IsSelectedMultiple);

            // コピー・複製
            this.CopyEvent = this.CreateCommand(v => CopyManager.Instance.Copy(), v => CopyManager.Instance.IsCopyable);
            // Copy and Replication share a single enablement check,
            // CopyManager.Instance.IsCopyable, so neither can be enabled without the other.
            this.ReplicationEvent = this.CreateCommand(v => CopyManager.Instance.Replication(), v => CopyManager.Instance.IsCopyable);

            // 全ページ表示
            this.FitFullPageSizeEvent = this.CreateCommand(v => PDFFileManager.Instance.OnFitFullPageSizeEvent(), null);

            // モバイルレイアウトタブはプラグインがある場合のみ表示する
            this.IsVisibleMobileLayoutTab = this.IsEnableMobileLayout() ? Visibility.Visible : Visibility.Collapsed;

            // The zoom text is set once here, before the subscription below, so it is filled even
            // if PDFFileManager never raises a change. From then on PDFFileManagerPropertyChanged
            // keeps it in step.
            this.CurrentMagnification = UnitConversionUtils.Magnification2Percentage(PDFFileManager.Instance.CurrentMagnification);
            PDFFileManager.Instance.PropertyChanged += this.PDFFileManagerPropertyChanged;
            // ViewConnector events reach the ribbon only for IsCheckedControlTree, which is
            // filtered in ViewConnectorPropertyChanged.
            manager.ViewConnector.PropertyChanged += this.ViewConnectorPropertyChanged;
        }

        #endregion

        #region File menu

        /// <summary>
        /// ファイルメニュー_開く
        /// </summary>
        public ICommand FileOpenEvent { get; private set; }

        /// <summary>
        /// ファイルメニュー_作成
        /// </summary>
        public ICommand FileCreateEvent { get; private set; }

        /// <summary>
        /// ファイルメニュー_XMLに保存
        /// </summary>
        public ICommand SaveXMLEvent { get; private set; }

        /// <summary>
        /// ファイルメニュー_XMLにすべて新規として保存
        /// </summary>
        public ICommand SaveXMLEventAll { get; private set; }

        /// <summary>
        /// ファイルメニュー_XMLから開く
        /// </summary>
        public ICommand LoadXMLEvent { get; private set; }

        /// <summary>
        /// ファイルメニュー_終了
        /// </summary>
        public ICommand CloseApplicationEvent { get; private set; }

        /// <summary>
        /// 「開く」の処理をコマンドに登録する
        /// </summary>
        /// <param name="action">Viewの処理</param>
        public void CreateFileOpenEvent(Action action)
        {
            // The property has a private setter that raises no notification, so the next line's
            // explicit raise is what lets an existing binding swap its null command for the new
            // one. The wrapper ignores the command parameter v. The other Create*Event methods
            // follow the same two steps.
            this.FileOpenEvent = this.CreateCommand(v => action(), null);
            this.InvokePropertyChanged(nameof(this.FileOpenEvent));
        }

        /// <summary>
        /// 「作成」の処理をコマンドに登録する
        /// </summary>
        /// <param name="action">Viewの処理</param>
        public void CreateFileCreateEvent(Action action)
        {
            this.FileCreateEvent = this.CreateCommand(v => action(), null);
            this.InvokePropertyChanged(nameof(this.FileCreateEvent));
        }

        /// <summary>
        /// 「XMLに保存」の処理をコマンドに登録する
        /// </summary>
        /// <param name="action">Viewの処理</param>
        public void CreateSaveXMLEvent(Action action)
        {
            this.SaveXMLEvent = this.CreateCommand(v => action(), null);
            this.InvokePropertyChanged(nameof(this.SaveXMLEvent));
        }

        /// <summary>
        /// 「XMLにすべて保存」の処理をコマンドに登録する
        /// </summary>
        /// <param name="action">Viewの処理</param>
        public void CreateSaveXMLEventAll(Action action)
        {
            this.SaveXMLEventAll = this.CreateCommand(v => action(), null);
            this.InvokePropertyChanged(nameof(this.SaveXMLEventAll));
        }

        /// <summary>
        /// 「XMLから開く」の処理をコマンドに登録する
        /// </summary>
        /// <param name="action">Viewの処理</param>
        public void CreateLoadXMLEvent(Action action)
        {
            this.LoadXMLEvent = this.CreateCommand(v => action(), null);
            this.InvokePropertyChanged(nameof(this.LoadXMLEvent));
        }

        /// <summary>
        /// 「終了」の処理をコマンドに登録する
        /// </summary>
        /// <param name="action">Viewの処理</param>
        public void CreateCloseApplicationEvent(Action action)
        {
            this.CloseApplicationEvent = this.CreateCommand(v => action(), null);
            this.InvokePropertyChanged(nameof(this.CloseApplicationEvent));
        }

        /// <summary>
        /// 変更されたフィールドがあるか
        /// </summary>
        public bool IsExistUpdateProfile
        {
            // The value is recomputed from the singleton on every read, and this class never
            // raises a change for it. Callers must therefore read it when they need it, not rely
            // on a binding refresh.
            get { return CommonDataManager.Instance.InputFormInfo.IsExistUpdateProfile(); }
        }

        /// <summary>
        /// 選択肢のない新規リストボックス・コンボボックスがあるか
        /// </summary>
        public bool HasEmptyListBoxAndComboBox()
        {
            return CommonDataManager.Instance.InputFormInfo.HasEmptyListBoxAndComboBox();
        }

        /// <summary>
        /// 起動時にフォーム定義XML(/finf)が指定されたか
        /// </summary>
        public bool IsStartUpWithXmlPathSpecified()
        {
            // IsNullOrEmpty treats only null and "" as absent. A path of " " (one space) still
            // counts as specified.
            return !string.IsNullOrEmpty(CommonDataManager.Instance.CommandLineInfo.ReadXMLPath);
        }

        /// <summary>
        /// 起動時にモバイルレイアウトXML(/mfinf)が指定されたか
        /// </summary>
        public bool IsStartUpWithMobileLayoutXmlPathSpecified()
        {
            return !string.IsNullOrEmpty(CommonDataManager.Instance.CommandLineInfo.ReadMobileLayoutXMLPath);
        }

        /// <summary>
        /// PDFを開く
        /// </summary>
        /// <param name="filePath">PDFのパス</param>
        /// <param name="password">パスワード</param>
        /// <returns>開いた結果</returns>
        public PDFOpenResult OpenPDFFilePath(string filePath, string password)
        {
            PDFOpenResult result = PDFFileManager.Instance.Open(filePath, password);
            if (result == PDFOpenResult.Success)
            {
                // The page image is refreshed only on Success. Every other result goes back to the
                // caller untouched, and the view is not redrawn.
                PDFFileManager.Instance.ForceUpdateImageEqualTimesSize();
            }

            return result;
        }

        /// <summary>
        /// 変更されたフィールドだけをXMLに保存する(PDF帳票作成)
        /// </summary>
        /// <param name="filePath">保存先(空の場合は起動時の/finfのパス)</param>
        public SaveXMLSubSetResult SaveXMLSubSet(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                // A null or empty argument falls back to the /finf path. If that is also empty,
                // the empty value goes on to SerializeSubSet unchanged.
                filePath = CommonDataManager.Instance.CommandLineInfo.ReadXMLPath;
            }

            return CommonDataManager.Instance.InputFormInfo.SerializeSubSet(filePath);
        }

        /// <summary>
        /// すべてのフィールドをXMLに保存する
        /// </summary>
        /// <param name="filePath">保存先</param>
        public bool SaveXMLFullSet(string filePath)
        {
            // Unlike SaveXMLSubSet, this has no fallback to the command-line path, so the caller
            // must supply one.
            return CommonDataManager.Instance.InputFormInfo.Serialize(filePath);
        }

        /// <summary>
        /// XMLから読み込む(読み込んだフィールドはすべて変更ありとして扱う)
        /// </summary>
        /// <param name="filePath">XMLのパス</param>
        public bool LoadXML(string filePath)
        {
            return CommonDataManager.Instance.LoadXML(filePath, true);
        }

        /// <summary>
        /// モバイルレイアウトが有効か(プラグインがあるか)
        /// </summary>
        public bool IsEnableMobileLayout()
        {
            // The constructor reads this once to fix IsVisibleMobileLayoutTab, which is get-only,
            // so a later change in the plugin state does not show or hide the tab.
            return CommonDataManager.Instance.HasSkyFormPlugin(CommonConstants.PLUGIN_FORMDESIGNER_MOBILELAYOUT);
        }

        /// <summary>
        /// モバイルレイアウトXMLを保存する
        /// </summary>
        /// <param name="filePath">保存先(空の場合は起動時の/mfinfのパス)</param>
        public bool SaveMobileLayoutXML(string filePath)
        {
            // The plugin check comes before the path fallback. Without the plugin the method
            // returns false and never touches MobileLayoutDataManager or the /mfinf path.
            if (!this.IsEnableMobileLayout())
            {
                return false;
            }

            if (string.IsNullOrEmpty(filePath))
            {
                filePath = CommonDataManager.Instance.CommandLineInfo.ReadMobileLayoutXMLPath;
            }

            return MobileLayoutDataManager.Instance.SaveMobileLayoutXML(filePath);
        }

        #endregion

        #region Home

        /// <summary>
        /// コピー
        /// </summary>
        public ICommand CopyEvent { get; }

        /// <summary>
        /// 複製
        /// </summary>
        public ICommand ReplicationEvent { get; }

        /// <summary>
        /// 左揃え
        /// </summary>
        public ICommand AlignLeftEvent { get; }

        /// <summary>
        /// 左右中央揃え
        /// </summary>
        public ICommand AlignLeftRightCenterEvent { get; }

        /// <summary>
        /// 右揃え
        /// </summary>
        public ICommand AlignRightEvent { get; }

        /// <summary>
        /// 上揃え
        /// </summary>
        public ICommand AlignTopEvent { get; }

        /// <summary>
        /// 上下中央揃え
        /// </summary>
        public ICommand AlignTopBottomCenterEvent { get; }

        /// <summary>
        /// 下揃え
        /// </summary>
        public ICommand AlignBottomEvent { get; }

        /// <summary>
        /// 幅を揃える
        /// </summary>
        public ICommand SizeFitWidthEvent { get; }

        /// <summary>
        /// 高さを揃える
        /// </summary>
        public ICommand SizeFitHeightEvent { get; }

        /// <summary>
        /// 幅と高さを揃える
        /// </summary>
        public ICommand SizeFitWidthHeightEvent { get; }

        /// <summary>
        /// コントロールツリー(フィールドパネル)を表示するか
        /// </summary>
        public bool IsCheckedControlTree
        {
            get { return CommonDataManager.Instance.ViewConnector.IsCheckedControlTree; }
            // There is no local field; the value lives in ViewConnector. The change notification
            // the ribbon sees is the one forwarded by ViewConnectorPropertyChanged.
            set { CommonDataManager.Instance.ViewConnector.IsCheckedControlTree = value; }
        }

        /// <summary>
        /// コントロールツリーの表示の変更をリボンのトグルボタンに通知する
        /// </summary>
        private void ViewConnectorPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The match relies on ViewConnector's property having exactly this name.
            // IsCheckedShowMobilePreview, MobileWidth and MobileHeight are not forwarded, so their
            // ribbon bindings get no change events from this class.
            if (e.PropertyName == nameof(this.IsCheckedControlTree))
            {
                this.InvokePropertyChanged(e.PropertyName);
            }
        }

        #endregion

        #region Font

        /// <summary>
        /// フォント名一覧
        /// </summary>
        public ObservableCollection<string> FontNames
        {
            // This returns the shared collection itself, so the font box follows any adds or
            // removes made to FontInfo.FontNames elsewhere.
            get { return CommonDataManager.Instance.FontInfo.FontNames; }
        }

        /// <summary>
        /// フォント色ドロップダウンで選ばれた色
        /// </summary>
        public Color? FontColor
        {
            get { return this._FontColor; }
            set { this.SetProperty(ref this._FontColor, value); }
        }

        /// <summary>
        /// 選択中コントロールのフォント名を更新する
        /// </summary>
        /// <param name="fontName">フォント名</param>
        public void UpdateSelectedControlsFontNames(string fontName)
        {
            // The name is remembered as the current font only when the update reports true. The
            // second argument is true here but false in UpdateSelectedControlsFontColors.
            if (CommonDataManager.Instance.UpdateSelectedControlsFont(font => font.FontName = fontName, true))
            {
                CommonDataManager.Instance.BaseControlXMLSettings.CurrentFontName = fontName;
            }
        }

        /// <summary>
        /// 選択中コントロールのフォントサイズを更新する
        /// </summary>
        /// <param name="fontSize">フォントサイズ</param>
        /// <param name="selectedItemLabelText">更新後(不正な値の場合は元)のフォントサイズ</param>
        /// <returns>true:更新した、false:不正な値</returns>
        public bool UpdateSelectedControlsFontSizes(string fontSize, out string selectedItemLabelText)
        {
            bool result = CommonDataManager.Instance.UpdateSelectedControlsFontSizes(fontSize);
            // This must run after the update call on the line above, because it reads whatever
            // CurrentFontSize that call left behind. The ribbon shows that text back in the size
            // box.
            selectedItemLabelText = CommonDataManager.Instance.BaseControlXMLSettings.CurrentFontSize;
            return result;
        }

        /// <summary>
        /// フォント色ドロップダウンで選ばれた色を選択中コントロールに反映する
        /// </summary>
        public void UpdateSelectedControlsFontColors()
        {
            // Null means no color has been picked since the last apply, so closing the dropdown
            // without a choice changes nothing.
            if (!this.FontColor.HasValue)
            {
                return;
            }

            // The color is copied to a local so the lambda does not depend on FontColor, which is
            // cleared two lines later.
            Color color = this.FontColor.Value;
            CommonDataManager.Instance.UpdateSelectedControlsFont(font => font.FontColor = color, false);
            // Clearing the field makes the next call a no-op unless a new color is picked in the
            // meantime.
            this.FontColor = null;
        }

        #endregion

        #region Display

        /// <summary>
        /// 全ページ表示
        /// </summary>
        public ICommand FitFullPageSizeEvent { get; }

        /// <summary>
        /// 現在の表示倍率(%書式)
        /// </summary>
        public string CurrentMagnification
        {
            get { return this._CurrentMagnification; }
            set { this.SetProperty(ref this._CurrentMagnification, value); }
        }

        /// <summary>
        /// マウスホイールで表示倍率を変更する処理を登録する
        /// </summary>
        /// <param name="action">処理(true:拡大、false:縮小)</param>
        public void RegistUpdateMagnificationFromMouseWheelEvent(Action<bool> action)
        {
            CommonDataManager.Instance.ViewConnector.RegistUpdateMagnificationFromMouseWheelEvent(action);
        }

        /// <summary>
        /// PDFの表示倍率が変わった際に表示を更新する
        /// </summary>
        private void PDFFileManagerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // This is a literal string, not nameof, so it must match exactly the name
            // PDFFileManager raises. If the two differ, the zoom text silently stops updating.
            if (e.PropertyName == "CurrentMagnification")
            {
                this.CurrentMagnification = UnitConversionUtils.Magnification2Percentage(PDFFileManager.Instance.CurrentMagnification);
            }
        }

        #endregion

        #region Mobile layout

        /// <summary>
        /// モバイルレイアウトタブの表示
        /// </summary>
        public Visibility IsVisibleMobileLayoutTab { get; }

        /// <summary>
        /// モバイルプレビューを表示するか
        /// </summary>
        public bool IsCheckedShowMobilePreview
        {
            // Like the width and height below, this passes straight through to ViewConnector
            // without raising a change here.
            get { return CommonDataManager.Instance.ViewConnector.IsCheckedShowMobilePreview; }
            set { CommonDataManager.Instance.ViewConnector.IsCheckedShowMobilePreview = value; }
        }

        /// <summary>
        /// モバイルのデザイン幅(cm)
        /// </summary>
        public double MobileWidth
        {
            get { return CommonDataManager.Instance.ViewConnector.MobileWidth; }
            set { CommonDataManager.Instance.ViewConnector.MobileWidth = value; }
        }

        /// <summary>
        /// モバイルのデザイン高さ(cm)
        /// </summary>
        public double MobileHeight
        {
            get { return CommonDataManager.Instance.ViewConnector.MobileHeight; }
            set { CommonDataManager.Instance.ViewConnector.MobileHeight = value; }
        }

        #endregion
    }
}
