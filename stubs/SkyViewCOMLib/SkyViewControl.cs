// Stand-in for the maker's SkyView COM renderer (SkyViewCOMLib): it renders only blank pages.
// Only the members that PDFFileManager calls are declared here.
using System;
using System.Runtime.InteropServices;

namespace SkyViewCOMLib
{
    /// <summary>
    /// PDFファイルを開き、ページ情報の取得・イメージ化を行うSkyViewControlのインターフェース
    /// （CLSID E6BAEA74-0C70-44DE-8278-31279D806CFA の SkyViewControlClass が実装する）
    /// </summary>
    [ComVisible(true)]
    public interface SkyViewControl
    {
        /// <summary>
        /// PDFファイルを開きます。
        /// パスワードが違う場合は HRESULT 0x8004024A（E_PDF_PASSWORD_INVALID）の COMException、
        /// その他の読込失敗は E_FAIL の COMException を送出します。
        /// </summary>
        /// <param name="filePath">PDFファイルパス</param>
        /// <param name="password">パスワード</param>
        /// <param name="mode">オープンモード（0:Auto）</param>
        void Open(string filePath, string password, short mode);

        /// <summary>
        /// 開いているPDFファイルのページ数を取得するプロパティ（開いていなければ0）
        /// </summary>
        int NumPages { get; }

        /// <summary>
        /// 開いているPDFファイルを閉じます。
        /// </summary>
        void Close();

        /// <summary>
        /// フォームフィールドの描画種別を設定するプロパティ
        /// </summary>
        int RenderingFormFieldType { set; }

        /// <summary>
        /// Pdf2ImageStreamの使用キーを設定します。
        /// </summary>
        /// <param name="key">キー</param>
        void SetPdf2ImageSecurity(string key);

        /// <summary>
        /// 指定ページのイメージを作成します。
        /// </summary>
        /// <param name="image">イメージファイルのバイト配列（byte[]）</param>
        /// <param name="page">ページ番号（1から）</param>
        /// <param name="mag">拡大率（1.0で100%）</param>
        /// <param name="format">フォーマット（0:BMP）</param>
        /// <returns>0:成功、0以外:失敗</returns>
        int Pdf2ImageStream(out Array image, int page, float mag, short format);

        /// <summary>
        /// 指定ページの情報（幅・高さ、ポイント単位）をSPPageに設定します。
        /// </summary>
        /// <param name="pageNo">ページ番号（1から）</param>
        /// <param name="page">設定先のSPPage（SPPageClass）</param>
        void GetPageInfo(int pageNo, SPPage page);
    }
}
