/*
 * Base for push-button actions: it holds the action type and trigger shared by all of them, and
 * the hooks subclasses override. ChangeAllSpecified sets output flags, SetSpecifiedByActionType
 * flags by type, LoadedInitialize rebuilds screen-only values after XML is read, and
 * ValidationCheck checks consistency. IsThereElementToOutput inspects flags by reflection, so a
 * subclass takes part just by declaring a suitably named bool property. CheckWellFormedUri records
 * format errors under the key "URI" for the subclasses that carry one.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using CYBETO.FormDesigner.Common.Const;
using CYBETO.FormDesigner.Properties;
using CYBETO.FormDesigner.ViewModel;
using static CYBETO.FormDesigner.Common.Const.CommonConstXML;

namespace CYBETO.FormDesigner.Model.InputFormProfiles.PushButton
{
    /// <summary>
    /// プッシュボタンのアクション(&lt;Action&gt;)の基底クラス
    /// </summary>
    /// <remarks>
    /// アクションの編集画面はXMLProfilesHelper.GetPushActionが返す複製を編集し、
    /// CommonDataManager.ReplaceBaseControlPushXMLでActionsの要素を差し替える。
    /// Undo/RedoはActionsの差し替え(UndoRedoListItemCommand)で行うため、各プロパティはUndoを登録しない。
    /// </remarks>
    [Serializable]
    public abstract class PushActionBase : NotificationPropertyUndoRedo
    {
        #region インスタンス変数

        /// <summary>
        /// アクションの種類
        /// </summary>
        private ButtonActionTypes _ButtonActionType;

        /// <summary>
        /// アクションの起動条件
        /// </summary>
        private string _Trigger;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        protected PushActionBase()
        {
            _Trigger = CommonConstXML.Trigger.ReleaseButton;
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// 'Trigger'を出力するかどうか
        /// </summary>
        [XmlIgnore]
        public bool TriggerSpecified { get; set; }

        /// <summary>
        /// アクションの種類(読込時に種類を判別するため常に出力する)
        /// </summary>
        [XmlElement("ActionType")]
        public ButtonActionTypes ButtonActionType
        {
            get { return _ButtonActionType; }
            // No Specified flag is tied to this property, so XmlSerializer writes it in every
            // case.
            set { SetProperty(ref _ButtonActionType, value); }
        }

        /// <summary>
        /// アクションの起動条件(CommonConstXML.Triggerの値)
        /// </summary>
        [XmlElement("Trigger")]
        public string Trigger
        {
            get { return _Trigger; }
            set { TriggerSpecified |= SetProperty(ref _Trigger, value); }
        }

        /// <summary>
        /// 最後に設定したアクションの種類(画面用)
        /// </summary>
        [XmlIgnore]
        public ButtonActionTypes LastAddedActionType { get; set; }

        #endregion

        #region メソッド

        /// <summary>
        /// 全てのSpecifiedの設定
        /// </summary>
        /// <param name="changedFlag">設定するフラグ</param>
        public virtual void ChangeAllSpecified(bool changedFlag)
        {
            TriggerSpecified = changedFlag;
        }

        /// <summary>
        /// アクションの種類に応じたSpecifiedの設定(既定では全て出力する)
        /// </summary>
        /// <param name="type">アクションの種類</param>
        public virtual void SetSpecifiedByActionType(ButtonActionTypes type)
        {
            // ChangeAllSpecified is virtual, so this reaches the subclass override; the type
            // argument is otherwise unused here.
            ChangeAllSpecified(true);
        }

        /// <summary>
        /// 出力する要素があるかどうか
        /// </summary>
        /// <returns>Specifiedが一つでもtrueならtrue</returns>
        public bool IsThereElementToOutput()
        {
            // GetProperties walks the runtime type's public properties, so flags declared in
            // subclasses are counted too. Only bool properties whose names end in the suffix
            // constant take part, so LastAddedActionType is skipped. With no such flag, or with
            // all of them false, the result is false.
            return GetType().GetProperties()
                .Where(p => p.Name.EndsWith(CommonConstants.XmlIgnoreSuffix) && p.PropertyType == typeof(bool))
                .Any(p => (bool)p.GetValue(this));
        }

        /// <summary>
        /// URIの書式を検証し、不正な場合は'URI'のエラーを登録する
        /// </summary>
        /// <param name="uri">検証するURI</param>
        protected void CheckWellFormedUri(string uri)
        {
            // The earlier "URI" error is cleared first, so a valid value removes it. Null or empty
            // text, text longer than MaxInputURLLength, or a string that is not an absolute URI
            // all fail; "/index.html" is relative and fails even though it is short.
            ClearError("URI");
            if (string.IsNullOrEmpty(uri) || uri.Length > CommonConstants.MaxInputURLLength
                || !Uri.IsWellFormedUriString(uri, UriKind.Absolute))
            {
                AddError(Resources.errorMsgInvalidURL, "URI");
            }
        }

        /// <summary>
        /// XML読込後の画面用の値の初期化
        /// </summary>
        public virtual void LoadedInitialize()
        {
        }

        /// <summary>
        /// 整合性チェック
        /// </summary>
        /// <returns>正しい場合はtrue</returns>
        public virtual bool ValidationCheck()
        {
            // Trigger must equal the value of one of the public fields of CommonConstXML.Trigger.
            // Subclasses AND their own checks onto this result.
            return typeof(CommonConstXML.Trigger).GetFields()
                .Any(f => Equals(f.GetValue(null), Trigger));
        }

        #endregion
    }
}
