// Stand-in for the maker's SkyView COM renderer (SkyViewCOMLib): it renders only blank pages.
// Only the members that PDFFileManager calls are declared here.
using System.Runtime.InteropServices;

namespace SkyViewCOMLib
{
    /// <summary>
    /// SkyViewControl.GetPageInfoで取得するページ情報のインターフェース
    /// （CLSID 25B17392-B3ED-4D6F-97B7-24FD08391191 の SPPageClass が実装する）
    /// </summary>
    [ComVisible(true)]
    public interface SPPage
    {
        /// <summary>
        /// ページの幅（ポイント）を取得するプロパティ
        /// </summary>
        double width { get; }

        /// <summary>
        /// ページの高さ（ポイント）を取得するプロパティ
        /// </summary>
        double height { get; }
    }
}
