/*
 * Edits the "go to a page in this document" action of the current push button. It follows the same
 * steps as the GoToR editor. The constructor fetches the GoTo action from the shared push button
 * profile and fails if there is none. ZoomIndex preselects the zoom combo box. ReflectCurrentXML
 * checks the page against the open document's page count, then writes the zoom and a fixed Target
 * back through CommonDataManager.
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
    /// Push button goto settings property option viewmodel
    /// </summary>
    public class PropertyOptionPushGotoViewModel : NotificationPropertyBase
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
        public PropertyOptionPushGotoViewModel()
        {
            CurrentXMLProfile = CommonDataManager.Instance.BaseControlXMLSettings.BaseControlXML as XMLPushButtonProfile;
            CurrentAction = XMLProfilesHelper.GetPushAction<GoToAction>(CurrentXMLProfile, CommonConstXML.ButtonActionTypes.GoTo);
            // A null action aborts construction, so later members never meet a null CurrentAction.
            if (CurrentAction == null)
            {
                throw new ArgumentException("Selected control = null.");
            }

            CurrentAction.SetSpecifiedByActionType(CommonConstXML.ButtonActionTypes.GoTo);
            // Copies the numeric page into its text form so the page box starts on the stored
            // value.
            CurrentAction.PageString = CurrentAction.Page.ToString();
            CurrentAction.ButtonActionType = CommonConstXML.ButtonActionTypes.GoTo;
        }

        /// <summary>
        /// Get "Zoom" combobox index
        /// </summary>
        /// <param name="uiItems"></param>
        /// <returns></returns>
        public int ZoomIndex(ItemCollection uiItems)
        {
            return ListBoxItemUtils.FindIndexFromTag(uiItems, CurrentAction.Zoom.ToString());
        }

        /// <summary>
        /// Reflect the new settings
        /// </summary>
        /// <param name="selectedZoom"></param>
        /// <returns>If no error, return "null"</returns>
        public NotificationPropertyBase ReflectCurrentXML(ListBoxItem selectedZoom)
        {
            if (null == selectedZoom)
            {
                throw new ArgumentException("Invalid selected value.");
            }

            // The page is checked against PDFFileManager.PageNum, the page count of the open
            // document, not against another file.
            CurrentAction.UpdatePageString(PDFFileManager.Instance.PageNum);
            if (CurrentAction.HasErrors)
            {
                // Returning the action signals errors to the caller; nothing is written when this
                // branch is taken.
                return CurrentAction;
            }

            CurrentAction.LastAddedActionType = CommonConstXML.ButtonActionTypes.GoTo;

            CommonConstXML.Zoom selectedZoomXMLString = CommonConstXML.Zoom.FitWidth;
            ListBoxItemUtils.FindEnumFromTag(selectedZoom, ref selectedZoomXMLString);

            // For a newly added button the Specified flags for GoTo are set again before saving.
            if (CurrentXMLProfile.IsAddNew)
            {
                CurrentAction.SetSpecifiedByActionType(CommonConstXML.ButtonActionTypes.GoTo);
            }

            CurrentAction.Zoom = selectedZoomXMLString;
            // Target is always overwritten with "0" for this action type, whatever it held before.
            CurrentAction.Target = "0";
            CommonDataManager.Instance.ReplaceBaseControlPushXML(CurrentXMLProfile, CurrentAction);

            return null;
        }
    }
}
