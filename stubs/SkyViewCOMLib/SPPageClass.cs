// Stand-in for the maker's SkyView COM renderer (SkyViewCOMLib): it renders only blank pages.
// SPPageClass only holds the page size that SkyViewControlClass.GetPageInfo fills in.
using System.Runtime.InteropServices;

namespace SkyViewCOMLib
{
    /// <summary>
    /// ページ情報クラス（CLSID 25B17392-B3ED-4D6F-97B7-24FD08391191）
    /// </summary>
    [ComVisible(true)]
    [Guid("25B17392-B3ED-4D6F-97B7-24FD08391191")]
    [ClassInterface(ClassInterfaceType.None)]
    public class SPPageClass : SPPage
    {
        /// <summary>
        /// ページの幅（ポイント）を保持するフィールド
        /// </summary>
        private double _Width;

        /// <summary>
        /// ページの高さ（ポイント）を保持するフィールド
        /// </summary>
        private double _Height;

        /// <summary>
        /// ページ情報クラスを生成します。
        /// </summary>
        public SPPageClass()
        {
            _Width = 0;
            _Height = 0;
        }

        /// <summary>
        /// ページの幅（ポイント）を取得するプロパティ
        /// </summary>
        public double width
        {
            get { return _Width; }
        }

        /// <summary>
        /// ページの高さ（ポイント）を取得するプロパティ
        /// </summary>
        public double height
        {
            get { return _Height; }
        }

        /// <summary>
        /// ページの幅・高さ（ポイント）を設定します。
        /// </summary>
        /// <param name="width">幅</param>
        /// <param name="height">高さ</param>
        internal void SetSize(double width, double height)
        {
            _Width = width;
            _Height = height;
        }
    }
}
