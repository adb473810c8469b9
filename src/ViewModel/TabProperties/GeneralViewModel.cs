/*
 * Keeps a current and a parent XMLCommonProfile in step with BaseControlXMLSettings for the
 * header, display and footer tabs. The constructor installs empty profiles and subscribes to the
 * settings. Each settings change first refreshes the push-button enabled state and then copies
 * whichever profile was reported.
 */
using CYBETO.FormDesigner.Common.Const;
using CYBETO.FormDesigner.Model.CommonDataComponents;
using CYBETO.FormDesigner.Model.InputFormProfiles;
using CYBETO.FormDesigner.ViewModel.Manager;

namespace CYBETO.FormDesigner.ViewModel.TabProperties
{
    /// <summary>
    /// ヘッダー,表示,フッタータブで使用している
    /// </summary>
    public class GeneralViewModel : NotificationPropertyUndoRedo
    {
        /// <summary>
        /// 配置編集タブ内で使用しているXMLのプロファイルクラス
        /// </summary>
        private XMLCommonProfile _CurrentXMLProfile = null;

        /// <summary>
        /// XMLのプロファイルクラス
        /// </summary>
        public XMLCommonProfile CurrentXMLProfile
        {
            get
            {
                return _CurrentXMLProfile;
            }
            set
            {
                // A null value is ignored, so after construction neither profile property holds
                // null.
                if (value != null)
                {
                    SetProperty(ref _CurrentXMLProfile, value);
                    
                }
            }
        }

        /// <summary>
        /// XML親profileを取得する
        /// </summary>
        private XMLCommonProfile _CurrentXMLParent = null;

        /// <summary>
        /// XML親profileを取得する
        /// </summary>
        public XMLCommonProfile CurrentXMLParent
        {
            get
            {
                return _CurrentXMLParent;
            }
            set
            {
                if (value != null)
                {
                    SetProperty(ref _CurrentXMLParent, value);
                }
            }
        }

        /// <summary>
        /// コンストラクター
        /// </summary>
        public GeneralViewModel()
        {
            // 変更があった基本のXML値を受け取る
            CommonDataManager.Instance.BaseControlXMLSettings.PropertyChanged += BaseControlXMLPropertyChanged;

            // XMLProfileの初期化
            CurrentXMLProfile = new XMLCommonProfile();
            // 親XMLを取得
            CurrentXMLParent = new XMLCommonProfile();
        }

        /// <summary>
        /// 変更があった基本のXML値を受け取る
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BaseControlXMLPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only events raised by a BaseControlXMLSettings instance are handled. For those,
            // SetPushButtonsRequiredEnabled runs on every property change, including names the
            // switch below ignores.
            BaseControlXMLSettings dataContext = sender as BaseControlXMLSettings;
            if (dataContext == null)
            {
                return;
            }
            //プッシュボタンで必ず必要になるものの有効/無効を設定
            CommonDataManager.Instance.SetPushButtonsRequiredEnabled();

            switch (e.PropertyName)
            {
                // Unlike DispViewModel, only the reference is replaced here. No brushes or border
                // index are derived from it.
                case "BaseControlXML":

                    //XML値を更新
                    CurrentXMLProfile = dataContext.BaseControlXML;
                    break;

                case "BaseControlXMLParent":

                    //XML値を更新
                    CurrentXMLParent = dataContext.BaseControlXMLParent;
                    break;
                default:
                    return;
            }
        }
    }
}
