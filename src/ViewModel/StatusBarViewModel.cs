/*
 * Mirrors the PDFFileManager singleton into bindable status bar values: open state, current page,
 * page count, prev/next availability and magnification. The constructor copies the initial values
 * and subscribes to the manager's PropertyChanged. PDFFileManagerChanged then copies each changed
 * value across by property name. Page texts pass through PageNum2DisplayString, so a value that is
 * not a positive integer is shown as "-". The navigation and fit commands, and UpdatePageNum,
 * forward straight to PDFFileManager, which stays the owner of the real state.
 */
namespace CYBETO.FormDesigner.ViewModel
{
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Windows.Input;
    using Common.Utils;
    using Manager;

    ///------------------------------------------------------------------------------------------------
    /// <summary>
    /// status bar viewmodel
    /// </summary>
    public class StatusBarViewModel : NotificationPropertyBase
    {
        private bool _IsOpen;//PDF is open or not
        /// <summary>
        /// Holds the display form of the page, after PageNum2DisplayString, not the raw page
        /// number.
        /// </summary>
        private string _PDFCurrentPage;//PDF current page

        private string _PDFPageNum;//PDF page num

        /// <summary>
        /// exist prev page or not
        /// </summary>
        private bool _IsExistPrevPage;

        /// <summary>
        /// exist next page or not
        /// </summary>
        private bool _IsExistNextPage;

        //current magnification
        private string _CurrentMagnification;

        ///------------------------------------------------------------------------------------------------
        /// <summary>
        /// constructor
        /// </summary>
        public StatusBarViewModel()
        {
            // These starting values pass through PageNum2DisplayString, so "" and "0" are both
            // stored as "-".
            PDFCurrentPage = "";
            PDFPageNum = "0";

            // Prev/next availability is the inverse of whether the first or last page is shown.
            IsExistPrevPage = !PDFFileManager.Instance.IsShowFirstPage;
            IsExistNextPage = !PDFFileManager.Instance.IsShowLastPage;
            CurrentMagnification = UnitConversionUtils.Magnification2Percentage(
                  PDFFileManager.Instance.CurrentMagnification);
            // From here on, PDFFileManager change notifications are copied into this view model's
            // properties.
            PDFFileManager.Instance.PropertyChanged += PDFFileManagerChanged;

            MoveToFirstEvent = CreateCommand(v => PDFFileManager.Instance.ReflectBMPImageFirstPageOnCanvas(), null);
            MoveToPrevEvent = CreateCommand(v => PDFFileManager.Instance.ReflectBMPImagePrevPageOnCanvas(), null);
            MoveToNextEvent = CreateCommand(v => PDFFileManager.Instance.ReflectBMPImageNextPageOnCanvas(), null);
            MoveToLastEvent = CreateCommand(v => PDFFileManager.Instance.ReflectBMPImageLastPageOnCanvas(), null);
            FitFullPageSizeEvent = CreateCommand(v => PDFFileManager.Instance.OnFitFullPageSizeEvent(), null);
        }

        private void PDFFileManagerChanged(object sender, PropertyChangedEventArgs e)
        {
            // Events from senders other than PDFFileManager are ignored, as are property names not
            // listed below.
            PDFFileManager target = sender as PDFFileManager;
            if (target == null)
            {
                return;
            }

            if (e.PropertyName == "IsOpen")
            {
                IsOpen = target.IsOpen;
                return;
            }

            if (e.PropertyName == "CurrentPage")
            {
                PDFCurrentPage = target.CurrentPage.ToString();
                return;
            }

            if (e.PropertyName == "PageNum")
            {
                PDFPageNum = target.PageNum.ToString();
                return;
            }

            if (e.PropertyName == "IsShowFirstPage")
            {
                IsExistPrevPage = !target.IsShowFirstPage;
                return;
            }

            if (e.PropertyName == "IsShowLastPage")
            {
                IsExistNextPage = !target.IsShowLastPage;
                return;
            }

            if (e.PropertyName == "CurrentMagnification")
            {
                CurrentMagnification = UnitConversionUtils.Magnification2Percentage(target.CurrentMagnification);
                return;
            }
        }

        ///------------------------------------------------------------------------------------------------
        /// <summary>
        /// property:Is open or not
        /// </summary>
        public bool IsOpen
        {
            get
            {
                return _IsOpen;
            }

            private set
            {
                SetProperty(ref _IsOpen, value, "IsOpen");
                return;
            }
        }

        ///------------------------------------------------------------------------------------------------
        /// <summary>
        /// property:PDF file current page
        /// </summary>
        public string PDFCurrentPage
        {
            get
            {
                return _PDFCurrentPage;
            }

            private set
            {
                // The setter stores the converted text, not the raw value; for example "0" becomes
                // "-" and "3" stays "3".
                SetProperty(ref _PDFCurrentPage, PageNum2DisplayString(value), "PDFCurrentPage");
                return;
            }
        }

        ///------------------------------------------------------------------------------------------------
        /// <summary>
        /// property:PDF file page num
        /// </summary>
        public string PDFPageNum
        {
            get
            {
                return _PDFPageNum;
            }

            private set
            {
                SetProperty(ref _PDFPageNum, PageNum2DisplayString(value), "PDFPageNum");
                return;
            }
        }

        /// <summary>
        /// Returns "-" for text that does not parse as an int or parses to zero or less, and
        /// returns the input unchanged otherwise. For example "abc" gives "-", "-2" gives "-" and
        /// "12" gives "12".
        /// </summary>
        private string PageNum2DisplayString(string pageNum)
        {
            int result = 0;
            if (!int.TryParse(pageNum, out result))
            {
                return "-";
            }

            if (result <= 0)
            {
                return "-";
            }

            return pageNum;
        }

        ///------------------------------------------------------------------------------------------------
        /// <summary>
        /// exist prev page or not
        /// </summary>
        public bool IsExistPrevPage
        {
            get
            {
                return _IsExistPrevPage;
            }

            private set
            {
                SetProperty(ref _IsExistPrevPage, value, "IsExistPrevPage");
                return;
            }
        }

        ///------------------------------------------------------------------------------------------------
        /// <summary>
        /// exist next page or not
        /// </summary>
        public bool IsExistNextPage
        {
            get
            {
                return _IsExistNextPage;
            }

            private set
            {
                SetProperty(ref _IsExistNextPage, value, "IsExistNextPage");
                return;
            }
        }

        ///------------------------------------------------------------------------------------------------
        /// <summary>
        /// property:current magnification
        /// </summary>
        public string CurrentMagnification
        {
            get
            {
                return _CurrentMagnification;
            }

            set
            {
                SetProperty(ref _CurrentMagnification, value, "CurrentMagnification");
                return;
            }
        }

        ///------------------------------------------------------------------------------------------------
        /// <summary>
        /// zoom ratio
        /// </summary>
        public ObservableCollection<string> ZoomRatio
        {
            get
            {
                // Reads straight from CommonDataManager on each get, so no copy is kept here.
                return CommonDataManager.Instance.ZoomRatio;
            }
        }

        ///------------------------------------------------------------------------------------------------
        /// <summary>
        /// FitFullPageSize Event
        /// </summary>
        public ICommand FitFullPageSizeEvent { get; private set; }

        ///------------------------------------------------------------------------------------------------
        /// <summary>
        /// move to specific page
        /// </summary>
        /// <param name="pageStr">specific page ex. 3</param>
        public bool UpdatePageNum(string pageStr)
        {
            // Null, empty and non-integer input return false without calling the manager;
            // otherwise the manager's own result is returned.
            if (string.IsNullOrEmpty(pageStr))
            {
                return false;
            }

            int pageNum = 0;
            if (!int.TryParse(pageStr, out pageNum))
            {
                return false;
            }

            return PDFFileManager.Instance.UpdatePageNum(pageNum);
        }

        ///------------------------------------------------------------------------------------------------
        /// <summary>
        /// update CurrentPage
        /// </summary>
        public void UpdatePDFCurrentPage()
        {
            // Refreshes the page text from the manager and then raises PropertyChanged for
            // PDFCurrentPage explicitly, in addition to any notification the setter raises.
            PDFCurrentPage = PDFFileManager.Instance.CurrentPage.ToString();
            InvokePropertyChanged("PDFCurrentPage");
            return;
        }

        ///------------------------------------------------------------------------------------------------
        /// <summary>
        /// MoveToFirst Event
        /// </summary>
        public ICommand MoveToFirstEvent { get; private set; }

        ///------------------------------------------------------------------------------------------------
        /// <summary>
        /// MoveToPrev Event
        /// </summary>
        public ICommand MoveToPrevEvent { get; private set; }

        ///------------------------------------------------------------------------------------------------
        /// <summary>
        /// MoveToNext Event
        /// </summary>
        public ICommand MoveToNextEvent { get; private set; }

        ///------------------------------------------------------------------------------------------------
        /// <summary>
        /// MoveToLast Event
        /// </summary>
        public ICommand MoveToLastEvent { get; private set; }
    }
}
