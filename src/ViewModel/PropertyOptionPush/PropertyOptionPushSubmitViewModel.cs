/*
 * Edits the submit-form action of the current push button. The constructor clones the stored
 * SubmitForm action, or, if its type differs, starts a new SubmitForm action carrying the old
 * FieldList. All edits stay on this working copy. The view switches the field-selection mode with
 * SwitchListEnabledInFieldSelect and rebuilds the field list from its selection with
 * RemakeFieldList, which saves the previous list for RestoreFieldList. ReflectCurrentXML stops on
 * validation errors. For a new button it also sets extra Specified flags before writing the action
 * back through CommonDataManager.
 */
namespace CYBETO.FormDesigner.ViewModel.PropertyOptionPush
{
    using System;
    using System.Collections;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows.Controls;
    using Common.Const;
    using Common.Helper;
    using Manager;
    using Model.InputFormProfiles;
    using Model.InputFormProfiles.PushButton;

    /// <summary>
    /// Push button submit viewmodel
    /// </summary>
    public class PropertyOptionPushSubmitViewModel : NotificationPropertyBase
    {
        private XMLPushButtonProfile _CurrentXMLProfile;
        private SubmitFormAction _CurrentAction;
        private bool _IsSelectedList;
        private bool _IsSelectedListItem;
        /// <summary>
        /// The FieldList in place before the last RemakeFieldList; null after construction.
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

            private set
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
        /// Set SelectedType.
        /// Use when add new control.
        /// </summary>
        /// <param name="selectedField"></param>
        public void SetSelectedType(CommonConstXML.FieldsSelectTypes selectedField)
        {
            CurrentAction.SelectedType = selectedField;
            return;
        }

        /// <summary>
        /// Get SelectedType.
        /// Use when replace control(URL -> Submit.)
        /// </summary>
        /// <returns></returns>
        public CommonConstXML.FieldsSelectTypes GetSelectedType()
        {
            return CurrentAction.SelectedType;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public PropertyOptionPushSubmitViewModel()
        {
            CurrentXMLProfile = CommonDataManager.Instance.BaseControlXMLSettings.BaseControlXML as XMLPushButtonProfile;
            CurrentAction = GetLastActionProfile();
            // Construction fails when no SubmitForm action is returned, so CurrentAction is never
            // null afterwards.
            if (CurrentAction == null)
            {
                throw new ArgumentException("Selected control = null.");
            }

            // A stored action of another type is replaced by a new one that keeps only its
            // FieldList.
            if (CurrentAction.ButtonActionType != CommonConstXML.ButtonActionTypes.SubmitForm)
            {
                CurrentAction = new SubmitFormAction
                {
                    ButtonActionType = CommonConstXML.ButtonActionTypes.SubmitForm,
                    FieldList = CurrentAction.FieldList,
                };
            }

            CurrentAction.ButtonActionType = CommonConstXML.ButtonActionTypes.SubmitForm;
            // No backup exists yet, so RestoreFieldList has no effect until RemakeFieldList runs.
            BackupFieldList = null;
        }

        /// <summary>
        /// Reflect the new settings
        /// </summary>
        /// <param name="fieldSelectType"></param>
        /// <returns>If no error, return "null"</returns>
        public NotificationPropertyBase ReflectCurrentXML(CommonConstXML.FieldsSelectTypes fieldSelectType)
        {
            // When the action has errors it is returned unchanged for the caller to show, and the
            // profile is not updated.
            if (CurrentAction.HasErrors)
            {
                return CurrentAction;
            }

            // For a newly added button the URI, exclusion and include-no-value values are marked
            // Specified so they are stored; existing buttons keep their flags.
            if (CurrentXMLProfile.IsAddNew)
            {
                CurrentAction.URISpecified = true;
            }

            CurrentAction.ButtonActionType = CommonConstXML.ButtonActionTypes.SubmitForm;

            if (CurrentXMLProfile.IsAddNew)
            {
                CurrentAction.IsExcludeSpecified = true;
                CurrentAction.IsIncludeNoValueSpecified = true;
            }

            CommonDataManager.Instance.ReplaceBaseControlPushXML(CurrentXMLProfile, CurrentAction);

            return null;
        }

        public void SetUnselectEnabled(ListView listview)
        {
            // SelectedIndex -1 means no list item is selected, so IsSelectedListItem becomes
            // false.
            if (listview.SelectedIndex == -1)
            {
                IsSelectedListItem = false;
                return;
            }

            IsSelectedListItem = true;
        }

        /// <summary>
        /// "★Field list from get FDF" select radio changed.
        /// </summary>
        /// <param name="selectedField"></param>
        public void SwitchListEnabledInFieldSelect(CommonConstXML.FieldsSelectTypes selectedField)
        {
            // AllFields disables the list and turns off exclusion, and SelectedFields enables the
            // list without exclusion. Any other value, such as ExcludeSelectedFields, enables the
            // list and sets IsExclude.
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
        /// "★Field list from get FDF" select changed.
        /// </summary>
        /// <param name="selectedItem"></param>
        /// <param name="selectedField"></param>
        public void RemakeFieldList(
              IList selectedItem, CommonConstXML.FieldsSelectTypes selectedField)
        {
            // Keeps the current list before it is replaced, so RestoreFieldList can return to it.
            BackupFieldList = CurrentAction.FieldList;
            ObservableCollection<string> result = new ObservableCollection<string>();
            // In the two selected-field modes the selection is copied as strings; for example, two
            // selected names give a two-item FieldList. In other modes FieldList becomes empty.
            if (CommonConstXML.FieldsSelectTypes.SelectedFields == selectedField
                || CommonConstXML.FieldsSelectTypes.ExcludeSelectedFields == selectedField)
            {
                foreach (object fieldName in selectedItem)
                {
                    result.Add(fieldName.ToString());
                }

                CurrentAction.FieldList = result;
                return;
            }

            CurrentAction.FieldList = result;
            return;
        }

        public SubmitFormAction GetLastActionProfile()
        {
            // Clones the stored action so edits stay local, and gives it an empty FieldList when
            // it had none. Later code can then read FieldList without a null check.
            SubmitFormAction result = XMLProfilesHelper.GetPushAction<SubmitFormAction>(
                  CurrentXMLProfile, CommonConstXML.ButtonActionTypes.SubmitForm)?.clone();
            if (result != null && result.FieldList == null)
            {
                result.FieldList = new ObservableCollection<string>();
            }

            return result;
        }

        public void RestoreFieldList()
        {
            // A null or empty backup leaves the current list as it is.
            if (BackupFieldList != null && BackupFieldList.Count > 0)
            {
                CurrentAction.FieldList = BackupFieldList;
            }
        }
    }
}
