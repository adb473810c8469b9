/*
 * Models a page-jump button action whose XML carries target, page, zoom and window mode, each
 * gated by its own Specified flag. The page the user types lives in PageString, which is never
 * serialized. UpdatePageString validates that text against a page count and copies it into Page,
 * and LoadedInitialize copies Page back after reading XML. NewWindow is flagged for output only
 * for GoToR, judged from the stored ButtonActionType or from a type passed in.
 */
using System;
using System.Xml.Serialization;
using CYBETO.FormDesigner.Properties;
using static CYBETO.FormDesigner.Common.Const.CommonConstXML;

namespace CYBETO.FormDesigner.Model.InputFormProfiles.PushButton
{
    /// <summary>
    /// ページ移動のアクション(GoTo:この文書のページ、GoToR:別のPDFのページ)
    /// </summary>
    [Serializable]
    public class GoToAction : PushActionBase
    {
        #region インスタンス変数

        /// <summary>
        /// 移動先(GoTo:"0"、GoToR:PDFファイルのパス)
        /// </summary>
        private string _Target;

        /// <summary>
        /// 移動先ページ
        /// </summary>
        private int _Page;

        /// <summary>
        /// 移動先ページ(画面入力値)
        /// </summary>
        private string _PageString;

        /// <summary>
        /// 移動先の表示倍率
        /// </summary>
        private Zoom _Zoom;

        /// <summary>
        /// 移動先の表示ウインドウ
        /// </summary>
        private NewWindow _NewWindow;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public GoToAction()
        {
            // Defaults go straight into the fields and bypass the setters, so every Specified flag
            // stays false until a setter or ChangeAllSpecified raises it. PageString starts in
            // step with Page.
            _Target = "0";
            _Page = 1;
            _PageString = "1";
            _Zoom = Zoom.FitWidth;
            _NewWindow = NewWindow.CurrentWindow;
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// 'Target'を出力するかどうか
        /// </summary>
        [XmlIgnore]
        public bool TargetSpecified { get; set; }

        /// <summary>
        /// 'Page'を出力するかどうか
        /// </summary>
        [XmlIgnore]
        public bool PageSpecified { get; set; }

        /// <summary>
        /// 'Zoom'を出力するかどうか
        /// </summary>
        [XmlIgnore]
        public bool ZoomSpecified { get; set; }

        /// <summary>
        /// 'NewWindow'を出力するかどうか
        /// </summary>
        [XmlIgnore]
        public bool NewWindowSpecified { get; set; }

        /// <summary>
        /// 移動先(GoTo:"0"、GoToR:PDFファイルのパス)
        /// </summary>
        [XmlElement("Target")]
        public string Target
        {
            get { return _Target; }
            set { TargetSpecified |= SetProperty(ref _Target, value); }
        }

        /// <summary>
        /// 移動先ページ
        /// </summary>
        [XmlElement("Page")]
        public int Page
        {
            get { return _Page; }
            set { PageSpecified |= SetProperty(ref _Page, value); }
        }

        /// <summary>
        /// 移動先ページ(画面入力値。UpdatePageStringでPageに反映する)
        /// </summary>
        [XmlIgnore]
        public string PageString
        {
            get { return _PageString; }
            // There is no Specified flag to raise here; only UpdatePageString turns this text into
            // Page.
            set { SetProperty(ref _PageString, value); }
        }

        /// <summary>
        /// 移動先の表示倍率
        /// </summary>
        [XmlElement("Zoom")]
        public Zoom Zoom
        {
            get { return _Zoom; }
            set { ZoomSpecified |= SetProperty(ref _Zoom, value); }
        }

        /// <summary>
        /// 移動先の表示ウインドウ(GoToRのみ)
        /// </summary>
        [XmlElement("NewWindow")]
        public NewWindow NewWindow
        {
            get { return _NewWindow; }
            set { NewWindowSpecified |= SetProperty(ref _NewWindow, value); }
        }

        #endregion

        #region メソッド

        /// <summary>
        /// 画面入力値のページを検証してPageに反映する
        /// </summary>
        /// <param name="maxPageNum">移動先PDFのページ数</param>
        public void UpdatePageString(int maxPageNum)
        {
            // The old PageString error is cleared first, so corrected input no longer shows it.
            // Text that does not parse, or parses outside 1..maxPageNum, records an error and
            // leaves Page untouched. With maxPageNum 10, "12" fails and Page keeps its old value,
            // while "05" parses to 5 and is stored. A maxPageNum below 1 rejects every input.
            ClearError(nameof(PageString));
            int page;
            if (!int.TryParse(PageString, out page) || page < 1 || page > maxPageNum)
            {
                AddError(Resources.errorMsgInvalidPageNum, nameof(PageString));
                return;
            }
            Page = page;
        }

        /// <summary>
        /// 全てのSpecifiedの設定
        /// </summary>
        /// <param name="changedFlag">設定するフラグ</param>
        public override void ChangeAllSpecified(bool changedFlag)
        {
            base.ChangeAllSpecified(changedFlag);
            TargetSpecified = changedFlag;
            PageSpecified = changedFlag;
            ZoomSpecified = changedFlag;
            // NewWindow depends on the current ButtonActionType, so a GoTo action never flags it,
            // even when changedFlag is true.
            NewWindowSpecified = changedFlag && ButtonActionType == ButtonActionTypes.GoToR;
        }

        /// <summary>
        /// アクションの種類に応じたSpecifiedの設定(NewWindowはGoToRのみ)
        /// </summary>
        /// <param name="type">アクションの種類</param>
        public override void SetSpecifiedByActionType(ButtonActionTypes type)
        {
            // The virtual call reaches this class's ChangeAllSpecified, which sets
            // NewWindowSpecified from the stored ButtonActionType. The next line replaces that
            // with the passed type, so the argument wins when the two differ.
            ChangeAllSpecified(true);
            NewWindowSpecified = type == ButtonActionTypes.GoToR;
        }

        /// <summary>
        /// XML読込後の画面用の値の初期化
        /// </summary>
        public override void LoadedInitialize()
        {
            // PageString is XmlIgnore, so after deserialization it still holds the constructor's
            // "1". Copying Page here brings it in line with what was read.
            PageString = Page.ToString();
        }

        /// <summary>
        /// 整合性チェック
        /// </summary>
        /// <returns>正しい場合はtrue</returns>
        public override bool ValidationCheck()
        {
            // Page has only a lower bound here; the upper bound is checked in UpdatePageString.
            return base.ValidationCheck() && Page >= 1 && !string.IsNullOrEmpty(Target);
        }

        #endregion
    }
}
