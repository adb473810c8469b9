namespace CYBETO.FormDesigner.Properties {
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("CYBETO.FormDesigner.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての検索リソースの現在のスレッドの CurrentUICulture
        ///   プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string AllowSpaceInput {
            get {
                return ResourceManager.GetString("AllowSpaceInput", resourceCulture);
            }
        }
        
        public static string AppCloceMessageBoxNoButtonText {
            get {
                return ResourceManager.GetString("AppCloceMessageBoxNoButtonText", resourceCulture);
            }
        }
        
        public static string AppCloceMessageBoxYesButtonText {
            get {
                return ResourceManager.GetString("AppCloceMessageBoxYesButtonText", resourceCulture);
            }
        }
        
        public static string BaseGroupName {
            get {
                return ResourceManager.GetString("BaseGroupName", resourceCulture);
            }
        }
        
        public static string BaseTextName {
            get {
                return ResourceManager.GetString("BaseTextName", resourceCulture);
            }
        }
        
        public static string CancelButton {
            get {
                return ResourceManager.GetString("CancelButton", resourceCulture);
            }
        }
        
        public static string checkBoxDefalutValue {
            get {
                return ResourceManager.GetString("checkBoxDefalutValue", resourceCulture);
            }
        }
        
        public static string confirmMsgCaption {
            get {
                return ResourceManager.GetString("confirmMsgCaption", resourceCulture);
            }
        }
        
        public static string confirmMsgClearUndoRedo {
            get {
                return ResourceManager.GetString("confirmMsgClearUndoRedo", resourceCulture);
            }
        }
        
        public static string confirmMsgCreatePDFForm {
            get {
                return ResourceManager.GetString("confirmMsgCreatePDFForm", resourceCulture);
            }
        }
        
        public static string confirmMsgDestroyEditFormAndClose {
            get {
                return ResourceManager.GetString("confirmMsgDestroyEditFormAndClose", resourceCulture);
            }
        }
        
        public static string confirmMsgDestroyMobileLayout {
            get {
                return ResourceManager.GetString("confirmMsgDestroyMobileLayout", resourceCulture);
            }
        }
        
        public static string confirmMsgSaveMobileLayout {
            get {
                return ResourceManager.GetString("confirmMsgSaveMobileLayout", resourceCulture);
            }
        }
        
        public static string controlAreaTitle {
            get {
                return ResourceManager.GetString("controlAreaTitle", resourceCulture);
            }
        }
        
        public static string controlClose {
            get {
                return ResourceManager.GetString("controlClose", resourceCulture);
            }
        }
        
        public static string controlContextAdd {
            get {
                return ResourceManager.GetString("controlContextAdd", resourceCulture);
            }
        }
        
        public static string controlContextAddCheckbox {
            get {
                return ResourceManager.GetString("controlContextAddCheckbox", resourceCulture);
            }
        }
        
        public static string controlContextAddCombobox {
            get {
                return ResourceManager.GetString("controlContextAddCombobox", resourceCulture);
            }
        }
        
        public static string controlContextAddListbox {
            get {
                return ResourceManager.GetString("controlContextAddListbox", resourceCulture);
            }
        }
        
        public static string controlContextAddPushbutton {
            get {
                return ResourceManager.GetString("controlContextAddPushbutton", resourceCulture);
            }
        }
        
        public static string controlContextAddRadiobutton {
            get {
                return ResourceManager.GetString("controlContextAddRadiobutton", resourceCulture);
            }
        }
        
        public static string controlContextAddTextfield {
            get {
                return ResourceManager.GetString("controlContextAddTextfield", resourceCulture);
            }
        }
        
        public static string controlContextAlign {
            get {
                return ResourceManager.GetString("controlContextAlign", resourceCulture);
            }
        }
        
        public static string controlContextAlignBottom {
            get {
                return ResourceManager.GetString("controlContextAlignBottom", resourceCulture);
            }
        }
        
        public static string controlContextAlignLeft {
            get {
                return ResourceManager.GetString("controlContextAlignLeft", resourceCulture);
            }
        }
        
        public static string controlContextAlignLeftRightCenter {
            get {
                return ResourceManager.GetString("controlContextAlignLeftRightCenter", resourceCulture);
            }
        }
        
        public static string controlContextAlignRight {
            get {
                return ResourceManager.GetString("controlContextAlignRight", resourceCulture);
            }
        }
        
        public static string controlContextAlignTop {
            get {
                return ResourceManager.GetString("controlContextAlignTop", resourceCulture);
            }
        }
        
        public static string controlContextAlignTopBottomCenter {
            get {
                return ResourceManager.GetString("controlContextAlignTopBottomCenter", resourceCulture);
            }
        }
        
        public static string controlContextChangeName {
            get {
                return ResourceManager.GetString("controlContextChangeName", resourceCulture);
            }
        }
        
        public static string controlContextChangeShow {
            get {
                return ResourceManager.GetString("controlContextChangeShow", resourceCulture);
            }
        }
        
        public static string controlContextCopy {
            get {
                return ResourceManager.GetString("controlContextCopy", resourceCulture);
            }
        }
        
        public static string controlContextCut {
            get {
                return ResourceManager.GetString("controlContextCut", resourceCulture);
            }
        }
        
        public static string controlContextDelete {
            get {
                return ResourceManager.GetString("controlContextDelete", resourceCulture);
            }
        }
        
        public static string controlContextFit {
            get {
                return ResourceManager.GetString("controlContextFit", resourceCulture);
            }
        }
        
        public static string controlContextFitHeight {
            get {
                return ResourceManager.GetString("controlContextFitHeight", resourceCulture);
            }
        }
        
        public static string controlContextFitWidth {
            get {
                return ResourceManager.GetString("controlContextFitWidth", resourceCulture);
            }
        }
        
        public static string controlContextFitWidthHeight {
            get {
                return ResourceManager.GetString("controlContextFitWidthHeight", resourceCulture);
            }
        }
        
        public static string controlContextMust {
            get {
                return ResourceManager.GetString("controlContextMust", resourceCulture);
            }
        }
        
        public static string controlContextPaste {
            get {
                return ResourceManager.GetString("controlContextPaste", resourceCulture);
            }
        }
        
        public static string controlContextProperty {
            get {
                return ResourceManager.GetString("controlContextProperty", resourceCulture);
            }
        }
        
        public static string controlContextReadOnly {
            get {
                return ResourceManager.GetString("controlContextReadOnly", resourceCulture);
            }
        }
        
        public static string controlContextSelectAll {
            get {
                return ResourceManager.GetString("controlContextSelectAll", resourceCulture);
            }
        }
        
        public static string controlContextTabOrder {
            get {
                return ResourceManager.GetString("controlContextTabOrder", resourceCulture);
            }
        }
        
        public static string controlContextTabOrderDisplay {
            get {
                return ResourceManager.GetString("controlContextTabOrderDisplay", resourceCulture);
            }
        }
        
        public static string controlContextTabOrderHorizontal {
            get {
                return ResourceManager.GetString("controlContextTabOrderHorizontal", resourceCulture);
            }
        }
        
        public static string controlContextTabOrderVertical {
            get {
                return ResourceManager.GetString("controlContextTabOrderVertical", resourceCulture);
            }
        }
        
        public static string controlPage {
            get {
                return ResourceManager.GetString("controlPage", resourceCulture);
            }
        }
        
        public static string DefaultFontName {
            get {
                return ResourceManager.GetString("DefaultFontName", resourceCulture);
            }
        }
        
        public static string donotShowMessageNextTime {
            get {
                return ResourceManager.GetString("donotShowMessageNextTime", resourceCulture);
            }
        }
        
        public static string errorMsgCanNotRegistEmpty {
            get {
                return ResourceManager.GetString("errorMsgCanNotRegistEmpty", resourceCulture);
            }
        }
        
        public static string errorMsgCaption {
            get {
                return ResourceManager.GetString("errorMsgCaption", resourceCulture);
            }
        }
        
        public static string errorMsgCouldNotCreateXMLFile {
            get {
                return ResourceManager.GetString("errorMsgCouldNotCreateXMLFile", resourceCulture);
            }
        }
        
        public static string errorMsgCouldNotLoadMobileLayoutXMLFile {
            get {
                return ResourceManager.GetString("errorMsgCouldNotLoadMobileLayoutXMLFile", resourceCulture);
            }
        }
        
        public static string errorMsgCouldNotOpenPDFFile {
            get {
                return ResourceManager.GetString("errorMsgCouldNotOpenPDFFile", resourceCulture);
            }
        }
        
        public static string errorMsgCouldNotOpenXMLFile {
            get {
                return ResourceManager.GetString("errorMsgCouldNotOpenXMLFile", resourceCulture);
            }
        }
        
        public static string errorMsgDoublebyteAlphanumericCharacters {
            get {
                return ResourceManager.GetString("errorMsgDoublebyteAlphanumericCharacters", resourceCulture);
            }
        }
        
        public static string errorMsgExistSameControlName {
            get {
                return ResourceManager.GetString("errorMsgExistSameControlName", resourceCulture);
            }
        }
        
        public static string errorMsgExistSameItemName {
            get {
                return ResourceManager.GetString("errorMsgExistSameItemName", resourceCulture);
            }
        }
        
        public static string errorMsgExistSameItemNameEdit {
            get {
                return ResourceManager.GetString("errorMsgExistSameItemNameEdit", resourceCulture);
            }
        }
        
        public static string errorMsgExistSameValue {
            get {
                return ResourceManager.GetString("errorMsgExistSameValue", resourceCulture);
            }
        }
        
        public static string errorMsgFirstCharacterIsNumberOrUnderscore {
            get {
                return ResourceManager.GetString("errorMsgFirstCharacterIsNumberOrUnderscore", resourceCulture);
            }
        }
        
        public static string errorMsgGroupDepthLimit {
            get {
                return ResourceManager.GetString("errorMsgGroupDepthLimit", resourceCulture);
            }
        }
        
        public static string errorMsgHankakuKatakana {
            get {
                return ResourceManager.GetString("errorMsgHankakuKatakana", resourceCulture);
            }
        }
        
        public static string errorMsgInvalidFontSize {
            get {
                return ResourceManager.GetString("errorMsgInvalidFontSize", resourceCulture);
            }
        }
        
        public static string errorMsgInvalidMagnification {
            get {
                return ResourceManager.GetString("errorMsgInvalidMagnification", resourceCulture);
            }
        }
        
        public static string errorMsgInvalidPageNum {
            get {
                return ResourceManager.GetString("errorMsgInvalidPageNum", resourceCulture);
            }
        }
        
        public static string errorMsgInvalidURL {
            get {
                return ResourceManager.GetString("errorMsgInvalidURL", resourceCulture);
            }
        }
        
        public static string errorMsgLastChoicesDeleting {
            get {
                return ResourceManager.GetString("errorMsgLastChoicesDeleting", resourceCulture);
            }
        }
        
        public static string errorMsgLeadingAndTrailingNotWhilteSpace {
            get {
                return ResourceManager.GetString("errorMsgLeadingAndTrailingNotWhilteSpace", resourceCulture);
            }
        }
        
        public static string errorMsgListChoicesNotRegistered {
            get {
                return ResourceManager.GetString("errorMsgListChoicesNotRegistered", resourceCulture);
            }
        }
        
        public static string errorMsgOverMaxTextLength {
            get {
                return ResourceManager.GetString("errorMsgOverMaxTextLength", resourceCulture);
            }
        }
        
        public static string errorMsgPasteNotAllowed {
            get {
                return ResourceManager.GetString("errorMsgPasteNotAllowed", resourceCulture);
            }
        }
        
        public static string errorMsgPasteNotAllowedAfterLimitExceed {
            get {
                return ResourceManager.GetString("errorMsgPasteNotAllowedAfterLimitExceed", resourceCulture);
            }
        }
        
        public static string errorMsgRadioChoicesNotSelected {
            get {
                return ResourceManager.GetString("errorMsgRadioChoicesNotSelected", resourceCulture);
            }
        }
        
        public static string errorMsgStringXMLCanNotUsed {
            get {
                return ResourceManager.GetString("errorMsgStringXMLCanNotUsed", resourceCulture);
            }
        }
        
        public static string fileFilterAll {
            get {
                return ResourceManager.GetString("fileFilterAll", resourceCulture);
            }
        }
        
        public static string fileFilterPdf {
            get {
                return ResourceManager.GetString("fileFilterPdf", resourceCulture);
            }
        }
        
        public static string fileFilterXml {
            get {
                return ResourceManager.GetString("fileFilterXml", resourceCulture);
            }
        }
        
        public static string FluentColorGalleryHeaderRecent {
            get {
                return ResourceManager.GetString("FluentColorGalleryHeaderRecent", resourceCulture);
            }
        }
        
        public static string FluentColorGalleryHeaderStandard {
            get {
                return ResourceManager.GetString("FluentColorGalleryHeaderStandard", resourceCulture);
            }
        }
        
        public static string FluentColorGalleryHeaderTheme {
            get {
                return ResourceManager.GetString("FluentColorGalleryHeaderTheme", resourceCulture);
            }
        }
        
        public static string FontNameZapfDingbats {
            get {
                return ResourceManager.GetString("FontNameZapfDingbats", resourceCulture);
            }
        }
        
        public static string InputPasswordMessage {
            get {
                return ResourceManager.GetString("InputPasswordMessage", resourceCulture);
            }
        }
        
        public static string InputPasswordTitle {
            get {
                return ResourceManager.GetString("InputPasswordTitle", resourceCulture);
            }
        }
        
        public static string MessageRegularExpressionsIllegal {
            get {
                return ResourceManager.GetString("MessageRegularExpressionsIllegal", resourceCulture);
            }
        }
        
        public static string MessageRegularExpressionsMatch {
            get {
                return ResourceManager.GetString("MessageRegularExpressionsMatch", resourceCulture);
            }
        }
        
        public static string MessageRegularExpressionsUnMatch {
            get {
                return ResourceManager.GetString("MessageRegularExpressionsUnMatch", resourceCulture);
            }
        }
        
        public static string MobileLayoutSchema {
            get {
                return ResourceManager.GetString("MobileLayoutSchema", resourceCulture);
            }
        }
        
        public static string OKButton {
            get {
                return ResourceManager.GetString("OKButton", resourceCulture);
            }
        }
        
        public static string openPDFDlgTitle {
            get {
                return ResourceManager.GetString("openPDFDlgTitle", resourceCulture);
            }
        }
        
        public static string openXMLDlgTitle {
            get {
                return ResourceManager.GetString("openXMLDlgTitle", resourceCulture);
            }
        }
        
        public static string PaneLabelMobileLayout {
            get {
                return ResourceManager.GetString("PaneLabelMobileLayout", resourceCulture);
            }
        }
        
        public static string PaneLabelPDF {
            get {
                return ResourceManager.GetString("PaneLabelPDF", resourceCulture);
            }
        }
        
        public static string Pattern_All {
            get {
                return ResourceManager.GetString("Pattern_All", resourceCulture);
            }
        }
        
        public static string Pattern_All_Space {
            get {
                return ResourceManager.GetString("Pattern_All_Space", resourceCulture);
            }
        }
        
        public static string Pattern_Alphabet {
            get {
                return ResourceManager.GetString("Pattern_Alphabet", resourceCulture);
            }
        }
        
        public static string Pattern_Alphabet_Space {
            get {
                return ResourceManager.GetString("Pattern_Alphabet_Space", resourceCulture);
            }
        }
        
        public static string Pattern_Alphanumerical {
            get {
                return ResourceManager.GetString("Pattern_Alphanumerical", resourceCulture);
            }
        }
        
        public static string Pattern_Alphanumerical_Space {
            get {
                return ResourceManager.GetString("Pattern_Alphanumerical_Space", resourceCulture);
            }
        }
        
        public static string Pattern_Date_D {
            get {
                return ResourceManager.GetString("Pattern_Date_D", resourceCulture);
            }
        }
        
        public static string Pattern_Date_dMD {
            get {
                return ResourceManager.GetString("Pattern_Date_dMD", resourceCulture);
            }
        }
        
        public static string Pattern_Date_dYM {
            get {
                return ResourceManager.GetString("Pattern_Date_dYM", resourceCulture);
            }
        }
        
        public static string Pattern_Date_dYMD {
            get {
                return ResourceManager.GetString("Pattern_Date_dYMD", resourceCulture);
            }
        }
        
        public static string Pattern_Date_M {
            get {
                return ResourceManager.GetString("Pattern_Date_M", resourceCulture);
            }
        }
        
        public static string Pattern_Date_MD {
            get {
                return ResourceManager.GetString("Pattern_Date_MD", resourceCulture);
            }
        }
        
        public static string Pattern_Date_sMD {
            get {
                return ResourceManager.GetString("Pattern_Date_sMD", resourceCulture);
            }
        }
        
        public static string Pattern_Date_sYM {
            get {
                return ResourceManager.GetString("Pattern_Date_sYM", resourceCulture);
            }
        }
        
        public static string Pattern_Date_sYMD {
            get {
                return ResourceManager.GetString("Pattern_Date_sYMD", resourceCulture);
            }
        }
        
        public static string Pattern_Date_Y {
            get {
                return ResourceManager.GetString("Pattern_Date_Y", resourceCulture);
            }
        }
        
        public static string Pattern_Date_YM {
            get {
                return ResourceManager.GetString("Pattern_Date_YM", resourceCulture);
            }
        }
        
        public static string Pattern_Date_YMD {
            get {
                return ResourceManager.GetString("Pattern_Date_YMD", resourceCulture);
            }
        }
        
        public static string Pattern_Decimal {
            get {
                return ResourceManager.GetString("Pattern_Decimal", resourceCulture);
            }
        }
        
        public static string Pattern_Decimal_Space {
            get {
                return ResourceManager.GetString("Pattern_Decimal_Space", resourceCulture);
            }
        }
        
        public static string Pattern_Hiragana {
            get {
                return ResourceManager.GetString("Pattern_Hiragana", resourceCulture);
            }
        }
        
        public static string Pattern_Hiragana_Space {
            get {
                return ResourceManager.GetString("Pattern_Hiragana_Space", resourceCulture);
            }
        }
        
        public static string Pattern_Integer {
            get {
                return ResourceManager.GetString("Pattern_Integer", resourceCulture);
            }
        }
        
        public static string Pattern_Integer_Space {
            get {
                return ResourceManager.GetString("Pattern_Integer_Space", resourceCulture);
            }
        }
        
        public static string Pattern_Katakana {
            get {
                return ResourceManager.GetString("Pattern_Katakana", resourceCulture);
            }
        }
        
        public static string Pattern_Katakana_Space {
            get {
                return ResourceManager.GetString("Pattern_Katakana_Space", resourceCulture);
            }
        }
        
        public static string Pattern_Numbers {
            get {
                return ResourceManager.GetString("Pattern_Numbers", resourceCulture);
            }
        }
        
        public static string Pattern_Numbers_Space {
            get {
                return ResourceManager.GetString("Pattern_Numbers_Space", resourceCulture);
            }
        }
        
        public static string ProfileSchema {
            get {
                return ResourceManager.GetString("ProfileSchema", resourceCulture);
            }
        }
        
        public static string ProhibitSpaceInput {
            get {
                return ResourceManager.GetString("ProhibitSpaceInput", resourceCulture);
            }
        }
        
        public static string PropertyAreaTitle {
            get {
                return ResourceManager.GetString("PropertyAreaTitle", resourceCulture);
            }
        }
        
        public static string PropertyCheckbox {
            get {
                return ResourceManager.GetString("PropertyCheckbox", resourceCulture);
            }
        }
        
        public static string PropertyCombobox {
            get {
                return ResourceManager.GetString("PropertyCombobox", resourceCulture);
            }
        }
        
        public static string PropertyDisp {
            get {
                return ResourceManager.GetString("PropertyDisp", resourceCulture);
            }
        }
        
        public static string PropertyDispAlign {
            get {
                return ResourceManager.GetString("PropertyDispAlign", resourceCulture);
            }
        }
        
        public static string PropertyDispAlignHeight {
            get {
                return ResourceManager.GetString("PropertyDispAlignHeight", resourceCulture);
            }
        }
        
        public static string PropertyDispAlignSx {
            get {
                return ResourceManager.GetString("PropertyDispAlignSx", resourceCulture);
            }
        }
        
        public static string PropertyDispAlignSy {
            get {
                return ResourceManager.GetString("PropertyDispAlignSy", resourceCulture);
            }
        }
        
        public static string PropertyDispAlignWidth {
            get {
                return ResourceManager.GetString("PropertyDispAlignWidth", resourceCulture);
            }
        }
        
        public static string PropertyDispBorderStyle {
            get {
                return ResourceManager.GetString("PropertyDispBorderStyle", resourceCulture);
            }
        }
        
        public static string PropertyDispBorderStyleBevel {
            get {
                return ResourceManager.GetString("PropertyDispBorderStyleBevel", resourceCulture);
            }
        }
        
        public static string PropertyDispBorderStyleColor {
            get {
                return ResourceManager.GetString("PropertyDispBorderStyleColor", resourceCulture);
            }
        }
        
        public static string PropertyDispBorderStyleDashedLine {
            get {
                return ResourceManager.GetString("PropertyDispBorderStyleDashedLine", resourceCulture);
            }
        }
        
        public static string PropertyDispBorderStyleNotch {
            get {
                return ResourceManager.GetString("PropertyDispBorderStyleNotch", resourceCulture);
            }
        }
        
        public static string PropertyDispBorderStyleSolidLine {
            get {
                return ResourceManager.GetString("PropertyDispBorderStyleSolidLine", resourceCulture);
            }
        }
        
        public static string PropertyDispBorderStyleStroke {
            get {
                return ResourceManager.GetString("PropertyDispBorderStyleStroke", resourceCulture);
            }
        }
        
        public static string PropertyDispBorderStyleUnderline {
            get {
                return ResourceManager.GetString("PropertyDispBorderStyleUnderline", resourceCulture);
            }
        }
        
        public static string PropertyDispBorderStyleWidth {
            get {
                return ResourceManager.GetString("PropertyDispBorderStyleWidth", resourceCulture);
            }
        }
        
        public static string PropertyDispFillColor {
            get {
                return ResourceManager.GetString("PropertyDispFillColor", resourceCulture);
            }
        }
        
        public static string PropertyDispFont {
            get {
                return ResourceManager.GetString("PropertyDispFont", resourceCulture);
            }
        }
        
        public static string PropertyGeneral {
            get {
                return ResourceManager.GetString("PropertyGeneral", resourceCulture);
            }
        }
        
        public static string PropertyGeneralAnnotFlag {
            get {
                return ResourceManager.GetString("PropertyGeneralAnnotFlag", resourceCulture);
            }
        }
        
        public static string PropertyGeneralNoExport {
            get {
                return ResourceManager.GetString("PropertyGeneralNoExport", resourceCulture);
            }
        }
        
        public static string PropertyGeneralReadOnly {
            get {
                return ResourceManager.GetString("PropertyGeneralReadOnly", resourceCulture);
            }
        }
        
        public static string PropertyGeneralRequired {
            get {
                return ResourceManager.GetString("PropertyGeneralRequired", resourceCulture);
            }
        }
        
        public static string PropertyGeneralShow {
            get {
                return ResourceManager.GetString("PropertyGeneralShow", resourceCulture);
            }
        }
        
        public static string PropertyListbox {
            get {
                return ResourceManager.GetString("PropertyListbox", resourceCulture);
            }
        }
        
        public static string PropertyMobileDispAddLineBreak {
            get {
                return ResourceManager.GetString("PropertyMobileDispAddLineBreak", resourceCulture);
            }
        }
        
        public static string PropertyMobileDispKeepAspectRatio {
            get {
                return ResourceManager.GetString("PropertyMobileDispKeepAspectRatio", resourceCulture);
            }
        }
        
        public static string PropertyMobileDispMatchWindowWidth {
            get {
                return ResourceManager.GetString("PropertyMobileDispMatchWindowWidth", resourceCulture);
            }
        }
        
        public static string PropertyMobileDispRadioGroupHeight {
            get {
                return ResourceManager.GetString("PropertyMobileDispRadioGroupHeight", resourceCulture);
            }
        }
        
        public static string PropertyMobileDispRadioGroupWidth {
            get {
                return ResourceManager.GetString("PropertyMobileDispRadioGroupWidth", resourceCulture);
            }
        }
        
        public static string PropertyMobileDispReset {
            get {
                return ResourceManager.GetString("PropertyMobileDispReset", resourceCulture);
            }
        }
        
        public static string PropertyMobileDispSpecifyHeight {
            get {
                return ResourceManager.GetString("PropertyMobileDispSpecifyHeight", resourceCulture);
            }
        }
        
        public static string PropertyMobileDispSpecifyWidth {
            get {
                return ResourceManager.GetString("PropertyMobileDispSpecifyWidth", resourceCulture);
            }
        }
        
        public static string PropertyMobileDispStatusUnchangable {
            get {
                return ResourceManager.GetString("PropertyMobileDispStatusUnchangable", resourceCulture);
            }
        }
        
        public static string PropertyOption {
            get {
                return ResourceManager.GetString("PropertyOption", resourceCulture);
            }
        }
        
        public static string PropertyOptionAction {
            get {
                return ResourceManager.GetString("PropertyOptionAction", resourceCulture);
            }
        }
        
        public static string PropertyOptionActionFirstPage {
            get {
                return ResourceManager.GetString("PropertyOptionActionFirstPage", resourceCulture);
            }
        }
        
        public static string PropertyOptionActionJumpSpecifiedURL {
            get {
                return ResourceManager.GetString("PropertyOptionActionJumpSpecifiedURL", resourceCulture);
            }
        }
        
        public static string PropertyOptionActionLastPage {
            get {
                return ResourceManager.GetString("PropertyOptionActionLastPage", resourceCulture);
            }
        }
        
        public static string PropertyOptionActionMovePageInAnotherDocument {
            get {
                return ResourceManager.GetString("PropertyOptionActionMovePageInAnotherDocument", resourceCulture);
            }
        }
        
        public static string PropertyOptionActionMoveSpecifiedPage {
            get {
                return ResourceManager.GetString("PropertyOptionActionMoveSpecifiedPage", resourceCulture);
            }
        }
        
        public static string PropertyOptionActionNamedAction {
            get {
                return ResourceManager.GetString("PropertyOptionActionNamedAction", resourceCulture);
            }
        }
        
        public static string PropertyOptionActionNextPage {
            get {
                return ResourceManager.GetString("PropertyOptionActionNextPage", resourceCulture);
            }
        }
        
        public static string PropertyOptionActionPrevPage {
            get {
                return ResourceManager.GetString("PropertyOptionActionPrevPage", resourceCulture);
            }
        }
        
        public static string PropertyOptionActionResetForm {
            get {
                return ResourceManager.GetString("PropertyOptionActionResetForm", resourceCulture);
            }
        }
        
        public static string PropertyOptionActionSendForm {
            get {
                return ResourceManager.GetString("PropertyOptionActionSendForm", resourceCulture);
            }
        }
        
        public static string PropertyOptionActionType {
            get {
                return ResourceManager.GetString("PropertyOptionActionType", resourceCulture);
            }
        }
        
        public static string PropertyOptionAdd {
            get {
                return ResourceManager.GetString("PropertyOptionAdd", resourceCulture);
            }
        }
        
        public static string PropertyOptionAddGroup {
            get {
                return ResourceManager.GetString("PropertyOptionAddGroup", resourceCulture);
            }
        }
        
        public static string PropertyOptionAddText {
            get {
                return ResourceManager.GetString("PropertyOptionAddText", resourceCulture);
            }
        }
        
        public static string PropertyOptionAlign {
            get {
                return ResourceManager.GetString("PropertyOptionAlign", resourceCulture);
            }
        }
        
        public static string PropertyOptionAllFields {
            get {
                return ResourceManager.GetString("PropertyOptionAllFields", resourceCulture);
            }
        }
        
        public static string PropertyOptionAllowEdit {
            get {
                return ResourceManager.GetString("PropertyOptionAllowEdit", resourceCulture);
            }
        }
        
        public static string PropertyOptionCaption {
            get {
                return ResourceManager.GetString("PropertyOptionCaption", resourceCulture);
            }
        }
        
        public static string PropertyOptionCaptionCheckMark {
            get {
                return ResourceManager.GetString("PropertyOptionCaptionCheckMark", resourceCulture);
            }
        }
        
        public static string PropertyOptionCaptionCross {
            get {
                return ResourceManager.GetString("PropertyOptionCaptionCross", resourceCulture);
            }
        }
        
        public static string PropertyOptionCaptionDiamond {
            get {
                return ResourceManager.GetString("PropertyOptionCaptionDiamond", resourceCulture);
            }
        }
        
        public static string PropertyOptionCaptionRectangle {
            get {
                return ResourceManager.GetString("PropertyOptionCaptionRectangle", resourceCulture);
            }
        }
        
        public static string PropertyOptionCaptionRound {
            get {
                return ResourceManager.GetString("PropertyOptionCaptionRound", resourceCulture);
            }
        }
        
        public static string PropertyOptionCaptionStarShape {
            get {
                return ResourceManager.GetString("PropertyOptionCaptionStarShape", resourceCulture);
            }
        }
        
        public static string PropertyOptionChecked {
            get {
                return ResourceManager.GetString("PropertyOptionChecked", resourceCulture);
            }
        }
        
        public static string PropertyOptionCheckMarkColor {
            get {
                return ResourceManager.GetString("PropertyOptionCheckMarkColor", resourceCulture);
            }
        }
        
        public static string PropertyOptionChoice {
            get {
                return ResourceManager.GetString("PropertyOptionChoice", resourceCulture);
            }
        }
        
        public static string PropertyOptionChoices {
            get {
                return ResourceManager.GetString("PropertyOptionChoices", resourceCulture);
            }
        }
        
        public static string PropertyOptionClear {
            get {
                return ResourceManager.GetString("PropertyOptionClear", resourceCulture);
            }
        }
        
        public static string PropertyOptionComb {
            get {
                return ResourceManager.GetString("PropertyOptionComb", resourceCulture);
            }
        }
        
        public static string PropertyOptionCommitOnSelChange {
            get {
                return ResourceManager.GetString("PropertyOptionCommitOnSelChange", resourceCulture);
            }
        }
        
        public static string PropertyOptionDefaultValue {
            get {
                return ResourceManager.GetString("PropertyOptionDefaultValue", resourceCulture);
            }
        }
        
        public static string PropertyOptionDelete {
            get {
                return ResourceManager.GetString("PropertyOptionDelete", resourceCulture);
            }
        }
        
        public static string PropertyOptionDeselectionItem {
            get {
                return ResourceManager.GetString("PropertyOptionDeselectionItem", resourceCulture);
            }
        }
        
        public static string PropertyOptionDown {
            get {
                return ResourceManager.GetString("PropertyOptionDown", resourceCulture);
            }
        }
        
        public static string PropertyOptionEdit {
            get {
                return ResourceManager.GetString("PropertyOptionEdit", resourceCulture);
            }
        }
        
        public static string PropertyOptionExcludeSelectedFields {
            get {
                return ResourceManager.GetString("PropertyOptionExcludeSelectedFields", resourceCulture);
            }
        }
        
        public static string PropertyOptionExpansionAll {
            get {
                return ResourceManager.GetString("PropertyOptionExpansionAll", resourceCulture);
            }
        }
        
        public static string PropertyOptionExpansionAlphabet {
            get {
                return ResourceManager.GetString("PropertyOptionExpansionAlphabet", resourceCulture);
            }
        }
        
        public static string PropertyOptionExpansionAlphanumeric {
            get {
                return ResourceManager.GetString("PropertyOptionExpansionAlphanumeric", resourceCulture);
            }
        }
        
        public static string PropertyOptionExpansionContentDetail {
            get {
                return ResourceManager.GetString("PropertyOptionExpansionContentDetail", resourceCulture);
            }
        }
        
        public static string PropertyOptionExpansionContentInputData {
            get {
                return ResourceManager.GetString("PropertyOptionExpansionContentInputData", resourceCulture);
            }
        }
        
        public static string PropertyOptionExpansionContentPattern {
            get {
                return ResourceManager.GetString("PropertyOptionExpansionContentPattern", resourceCulture);
            }
        }
        
        public static string PropertyOptionExpansionContentSpaceProhibit {
            get {
                return ResourceManager.GetString("PropertyOptionExpansionContentSpaceProhibit", resourceCulture);
            }
        }
        
        public static string PropertyOptionExpansionContentSpecifyAttributes {
            get {
                return ResourceManager.GetString("PropertyOptionExpansionContentSpecifyAttributes", resourceCulture);
            }
        }
        
        public static string PropertyOptionExpansionContentSpecifyDataType {
            get {
                return ResourceManager.GetString("PropertyOptionExpansionContentSpecifyDataType", resourceCulture);
            }
        }
        
        public static string PropertyOptionExpansionContentSpecifyImputMethod {
            get {
                return ResourceManager.GetString("PropertyOptionExpansionContentSpecifyImputMethod", resourceCulture);
            }
        }
        
        public static string PropertyOptionExpansionContentSpecifyInkOff {
            get {
                return ResourceManager.GetString("PropertyOptionExpansionContentSpecifyInkOff", resourceCulture);
            }
        }
        
        public static string PropertyOptionExpansionContentSpecifyInkOn {
            get {
                return ResourceManager.GetString("PropertyOptionExpansionContentSpecifyInkOn", resourceCulture);
            }
        }
        
        public static string PropertyOptionExpansionContentType {
            get {
                return ResourceManager.GetString("PropertyOptionExpansionContentType", resourceCulture);
            }
        }
        
        public static string PropertyOptionExpansionCustom {
            get {
                return ResourceManager.GetString("PropertyOptionExpansionCustom", resourceCulture);
            }
        }
        
        public static string PropertyOptionExpansionDate {
            get {
                return ResourceManager.GetString("PropertyOptionExpansionDate", resourceCulture);
            }
        }
        
        public static string PropertyOptionExpansionDateD {
            get {
                return ResourceManager.GetString("PropertyOptionExpansionDateD", resourceCulture);
            }
        }
        
        public static string PropertyOptionExpansionDatedMD {
            get {
                return ResourceManager.GetString("PropertyOptionExpansionDatedMD", resourceCulture);
            }
        }
        
        public static string PropertyOptionExpansionDatedYM {
            get {
                return ResourceManager.GetString("PropertyOptionExpansionDatedYM", resourceCulture);
            }
        }
        
        public static string PropertyOptionExpansionDatedYMD {
            get {
                return ResourceManager.GetString("PropertyOptionExpansionDatedYMD", resourceCulture);
            }
        }
        
        public static string PropertyOptionExpansionDateM {
            get {
                return ResourceManager.GetString("PropertyOptionExpansionDateM", resourceCulture);
            }
        }
        
        public static string PropertyOptionExpansionDateMD {
            get {
                return ResourceManager.GetString("PropertyOptionExpansionDateMD", resourceCulture);
            }
        }
        
        public static string PropertyOptionExpansionDatesMD {
            get {
                return ResourceManager.GetString("PropertyOptionExpansionDatesMD", resourceCulture);
            }
        }
        
        public static string PropertyOptionExpansionDatesYM {
            get {
                return ResourceManager.GetString("PropertyOptionExpansionDatesYM", resourceCulture);
            }
        }
        
        public static string PropertyOptionExpansionDatesYMD {
            get {
                return ResourceManager.GetString("PropertyOptionExpansionDatesYMD", resourceCulture);
            }
        }
        
        public static string PropertyOptionExpansionDateY {
            get {
                return ResourceManager.GetString("PropertyOptionExpansionDateY", resourceCulture);
            }
        }
        
        public static string PropertyOptionExpansionDateYM {
            get {
                return ResourceManager.GetString("PropertyOptionExpansionDateYM", resourceCulture);
            }
        }
        
        public static string PropertyOptionExpansionDateYMD {
            get {
                return ResourceManager.GetString("PropertyOptionExpansionDateYMD", resourceCulture);
            }
        }
        
        public static string PropertyOptionExpansionDecimal {
            get {
                return ResourceManager.GetString("PropertyOptionExpansionDecimal", resourceCulture);
            }
        }
        
        public static string PropertyOptionExpansionDetailContentAdaptation {
            get {
                return ResourceManager.GetString("PropertyOptionExpansionDetailContentAdaptation", resourceCulture);
            }
        }
        
        public static string PropertyOptionExpansionDetailContentCancel {
            get {
                return ResourceManager.GetString("PropertyOptionExpansionDetailContentCancel", resourceCulture);
            }
        }
        
        public static string PropertyOptionExpansionDetailContentCheck {
            get {
                return ResourceManager.GetString("PropertyOptionExpansionDetailContentCheck", resourceCulture);
            }
        }
        
        public static string PropertyOptionExpansionDetailContentCheckGroup {
            get {
                return ResourceManager.GetString("PropertyOptionExpansionDetailContentCheckGroup", resourceCulture);
            }
        }
        
        public static string PropertyOptionExpansionDetailContentCheckLebal {
            get {
                return ResourceManager.GetString("PropertyOptionExpansionDetailContentCheckLebal", resourceCulture);
            }
        }
        
        public static string PropertyOptionExpansionDetailContentCustomExplanation {
            get {
                return ResourceManager.GetString("PropertyOptionExpansionDetailContentCustomExplanation", resourceCulture);
            }
        }
        
        public static string PropertyOptionExpansionDetailContentCustomExplanationLabel {
            get {
                return ResourceManager.GetString("PropertyOptionExpansionDetailContentCustomExplanationLabel", resourceCulture);
            }
        }
        
        public static string PropertyOptionExpansionDetailContentCustomExplanationLabel2 {
            get {
                return ResourceManager.GetString("PropertyOptionExpansionDetailContentCustomExplanationLabel2", resourceCulture);
            }
        }
        
        public static string PropertyOptionExpansionDetailContentDataType {
            get {
                return ResourceManager.GetString("PropertyOptionExpansionDetailContentDataType", resourceCulture);
            }
        }
        
        public static string PropertyOptionExpansionDetailContentImput {
            get {
                return ResourceManager.GetString("PropertyOptionExpansionDetailContentImput", resourceCulture);
            }
        }
        
        public static string PropertyOptionExpansionDetailContentLebal {
            get {
                return ResourceManager.GetString("PropertyOptionExpansionDetailContentLebal", resourceCulture);
            }
        }
        
        public static string PropertyOptionExpansionDetailContentPattern {
            get {
                return ResourceManager.GetString("PropertyOptionExpansionDetailContentPattern", resourceCulture);
            }
        }
        
        public static string PropertyOptionExpansionDetailContentRegularExpression {
            get {
                return ResourceManager.GetString("PropertyOptionExpansionDetailContentRegularExpression", resourceCulture);
            }
        }
        
        public static string PropertyOptionExpansionDetailContentResult {
            get {
                return ResourceManager.GetString("PropertyOptionExpansionDetailContentResult", resourceCulture);
            }
        }
        
        public static string PropertyOptionExpansionHiragana {
            get {
                return ResourceManager.GetString("PropertyOptionExpansionHiragana", resourceCulture);
            }
        }
        
        public static string PropertyOptionExpansionHyphen {
            get {
                return ResourceManager.GetString("PropertyOptionExpansionHyphen", resourceCulture);
            }
        }
        
        public static string PropertyOptionExpansionImage {
            get {
                return ResourceManager.GetString("PropertyOptionExpansionImage", resourceCulture);
            }
        }
        
        public static string PropertyOptionExpansionInteger {
            get {
                return ResourceManager.GetString("PropertyOptionExpansionInteger", resourceCulture);
            }
        }
        
        public static string PropertyOptionExpansionKatakana {
            get {
                return ResourceManager.GetString("PropertyOptionExpansionKatakana", resourceCulture);
            }
        }
        
        public static string PropertyOptionExpansionNotSpecified {
            get {
                return ResourceManager.GetString("PropertyOptionExpansionNotSpecified", resourceCulture);
            }
        }
        
        public static string PropertyOptionExpansionNumber {
            get {
                return ResourceManager.GetString("PropertyOptionExpansionNumber", resourceCulture);
            }
        }
        
        public static string PropertyOptionExpansionNumericalValue {
            get {
                return ResourceManager.GetString("PropertyOptionExpansionNumericalValue", resourceCulture);
            }
        }
        
        public static string PropertyOptionExpansionPath {
            get {
                return ResourceManager.GetString("PropertyOptionExpansionPath", resourceCulture);
            }
        }
        
        public static string PropertyOptionExpansionPenSetting {
            get {
                return ResourceManager.GetString("PropertyOptionExpansionPenSetting", resourceCulture);
            }
        }
        
        public static string PropertyOptionExpansionString {
            get {
                return ResourceManager.GetString("PropertyOptionExpansionString", resourceCulture);
            }
        }
        
        public static string PropertyOptionExpansionText {
            get {
                return ResourceManager.GetString("PropertyOptionExpansionText", resourceCulture);
            }
        }
        
        public static string PropertyOptionField {
            get {
                return ResourceManager.GetString("PropertyOptionField", resourceCulture);
            }
        }
        
        public static string PropertyOptionFieldName {
            get {
                return ResourceManager.GetString("PropertyOptionFieldName", resourceCulture);
            }
        }
        
        public static string PropertyOptionGroupAction {
            get {
                return ResourceManager.GetString("PropertyOptionGroupAction", resourceCulture);
            }
        }
        
        public static string PropertyOptionGroupList {
            get {
                return ResourceManager.GetString("PropertyOptionGroupList", resourceCulture);
            }
        }
        
        public static string PropertyOptionGroupName {
            get {
                return ResourceManager.GetString("PropertyOptionGroupName", resourceCulture);
            }
        }
        
        public static string PropertyOptionIncludeWhitespace {
            get {
                return ResourceManager.GetString("PropertyOptionIncludeWhitespace", resourceCulture);
            }
        }
        
        public static string PropertyOptionJumpURL {
            get {
                return ResourceManager.GetString("PropertyOptionJumpURL", resourceCulture);
            }
        }
        
        public static string PropertyOptionLabel {
            get {
                return ResourceManager.GetString("PropertyOptionLabel", resourceCulture);
            }
        }
        
        public static string PropertyOptionLeft {
            get {
                return ResourceManager.GetString("PropertyOptionLeft", resourceCulture);
            }
        }
        
        public static string PropertyOptionMaltiLine {
            get {
                return ResourceManager.GetString("PropertyOptionMaltiLine", resourceCulture);
            }
        }
        
        public static string PropertyOptionMaxLength {
            get {
                return ResourceManager.GetString("PropertyOptionMaxLength", resourceCulture);
            }
        }
        
        public static string PropertyOptionMaxLengthStr {
            get {
                return ResourceManager.GetString("PropertyOptionMaxLengthStr", resourceCulture);
            }
        }
        
        public static string PropertyOptionMobileLabel {
            get {
                return ResourceManager.GetString("PropertyOptionMobileLabel", resourceCulture);
            }
        }
        
        public static string PropertyOptionMultiselect {
            get {
                return ResourceManager.GetString("PropertyOptionMultiselect", resourceCulture);
            }
        }
        
        public static string PropertyOptionName {
            get {
                return ResourceManager.GetString("PropertyOptionName", resourceCulture);
            }
        }
        
        public static string PropertyOptionNone {
            get {
                return ResourceManager.GetString("PropertyOptionNone", resourceCulture);
            }
        }
        
        public static string PropertyOptionNoToggleToOff {
            get {
                return ResourceManager.GetString("PropertyOptionNoToggleToOff", resourceCulture);
            }
        }
        
        public static string PropertyOptionOpenPage {
            get {
                return ResourceManager.GetString("PropertyOptionOpenPage", resourceCulture);
            }
        }
        
        public static string PropertyOptionOpenPageExistingWindow {
            get {
                return ResourceManager.GetString("PropertyOptionOpenPageExistingWindow", resourceCulture);
            }
        }
        
        public static string PropertyOptionOpenPageNewWindow {
            get {
                return ResourceManager.GetString("PropertyOptionOpenPageNewWindow", resourceCulture);
            }
        }
        
        public static string PropertyOptionOpenPageWindowSetEnvironmentSetting {
            get {
                return ResourceManager.GetString("PropertyOptionOpenPageWindowSetEnvironmentSetting", resourceCulture);
            }
        }
        
        public static string PropertyOptionPage {
            get {
                return ResourceManager.GetString("PropertyOptionPage", resourceCulture);
            }
        }
        
        public static string PropertyOptionPassword {
            get {
                return ResourceManager.GetString("PropertyOptionPassword", resourceCulture);
            }
        }
        
        public static string PropertyOptionRight {
            get {
                return ResourceManager.GetString("PropertyOptionRight", resourceCulture);
            }
        }
        
        public static string PropertyOptionScroll {
            get {
                return ResourceManager.GetString("PropertyOptionScroll", resourceCulture);
            }
        }
        
        public static string PropertyOptionSelectAll {
            get {
                return ResourceManager.GetString("PropertyOptionSelectAll", resourceCulture);
            }
        }
        
        public static string PropertyOptionSelectedFields {
            get {
                return ResourceManager.GetString("PropertyOptionSelectedFields", resourceCulture);
            }
        }
        
        public static string PropertyOptionSort {
            get {
                return ResourceManager.GetString("PropertyOptionSort", resourceCulture);
            }
        }
        
        public static string PropertyOptionSortComment {
            get {
                return ResourceManager.GetString("PropertyOptionSortComment", resourceCulture);
            }
        }
        
        public static string PropertyOptionTarget {
            get {
                return ResourceManager.GetString("PropertyOptionTarget", resourceCulture);
            }
        }
        
        public static string PropertyOptionTargetInDocument {
            get {
                return ResourceManager.GetString("PropertyOptionTargetInDocument", resourceCulture);
            }
        }
        
        public static string PropertyOptionTargetReference {
            get {
                return ResourceManager.GetString("PropertyOptionTargetReference", resourceCulture);
            }
        }
        
        public static string PropertyOptionTrigger {
            get {
                return ResourceManager.GetString("PropertyOptionTrigger", resourceCulture);
            }
        }
        
        public static string PropertyOptionTriggerFocus {
            get {
                return ResourceManager.GetString("PropertyOptionTriggerFocus", resourceCulture);
            }
        }
        
        public static string PropertyOptionTriggerMoveMousePointerOutOfRange {
            get {
                return ResourceManager.GetString("PropertyOptionTriggerMoveMousePointerOutOfRange", resourceCulture);
            }
        }
        
        public static string PropertyOptionTriggerPositionMousePointerWithinRange {
            get {
                return ResourceManager.GetString("PropertyOptionTriggerPositionMousePointerWithinRange", resourceCulture);
            }
        }
        
        public static string PropertyOptionTriggerPressMouseButton {
            get {
                return ResourceManager.GetString("PropertyOptionTriggerPressMouseButton", resourceCulture);
            }
        }
        
        public static string PropertyOptionTriggerReleaseMouseButton {
            get {
                return ResourceManager.GetString("PropertyOptionTriggerReleaseMouseButton", resourceCulture);
            }
        }
        
        public static string PropertyOptionTriggerRemoveFocus {
            get {
                return ResourceManager.GetString("PropertyOptionTriggerRemoveFocus", resourceCulture);
            }
        }
        
        public static string PropertyOptionUnselect {
            get {
                return ResourceManager.GetString("PropertyOptionUnselect", resourceCulture);
            }
        }
        
        public static string PropertyOptionUnvisible {
            get {
                return ResourceManager.GetString("PropertyOptionUnvisible", resourceCulture);
            }
        }
        
        public static string PropertyOptionUp {
            get {
                return ResourceManager.GetString("PropertyOptionUp", resourceCulture);
            }
        }
        
        public static string PropertyOptionURI {
            get {
                return ResourceManager.GetString("PropertyOptionURI", resourceCulture);
            }
        }
        
        public static string PropertyOptionValue {
            get {
                return ResourceManager.GetString("PropertyOptionValue", resourceCulture);
            }
        }
        
        public static string PropertyOptionZoom {
            get {
                return ResourceManager.GetString("PropertyOptionZoom", resourceCulture);
            }
        }
        
        public static string PropertyOptionZoom100PercentIndication {
            get {
                return ResourceManager.GetString("PropertyOptionZoom100PercentIndication", resourceCulture);
            }
        }
        
        public static string PropertyOptionZoomEntireDisplay {
            get {
                return ResourceManager.GetString("PropertyOptionZoomEntireDisplay", resourceCulture);
            }
        }
        
        public static string PropertyOptionZoomFitWidth {
            get {
                return ResourceManager.GetString("PropertyOptionZoomFitWidth", resourceCulture);
            }
        }
        
        public static string PropertyOptionZoomMaintainZoomSetting {
            get {
                return ResourceManager.GetString("PropertyOptionZoomMaintainZoomSetting", resourceCulture);
            }
        }
        
        public static string PropertyPushbutton {
            get {
                return ResourceManager.GetString("PropertyPushbutton", resourceCulture);
            }
        }
        
        public static string PropertyRadiobutton {
            get {
                return ResourceManager.GetString("PropertyRadiobutton", resourceCulture);
            }
        }
        
        public static string PropertyRadiobuttonDefaultValue {
            get {
                return ResourceManager.GetString("PropertyRadiobuttonDefaultValue", resourceCulture);
            }
        }
        
        public static string PropertySkyPDFExpsnsion {
            get {
                return ResourceManager.GetString("PropertySkyPDFExpsnsion", resourceCulture);
            }
        }
        
        public static string PropertyTextbox {
            get {
                return ResourceManager.GetString("PropertyTextbox", resourceCulture);
            }
        }
        
        public static string PropertyTextToolTipAlignCenter {
            get {
                return ResourceManager.GetString("PropertyTextToolTipAlignCenter", resourceCulture);
            }
        }
        
        public static string PropertyTextToolTipAlignEqual {
            get {
                return ResourceManager.GetString("PropertyTextToolTipAlignEqual", resourceCulture);
            }
        }
        
        public static string PropertyTextToolTipAlignLeft {
            get {
                return ResourceManager.GetString("PropertyTextToolTipAlignLeft", resourceCulture);
            }
        }
        
        public static string PropertyTextToolTipAlignRight {
            get {
                return ResourceManager.GetString("PropertyTextToolTipAlignRight", resourceCulture);
            }
        }
        
        public static string PushOptionAction {
            get {
                return ResourceManager.GetString("PushOptionAction", resourceCulture);
            }
        }
        
        public static string quickAccessRedo {
            get {
                return ResourceManager.GetString("quickAccessRedo", resourceCulture);
            }
        }
        
        public static string quickAccessSave {
            get {
                return ResourceManager.GetString("quickAccessSave", resourceCulture);
            }
        }
        
        public static string quickAccessUndo {
            get {
                return ResourceManager.GetString("quickAccessUndo", resourceCulture);
            }
        }
        
        public static string ribbonMenuDisp {
            get {
                return ResourceManager.GetString("ribbonMenuDisp", resourceCulture);
            }
        }
        
        public static string ribbonMenuDispZoom {
            get {
                return ResourceManager.GetString("ribbonMenuDispZoom", resourceCulture);
            }
        }
        
        public static string ribbonMenuDispZoomFit {
            get {
                return ResourceManager.GetString("ribbonMenuDispZoomFit", resourceCulture);
            }
        }
        
        public static string ribbonMenuDispZoomOrg {
            get {
                return ResourceManager.GetString("ribbonMenuDispZoomOrg", resourceCulture);
            }
        }
        
        public static string ribbonMenuFile {
            get {
                return ResourceManager.GetString("ribbonMenuFile", resourceCulture);
            }
        }
        
        public static string ribbonMenuFileClose {
            get {
                return ResourceManager.GetString("ribbonMenuFileClose", resourceCulture);
            }
        }
        
        public static string ribbonMenuFileCreate {
            get {
                return ResourceManager.GetString("ribbonMenuFileCreate", resourceCulture);
            }
        }
        
        public static string ribbonMenuFileLoad {
            get {
                return ResourceManager.GetString("ribbonMenuFileLoad", resourceCulture);
            }
        }
        
        public static string ribbonMenuFileOpen {
            get {
                return ResourceManager.GetString("ribbonMenuFileOpen", resourceCulture);
            }
        }
        
        public static string ribbonMenuFileSave {
            get {
                return ResourceManager.GetString("ribbonMenuFileSave", resourceCulture);
            }
        }
        
        public static string ribbonMenuFileSave2 {
            get {
                return ResourceManager.GetString("ribbonMenuFileSave2", resourceCulture);
            }
        }
        
        public static string ribbonMenuFileSaveAll {
            get {
                return ResourceManager.GetString("ribbonMenuFileSaveAll", resourceCulture);
            }
        }
        
        public static string ribbonMenuFileSaveAllDescription {
            get {
                return ResourceManager.GetString("ribbonMenuFileSaveAllDescription", resourceCulture);
            }
        }
        
        public static string ribbonMenuFileSaveDescription {
            get {
                return ResourceManager.GetString("ribbonMenuFileSaveDescription", resourceCulture);
            }
        }
        
        public static string ribbonMenuHelp {
            get {
                return ResourceManager.GetString("ribbonMenuHelp", resourceCulture);
            }
        }
        
        public static string ribbonMenuHelpOpen {
            get {
                return ResourceManager.GetString("ribbonMenuHelpOpen", resourceCulture);
            }
        }
        
        public static string ribbonMenuHelpVerInfo {
            get {
                return ResourceManager.GetString("ribbonMenuHelpVerInfo", resourceCulture);
            }
        }
        
        public static string ribbonMenuHome {
            get {
                return ResourceManager.GetString("ribbonMenuHome", resourceCulture);
            }
        }
        
        public static string ribbonMenuHomeClipboard {
            get {
                return ResourceManager.GetString("ribbonMenuHomeClipboard", resourceCulture);
            }
        }
        
        public static string ribbonMenuHomeClipboardCopy {
            get {
                return ResourceManager.GetString("ribbonMenuHomeClipboardCopy", resourceCulture);
            }
        }
        
        public static string ribbonMenuHomeClipboardCut {
            get {
                return ResourceManager.GetString("ribbonMenuHomeClipboardCut", resourceCulture);
            }
        }
        
        public static string ribbonMenuHomeClipboardDropDownCopy {
            get {
                return ResourceManager.GetString("ribbonMenuHomeClipboardDropDownCopy", resourceCulture);
            }
        }
        
        public static string ribbonMenuHomeClipboardPaste {
            get {
                return ResourceManager.GetString("ribbonMenuHomeClipboardPaste", resourceCulture);
            }
        }
        
        public static string ribbonMenuHomeClipboardReplication {
            get {
                return ResourceManager.GetString("ribbonMenuHomeClipboardReplication", resourceCulture);
            }
        }
        
        public static string ribbonMenuHomeFont {
            get {
                return ResourceManager.GetString("ribbonMenuHomeFont", resourceCulture);
            }
        }
        
        public static string ribbonMenuHomeFontAuto {
            get {
                return ResourceManager.GetString("ribbonMenuHomeFontAuto", resourceCulture);
            }
        }
        
        public static string ribbonMenuHomeFontAutomatic {
            get {
                return ResourceManager.GetString("ribbonMenuHomeFontAutomatic", resourceCulture);
            }
        }
        
        public static string ribbonMenuHomeTabOrder {
            get {
                return ResourceManager.GetString("ribbonMenuHomeTabOrder", resourceCulture);
            }
        }
        
        public static string ribbonMenuHomeTabOrderDisplay {
            get {
                return ResourceManager.GetString("ribbonMenuHomeTabOrderDisplay", resourceCulture);
            }
        }
        
        public static string ribbonMenuHomeTabOrderHorizontal {
            get {
                return ResourceManager.GetString("ribbonMenuHomeTabOrderHorizontal", resourceCulture);
            }
        }
        
        public static string ribbonMenuHomeTabOrderVertical {
            get {
                return ResourceManager.GetString("ribbonMenuHomeTabOrderVertical", resourceCulture);
            }
        }
        
        public static string ribbonMenuHomeToolbox {
            get {
                return ResourceManager.GetString("ribbonMenuHomeToolbox", resourceCulture);
            }
        }
        
        public static string ribbonMenuHomeToolboxAlign {
            get {
                return ResourceManager.GetString("ribbonMenuHomeToolboxAlign", resourceCulture);
            }
        }
        
        public static string ribbonMenuHomeToolboxAlignBottom {
            get {
                return ResourceManager.GetString("ribbonMenuHomeToolboxAlignBottom", resourceCulture);
            }
        }
        
        public static string ribbonMenuHomeToolboxAlignLeft {
            get {
                return ResourceManager.GetString("ribbonMenuHomeToolboxAlignLeft", resourceCulture);
            }
        }
        
        public static string ribbonMenuHomeToolboxAlignLeftRightCenter {
            get {
                return ResourceManager.GetString("ribbonMenuHomeToolboxAlignLeftRightCenter", resourceCulture);
            }
        }
        
        public static string ribbonMenuHomeToolboxAlignRight {
            get {
                return ResourceManager.GetString("ribbonMenuHomeToolboxAlignRight", resourceCulture);
            }
        }
        
        public static string ribbonMenuHomeToolboxAlignTop {
            get {
                return ResourceManager.GetString("ribbonMenuHomeToolboxAlignTop", resourceCulture);
            }
        }
        
        public static string ribbonMenuHomeToolboxAlignTopBottomCenter {
            get {
                return ResourceManager.GetString("ribbonMenuHomeToolboxAlignTopBottomCenter", resourceCulture);
            }
        }
        
        public static string ribbonMenuHomeToolboxCheckbox {
            get {
                return ResourceManager.GetString("ribbonMenuHomeToolboxCheckbox", resourceCulture);
            }
        }
        
        public static string ribbonMenuHomeToolboxCombobox {
            get {
                return ResourceManager.GetString("ribbonMenuHomeToolboxCombobox", resourceCulture);
            }
        }
        
        public static string ribbonMenuHomeToolboxFit {
            get {
                return ResourceManager.GetString("ribbonMenuHomeToolboxFit", resourceCulture);
            }
        }
        
        public static string ribbonMenuHomeToolboxFitHeight {
            get {
                return ResourceManager.GetString("ribbonMenuHomeToolboxFitHeight", resourceCulture);
            }
        }
        
        public static string ribbonMenuHomeToolboxFitWidth {
            get {
                return ResourceManager.GetString("ribbonMenuHomeToolboxFitWidth", resourceCulture);
            }
        }
        
        public static string ribbonMenuHomeToolboxFitWidthHeight {
            get {
                return ResourceManager.GetString("ribbonMenuHomeToolboxFitWidthHeight", resourceCulture);
            }
        }
        
        public static string ribbonMenuHomeToolboxListbox {
            get {
                return ResourceManager.GetString("ribbonMenuHomeToolboxListbox", resourceCulture);
            }
        }
        
        public static string ribbonMenuHomeToolboxPointer {
            get {
                return ResourceManager.GetString("ribbonMenuHomeToolboxPointer", resourceCulture);
            }
        }
        
        public static string ribbonMenuHomeToolboxPushbutton {
            get {
                return ResourceManager.GetString("ribbonMenuHomeToolboxPushbutton", resourceCulture);
            }
        }
        
        public static string ribbonMenuHomeToolboxRadiobutton {
            get {
                return ResourceManager.GetString("ribbonMenuHomeToolboxRadiobutton", resourceCulture);
            }
        }
        
        public static string ribbonMenuHomeToolboxShowFieldPanel {
            get {
                return ResourceManager.GetString("ribbonMenuHomeToolboxShowFieldPanel", resourceCulture);
            }
        }
        
        public static string ribbonMenuHomeToolboxTextbox {
            get {
                return ResourceManager.GetString("ribbonMenuHomeToolboxTextbox", resourceCulture);
            }
        }
        
        public static string ribbonMenuMobileForm {
            get {
                return ResourceManager.GetString("ribbonMenuMobileForm", resourceCulture);
            }
        }
        
        public static string ribbonMenuMobileHeight {
            get {
                return ResourceManager.GetString("ribbonMenuMobileHeight", resourceCulture);
            }
        }
        
        public static string ribbonMenuMobileOrientationGroup {
            get {
                return ResourceManager.GetString("ribbonMenuMobileOrientationGroup", resourceCulture);
            }
        }
        
        public static string ribbonMenuMobileOrientationLandscape {
            get {
                return ResourceManager.GetString("ribbonMenuMobileOrientationLandscape", resourceCulture);
            }
        }
        
        public static string ribbonMenuMobileOrientationPortrait {
            get {
                return ResourceManager.GetString("ribbonMenuMobileOrientationPortrait", resourceCulture);
            }
        }
        
        public static string ribbonMenuMobilePreview {
            get {
                return ResourceManager.GetString("ribbonMenuMobilePreview", resourceCulture);
            }
        }
        
        public static string ribbonMenuMobileWidth {
            get {
                return ResourceManager.GetString("ribbonMenuMobileWidth", resourceCulture);
            }
        }
        
        public static string ribbonTabKeyTipDisp {
            get {
                return ResourceManager.GetString("ribbonTabKeyTipDisp", resourceCulture);
            }
        }
        
        public static string ribbonTabKeyTipHome {
            get {
                return ResourceManager.GetString("ribbonTabKeyTipHome", resourceCulture);
            }
        }
        
        public static string ribbonTabKeyTipMobileLayout {
            get {
                return ResourceManager.GetString("ribbonTabKeyTipMobileLayout", resourceCulture);
            }
        }
        
        public static string saveDlgTitle {
            get {
                return ResourceManager.GetString("saveDlgTitle", resourceCulture);
            }
        }
        
        public static string shortCutCloseApplication {
            get {
                return ResourceManager.GetString("shortCutCloseApplication", resourceCulture);
            }
        }
        
        public static string shortCutCopy {
            get {
                return ResourceManager.GetString("shortCutCopy", resourceCulture);
            }
        }
        
        public static string shortCutCopyDropDown {
            get {
                return ResourceManager.GetString("shortCutCopyDropDown", resourceCulture);
            }
        }
        
        public static string shortCutCreateFile {
            get {
                return ResourceManager.GetString("shortCutCreateFile", resourceCulture);
            }
        }
        
        public static string shortCutCut {
            get {
                return ResourceManager.GetString("shortCutCut", resourceCulture);
            }
        }
        
        public static string shortCutDispMagnifications {
            get {
                return ResourceManager.GetString("shortCutDispMagnifications", resourceCulture);
            }
        }
        
        public static string shortCutDispZoomFit {
            get {
                return ResourceManager.GetString("shortCutDispZoomFit", resourceCulture);
            }
        }
        
        public static string shortCutDispZoomOrg {
            get {
                return ResourceManager.GetString("shortCutDispZoomOrg", resourceCulture);
            }
        }
        
        public static string shortCutFontColor {
            get {
                return ResourceManager.GetString("shortCutFontColor", resourceCulture);
            }
        }
        
        public static string shortCutFontList {
            get {
                return ResourceManager.GetString("shortCutFontList", resourceCulture);
            }
        }
        
        public static string shortCutFontSize {
            get {
                return ResourceManager.GetString("shortCutFontSize", resourceCulture);
            }
        }
        
        public static string shortCutLoadXML {
            get {
                return ResourceManager.GetString("shortCutLoadXML", resourceCulture);
            }
        }
        
        public static string shortCutOpenFile {
            get {
                return ResourceManager.GetString("shortCutOpenFile", resourceCulture);
            }
        }
        
        public static string shortCutPate {
            get {
                return ResourceManager.GetString("shortCutPate", resourceCulture);
            }
        }
        
        public static string shortCutReplication {
            get {
                return ResourceManager.GetString("shortCutReplication", resourceCulture);
            }
        }
        
        public static string shortCutribbonMenuDisp {
            get {
                return ResourceManager.GetString("shortCutribbonMenuDisp", resourceCulture);
            }
        }
        
        public static string shortCutSaveXML {
            get {
                return ResourceManager.GetString("shortCutSaveXML", resourceCulture);
            }
        }
        
        public static string shortCutSaveXMLAll {
            get {
                return ResourceManager.GetString("shortCutSaveXMLAll", resourceCulture);
            }
        }
        
        public static string shortCutShowControlTree {
            get {
                return ResourceManager.GetString("shortCutShowControlTree", resourceCulture);
            }
        }
        
        public static string shortCutToolboxAlign {
            get {
                return ResourceManager.GetString("shortCutToolboxAlign", resourceCulture);
            }
        }
        
        public static string shortCutToolboxAlignBottom {
            get {
                return ResourceManager.GetString("shortCutToolboxAlignBottom", resourceCulture);
            }
        }
        
        public static string shortCutToolboxAlignLeft {
            get {
                return ResourceManager.GetString("shortCutToolboxAlignLeft", resourceCulture);
            }
        }
        
        public static string shortCutToolboxAlignLeftRightCenter {
            get {
                return ResourceManager.GetString("shortCutToolboxAlignLeftRightCenter", resourceCulture);
            }
        }
        
        public static string shortCutToolboxAlignRight {
            get {
                return ResourceManager.GetString("shortCutToolboxAlignRight", resourceCulture);
            }
        }
        
        public static string shortCutToolboxAlignTop {
            get {
                return ResourceManager.GetString("shortCutToolboxAlignTop", resourceCulture);
            }
        }
        
        public static string shortCutToolboxAlignTopBottomCenter {
            get {
                return ResourceManager.GetString("shortCutToolboxAlignTopBottomCenter", resourceCulture);
            }
        }
        
        public static string shortCutToolboxCheckBox {
            get {
                return ResourceManager.GetString("shortCutToolboxCheckBox", resourceCulture);
            }
        }
        
        public static string shortCutToolboxComboBox {
            get {
                return ResourceManager.GetString("shortCutToolboxComboBox", resourceCulture);
            }
        }
        
        public static string shortCutToolboxFit {
            get {
                return ResourceManager.GetString("shortCutToolboxFit", resourceCulture);
            }
        }
        
        public static string shortCutToolboxFitHeight {
            get {
                return ResourceManager.GetString("shortCutToolboxFitHeight", resourceCulture);
            }
        }
        
        public static string shortCutToolboxFitWidth {
            get {
                return ResourceManager.GetString("shortCutToolboxFitWidth", resourceCulture);
            }
        }
        
        public static string shortCutToolboxListBox {
            get {
                return ResourceManager.GetString("shortCutToolboxListBox", resourceCulture);
            }
        }
        
        public static string shortCutToolboxPushButton {
            get {
                return ResourceManager.GetString("shortCutToolboxPushButton", resourceCulture);
            }
        }
        
        public static string shortCutToolboxRadioButton {
            get {
                return ResourceManager.GetString("shortCutToolboxRadioButton", resourceCulture);
            }
        }
        
        public static string shortCutToolboxTextBox {
            get {
                return ResourceManager.GetString("shortCutToolboxTextBox", resourceCulture);
            }
        }
        
        public static string shotCutTaborder {
            get {
                return ResourceManager.GetString("shotCutTaborder", resourceCulture);
            }
        }
        
        public static string shotCutTaborderHorizontal {
            get {
                return ResourceManager.GetString("shotCutTaborderHorizontal", resourceCulture);
            }
        }
        
        public static string shotCutTaborderVertical {
            get {
                return ResourceManager.GetString("shotCutTaborderVertical", resourceCulture);
            }
        }
        
        public static string shotrCutToolboxFitWidthHeight {
            get {
                return ResourceManager.GetString("shotrCutToolboxFitWidthHeight", resourceCulture);
            }
        }
        
        public static string shotrCutToolboxPointer {
            get {
                return ResourceManager.GetString("shotrCutToolboxPointer", resourceCulture);
            }
        }
        
        public static string StatusBarPage {
            get {
                return ResourceManager.GetString("StatusBarPage", resourceCulture);
            }
        }
        
        public static string TabOrderSchema {
            get {
                return ResourceManager.GetString("TabOrderSchema", resourceCulture);
            }
        }
        
        public static string unitCentimeter {
            get {
                return ResourceManager.GetString("unitCentimeter", resourceCulture);
            }
        }
        
        public static string unitPercent {
            get {
                return ResourceManager.GetString("unitPercent", resourceCulture);
            }
        }
        
        public static string unitPixel {
            get {
                return ResourceManager.GetString("unitPixel", resourceCulture);
            }
        }
        
        public static string unitPoint {
            get {
                return ResourceManager.GetString("unitPoint", resourceCulture);
            }
        }
        
        public static string warnMsgCaption {
            get {
                return ResourceManager.GetString("warnMsgCaption", resourceCulture);
            }
        }
        
        public static string warnMsgPDFWithPassword {
            get {
                return ResourceManager.GetString("warnMsgPDFWithPassword", resourceCulture);
            }
        }
        
        public static string windowTitle {
            get {
                return ResourceManager.GetString("windowTitle", resourceCulture);
            }
        }
    }
}
