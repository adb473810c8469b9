/*
 * Edits the "go to a page in another PDF" action of the push button being edited. The constructor
 * takes the push button profile from CommonDataManager and fetches its GoToR action. The view then
 * reads ZoomIndex and OpenPageIndex to preselect its two combo boxes. ReflectCurrentXML checks the
 * page against the target file, writes the chosen zoom and window mode, and hands the profile and
 * action back to CommonDataManager. Construction fails when no GoToR action is returned, so every
 * other member may rely on CurrentAction being set.
 */
namespace CYBETO.FormDesigner.ViewModel.PropertyOptionPush
{
    using System;
    using System.Windows.Controls;
    using Common.Const;
    using Common.Helper;
    using Common.Utils;
    using Manager;
    using Model.InputFormProfiles;
    using Model.InputFormProfiles.PushButton;

    /// <summary>
    /// Push button goto remote settings property option viewmodel
    /// </summary>
    public class PropertyOptionPushGotoRViewModel : NotificationPropertyBase
    {
        private XMLPushButtonProfile _CurrentXMLProfile;
        private GoToAction _CurrentAction;

        /// <summary>
        /// Current selected push button xml profile
        /// </summary>
        public XMLPushButtonProfile CurrentXMLProfile
        {
            get
            {
                return _CurrentXMLProfile;
            }

            set
            {
                SetProperty(ref _CurrentXMLProfile, value, "CurrentXMLProfile");
                return;
            }
        }

        /// <summary>
        /// Current found action profile
        /// </summary>
        public GoToAction CurrentAction
        {
            get
            {
                return _CurrentAction;
            }

            set
            {
                SetProperty(ref _CurrentAction, value, "CurrentAction");
                return;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public PropertyOptionPushGotoRViewModel()
        {
            // The `as` cast yields null when the control being edited is not a push button; that
            // null is passed straight to the helper below.
            CurrentXMLProfile = CommonDataManager.Instance.BaseControlXMLSettings.BaseControlXML as XMLPushButtonProfile;
            CurrentAction = XMLProfilesHelper.GetPushAction<GoToAction>(
                  CurrentXMLProfile, CommonConstXML.ButtonActionTypes.GoToR);
            // A null action aborts construction, so no instance ever has a null CurrentAction.
            if (CurrentAction == null)
            {
                throw new ArgumentException("Selected control = null.");
            }

            CurrentAction.SetSpecifiedByActionType(CommonConstXML.ButtonActionTypes.GoToR);
            // Seeds the editable page text from the stored numeric page, so the text box opens on
            // the saved value.
            CurrentAction.PageString = CurrentAction.Page.ToString();
            CurrentAction.ButtonActionType = CommonConstXML.ButtonActionTypes.GoToR;
        }

        /// <summary>
        /// Get "Zoom" combobox index
        /// </summary>
        /// <param name="uiItems"></param>
        /// <returns></returns>
        public int ZoomIndex(ItemCollection uiItems)
        {
            // Looks up the combo item whose Tag equals the enum name of the stored zoom.
            return ListBoxItemUtils.FindIndexFromTag(uiItems, CurrentAction.Zoom.ToString());
        }

        /// <summary>
        /// Get "open page" combobox index
        /// </summary>
        /// <param name="uiItems"></param>
        /// <returns></returns>
        public int OpenPageIndex(ItemCollection uiItems)
        {
            return ListBoxItemUtils.FindIndexFromTag(uiItems, CurrentAction.NewWindow.ToString());
        }

        /// <summary>
        /// Reflect the new settings
        /// </summary>
        /// <param name="selectedZoom"></param>
        /// <param name="selectedOpenPage"></param>
        /// <param name="isPasswordPDF">param for return bool value(isPasswordPDF)</param>
        /// <returns>If no error, return "null"</returns>
        public NotificationPropertyBase ReflectCurrentXML(
              ListBoxItem selectedZoom, ListBoxItem selectedOpenPage, ref bool isPasswordPDF)
        {
            // Both combo boxes must have a selection before anything is read or written.
            if ((null == selectedZoom) || (null == selectedOpenPage))
            {
                throw new ArgumentException("Invalid selected value.");
            }

            int referenceFilePageNum = 0;
            // Reads the password flag and page count of the PDF named by Target; the flag also
            // reaches the caller through the ref parameter.
            PDFFileManager.Instance.GetReferencePDFFileInfo(
                  CurrentAction.Target, out isPasswordPDF, out referenceFilePageNum);
            // When isPasswordPDF is true, int.MaxValue replaces the page count read above as the
            // value passed to UpdatePageString.
            CurrentAction.UpdatePageString(isPasswordPDF ? int.MaxValue : referenceFilePageNum);
            // On validation errors the action itself is returned so the caller can show them, and
            // the shared profile is left unchanged.
            if (CurrentAction.HasErrors)
            {
                return CurrentAction;
            }

            CurrentAction.LastAddedActionType = CommonConstXML.ButtonActionTypes.GoToR;

            // FitWidth and CurrentWindow are the starting values handed by ref to FindEnumFromTag.
            CommonConstXML.Zoom selectedZoomXMLString = CommonConstXML.Zoom.FitWidth;
            ListBoxItemUtils.FindEnumFromTag(selectedZoom, ref selectedZoomXMLString);
            CommonConstXML.NewWindow selectedOpenPageXMLString = CommonConstXML.NewWindow.CurrentWindow;
            ListBoxItemUtils.FindEnumFromTag(selectedOpenPage, ref selectedOpenPageXMLString);

            CurrentAction.Zoom = selectedZoomXMLString;
            CurrentAction.NewWindow = selectedOpenPageXMLString;
            // Runs only after validation has passed, so only a checked action is written back.
            CommonDataManager.Instance.ReplaceBaseControlPushXML(CurrentXMLProfile, CurrentAction);

            return null;
        }
    }
}
