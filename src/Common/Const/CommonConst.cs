using System;
using System.Collections.Generic;
using System.Windows.Media;

namespace CYBETO.FormDesigner.Common.Const
{
    /// <summary>
    /// フォームデザイナの共通定数群を定義するクラス
    /// </summary>
    public static class CommonConstants
    {
        /// <summary>
        /// 入力フィールド文字列長の最大値
        /// </summary>
        public static readonly int MaxInputFieldLength = 100;

        /// <summary>
        /// 入力テキスト文字列長の最大値
        /// </summary>
        public static readonly int MaxInputTextLength = 10000;

        /// <summary>
        /// 入力ボタンキャプション文字列長の最大値
        /// </summary>
        public static readonly int MaxInputButtonCaptionLength = 100;

        /// <summary>
        /// 入力リンク先URL文字列長の最大値
        /// </summary>
        public static readonly int MaxInputURLLength = 2048;

        /// <summary>
        /// 入力コントロール数の上限
        /// </summary>
        public static readonly int MaxInputControlNumPage = 1500;

        /// <summary>
        /// 枠線の最小幅
        /// </summary>
        public static readonly double MinBorderStyleWidth = 1;

        /// <summary>
        /// 枠線の最大幅
        /// </summary>
        public static readonly double MaxBorderStyleWidth = 100;

        /// <summary>
        /// Undo/Redo管理コレクションの最大保持数
        /// </summary>
        public static readonly int MaxUndoRedoStackCount = 10;

        /// <summary>
        /// コントロール角サイズの調節最小値
        /// </summary>
        public static readonly double MinResizeCornerSize = 1;

        /// <summary>
        /// サイズ変更ハンドルの最小サイズ
        /// </summary>
        public static readonly double MinSizingHandleSize = 10;

        /// <summary>
        /// 表示で使用するdpi
        /// </summary>
        public static readonly double dpi = 96.0;

        /// <summary>
        /// テキストフィールドの最大文字数最大値
        /// </summary>
        public static readonly Int16 MaximumMaxLength = 10000;

        /// <summary>
        /// テキストフィールドの最大文字数最小値
        /// </summary>
        public static readonly Int16 MinimumMaxLength = 1;

        /// <summary>
        /// フィールド名のプロパティ名
        /// </summary>
        public static readonly string FieldName = "FieldName";

        /// <summary>
        /// フォント自動サイズの既定値
        /// </summary>
        public static readonly double FontAutoSizeDefault = 11.0;

        /// <summary>
        /// テーマ色セットです。
        /// 定義は参考資料のスクリーンショットを参照してください。
        /// </summary>
        /// <value>
        /// The theme colors.
        /// </value>
        public static Color[] ThemeColors =
        {
                /* 白, 黒, 背景色 */
                Color.FromRgb(0xFF, 0xFF, 0xFF),
                Color.FromRgb(0x00, 0x00, 0x00),
                Color.FromRgb(0xE7, 0xE6, 0xE6),
                 
                /* テーマ色1～10の順 */
                Color.FromRgb(0x44, 0x54, 0x6A),
                Color.FromRgb(0x44, 0x72, 0xC4),
                Color.FromRgb(0xED, 0x7D, 0x31),
                Color.FromRgb(0xA5, 0xA5, 0xA5),
                Color.FromRgb(0xFF, 0xC0, 0x00),
                Color.FromRgb(0x5B, 0x9B, 0xD5),
                Color.FromRgb(0x70, 0xAD, 0x47)
            };

        /// <summary>
        /// コントロール枠線点線ControlAdornerの要素名。
        /// </summary>
        public static string ControlBorderDashLineName = "DashLine";

        /// <summary>
        /// 空文字列
        /// </summary>
        public const string EMPTY_STRING = "";

        /// <summary>
        /// 数値0
        /// </summary>
        public const int NumberZero = 0;

        /// <summary>
        /// 数値1
        /// </summary>
        public const int NumberOne = 1;

        /// <summary>
        /// TabOrderのControlAdornerの要素名。
        /// </summary>
        public static string ControlTabOrderAdorner = "TabOrder";

        /// <summary>
        /// URLの初期文字列
        /// </summary>
        public static string DefaultURI = "http://";

        /// <summary>
        /// 枠線登録時のプロパティ名
        /// </summary>
        public static string ControlBorderStyleName = "BorderStyle";

        /// <summary>
        /// フィールド名登録時のプロパティ名
        /// </summary>
        public static string ControlFieldName = "FieldName";

        /// <summary>
        /// リストボックス-選択肢の最大個数
        /// </summary>
        public static readonly int MaxListCount = 200;

        /// <summary>
        /// 小数点以下の桁数指定
        /// </summary>
        public static readonly int MathRoundDigit = 2;

        /// <summary>
        /// ページ上のコントロールの最大数
        /// </summary>
        public static readonly int MaxControlCountOnPage = 1500;

        /// <summary>
        /// XMLのIgnoreプロパティサフィックス
        /// </summary>
        public static readonly string XmlIgnoreSuffix = "Specified";

        /// <summary>
        /// PDFの最大倍率
        /// </summary>
        public static readonly float MaxPDFMagnification = 3;

        /// <summary>
        /// PDFの最小倍率
        /// </summary>
        public static readonly float MinPDFMagnification = 0.25f;

        /// <summary>
        /// 倍率を丸める桁
        /// </summary>
        public static readonly int MagnificationRoundDigit = 3;

        /// <summary>
        /// 矢印キー移動時の移動量
        /// </summary>
        public static readonly double MovePointDistanceWhenKeyDown = 1;

        /// <summary>
        /// キー操作「KeyUp」を表す
        /// </summary>
        public static readonly string ArrowKeyUp = @"KeyUp";
        /// <summary>
        /// キー操作「KeyDown」を表す
        /// </summary>
        public static readonly string ArrowKeyDown = @"KeyDown";
        /// <summary>
        /// マウス操作「MouseDrop」を表す
        /// </summary>
        public static readonly string MouseDrop = @"MouseDrop";
        /// <summary>
        /// マウス操作「MouseDropDown」を表す
        /// </summary>
        public static readonly string MouseDropDownSide = @"MouseDropDownSide";
        /// <summary>
        /// マウス操作「MouseDropUpSide」を表す
        /// </summary>
        public static readonly string MouseDropUpSide = @"MouseDropUpSide";
        /// <summary>
        /// 位置x
        /// </summary>
        public static readonly string VerticalTabOrder = @"VerticalTabOrder";
        /// <summary>
        /// 位置y
        /// </summary>
        public static readonly string HorizontalTabOrder = @"HorizontalTabOrder";
        /// <summary>
        /// 表示
        /// </summary>
        public static readonly string TabOrderDisplay = @"TabOrderDisplay";

        /// <summary>
        /// 親ラジオボタン（ラジオボタングルーピングの該当グループ内のラジオボタンをListBoxで表示するときの親)
        /// </summary>
        public static readonly string ParentRadio = @"ParentRadio";

        /// <summary>
        /// 拡張プラグインのファイル名
        /// </summary>
        public static readonly string PLUGIN_FORMDESIGNER_EXPANSION = @"SkyFormDesignerExpansion.sppi";

        /// <summary>
        /// モバイルレイアウトプラグインのファイル名
        /// </summary>
        public static readonly string PLUGIN_FORMDESIGNER_MOBILELAYOUT = @"SPFormMobileLayout.dll";

        /// <summary>
        /// プラグインごとの配置フォルダ
        /// </summary>
        public static Dictionary<string, string> PluginDirectoryDictionary = new Dictionary<string, string>()
        {
            { PLUGIN_FORMDESIGNER_EXPANSION, "Plugins" },
            { PLUGIN_FORMDESIGNER_MOBILELAYOUT, "" }
        };

        /// <summary>
        /// センチメートルからの換算係数
        /// </summary>
        public static readonly double CentimeterToPoint = 37.79533333333333;

        /// <summary>
        /// プロパティ領域の幅
        /// </summary>
        public static readonly int PropertyWidth = 262;

        /// <summary>
        /// モバイルデザイナの既定の幅
        /// </summary>
        public static readonly double MobileDesignerDefaultWidth = 7.15;

        /// <summary>
        /// モバイルデザイナの既定の高さ
        /// </summary>
        public static readonly double MobileDesignerDefaultHeight = 14.67;

        /// <summary>
        /// モバイルレイアウトのテキストラベルの最大文字数
        /// </summary>
        public static readonly int MobileTextLabelMaxLength = 1000;

        /// <summary>
        /// レジストリキー：モバイルレイアウトのプレビュー幅
        /// </summary>
        public static readonly string RegkeyMobileLayoutPreviewWidth = @"MobileLayout_PreviewWidth";

        /// <summary>
        /// レジストリキー：モバイルレイアウトのプレビュー高さ
        /// </summary>
        public static readonly string RegkeyMobileLayoutPreviewHeight = @"MobileLayout_PreviewHeight";

        /// <summary>
        /// レジストリキー：モバイルレイアウトのUndo/Redoクリア確認
        /// </summary>
        public static readonly string RegkeyMobileLayoutUndoRedoClearCheck = @"MobileLayout_UndoRedoClearCheck";

        /// <summary>
        /// プリンタ情報ファイルのパス
        /// </summary>
        public static readonly string SPDPrinterInfoPath = @".\SPDPrinterInfo.ini";

        /// <summary>
        /// プリンタ情報ファイルのキー
        /// </summary>
        public static readonly string SPDPrinterInfoKey = @"DriverGroupName";

        /// <summary>
        /// プリンタ情報ファイルのセクション
        /// </summary>
        public static readonly string SPDPrinterInfoSection = @"Printer";
        
        /// <summary>
        /// 追加ボタン種類
        /// </summary>
        public enum AddControlType
        {
            /// <summary>
            /// Values run 0 to 6 in declaration order, so default(AddControlType) is Text, not
            /// None. Inserting a member shifts every later value.
            /// </summary>
            Text
            , List
            , Combo
            , Checkbox
            , Radio
            , Push
            , None
        }

        /// <summary>
        /// 移動方向 上、下、右、左
        /// </summary>
        public enum ControlMoveToDirection
        {
            /// <summary>
            /// Plain sequential values 0 to 3 without [Flags], so one value names exactly one
            /// direction and the default is Up.
            /// </summary>
            Up,
            Down,
            Right,
            Left
        }

        /// <summary>
        /// Not [Flags]: MultiLine is 0 and so also the default. OR-ing members gives wrong results,
        /// e.g. Password | Comb equals 3, which is None.
        /// </summary>
        public enum TextState
        {
            MultiLine,
            Password,
            Comb,
            None
        }

        /// <summary>
        /// ペースト位置のタイプ
        /// 右下:LowerRight
        /// 上へ再試行:RetryUp
        /// </summary>
        public enum PasteDirectionType
        {
            /// <summary>
            /// LowerRight is 0 and therefore the default paste direction; RetryUp is 1.
            /// </summary>
            LowerRight,
            RetryUp,
        }

        /// <summary>
        /// 選択中のコントロールの状態を示します。
        /// </summary>
        [Flags]
        public enum SelectedMobileControlType
        {
            /// <summary>
            /// 固定（移動、ロックなし)
            /// </summary>
            Fixed = 0b00000000,

            /// <summary>
            /// 比率固定(可変)
            /// </summary>
            RatioLocked = 0b00000001,

            /// <summary>
            /// 可変
            /// </summary>
            Resizable = 0b00000010,

            /// <summary>
            /// 移動可
            /// </summary>
            Arrangable = 0b00000100,
        }

        /// <summary>
        /// モバイルレイアウトで使用できるグループネストの最大の深さ
        /// </summary>
        public static readonly int MobileLayoutGroupDepthLimit = 6;

        /// <summary>
        /// チェックボックス（ラジオボタン、プッシュボタン含む）の大きさの最小値
        /// </summary>
        public static readonly double MobileLayoutCheckBoxUnitSize = 14;

        /// <summary>
        /// テキストフィールド３行分の高さの最小値
        /// </summary>
        public static readonly double MobileLayoutTextFieldUnitHeight = 40;

        /// <summary>
        /// リストボックス(複数選択可)４行分の高さの最小値
        /// </summary>
        public static readonly double MobileLayoutListBoxMultiSelectHeight = 60;

        /// <summary>
        /// デバイスサイズのサイズの最大値
        /// </summary>
        public static readonly double MobileLayoutDeviceMaxSize = 100;

        /// <summary>
        /// デバイスサイズのサイズの最小値
        /// </summary>
        public static readonly double MobileLayoutDeviceMinSize = 3;

        /// <summary>
        /// コントロール種類の名称：モバイルレイアウトのグループの名称
        /// </summary>
        public static readonly string MobileLayoutGroupName = @"グループ";
        /// <summary>
        /// コントロールの種類の名称：モバイルレイアウトのテキストの名称
        /// </summary>
        public static readonly string MobileLayoutTextName = @"テキスト";

        /// <summary>
        /// モバイルレイアウト最小リサイズ可能幅
        /// </summary>
        public static readonly Decimal MobileLayoutMinResizableWidth = 10;

        /// <summary>
        /// モバイルレイアウト最小リサイズ可能高さ
        /// </summary>
        public static readonly Decimal MobileLayoutMinResizableHeight = 10;

        /// <summary>
        /// モバイルレイアウト最大リサイズ可能幅
        /// </summary>
        public static readonly Decimal MobileLayoutMaxResizableWidth = 3000;

        /// <summary>
        /// モバイルレイアウト最大リサイズ可能高さ
        /// </summary>
        public static readonly Decimal MobileLayoutMaxResizableHeight = 3000;

        /// <summary>
        /// モバイルレイアウトのコントロールツリーのコントロールを表す
        /// </summary>
        public enum MobileLayoutControlTreeNodeTypes
        {
            /// <summary>
            /// モバイルレイアウトのグループを表す
            /// </summary>
            Group,

            /// <summary>
            /// モバイルレイアウトのグループ以外のコントロールを表す
            /// </summary>
            Text,

            /// <summary>
            /// シートの一覧
            /// </summary>
            Others,
        }

        /// <summary>
        /// モバイルレイアウト上のコントロールの大分類を表す
        /// </summary>
        public enum MobileLayoutType
        {
            /// <summary>
            /// グループ
            /// </summary>
            Group,

            /// <summary>
            /// それ以外のコンロール
            /// </summary>
            Others,
        }

        /// <summary>
        /// モバイルレイアウト上のコントロールの小分類を表す
        /// </summary>
        public enum MobileLayoutSubtype
        {
            /// <summary>
            /// グループ
            /// </summary>
            Group,

            /// <summary>
            /// テキスト
            /// </summary>
            Text,

            /// <summary>
            /// それ以外のコンロール
            /// </summary>
            Others,
        }

    }
}
