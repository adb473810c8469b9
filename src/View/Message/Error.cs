using System.Linq;
using System.Windows;
using CYBETO.FormDesigner.Properties;
using CYBETO.FormDesigner.ViewModel;

namespace CYBETO.FormDesigner.View.Message
{
    /// <summary>
    /// エラーメッセージ表示
    /// </summary>
    public static class Error
    {
        /// <summary>
        /// エラーメッセージ表示(errorMsgCanNotRegistEmpty)
        /// </summary>
        public static void ShowCanNotRegistEmpty()
        {
            ShowErrorMsg(Resources.errorMsgCanNotRegistEmpty);
        }

        /// <summary>
        /// エラーメッセージ表示(errorMsgCouldNotCreateXMLFile)
        /// </summary>
        public static void ShowCouldNotCreateXMLFile()
        {
            ShowErrorMsg(Resources.errorMsgCouldNotCreateXMLFile);
        }

        /// <summary>
        /// エラーメッセージ表示(errorMsgCouldNotOpenPDFFile)
        /// </summary>
        public static void ShowCouldNotOpenPDFFile()
        {
            ShowErrorMsg(Resources.errorMsgCouldNotOpenPDFFile);
        }

        /// <summary>
        /// エラーメッセージ表示(errorMsgCouldNotOpenXMLFile)
        /// </summary>
        public static void ShowExistCouldNotOpenXMLFile()
        {
            ShowErrorMsg(Resources.errorMsgCouldNotOpenXMLFile);
        }

        /// <summary>
        /// エラーメッセージ表示(errorMsgExistSameControlName)
        /// </summary>
        public static void ShowExistSameControlName()
        {
            ShowErrorMsg(Resources.errorMsgExistSameControlName);
        }

        /// <summary>
        /// エラーメッセージ表示(errorMsgFirstCharacterIsNumberOrUnderscore)
        /// </summary>
        public static void ShowFirstCharacterIsNumberOrUnderscore()
        {
            ShowErrorMsg(Resources.errorMsgFirstCharacterIsNumberOrUnderscore);
        }

        /// <summary>
        /// エラーメッセージ表示(errorMsgInvalidFontSize)
        /// </summary>
        public static void ShowInvalidFontSize()
        {
            ShowErrorMsg(Resources.errorMsgInvalidFontSize);
        }

        /// <summary>
        /// エラーメッセージ表示(errorMsgInvalidMagnification)
        /// </summary>
        public static void ShowInvalidMagnification()
        {
            ShowErrorMsg(Resources.errorMsgInvalidMagnification);
        }

        /// <summary>
        /// エラーメッセージ表示(errorMsgInvalidPageNum)
        /// </summary>
        public static void ShowInvalidPageNum()
        {
            ShowErrorMsg(Resources.errorMsgInvalidPageNum);
        }

        /// <summary>
        /// エラーメッセージ表示(errorMsgDoublebyteAlphanumericCharacters)
        /// </summary>
        public static void ShowIsDoublebyteAlphanumericCharacters()
        {
            ShowErrorMsg(Resources.errorMsgDoublebyteAlphanumericCharacters);
        }

        /// <summary>
        /// エラーメッセージ表示(errorMsgHankakuKatakana)
        /// </summary>
        public static void ShowIsHankakuKatakana()
        {
            ShowErrorMsg(Resources.errorMsgHankakuKatakana);
        }

        /// <summary>
        /// エラーメッセージ表示(errorMsgLeadingAndTrailingNotWhilteSpace)
        /// </summary>
        public static void ShowLeadingAndTrailingNotWhilteSpace()
        {
            ShowErrorMsg(Resources.errorMsgLeadingAndTrailingNotWhilteSpace);
        }

        /// <summary>
        /// エラーメッセージ表示(errorMsgListChoicesNotRegistered)
        /// </summary>
        public static void ShowListChoicesNotRegistered()
        {
            ShowErrorMsg(Resources.errorMsgListChoicesNotRegistered);
        }

        /// <summary>
        /// エラーメッセージ表示(errorMsgOverMaxTextLength)
        /// </summary>
        public static void ShowOverMaxTextLength()
        {
            ShowErrorMsg(Resources.errorMsgOverMaxTextLength);
        }

        /// <summary>
        /// エラーメッセージ表示(errorMsgPasteNotAllowed)
        /// </summary>
        public static void ShowPasteIsNotAllowed()
        {
            ShowErrorMsg(Resources.errorMsgPasteNotAllowed);
        }

        /// <summary>
        /// エラーメッセージ表示(errorMsgPasteNotAllowedAfterLimitExceed)
        /// </summary>
        public static void ShowPasteIsNotAllowedAfterLimitExceed()
        {
            ShowErrorMsg(Resources.errorMsgPasteNotAllowedAfterLimitExceed);
        }

        /// <summary>
        /// エラーメッセージ表示(errorMsgRadioChoicesNotSelected)
        /// </summary>
        public static void ShowRadioChoicesNotSelected()
        {
            ShowErrorMsg(Resources.errorMsgRadioChoicesNotSelected);
        }

        /// <summary>
        /// エラーメッセージ表示(errorMsgStringXMLCanNotUsed)
        /// </summary>
        public static void ShowStringXMLCanNotUsed()
        {
            ShowErrorMsg(Resources.errorMsgStringXMLCanNotUsed);
        }

        /// <summary>
        /// 入力エラーを保持するオブジェクトのエラーメッセージを表示する
        /// </summary>
        /// <param name="errorSource">エラーを保持するオブジェクト</param>
        public static void ShowPropertyErrorMsg(NotificationPropertyBase errorSource)
        {
            if (errorSource == null || !errorSource.HasErrors)
            {
                return;
            }
            ShowErrorMsg(string.Join("\n", errorSource.GetErrors(null).Cast<string>()));
        }

        /// <summary>
        /// エラーメッセージ表示
        /// </summary>
        /// <param name="message">メッセージ</param>
        public static void ShowErrorMsg(string message)
        {
            MessageBox.Show(message, Resources.errorMsgCaption, MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }
}
