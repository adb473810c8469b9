/*
 * Applies zoom text typed or chosen by the user. The text is checked for percent-sign placement,
 * given a percent sign if missing, parsed into a factor, rounded and handed to PDFFileManager; the
 * entire-display option instead runs a fit-page command. The displayed text is then rebuilt from
 * the manager's current magnification.
 */
using CYBETO.FormDesigner.Common.Const;
using CYBETO.FormDesigner.Common.Utils;
using CYBETO.FormDesigner.Properties;
using CYBETO.FormDesigner.ViewModel.Manager;
using System;
using System.Windows.Input;

namespace CYBETO.FormDesigner.Sources.Common.Utils
{
    public static class MagnificationUtils
    {
        private static int CountChar(string str, char target)
        {
            // Counts occurrences by how much the string shrinks when the character is removed,
            // e.g. "1%%" with '%' gives 2.
            return str.Length - str.Replace(target.ToString(), "").Length;
        }

        private static bool IsEnabledMagnification(string magnification)
        {
            // 倍率に%が2つ以上含む
            // 倍率に%が1つ、且つ、%が末尾以外に含む
            string percent = Resources.unitPercent;
            int cnt = CountChar(magnification, percent[0]);
            if (cnt > 1) { return false; }
            // Only the first character of the percent unit is counted. "150%" and "150" pass,
            // while "15%0" and "1%%" fail.
            if (cnt == 1 && magnification.IndexOf(percent) < magnification.Length - 1) { return false; }

            return true;
        }

        // Memoやテキストフィールドの倍率変更
        // 上側ツリーメニューから操作（倍率コンボボックス/range slider/スパンズーム/ズーム枠ズーム/シフトドラッグ/+- ボタン）を行った際の処理
        public static bool MagnificationChanged(string magnificationWithPercentage, ICommand FitFullPageSizeEvent)
        {
            // 「全ページ表示」文字列と比較
            if (magnificationWithPercentage.Equals(Resources.PropertyOptionZoomEntireDisplay))
            {
                FitFullPageSizeEvent.Execute(null);
                return true;
            }

            // %を取り除いた文字列が数値として処理可能か
            float tmpMagnification = 0;
            if (false == UnitConversionUtils.Percentage2Magnification(magnificationWithPercentage, out tmpMagnification))
            {
                return false;
            }

            // round処理する
            tmpMagnification = (float)Math.Round(tmpMagnification, CommonConstants.MagnificationRoundDigit, MidpointRounding.AwayFromZero);

            return PDFFileManager.Instance.UpdateMagnification(tmpMagnification);
        }

        // canvasにあるコントロールの倍率変更
        // ツリーメニューから操作（倍率コンボボックス/range slider/スパンズーム/ズーム枠ズーム/シフトドラッグ/+- ボタン）を行った際の処理
        public static bool UpdateSelectedControlsMagnification(string magnification, out string resultMagnification, ICommand FitFullPageSizeEvent)
        {
            bool ret = false;

            // 倍率の表示を%で書式化
            resultMagnification = UnitConversionUtils.Magnification2Percentage(PDFFileManager.Instance.CurrentMagnification);

            // 倍率が正しい書式か判定
            if (IsEnabledMagnification(magnification))
            {
                string percent = Resources.unitPercent;
                if (false == magnification.EndsWith(percent) 
                    && false == magnification.Equals(Resources.PropertyOptionZoomEntireDisplay))
                {
                    // For example, "150" becomes "150%". The entire-display text is left unchanged
                    // so it still matches in MagnificationChanged.
                    magnification += percent;
                }

                ret = MagnificationChanged(magnification, FitFullPageSizeEvent);
            }

            // 倍率の表示を%で書式化(最大表示範囲より大きい場合・最小表示範囲より小さい場合の%表現を反映する）
            resultMagnification = UnitConversionUtils.Magnification2Percentage(PDFFileManager.Instance.CurrentMagnification);

            return ret;
        }
    }
}
