/*
 * Copies the base control's width, height or both onto the selected controls through
 * UpdateSelectedControlsFromBase. The three public methods only choose which dimensions Fit
 * changes. Each new size is capped by a per-control limit from PDFFileManager; the start position
 * is not changed.
 */
using System;
using CYBETO.FormDesigner.ViewModel.Manager;

namespace CYBETO.FormDesigner.Common.ControlOperation
{
    /// <summary>
    /// 選択中のコントロールのサイズを基準コントロール(最初に選択したもの)に合わせる
    /// </summary>
    public static class SizeFit
    {
        /// <summary>
        /// 幅を合わせる
        /// </summary>
        public static void Width()
        {
            Fit(true, false);
        }

        /// <summary>
        /// 高さを合わせる
        /// </summary>
        public static void Height()
        {
            Fit(false, true);
        }

        /// <summary>
        /// 幅と高さを合わせる
        /// </summary>
        public static void WidthHeight()
        {
            Fit(true, true);
        }

        /// <summary>
        /// サイズを合わせる(ページからはみ出す分は縮める)
        /// </summary>
        /// <param name="isWidth">幅を合わせるか</param>
        /// <param name="isHeight">高さを合わせるか</param>
        private static void Fit(bool isWidth, bool isHeight)
        {
            CommonDataManager.Instance.UpdateSelectedControlsFromBase((control, baseXml, xml) =>
            {
                if (isWidth)
                {
                    // The smaller of the base width and the control's limit wins. For example, a
                    // base width of 200 and a limit of 150 give 150.
                    xml.UpdateProfileWidth(Math.Min(baseXml.GetWidth(), PDFFileManager.Instance.GetLeftMaxWidth(xml)), control);
                }
                if (isHeight)
                {
                    // Same rule for height, using GetTopMaxHeight for the control.
                    xml.UpdateProfileHeight(Math.Min(baseXml.GetHeight(), PDFFileManager.Instance.GetTopMaxHeight(xml)), control);
                }
            });
        }
    }
}
