/*
 * Aligns the selected controls to the base control through
 * CommonDataManager.UpdateSelectedControlsFromBase, which calls the given update with each
 * control, the base profile and that control's profile. Each public method only supplies a formula
 * for the new start coordinate in points. AlignHorizontal and AlignVertical clamp that value so
 * the control stays on the page. The page size is the PDF page image width or height, converted
 * from pixels to points.
 */
using System;
using CYBETO.FormDesigner.Common.Utils;
using CYBETO.FormDesigner.Model.InputFormProfiles;
using CYBETO.FormDesigner.ViewModel.Manager;

namespace CYBETO.FormDesigner.Common.ControlOperation
{
    /// <summary>
    /// 選択中のコントロールの位置を基準コントロール(最初に選択したもの)に揃える
    /// </summary>
    public static class AlignChange
    {
        #region 横方向

        /// <summary>
        /// 左揃え
        /// </summary>
        public static void Left()
        {
            AlignHorizontal((baseXml, xml) => baseXml.GetPointSX());
        }

        /// <summary>
        /// 左右中央揃え
        /// </summary>
        public static void LeftRightCenter()
        {
            // Centres on the base control. For example, a base at X 100 with width 80 and a target
            // of width 40 gives 100 + (80 - 40) / 2 = 120.
            AlignHorizontal((baseXml, xml) => baseXml.GetPointSX() + (baseXml.GetWidth() - xml.GetWidth()) / 2);
        }

        /// <summary>
        /// 右揃え
        /// </summary>
        public static void Right()
        {
            // Right edges match: with the same numbers, 100 + 80 - 40 = 140, so the target ends at
            // 180 like the base.
            AlignHorizontal((baseXml, xml) => baseXml.GetPointSX() + baseXml.GetWidth() - xml.GetWidth());
        }

        #endregion

        #region 縦方向

        /// <summary>
        /// 上揃え
        /// </summary>
        public static void Top()
        {
            AlignVertical((baseXml, xml) => baseXml.GetPointSY());
        }

        /// <summary>
        /// 上下中央揃え
        /// </summary>
        public static void TopBottomCenter()
        {
            AlignVertical((baseXml, xml) => baseXml.GetPointSY() + (baseXml.GetHeight() - xml.GetHeight()) / 2);
        }

        /// <summary>
        /// 下揃え
        /// </summary>
        public static void Bottom()
        {
            AlignVertical((baseXml, xml) => baseXml.GetPointSY() + baseXml.GetHeight() - xml.GetHeight());
        }

        #endregion

        #region Private

        /// <summary>
        /// 横位置を揃える(ページ内に収める)
        /// </summary>
        /// <param name="getPointSX">揃えるX座標(ポイント)を基準と対象のXML情報から求める処理</param>
        private static void AlignHorizontal(Func<XMLCommonProfile, XMLCommonProfile, double> getPointSX)
        {
            // The page width is converted once per command, not once per control.
            double pageWidth = UnitConversionUtils.PixelToPoint(PDFFileManager.Instance.ImageEqualTimesWidth);
            // Min first caps the start so the right edge fits (pageWidth - width), then Max(0)
            // takes over if the control is wider than the page. For example, page 595 and width
            // 600 give min -5, so the result is 0.
            CommonDataManager.Instance.UpdateSelectedControlsFromBase((control, baseXml, xml) =>
                xml.UpdatePointSX(Math.Max(0, Math.Min(getPointSX(baseXml, xml), pageWidth - xml.GetWidth())), control));
        }

        /// <summary>
        /// 縦位置を揃える(ページ内に収める)
        /// </summary>
        /// <param name="getPointSY">揃えるY座標(ポイント)を基準と対象のXML情報から求める処理</param>
        private static void AlignVertical(Func<XMLCommonProfile, XMLCommonProfile, double> getPointSY)
        {
            // Same clamping as the horizontal case, using the page height and the control height.
            double pageHeight = UnitConversionUtils.PixelToPoint(PDFFileManager.Instance.ImageEqualTimesHeight);
            CommonDataManager.Instance.UpdateSelectedControlsFromBase((control, baseXml, xml) =>
                xml.UpdatePointSY(Math.Max(0, Math.Min(getPointSY(baseXml, xml), pageHeight - xml.GetHeight())), control));
        }

        #endregion
    }
}
