/*
 * Holds application-wide editing state in a single instance: the view connector, the
 * property-panel settings built on it, font and form data, zoom choices and mode flags. LoadXML
 * deserializes a form and rebuilds its controls with undo recording paused. It then calls
 * ReflectAllControlScall, which syncs the control canvas with the current page's controls and
 * scales their positions. Font changes and deletions act on the selected controls and are grouped
 * into one undo step through the undo manager's accumulation mode. Whether the PDF manager has a
 * document open gates both the canvas refresh and the control count.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CYBETO.FormDesigner.Common.CommandLine;
using CYBETO.FormDesigner.Common.Const;
using CYBETO.FormDesigner.Common.Utils;
using CYBETO.FormDesigner.Model;
using CYBETO.FormDesigner.Model.CommonDataComponents;
using CYBETO.FormDesigner.Model.InputFormProfiles;
using CYBETO.FormDesigner.Model.InputFormProfiles.PushButton;
using CYBETO.FormDesigner.Properties;
using CYBETO.FormDesigner.Sources.Common.Interface;
using CYBETO.FormDesigner.ViewModel.Manager.UndoRedo;

namespace CYBETO.FormDesigner.ViewModel.Manager
{
    /// <summary>
    /// アプリケーション全体で共有するデータの管理クラス(入力様式、画面との連携、コマンドライン、表示倍率など)
    /// </summary>
    public sealed partial class CommonDataManager : NotificationPropertyBase
    {
        #region シングルトン

        /// <summary>
        /// 単一インスタンス
        /// </summary>
        private static readonly CommonDataManager _Instance = new CommonDataManager();

        /// <summary>
        /// 単一インスタンスを取得する
        /// </summary>
        public static CommonDataManager Instance
        {
            // The instance is created by the static field initializer, so every caller shares the
            // same state.
            get { return _Instance; }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        private CommonDataManager()
        {
            // ViewConnector has to be created first, because BaseControlXMLSettings is constructed
            // with it on the next line.
            ViewConnector = new ViewConnector();
            BaseControlXMLSettings = new BaseControlXMLSettings(ViewConnector);
            FontInfo = new FontInfo();
            InputFormInfo = new InputFormInfo();
            // Each fixed ratio is turned into text by appending the percent unit resource, for
            // example 125 becomes "125" followed by that unit.
            ZoomRatio = new ObservableCollection<string>(
                new[] { 25, 50, 75, 100, 125, 150, 200, 300 }.Select(x => x + Resources.unitPercent));
            // The whole-display option is appended after the eight fixed ratios, so it is always
            // the last choice.
            ZoomRatio.Add(Resources.PropertyOptionZoomEntireDisplay);
        }

        #endregion

        #region 共有データ

        /// <summary>
        /// 画面間の連携情報
        /// </summary>
        public ViewConnector ViewConnector { get; private set; }

        /// <summary>
        /// 選択中のコントロールの設定情報(プロパティ画面が表示するXML)
        /// </summary>
        public BaseControlXMLSettings BaseControlXMLSettings { get; private set; }

        /// <summary>
        /// フォント情報(フォント名、フォントサイズの一覧)
        /// </summary>
        public FontInfo FontInfo { get; private set; }

        /// <summary>
        /// 入力様式の情報(ページごとのXMLとコントロール)
        /// </summary>
        public InputFormInfo InputFormInfo { get; private set; }

        /// <summary>
        /// 起動時のコマンドライン引数(Appの起動時に設定する)
        /// </summary>
        public CommandLineInfo CommandLineInfo { get; set; }

        /// <summary>
        /// 表示倍率の選択肢
        /// </summary>
        public ObservableCollection<string> ZoomRatio { get; private set; }

        /// <summary>
        /// 現在のページのコントロール数
        /// </summary>
        public int CurrentPageControlsNum
        {
            // Returns 0 while no PDF is open, so the count never reads page controls without a
            // document.
            get { return PDFFileManager.Instance.IsOpen ? InputFormInfo.GetCountCurrentPageControls() : 0; }
        }

        #endregion

        #region 状態フラグ

        /// <summary>
        /// 数値入力の範囲が変わったことの通知用フラグ
        /// </summary>
        private bool _IsChangeInNumricUpDownValueRange;

        /// <summary>
        /// 数値入力の範囲が変わったことの通知用フラグ(設定する度に変更を通知する)
        /// </summary>
        public bool IsChangeInNumricUpDownValueRange
        {
            get { return _IsChangeInNumricUpDownValueRange; }
            set
            {
                // The value is stored without comparing it to the old one, so assigning the same
                // value again still raises PropertyChanged; any set acts as a signal.
                _IsChangeInNumricUpDownValueRange = value;
                InvokePropertyChanged();
            }
        }

        /// <summary>
        /// 全てを新規として保存するかどうか
        /// </summary>
        public bool IsSaveAllAsNew { get; set; }

        /// <summary>
        /// 部分更新のXMLを作成中かどうか(全ページのタブ順を出力する)
        /// </summary>
        public bool IsXMLCreate { get; set; }

        /// <summary>
        /// 通常のUndoを実行中かどうか
        /// </summary>
        public bool IsUndoCommon { get; set; }

        /// <summary>
        /// 通常のRedoを実行中かどうか
        /// </summary>
        public bool IsRedo { get; set; }

        /// <summary>
        /// プッシュボタンのアクションの起動条件(画面で選択中の値)
        /// </summary>
        public string TriggerValue { get; set; }

        #endregion

        #region プラグイン

        /// <summary>
        /// プラグインが配置されているかどうか(実行ファイルのフォルダの、プラグインごとの配置フォルダにファイルがあるか)
        /// </summary>
        /// <param name="pluginName">プラグインのファイル名</param>
        /// <returns>配置されている場合はtrue</returns>
        public bool HasSkyFormPlugin(string pluginName)
        {
            string directory;
            string exePath;
            // Returns false when the plugin name has no entry in the folder dictionary or the
            // executable's folder cannot be resolved. Otherwise it checks for the file at exe
            // folder, then plugin folder, then plugin name.
            if (!CommonConstants.PluginDirectoryDictionary.TryGetValue(pluginName, out directory)
                || !PathUtils.ExeDirPath(out exePath))
            {
                return false;
            }
            return File.Exists(Path.Combine(exePath, directory, pluginName));
        }

        #endregion

        #region 入力様式XML

        /// <summary>
        /// 入力様式XMLを読み込み、コントロールを作成して現在のページのコントロールを表示する
        /// </summary>
        /// <param name="path">入力様式XMLのパス</param>
        /// <param name="isAllDataUpdated">読み込んだ全ての属性を更新済みとして扱うかどうか</param>
        /// <returns>読込に成功した場合はtrue</returns>
        public bool LoadXML(string path, bool isAllDataUpdated)
        {
            ObservableCollection<InputFormPageInfo> pageInfos = InputFormInfo.Deserialize(path);
            // A null result means the file could not be deserialized; the current form, its
            // selection and the undo history are then left untouched.
            if (pageInfos == null)
            {
                return false;
            }

            // The selection is cleared before the pages are replaced so that it cannot refer to
            // controls of the previous form.
            ClearSelectedControls();
            bool result;
            // Pausing keeps the rebuild from recording undo entries. The finally block resumes
            // recording and clears the history even if reflection throws, so undo can never step
            // back into the form from before the load.
            UndoRedoManager.Instance.Pause();
            try
            {
                result = InputFormInfo.ReflectPageInfosWithCreateControl(pageInfos, isAllDataUpdated);

                // グループ以外は作成時に変更の監視が登録されないため、ここで登録する
                foreach (var xml in InputFormInfo.PageInfos.SelectMany(x => x.XMLProfilesInDisplay).Where(x => !x.IsEnableGroup))
                {
                    // Passes the same isAllDataUpdated flag that was used for the page reflection,
                    // so the reset info matches how the attributes were loaded.
                    xml.LoadedResetInfo(isAllDataUpdated);
                }
            }
            finally
            {
                UndoRedoManager.Instance.Resume();
                UndoRedoManager.Instance.Clear();
            }

            // Runs after recording is resumed, using the PDF's current magnification, so the
            // loaded controls appear on the canvas at the displayed zoom.
            ReflectAllControlScall(PDFFileManager.Instance.GetMagnification());
            return result;
        }

        #endregion

        #region 表示

        /// <summary>
        /// 現在のページのコントロールをコントロールキャンバスに表示し、指定の倍率に合わせる
        /// </summary>
        /// <param name="magnification">表示倍率</param>
        public void ReflectAllControlScall(float magnification)
        {
            // Without a canvas or an open PDF, the canvas is left as it is and no count change is
            // announced.
            if (ControlCanvas == null || !PDFFileManager.Instance.IsOpen)
            {
                return;
            }

            // Null entries are dropped. The list is materialized so the Contains checks below do
            // not re-run the query.
            var pageControls = InputFormInfo.GetCurrentPageControls().Where(x => x != null).ToList();
            // Canvas children that are not controls of the current page, for example those of the
            // previously shown page, are removed.
            var otherControls = GetCanvasControls().Where(x => !pageControls.Contains(x)).ToList();
            if (otherControls.Count > 0)
            {
                // The selection is cleared only when something is about to be removed, because
                // those controls could be among the selected ones.
                ClearSelectedControls();
            }
            foreach (var control in otherControls)
            {
                ControlCanvas.Children.Remove(control);
            }
            foreach (var control in pageControls)
            {
                // The Contains check avoids adding a control twice, which WPF rejects for an
                // element that already has a parent.
                if (!ControlCanvas.Children.Contains(control))
                {
                    ControlCanvas.Children.Add(control);
                }
                ReflectControlScall(control, magnification);
            }
            // CurrentPageControlsNum is computed and has no setter, so its change has to be
            // announced explicitly here.
            InvokePropertyChanged(nameof(CurrentPageControlsNum));
        }

        /// <summary>
        /// コントロールの位置と大きさを指定の倍率に合わせる
        /// </summary>
        /// <param name="control">コントロール</param>
        /// <param name="magnification">表示倍率</param>
        public void ReflectControlScall(FrameworkElement control, float magnification)
        {
            // Controls whose DataContext is not an XMLCommonProfile are left where they are.
            var xml = control?.DataContext as XMLCommonProfile;
            if (xml == null)
            {
                return;
            }

            // The magnification is set on Position and, if the profile also implements Iposition,
            // on that too, before GetPixelSX and GetPixelSY read it.
            xml.Position.Magnification = magnification;
            var position = xml as Iposition;
            if (position != null)
            {
                position.Magnification = magnification;
            }
            // Only Left and Top are set here, from the profile's pixel coordinates at the new
            // magnification.
            Canvas.SetLeft(control, xml.GetPixelSX());
            Canvas.SetTop(control, xml.GetPixelSY());
        }

        /// <summary>
        /// 選択中のコントロールを削除する(Undo/Redo可能)
        /// </summary>
        public void DeleteSelectedControls()
        {
            // A snapshot is taken because ClearSelectedControls runs next; the loop then still has
            // every control that was selected.
            var controls = ReadOnlySelectedControls.ToList();
            if (controls.Count == 0)
            {
                return;
            }

            ClearSelectedControls();
            // All removals are pushed between Start and EndAccumulationMode, so they form one undo
            // step. Each command pairs PlaceControlOnCanvas (with false) and
            // RemoveControlFromCanvas for its control.
            UndoRedoManager.Instance.StartAccumulationMode();
            foreach (var control in controls)
            {
                RemoveControlFromCanvas(control);
                UndoRedoManager.Instance.Push(new UndoRedoCustomCommand((c) => PlaceControlOnCanvas(c, false), RemoveControlFromCanvas, control));
            }
            UndoRedoManager.Instance.EndAccumulationMode();
        }

        /// <summary>
        /// 選択中のコントロールのフォントサイズを変更する
        /// </summary>
        /// <param name="fontSize">フォントサイズ(「自動」の表示文字列または数値)</param>
        /// <returns>変更できた場合はtrue、不正なフォントサイズの場合はfalse</returns>
        public bool UpdateSelectedControlsFontSizes(string fontSize)
        {
            // A null or invalid size returns false before any undo step is opened or any font is
            // touched.
            if (fontSize == null || !FontInfo.IsEnableFontSize(fontSize))
            {
                return false;
            }

            // isFontName is false, so check boxes and radio buttons are included even though their
            // font names cannot change.
            UpdateSelectedControlsFont(font => font.FontSizeConverter = fontSize, false);
            // Copies the size as now stored on the property panel's base control into
            // CurrentFontSize, so the panel shows the converted value rather than the raw input.
            BaseControlXMLSettings.CurrentFontSize = BaseControlXMLSettings.BaseControlXML.Font.FontSizeConverter;
            return true;
        }

        /// <summary>
        /// 選択中コントロールのフォントを1回のアンドゥ単位で更新する(ラジオボタンはグループのフォント)
        /// </summary>
        /// <param name="update">フォントの更新処理</param>
        /// <param name="isFontName">フォント名の更新か(チェックボックス・ラジオボタンはフォント名を変更できない)</param>
        /// <returns>更新したコントロールがあるか</returns>
        public bool UpdateSelectedControlsFont(Action<Model.InputFormProfiles.Common.Font> update, bool isFontName)
        {
            bool isUpdated = false;

            // Every font change made in the loop is collected into one undo step.
            UndoRedoManager.Instance.StartAccumulationMode();
            foreach (FrameworkElement control in ReadOnlySelectedControls)
            {
                XMLCommonProfile profile = control.DataContext as XMLCommonProfile;
                // A radio choice has no font of its own here; its group's profile is used instead.
                // Several choices of one group therefore update the same font.
                if (profile is XMLRadioChoice)
                {
                    profile = InputFormInfo.GetParentProfileFromChild(profile);
                }

                // A choice whose group is not found is skipped, as is a control whose font name is
                // locked when a font name is being changed.
                if (profile == null || (isFontName && !profile.IsChangeableFontName))
                {
                    continue;
                }

                update(profile.Font);
                isUpdated = true;
            }
            UndoRedoManager.Instance.EndAccumulationMode();

            // Returns false when the selection is empty or every selected control was skipped.
            return isUpdated;
        }

        /// <summary>
        /// 必須の変更をラジオボタンのグループの全ての選択肢の背景色(必須:ピンク)に反映する
        /// </summary>
        /// <param name="isRequired">必須かどうか</param>
        /// <param name="profile">ラジオボタンのグループ(ラジオボタン以外はnull)</param>
        public void ControlPropertyChanged(bool isRequired, XMLRadioButtonProfile profile)
        {
            List<FrameworkElement> controls = null;
            var pageInfo = InputFormInfo.PageInfos.FirstOrDefault(x => x.Page == profile?.Position.Page);
            // Looks up the group's page, then the controls drawn for the group; if either is
            // missing nothing is recolored.
            if (pageInfo == null || !pageInfo.XMLControlPairInDiaplay.TryGetValue(profile, out controls))
            {
                return;
            }

            // Only controls that are a Viewbox wrapping a Border are recolored.
            foreach (var border in controls.OfType<Viewbox>().Select(x => x.Child).OfType<Border>())
            {
                // The existing alpha is kept and only RGB changes; for example, alpha 128 with
                // isRequired gives (128, 255, 153, 153), and without it (128, 255, 255, 255).
                byte alpha = ((Color)border.Background.GetValue(SolidColorBrush.ColorProperty)).A;
                border.Background = new SolidColorBrush(isRequired
                    ? Color.FromArgb(alpha, 255, 153, 153)
                    : Color.FromArgb(alpha, Colors.White.R, Colors.White.G, Colors.White.B));
            }
        }

        /// <summary>
        /// 読み取り専用の変更を選択中のチェックボックスに反映する(読み取り専用の間はチェックを操作できない)
        /// </summary>
        /// <param name="isReadOnly">読み取り専用かどうか</param>
        public void CheckBoxReadOnlyChanged(bool isReadOnly)
        {
            foreach (var control in ReadOnlySelectedControls.Where(x => x.DataContext is XMLCheckBoxProfile))
            {
                // Only a Viewbox, then a Border, then a CheckBox is recognized; any other layout
                // is skipped.
                var checkBox = ((control as Viewbox)?.Child as Border)?.Child as CheckBox;
                if (checkBox != null)
                {
                    // Disabling the check box blocks clicks in the preview while read-only is set.
                    checkBox.IsEnabled = !isReadOnly;
                }
            }
        }

        /// <summary>
        /// プッシュボタンでは必須を設定できないようにする
        /// </summary>
        public void SetPushButtonsRequiredEnabled()
        {
            // Both the property panel's control and its parent are checked; a null slot is
            // skipped.
            foreach (var xml in new[] { BaseControlXMLSettings.BaseControlXML, BaseControlXMLSettings.BaseControlXMLParent })
            {
                if (xml != null)
                {
                    xml.IsRequiredEnabled = !(xml is XMLPushButtonProfile);
                }
            }
        }

        /// <summary>
        /// 選択肢の変更をメニューに通知する
        /// </summary>
        public void SendUpdateNotificationGenerateMenu()
        {
            // Toggling changes the value on every call, so listeners always see a change; the
            // value itself carries no meaning.
            ViewConnector.UpdateNotificationGenerateMenu = !ViewConnector.UpdateNotificationGenerateMenu;
        }

        #endregion

        #region 入力値の検証と反映

        /// <summary>
        /// 同じグループに同じ値の選択肢があるかどうか
        /// </summary>
        /// <param name="value">値</param>
        /// <param name="choice">値を変更する選択肢</param>
        /// <returns>同じ値がある場合はtrue</returns>
        public bool IsSameRadioValueExists(string value, XMLRadioChoice choice)
        {
            // Returns false when the choice has no radio group parent.
            var parent = InputFormInfo.GetParentProfileFromChild(choice) as XMLRadioButtonProfile;
            return parent != null && parent.IsSameValueInGruop(value, choice);
        }

        /// <summary>
        /// プッシュボタンのアクションを置き換える(アクションがなければ追加する)。起動条件は画面で選択中の値にする
        /// </summary>
        /// <param name="profile">プッシュボタンのプロファイル</param>
        /// <param name="action">新しいアクション</param>
        public void ReplaceBaseControlPushXML(XMLPushButtonProfile profile, PushActionBase action)
        {
            if (profile == null || action == null)
            {
                return;
            }

            // A null or empty TriggerValue keeps the trigger already on the new action.
            if (!string.IsNullOrEmpty(TriggerValue))
            {
                action.Trigger = TriggerValue;
            }
            // Only the first action is replaced; for example, with three actions index 0 is
            // swapped and the count stays three.
            if (profile.Actions.Count > 0)
            {
                profile.Actions[0] = action;
            }
            else
            {
                profile.Actions.Add(action);
            }
        }

        #endregion
    }
}
