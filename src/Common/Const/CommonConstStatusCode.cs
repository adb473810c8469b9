namespace CYBETO.FormDesigner.Common.Const
{
    /// <summary>
    /// 終了ステータス情報
    /// </summary>
    public static class CommonConstStatusCode
    {
        /// <summary>
        /// 終了コード
        /// </summary>
        public enum ExitCode
        {
            /// <summary>
            /// フォーム定義のみ出力して終了
            /// </summary>
            ContinueWithForm = 1,

            /// <summary>
            /// 出力せずに閉じる
            /// </summary>
            Cancel = 2,

            /// <summary>
            /// フォーム設定XMLを変更して保存する
            /// </summary>
            UseAnotherXML = 3,

            /// <summary>
            /// フォーム設定XMLとレイアウト設定XMLを出力して終了
            /// </summary>
            ContinueWithFormAndMobile,

            /// <summary>
            /// レイアウト設定XMLのみ出力して終了
            /// </summary>
            ContinueWithMobile,
        }

        /// <summary>
        /// PDFファイル読み込み処理の復帰情報
        /// </summary>
        public enum PDFOpenResult
        {
            /// <summary>
            /// 　正常終了
            /// </summary>
            Success = 0,

            /// <summary>
            /// 入力されたパスワードでは復号化できない
            /// </summary>	
            InvalidPassword,

            /// <summary>
            /// その他エラー
            /// </summary>	
            OtherError
        }

        /// <summary>
        ///  XMLファイルの書き出し処理のリザルトステータス取得
        /// </summary>
        public enum SaveXMLSubSetResult
        {
            /// <summary>
            /// 正常終了
            /// </summary>
            Success = 0,

            /// <summary>
            /// その他エラー
            /// </summary>
            OtherError,

            /// <summary>
            /// リスト登録エラー
            /// </summary>
            ListChoicesNotRegisteredError,

            /// <summary>
            /// ラジオボタン選択エラー
            /// </summary>
            RadioChoicesNotSelectedError,
        }
    }
}
