using System;
using System.Xml.Serialization;

namespace CYBETO.FormDesigner.Common.Const
{
    /// <summary>
    /// フォームXML定数群を定義するクラス
    /// </summary>
    public static class CommonConstXML
    {
        /// <summary>
        /// 名前空間接頭詞
        /// </summary>
        public const string NamespacePrefix = "sv";

        /// <summary>
        /// TabOrderの名前空間接頭詞
        /// </summary>
        public const string TabOrderNamespacePrefix = "svt";

        /// <summary>
        /// 名前空間URI
        /// </summary>
        public const string NamespaceURI = "http://www.forms.example/pdfform/form";

        /// <summary>
        /// TabOrderの名前空間URI
        /// </summary>
        public const string TabOrderNamespaceURI = "http://www.forms.example/pdfform/form/taborder";

        /// <summary>
        /// モバイルレイアウトの名前空間接頭詞
        /// </summary>
        public static string MobileLayoutNamespacePrefix { get; internal set; } = "svl";

        /// <summary>
        /// モバイルレイアウトの名前空間URI
        /// </summary>
        public const string MobileLayoutNamespaceURI = "http://www.forms.example/pdfform/form/layout";

        /// <summary>
        /// 入力フォーム設定ファイルのルート要素名
        /// </summary>
        public const string InputFormRootName = "InputFormInfo";

        /// <summary>
        /// TabOrder設定ファイルのルート要素名
        /// </summary>
        public const string TabOrderRootName = "TabOrders";

        /// <summary>
        /// TabOrder一時領域ファイルの要素名
        /// </summary>
        public const string TabOrderElementName = "TabOrder";

        /// <summary>
        /// 入力フォーム一時領域ファイルの要素名
        /// </summary>
        public const string InputFormElementName = "InputForm";

        /// <summary>
        /// インデントの共通属性名称
        /// </summary>
        public const string InputFormIDType = "Type";

        /// <summary>
        /// TabOrderの共通属性名称
        /// </summary>
        public const string TabOrderFieldName = "Name";

        /// <summary>
        /// TabOrderの共通属性名称
        /// </summary>
        public const string TabOrderValues = "Values";

        /// <summary>
        /// TabOrderの共通属性名称
        /// </summary>
        public const string TabOrderField = "Field";

        /// <summary>
        /// TabOrderの共通属性名称
        /// </summary>
        public const string TabOrderValue = "Value"; 

        /// <summary>
        /// インデントの共通属性名称
        /// </summary>
        public const string InputFormIDSubType = "SubType";

        /// <summary>
        /// インデントの共通属性名称
        /// </summary>
        public const string InputFormIDActions = "Actions";

        /// <summary>
        /// インデントの共通属性名称
        /// </summary>
        public const string InputFormIDAction = "Action";

        /// <summary>
        /// インデントの共通属性名称
        /// </summary>
        public const string InputFormIDActionType = "ActionType";

        /// <summary>
        /// インデントの共通属性名称
        /// </summary>
        public const string InputFormIDValue = "Value";

        /// <summary>
        /// リストと比較して属性取得を行うための値
        /// </summary>
        public const string InputFormIDListValue = "value";

        /// <summary>
        /// インデントの共通属性名称
        /// </summary>
        public const string InputFormIDItemAttr = "ItemAttr";

        /// <summary>
        /// インデントの共通属性名称
        /// </summary>
        public const string InputFormIDChoices = "Choices";

        /// <summary>
        /// インデントの共通属性名称
        /// </summary>
        public const string InputFormIDFieldName = "FieldName";

        /// <summary>
        /// インデントの共通属性名称
        /// </summary>
        public const string InputFormIDAddNew = "AddNew";

        /// <summary>
        /// インデントの共通属性名称
        /// </summary>
        public const string InputFormIDDelete = "Delete";

        /// <summary>
        /// インデントの共通属性名称
        /// </summary>
        public const string InputFormIDAnnotFlag = "AnnotFlag";

        /// <summary>
        /// インデントの共通属性名称
        /// </summary>
        public const string InputFormIDPosition = "Position";

        /// <summary>
        /// 外観表示-フォント
        /// </summary>
        public const string InputFormIDFont = "Font";

        /// <summary>
        /// 外観表示-枠線
        /// </summary>
        public const string InputFormIDBorder = "Border";

        /// <summary>
        /// 外観表示-背景色
        /// </summary>
        public const string InputFormIDBackGround = "BackGround";

        /// <summary>
        /// インデントの共通属性名称
        /// </summary>
        public const string InputFormIDRequired = "Required";

        /// <summary>
        /// インデントの共通属性名称
        /// </summary>
        public const string InputFormIDReadOnly = "ReadOnly";

        /// <summary>
        /// インデントの共通属性名称
        /// </summary>
        public const string InputFormIDHidden = "Hidden";

        /// <summary>
        /// インデントの共通属性名称
        /// </summary>
        public const string InputFormIDNoExport = "NoExport";

        /// <summary>
        /// インデントの共通属性名称
        /// </summary>
        public const string InputFormIDRotate = "Rotate";

        /// <summary>
        /// チェックボックス-フィールド名編集
        /// </summary>
        public const string InputFormIDNewFieldName = "NewFieldName";

        /// <summary>
        /// 入力フォーム座標情報保存用の属性名称
        /// </summary>
        public const string InputFormIDsx = "sx";

        /// <summary>
        /// 入力フォーム座標情報保存用の属性名称
        /// </summary>
        public const string InputFormIDsy = "sy";

        /// <summary>
        /// 入力フォームサイズ情報保存用の属性名称
        /// </summary>
        public const string InputFormIDwidth = "width";

        /// <summary>
        /// 入力フォームサイズ情報保存用の属性名称
        /// </summary>
        public const string InputFormIDheight = "height";

        /// <summary>
        /// 禁止文字列-チェック禁止文字列個別
        /// </summary>
        public const string InputFormIDIndex = "Index";


        /// <summary>
        /// 禁止文字列-チェック禁止文字列個別
        /// </summary>
        public const string InputFormIDCaption = "Caption";

        /// <summary>
        /// 入力フォーム:リスト系と比較して属性取得を行うための値
        /// </summary>
        public const string InputFormIDSelected = "Selected";

        /// <summary>
        /// 入力フォーム:チェック系
        /// </summary>
        public const string InputFormIDChecked = "Checked";

        /// <summary>
        /// 入力フォーム-ボタン
        /// </summary>
        public const string InputFormIDButton = "Button";

        /// <summary>
        /// 入力フォーム:テキスト系-マスク値チェック
        /// </summary>
        public const string InputFormIDdefaultValue = "defaultValue";

        /// <summary>
        /// 入力フォーム-リスト
        /// </summary>
        public const string InputFormIDName = "Name";

        /// <summary>
        /// 入力フォーム-リスト
        /// </summary>
        public const string InputFormIDChoice = "Choice";

        /// <summary>
        /// 入力フォーム-リスト
        /// </summary>
        public const string InputFormIDListBox = "ListBox";

        /// <summary>
        /// 入力フォーム:テキスト系と比較して属性取得を行うための値
        /// </summary>
        public const string InputFormIDSort = "Sort";

        /// <summary>
        /// 入力フォーム:コンボ系と比較して属性取得を行うための値
        /// </summary>
        public const string InputFormIDAllowEdit = "AllowEdit";

        /// <summary>
        /// 入力フォーム:コンボ系と比較して属性取得を行うための値
        /// </summary>
        public const string InputFormIDCommitOnSelChange = "CommitOnSelChange";

        /// <summary>
        /// 入力フォーム:コンボ系と比較して属性取得を行うための値
        /// </summary>
        public const string InputFormIDFill = "Fill";

        /// <summary>
        /// 入力フォーム:各コントロールの背景色属性
        /// </summary>
        public const string InputFormIDbackGroundColor_R = "backGroundColor_R";

        /// <summary>
        /// 入力フォーム:各コントロールの背景色属性
        /// </summary>
        public const string InputFormIDbackGroundColor_G = "backGroundColor_G";

        /// <summary>
        /// 入力フォーム:各コントロールの背景色属性
        /// </summary>
        public const string InputFormIDbackGroundColor_B = "backGroundColor_B";

        /// <summary>
        /// 入力フォーム:各コントロールの枠線属性
        /// </summary>
        public const string InputFormIDborderStyle = "borderStyle";

        /// <summary>
        /// 入力フォーム:テキストフィールドの枠線
        /// </summary>
        public const string InputFormIDStroke = "Stroke";
        /// <summary>
        /// 入力フォーム:各コントロールの枠線属性
        /// </summary>
        public const string InputFormIDborderColor_R = "borderColor_R";

        /// <summary>
        /// 入力フォーム:各コントロールの枠線属性
        /// </summary>
        public const string InputFormIDborderColor_G = "borderColor_G";

        /// <summary>
        /// 入力フォーム:各コントロールの枠線属性
        /// </summary>
        public const string InputFormIDborderColor_B = "borderColor_B";

        /// <summary>
        /// 入力フォーム:各コントロールの枠線属性
        /// </summary>
        public const string InputFormIDborderWidth = "borderWidth";

        /// <summary>
        /// 入力フォーム:フォントリソースのファイル名
        /// </summary>
        public const string InputFormIDFontName = "FontName";

        /// <summary>
        /// 入力フォーム:フォントサイズ
        /// </summary>
        public const string InputFormIDFontSize = "FontSize";

        /// <summary>
        /// 入力フォーム:オートサイズの有無
        /// </summary>
        public const string InputFormIDFontSizeAuto = "FontSizeAuto";

        /// <summary>
        /// 入力フォーム:文字色 赤
        /// </summary>
        public const string InputFormIDFontColor_R = "FontColor_R";

        /// <summary>
        /// 入力フォーム:文字色 緑
        /// </summary>
        public const string InputFormIDFontColor_G = "FontColor_G";

        /// <summary>
        /// 入力フォーム:文字色 青
        /// </summary>
        public const string InputFormIDFontColor_B = "FontColor_B";

        /// <summary>
        /// 入力フォーム:ページ
        /// </summary>
        public const string InputFormIDpage = "page";

        /// <summary>
        /// 入力フォーム:リストボックス
        /// </summary>
        public const string InputFormIDTopIndex = "TopIndex";

        /// <summary>
        /// 入力フォーム:リストボックス
        /// </summary>
        public const string InputFormIDMultiSelect = "MultiSelect";

        /// <summary>
        /// 入力フォーム:リンク
        /// </summary>
        public const string InputFormIDTarget = "Target";

        /// <summary>
        /// 入力フォーム:リンククリック時ズーム
        /// </summary>
        public const string InputFormIDZoom = "Zoom";

        /// <summary>
        /// 入力フォーム:リンク先URI
        /// </summary>
        public const string InputFormIDDestString = "DestString";

        /// <summary>
        /// 入力フォーム:リンククリック時新規ウインドウ設定
        /// </summary>
        public const string InputFormIDNewWindow = "NewWindow";

        /// <summary>
        /// 入力フォーム:リンククリック時ページ遷移先
        /// </summary>
        public const string InputFormIDPage = "Page";

        /// <summary>
        /// 入力フォーム:リンククリック時ページ遷移先(Named)
        /// </summary>
        public const string InputFormIDNamed = "Named";

        /// <summary>
        /// 入力フォーム:アクション起動条件
        /// </summary>
        public const string InputFormIDTrigger = "Trigger";

        /// <summary>
        /// 入力フォーム:アクション飛び先URI
        /// </summary>
        public const string InputFormIDURI = "URI";

        /// <summary>
        /// 入力フォーム:リストボックス-選択肢ラベル
        /// </summary>
        public const string InputFormIDLabel = "Label";

        /// <summary>
        /// 入力フォーム:サブミット-サブミット対象フィールド
        /// </summary>
        public const string InputFormIDExclude = "Exclude";

        /// <summary>
        /// 入力フォーム:サブミット-サブミットデータ領域
        /// </summary>
        public const string InputFormIDIncludeNoValue = "IncludeNoValue";

        /// <summary>
        /// 入力フォーム:サブミット-リセット対象フィールド
        /// </summary>
        public const string InputFormIDFields = "Fields";

        /// <summary>
        /// 入力フォーム:ラジオボタン-選択項目
        /// </summary>
        public const string InputFormIDSelectedIndex = "SelectedIndex";

        /// <summary>
        /// 入力フォーム:ラジオボタン-再クリックの切り替え
        /// </summary>
        public const string InputFormIDNoToggleToOff = "NoToggleToOff";

        /// <summary>
        /// 入力フォーム:コンボボックス-リスト位置
        /// </summary>
        public const string InputFormIDScroll = "Scroll";

        /// <summary>
        /// 入力フォーム:テキストフィールド-入力値の代わりに記号表示
        /// </summary>
        public const string InputFormIDPassword = "Password";

        /// <summary>
        /// 入力フォーム:テキストフィールド-文字揃え
        /// </summary>
        public const string InputFormIDAlign = "Align";

        /// <summary>
        /// 入力フォーム:テキストフィールド-コーム表示
        /// </summary>
        public const string InputFormIDComb = "Comb";

        /// <summary>
        /// 入力フォーム:テキストフィールド-最大文字数
        /// </summary>
        public const string InputFormIDMaxLength = "MaxLength";

        /// <summary>
        /// 入力フォーム:テキストフィールド-複数行入力
        /// </summary>
        public const string InputFormIDMultiLine = "MultiLine";

        /// <summary>
        /// 入力フォーム:コンボボックス-ユーザ編集許可
        /// </summary>
        public const string InputFormIDEditBox = "EditBox";

        /// <summary>
        /// 入力フォーム:コンボボックス-編集項目
        /// </summary>
        public const string InputFormIDNewValue = "NewValue";

        /// <summary>
        /// 入力フォーム::ロード用XMLタグ
        /// </summary>
        public const string InputFormLoadIDType = "sv:Type";

        /// <summary>
        /// 入力フォーム::ロード用XMLタグ
        /// </summary>
        public const string InputFormLoadIDFieldName = "sv:FieldName";

        /// <summary>
        /// 入力フォーム::ロード用XMLタグ
        /// </summary>
        public const string InputFormLoadIDSubType = "sv:SubType";

        /// <summary>
        /// チェックボックス-マーク
        /// </summary>
        [Serializable]
        public class CheckBoxCaption
        {
            /// <summary>
            /// チェック
            /// </summary>
            public static readonly string Check = "4";

            /// <summary>
            /// 丸
            /// </summary>
            public static readonly string Circle = "l";

            /// <summary>
            /// バツ
            /// </summary>
            public static readonly string Cross = "8";

            /// <summary>
            /// 菱形
            /// </summary>
            public static readonly string Diamond = "u";

            /// <summary>
            /// 四角
            /// </summary>
            public static readonly string Square = "n";

            /// <summary>
            /// 星形
            /// </summary>
            public static readonly string Star = "H";
        }

        /// <summary>
        /// 入力フォーム:txt用-チェック禁止文字
        /// </summary>
        public const string FormAttrIDFormAttribute = "ExtendedAttribute";

        /// <summary>
        /// 入力フォーム:txt用-チェック禁止文字
        /// </summary>
        public const string FormAttrIDDelete = "Delete";

        /// <summary>
        /// 入力フォーム:txt用-チェック禁止文字
        /// </summary>
        public const string FormAttrIDDataType = "DataType";

        /// <summary>
        /// 入力フォーム:txt用-チェック禁止文字
        /// </summary>
        public const string FormAttrIDType = "Type";

        /// <summary>
        /// 入力フォーム:txt用-チェック禁止文字
        /// </summary>
        public const string FormAttrIDPattern = "Pattern";

        /// <summary>
        /// 入力フォーム:txt用-チェック禁止文字
        /// </summary>
        public const string FormAttrIDCustomExplanation = "PatternMsg";
        
        /// <summary>
        /// 手書き情報有無判定
        /// </summary>
        public const string FormAttrIDHandwriting = "Handwriting";

        /// <summary>
        /// 枠線
        /// </summary>
        [Serializable]
        public class BorderStyle
        {
            /// <summary>
            /// 実線
            /// </summary>
            public static readonly string SolidLine = "S";

            /// <summary>
            /// 点線
            /// </summary>
            public static readonly string DashedLine = "D";

            /// <summary>
            /// 立体
            /// </summary>
            public static readonly string Bevel = "B";

            /// <summary>
            /// 刻印
            /// </summary>
            public static readonly string Notch = "I";

            /// <summary>
            /// 下線
            /// </summary>
            public static readonly string Underline = "U";
        }
        
        /// <summary>
        /// アクションのトリガーの種類
        /// </summary>
        [Serializable]
        public class Trigger
        {
            /// <summary>
            /// マウスボタン＞解放
            /// </summary>
            public static readonly string ReleaseButton = "U";

            /// <summary>
            /// マウスボタン＞Click
            /// </summary>
            public static readonly string ClickButton = "D";

            /// <summary>
            /// マウスオーバー
            /// </summary>
            public static readonly string PointerInRange = "E";

            /// <summary>
            /// マウスアウト
            /// </summary>
            public static readonly string PointerOutRange = "X";

            /// <summary>
            /// フォーカス取得
            /// </summary>
            public static readonly string FocusInButton = "Fo";

            /// <summary>
            /// フォーカス損失
            /// </summary>
            public static readonly string FocusOutButton = "Bl";
        }

        /// <summary>
        /// ジャンプページの設定
        /// </summary>
        [Serializable]
        public class Named
        {
            /// <summary>
            /// 次ページ
            /// </summary>
            public static readonly string NextPage = "NextPage";

            /// <summary>
            /// 前ページ
            /// </summary>
            public static readonly string PrevPage = "PrevPage";

            /// <summary>
            /// 先頭ページ
            /// </summary>
            public static readonly string FirstPage = "FirstPage";

            /// <summary>
            /// 最終ページ
            /// </summary>
            public static readonly string LastPage = "LastPage";
        }

        /// <summary>
        /// アクション実施時の動作の状態の種類をenum定義する。
        /// </summary>
        public enum ActionType : Int16
        {
            /// <summary>
            /// サブミット
            /// </summary>
            [XmlEnum("0")]
            Submit,

            /// <summary>
            /// リセット
            /// </summary>
            [XmlEnum("1")]
            Reset,

            /// <summary>
            /// インポート
            /// </summary>
            [XmlEnum("2")]
            Import,
            
            /// <summary>
            /// スクリプト
            /// </summary>
            [XmlEnum("3")]
            Script
        }

        /// <summary>
        /// 文字揃えの種類をenum定義する。
        /// </summary>
        public enum Align : Int16
        {
            /// <summary>
            /// 左揃え
            /// </summary>
            [XmlEnum("0")]
            Left,

            /// <summary>
            /// 中央揃え
            /// </summary>
            [XmlEnum("1")]
            Center,

            /// <summary>
            /// 右揃え
            /// </summary>
            [XmlEnum("2")]
            Right,

            /// <summary>
            /// 均等配置
            /// </summary>
            [XmlEnum("3")]
            Equal
        }

        /// <summary>
        /// フィールド属性定義辞書のtype属性値の種類をenum定義する。
        /// </summary>
        public enum Type_FormAttribute : Int16
        {
            /// <summary>
            /// 値なし
            /// </summary>
            [XmlEnum("-1")]
            NONE = -1,

            /// <summary>
            /// カスタム
            /// </summary>
            [XmlEnum("0")]
            Custom,

            /// <summary>
            /// 文字列
            /// </summary>
            [XmlEnum("1")]
            String,

            /// <summary>
            /// 数値
            /// </summary>
            [XmlEnum("2")]
            Number,

            /// <summary>
            /// 日付
            /// </summary>
            [XmlEnum("3")]
            Date,
        }

        /// <summary>
        /// アノテーション属性フラグの種類をenum定義する。
        /// </summary>
        public enum AnnotFlag : Int16
        {
            /// <summary>
            /// プリントしない 非表示
            /// </summary>
            [XmlEnum("0")]
            NotPrintAndHidden,

            /// <summary>
            /// プリントしない 表示
            /// </summary>
            [XmlEnum("1")]
            NotPrintAndNotHidden,

            /// <summary>
            /// プリントする 非表示
            /// </summary>
            [XmlEnum("2")]
            PrintAndHidden,

            /// <summary>
            /// プリントする 表示
            /// </summary>
            [XmlEnum("3")]
            PrintAndNotHidden,
        }

        /// <summary>
        /// ボタンのアクション動作取得
        /// </summary>
        public enum ButtonActionTypes
        {
            /// <summary>
            /// サブミットフォーム
            /// </summary>
            [XmlEnum("0")]
            SubmitForm,

            /// <summary>
            /// フォームリセット
            /// </summary>
            [XmlEnum("1")]
            ResetForm,

            /// <summary>
            /// 移動
            /// </summary>
            [XmlEnum("4")]
            GoTo = 4,

            /// <summary>
            /// ファイルビューで開く
            /// </summary>
            [XmlEnum("5")]
            GoToR,

            /// <summary>
            /// URI
            /// </summary>
            [XmlEnum("6")]
            URI,  //Link

            /// <summary>
            /// 名前付き動作
            /// </summary>
            [XmlEnum("7")]
            Named //Named
        }

        /// <summary>
        /// リストボックス-リセット対象フィールド、サブミット方法
        /// </summary>
        public enum FieldsSelectTypes
        {
            /// <summary>
            /// 文書中の全てのフィールド
            /// </summary>
            AllFields,

            /// <summary>
            /// 選択されたフィールド
            /// </summary>
            SelectedFields,

            /// <summary>
            /// 選択したフィールド以外
            /// </summary>
            ExcludeSelectedFields
        }

        /// <summary>
        /// 手書き情報有無判定
        /// </summary>
        public enum Handwriting : Int16
        {
            /// <summary>
            /// 値なし
            /// </summary>
            [XmlEnum("-1")]
            NONE = -1,

            /// <summary>
            /// OFF
            /// </summary>
            [XmlEnum("0")]
            OFF = 0,

            /// <summary>
            /// ON 単文字に限定しない
            /// </summary>
            [XmlEnum("1")]
            ON_NotSpecified = 1,

            /// <summary>
            /// ON テキスト情報有りの場合(単文字に限定)
            /// </summary>
            [XmlEnum("2")]
            ON_Text = 2,

            /// <summary>
            /// ON イメージ情報有りの場合(単文字に限定)
            /// </summary>
            [XmlEnum("3")]
            ON_Image = 3,

            /// <summary>
            /// ON パス・点情報有りの場合(単文字に限定)
            /// </summary>
            [XmlEnum("4")]
            ON_Path = 4
        }

        /// <summary>
        /// リンク-新規ウインドウ設定
        /// </summary>
        public enum NewWindow : Int16
        {
            /// <summary>
            /// アプリに従う
            /// </summary>
            [XmlEnum("-1")]
            FollowViewer = -1,

            /// <summary>
            /// 現在のウインドウで表示
            /// </summary>
            [XmlEnum("0")]
            CurrentWindow = 0,

            /// <summary>
            /// 新しいウインドウで表示
            /// </summary>
            [XmlEnum("1")]
            NewWindow = 1
        }

        /// <summary>
        /// コントールのタイプ
        /// </summary>
        public enum ProfileType : Int16
        {
            /// <summary>
            /// テキスト系
            /// </summary>
            [XmlEnum("1")]
            Text = 1,

            /// <summary>
            /// ボタン系
            /// </summary>
            [XmlEnum("2")]
            Button,

            /// <summary>
            /// リスト系
            /// </summary>
            [XmlEnum("3")]
            Box
        }

        /// <summary>
        /// コントールのサブタイプ
        /// </summary>
        public enum SubType : Int16
        {
            /// <summary>
            /// その他（太枠3px）
            /// </summary>
            [XmlEnum("0")]
            Other = 0,

            /// <summary>
            /// チェック×プッシュ
            /// </summary>
            [XmlEnum("1")]
            Radio = 1,

            /// <summary>
            /// リストボックス
            /// </summary>
            [XmlEnum("0")]
            ListBox = 0,

            /// <summary>
            /// チェック○ノーマル
            /// </summary>
            [XmlEnum("2")]
            Check = 2,

            /// <summary>
            /// リスト
            /// </summary>
            [XmlEnum("1")]
            Combo = 1,

            /// <summary>
            /// コンボ
            /// </summary>
            [XmlEnum("2")]
            ComboEdit = 2,
        }

        /// <summary>
        /// リンクページの上下左右空きの設定
        /// </summary>
        public enum Zoom : Int16
        {
            /// <summary>
            /// 指定倍率[%]
            /// </summary>
            [XmlEnum("0")]
            ZoomSetting = 0,

            /// <summary>
            /// ページ全体が入る
            /// </summary>
            [XmlEnum("1")]
            FullZoom = 1,

            /// <summary>
            /// 幅に合わせる
            /// </summary>
            [XmlEnum("2")]
            FitWidth = 2,

            /// <summary>
            /// 現在の倍率
            /// </summary>
            [XmlEnum("3")]
            View = 3
        }
    }
}
