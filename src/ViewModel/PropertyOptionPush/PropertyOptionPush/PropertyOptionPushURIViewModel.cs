/*
 * Edits the URI action of the push button held in the shared CommonDataManager settings. The
 * constructor reads the profile and its URI action once, so all later edits work on that pair.
 * ReflectCurrentXML then writes the action back through CommonDataManager. If the action still
 * reports validation errors, nothing is written and the action is handed back to the caller.
 */
using CYBETO.FormDesigner.Common.Const;
using CYBETO.FormDesigner.Common.Helper;
using CYBETO.FormDesigner.Model.InputFormProfiles;
using CYBETO.FormDesigner.Model.InputFormProfiles.PushButton;
using CYBETO.FormDesigner.ViewModel.Manager;

namespace CYBETO.FormDesigner.ViewModel.PropertyOptionPush.PropertyOptionPush
{
    /// <summary>
    /// URIプッシュイベントViewModel
    /// </summary>
    public class PropertyOptionPushURIViewModel : NotificationPropertyBase
    {
        #region プロパティ

        /// <summary>カレントXML</summary>
        private XMLPushButtonProfile _CurrentXMLProfile;
        /// <summary>
        /// カレントXML
        /// </summary>
        public XMLPushButtonProfile CurrentXMLProfile
        {
            get { return _CurrentXMLProfile; }
            set { this.SetProperty(ref _CurrentXMLProfile, value); }
        }

        /// <summary>カレントプッシュボタンアクション</summary>
        private URIAction _CurrentAction;
        /// <summary>
        /// カレントプッシュボタンアクション
        /// </summary>
        public URIAction CurrentAction
        {
            get { return _CurrentAction; }
            set { this.SetProperty(ref _CurrentAction, value); }
        }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PropertyOptionPushURIViewModel()
        {
            // The cast yields null when the selected control is not a push button profile.
            CurrentXMLProfile = CommonDataManager.Instance.BaseControlXMLSettings.BaseControlXML as XMLPushButtonProfile;
            CurrentAction = XMLProfilesHelper.GetPushAction<URIAction>(
                CurrentXMLProfile,
                CommonConstXML.ButtonActionTypes.URI);
            // Construction fails when no URI action is found, so ReflectCurrentXML can read
            // CurrentAction without a null check.
            if (CurrentAction == null)
            {
                throw new System.ArgumentException("Selected control = null.");
            }
        }

        #endregion

        #region メソッド

        /// <summary>
        /// カレントXMLの再反映を行います
        /// </summary>
        public NotificationPropertyBase ReflectCurrentXML()
        {
            // A non-null return tells the caller which object still has errors; null means the
            // profile was updated.
            if (CurrentAction.HasErrors)
            {
                //エラーハンドリング中はXMLに反映を行わない
                return CurrentAction;
            }
            CommonDataManager.Instance.ReplaceBaseControlPushXML(CurrentXMLProfile, CurrentAction);
            return null;
        }

        #endregion
    }
}
