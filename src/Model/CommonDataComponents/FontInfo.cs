/*
 * Builds the choices offered by the font pickers and checks whether a typed size is accepted.
 * FontSizes starts with the automatic-size entry, followed by the fixed size table. FontNames
 * lists the installed system font families that RemoveSymbolFonts keeps.
 */
using System.Collections.ObjectModel;
using System.Windows.Media;

namespace CYBETO.FormDesigner.Model.CommonDataComponents
{
    public sealed class FontInfo : ViewModel.NotificationPropertyBase
    {
        /// <summary>
        /// フォントサイズの最小値
        /// </summary>
        private const int MinFontSize = 2;

        /// <summary>
        /// フォントサイズの最大値
        /// </summary>
        private const int MaxFontSize = 300;

        /// <summary>
        /// フォントサイズにデフォルトで追加する値の定義
        /// </summary>
        private string[] fontsizetable = new string[] { "8", "9", "10", "10.5", "11", "12", "14", "16", "18", "20", "22", "24", "26", "28", "36", "48", "72" };

        /// <summary>
        /// フォント名
        /// </summary>
        public ObservableCollection<string> FontNames { get; private set; }

        /// <summary>
        /// フォントサイズ
        /// </summary>
        public ObservableCollection<string> FontSizes { get; private set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FontInfo()
        {
            FontSizes = new ObservableCollection<string>();
            FontSizes.Add(Properties.Resources.ribbonMenuHomeFontAutomatic);
            for (int i = 0; i < fontsizetable.Length; i++)
            {
                FontSizes.Add(fontsizetable[i]);
            }

            FontNames = new ObservableCollection<string>();
            foreach (FontFamily family in Fonts.SystemFontFamilies)
            {
                if (RemoveSymbolFonts(family))
                {
                    FontNames.Add(family.Source);
                }
            }
        }

        /// <summary>
        /// フォントに記号フォントが含まれているかどうか判定する。
        /// 含まれている場合はfalseを返却する
        /// </summary>
        /// <param name="family">フォントファミリ</param>
        /// <returns>true:フォントにシンボルフォントが含まれていない、false:フォントにシンボルフォントが含まれている</returns>
        private bool RemoveSymbolFonts(FontFamily family)
        {
            // Only the first typeface that yields a GlyphTypeface decides, and any later typefaces
            // are not examined. A family in which no typeface yields one returns false and is left
            // out of the list.
            foreach (Typeface typeface in family.GetTypefaces())
            {
                System.Windows.Media.GlyphTypeface glyphTypeface = null;
                if (typeface.TryGetGlyphTypeface(out glyphTypeface))
                {
                    if (glyphTypeface.Symbol)
                    {
                        return false;
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 指定されたフォントサイズの有効判定
        /// </summary>
        /// <param name="fontSize">フォントサイズ</param>
        /// <returns>true:フォントサイズの指定が可能、false:フォントのサイズの指定が不可</returns>
        public static bool IsEnableFontSize(string fontSize, bool isFontAutomaticNum = false)
        {
            // fontSize must not be null. The automatic entry is always valid. Any other text must
            // parse as a decimal and lie between 2 and 300 inclusive, so "10.5" passes while "1",
            // "301" and "abc" fail.
            if (fontSize.Equals(Properties.Resources.ribbonMenuHomeFontAutomatic))
            {
                return true;
            }
            decimal fontSizeNum = new decimal();
            if (!decimal.TryParse(fontSize, out fontSizeNum))
            {
                return false;
            }
            // With isFontAutomaticNum true, 0 is accepted even though it lies below the minimum
            // checked next.
            if (isFontAutomaticNum && fontSizeNum == decimal.Zero)
            {
                return true;
            }
            if (fontSizeNum < new decimal(MinFontSize) || fontSizeNum > new decimal(MaxFontSize))
            {
                return false;
            }
            return true;
        }
    }
}
