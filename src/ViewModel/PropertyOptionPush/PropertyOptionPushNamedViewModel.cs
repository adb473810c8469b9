/*
 * Edits the named action of the current push button. The constructor fetches the Named action from
 * the shared profile, fails if it is missing, and marks all of its fields as Specified.
 * NamedActionIndex preselects the combo item whose Tag matches the stored name. ReflectCurrentXML
 * stores the selected item's Tag and writes the action back through CommonDataManager. There is no
 * validation step, so ReflectCurrentXML always returns null once a selection is given.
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
    /// Push button named settings property option viewmodel
    /// </summary>
    public class PropertyOptionPushNamedViewModel : NotificationPropertyBase
    {
        private XMLPushButtonProfile _CurrentXMLProfile;
        private NamedAction _CurrentAction;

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
        public NamedAction CurrentAction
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
        public PropertyOptionPushNamedViewModel()
        {
            CurrentXMLProfile = CommonDataManager.Instance.BaseControlXMLSettings.BaseControlXML as XMLPushButtonProfile;
            CurrentAction = XMLProfilesHelper.GetPushAction<NamedAction>(
                  CurrentXMLProfile, CommonConstXML.ButtonActionTypes.Named);
            if (CurrentAction == null)
            {
                throw new ArgumentException("Selected control = null.");
            }

            // Every field is flagged Specified, whatever the stored action had.
            CurrentAction.ChangeAllSpecified(true);
        }

        /// <summary>
        /// Get "Named" combobox index
        /// </summary>
        /// <param name="uiItems"></param>
        /// <returns></returns>
        public int NamedActionIndex(ItemCollection uiItems)
        {
            // Matching uses the Tag text of each item against the stored name.
            return ListBoxItemUtils.FindIndexFromTag(uiItems, CurrentAction.Named.ToString());
        }

        /// <summary>
        /// Reflect the new settings
        /// </summary>
        /// <param name="selectedNamed"></param>
        /// <returns>If no error, return "null"</returns>
        public NotificationPropertyBase ReflectCurrentXML(ListBoxItem selectedNamed)
        {
            // A null selection is rejected; a selection whose Tag is null would throw a
            // NullReferenceException at ToString below.
            if (null == selectedNamed)
            {
                throw new ArgumentException("Invalid selected value.");
            }

            // The Tag string of the selected item becomes the stored name.
            CurrentAction.Named = selectedNamed.Tag.ToString();
            CommonDataManager.Instance.ReplaceBaseControlPushXML(CurrentXMLProfile, CurrentAction);
            return null;
        }
    }
}
