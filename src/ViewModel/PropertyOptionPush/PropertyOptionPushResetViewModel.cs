/*
 * Edits the reset-form action of the current push button. The constructor works on a clone of the
 * stored ResetForm action, so edits stay local until ReflectCurrentXML replaces the profile's
 * action through CommonDataManager. The view drives a field-selection mode.
 * SwitchListEnabledInFieldSelect sets whether the field list is enabled and whether it excludes.
 * RemakeFieldList rebuilds FieldList from the list's selection and first saves the old list in
 * BackupFieldList. RestoreFieldList puts that backup back. IsSelectedList and IsSelectedListItem
 * only feed the view's enabled states.
 */
namespace CYBETO.FormDesigner.ViewModel.PropertyOptionPush
{
    using System;
    using System.Collections;
    using System.Collections.ObjectModel;
    using System.Windows.Controls;
    using Common.Const;
    using Common.Helper;
    using Manager;
    using Model.InputFormProfiles;
    using Model.InputFormProfiles.PushButton;

    /// <summary>
    /// Push button reset viewmodel
    /// </summary>
    public class PropertyOptionPushResetViewModel : NotificationPropertyBase
    {
        private XMLPushButtonProfile _CurrentXMLProfile;
        private SubmitFormAction _CurrentAction;
        private bool _IsSelectedList;
        private bool _IsSelectedListItem;
        /// <summary>
        /// Holds the FieldList that was in place before the last RemakeFieldList; null until then.
        /// </summary>
        private ObservableCollection<string> _BackupFieldList;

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
        public SubmitFormAction CurrentAction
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
        /// List control is enabled or this.
        /// </summary>
        public bool IsSelectedList
        {
            get
            {
                return _IsSelectedList;
            }

            private set
            {
                SetProperty(ref _IsSelectedList, value, "IsSelectedList");
                return;
            }
        }

        /// <summary>
        /// ListItem control is enabled or this.
        /// </summary>
        public bool IsSelectedListItem
        {
            get
            {
                return _IsSelectedListItem;
            }

            private set
            {
                SetProperty(ref _IsSelectedListItem, value, "IsSelectedListItem");
                return;
            }
        }

        /// <summary>
        /// FieldList backup. Use time of selected items
        /// </summary>
        public ObservableCollection<string> BackupFieldList
        {
            get
            {
                return _BackupFieldList;
            }

            private set
            {
                SetProperty(ref _BackupFieldList, value, "BackupFieldList");
                return;
            }
        }

        /// <summary>
        /// Stores the field selection mode directly on the working action.
        /// </summary>
        public void SetSelectedType(CommonConstXML.FieldsSelectTypes selectedField)
        {
            CurrentAction.SelectedType = selectedField;
        }

        public CommonConstXML.FieldsSelectTypes GetSelectedType()
        {
            return CurrentAction.SelectedType;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public PropertyOptionPushResetViewModel()
        {
            CurrentXMLProfile = CommonDataManager.Instance.BaseControlXMLSettings.BaseControlXML as XMLPushButtonProfile;
            CurrentAction = GetLastActionProfile();
            if (CurrentAction == null)
            {
                throw new ArgumentException("Selected control = null.");
            }

            // When the fetched action is not of ResetForm type, a fresh action takes its place and
            // carries over only FieldList.
            if (CurrentAction.ButtonActionType != CommonConstXML.ButtonActionTypes.ResetForm)
            {
                CurrentAction = new SubmitFormAction
                {
                    ButtonActionType = CommonConstXML.ButtonActionTypes.ResetForm,
                    FieldList = CurrentAction.FieldList,
                };
            }

            CurrentAction.ButtonActionType = CommonConstXML.ButtonActionTypes.ResetForm;
            // Starts with no backup, so RestoreFieldList does nothing until RemakeFieldList has
            // run.
            BackupFieldList = null;
        }

        /// <summary>
        /// Reflect the new settings
        /// </summary>
        /// <returns>If no error, return "null"</returns>
        public NotificationPropertyBase ReflectCurrentXML()
        {
            CurrentAction.ButtonActionType = CommonConstXML.ButtonActionTypes.ResetForm;
            // Clears the URI and include-no-value Specified flags, so a reset action is stored
            // without those settings.
            CurrentAction.URISpecified = false;
            CurrentAction.IsIncludeNoValueSpecified = false;

            CommonDataManager.Instance.ReplaceBaseControlPushXML(CurrentXMLProfile, CurrentAction);

            return null;
        }

        /// <summary>
        /// AllFields disables the list and turns off exclusion, and SelectedFields enables the list
        /// without exclusion. Any other value, such as ExcludeSelectedFields, enables the list and
        /// turns exclusion on.
        /// </summary>
        public void SwitchListEnabledInFieldSelect(CommonConstXML.FieldsSelectTypes selectedField)
        {
            if (CommonConstXML.FieldsSelectTypes.AllFields == selectedField)
            {
                IsSelectedList = false;
                CurrentAction.IsExclude = false;
                return;
            }

            if (CommonConstXML.FieldsSelectTypes.SelectedFields == selectedField)
            {
                IsSelectedList = true;
                CurrentAction.IsExclude = false;
                return;
            }

            IsSelectedList = true;
            CurrentAction.IsExclude = true;
        }

        /// <summary>
        /// SelectedIndex -1 means nothing is selected, so the control bound to IsSelectedListItem
        /// is disabled.
        /// </summary>
        public void SetUnselectEnabled(ListView listview)
        {
            if (listview.SelectedIndex == -1)
            {
                IsSelectedListItem = false;
                return;
            }

            IsSelectedListItem = true;
        }

        public void RemakeFieldList(
              IList selectedItem, CommonConstXML.FieldsSelectTypes selectedField)
        {
            // Keeps a reference to the old list before replacing it, for RestoreFieldList.
            BackupFieldList = CurrentAction.FieldList;
            ObservableCollection<string> result = new ObservableCollection<string>();
            // Only the two selected-field modes copy the selection, as strings from ToString. Any
            // other mode leaves FieldList as an empty collection.
            if (CommonConstXML.FieldsSelectTypes.SelectedFields == selectedField
                || CommonConstXML.FieldsSelectTypes.ExcludeSelectedFields == selectedField)
            {
                foreach (object selected in selectedItem)
                {
                    result.Add(selected.ToString());
                }

                CurrentAction.FieldList = result;
                return;
            }

            CurrentAction.FieldList = result;
        }

        public SubmitFormAction GetLastActionProfile()
        {
            // Returns a clone so that edits do not touch the profile's stored action; the `?.`
            // makes a missing action come back as null.
            return XMLProfilesHelper.GetPushAction<SubmitFormAction>(
                  CurrentXMLProfile, CommonConstXML.ButtonActionTypes.ResetForm)?.clone();
        }

        public void RestoreFieldList()
        {
            // A backup that is null or empty is ignored, so an empty previous list is never
            // restored.
            if (BackupFieldList != null && BackupFieldList.Count > 0)
            {
                CurrentAction.FieldList = BackupFieldList;
            }
        }
    }
}
