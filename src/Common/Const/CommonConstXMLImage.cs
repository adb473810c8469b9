namespace CYBETO.FormDesigner.Common.Const
{
    /// <summary>
    /// フォームデザイナの共通定数群を定義するクラス
    /// </summary>
    public static class CommonConstXMLImage
    {
        /// <summary>
        /// フォルダアイコン
        /// </summary>
        public const string Page = @"pack://application:,,,/SPFormDesigner;component/assets/Page.png";

        /// <summary>
        /// フォルダアイコン
        /// </summary>
        public const string RadioGroup = @"pack://application:,,,/SPFormDesigner;component/assets/RadioGroup.png";

        /// <summary>
        /// テキストボックスのアイコン
        /// </summary>
        public const string Textbox = @"pack://application:,,,/SPFormDesigner;component/assets/Textbox.png";

        /// <summary>
        /// リストボックスのアイコン
        /// </summary>
        public const string Listbox = @"pack://application:,,,/SPFormDesigner;component/assets/Listbox.png";

        /// <summary>
        /// コンボボックスのアイコン
        /// </summary>
        public const string Combobox = @"pack://application:,,,/SPFormDesigner;component/assets/Combobox.png";

        /// <summary>
        /// チェックボックスのアイコン
        /// </summary>
        public const string Checkbox = @"pack://application:,,,/SPFormDesigner;component/assets/Checkbox.png";

        /// <summary>
        /// ラジオボタンのアイコン
        /// </summary>
        public const string Radiobutton = @"pack://application:,,,/SPFormDesigner;component/assets/Radiobutton.png";

        /// <summary>
        /// プッシュボタンのアイコン
        /// </summary>    
        public const string Pushbutton = @"pack://application:,,,/SPFormDesigner;component/assets/Pushbutton.png";

        // モバイルレイアウトで使うコンポーネント
        /// <summary>
        /// モバイルレイアウトのグループのアイコン
        /// </summary>    
        public const string MobileLayoutGroup = @"pack://application:,,,/SPFormDesigner;component/assets/MobileLayoutGroup.png";
        /// <summary>
        /// モバイルレイアウトのテキストのアイコン
        /// </summary>    
        public const string MobileLayoutText = @"pack://application:,,,/SPFormDesigner;component/assets/MobileLayoutText.png";
    }
}
