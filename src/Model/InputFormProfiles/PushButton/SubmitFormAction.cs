/*
 * Models form submit and reset button actions. It carries the target URI, a list of field names,
 * whether that list excludes rather than includes, and whether empty fields are sent. Which
 * elements ChangeAllSpecified flags depends on ButtonActionType, so a reset action never gets URI
 * or IncludeNoValue from it. SelectedType is screen-only and is rebuilt from FieldList and
 * IsExclude by LoadedInitialize after reading XML. URI format is checked through
 * CheckWellFormedUriString, not ValidationCheck.
 */
using System;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using CYBETO.FormDesigner.Common.Const;
using CYBETO.FormDesigner.Common.Utils;
using static CYBETO.FormDesigner.Common.Const.CommonConstXML;

namespace CYBETO.FormDesigner.Model.InputFormProfiles.PushButton
{
    /// <summary>
    /// フォームの送信(SubmitForm)とリセット(ResetForm)のアクション
    /// </summary>
    [Serializable]
    public class SubmitFormAction : PushActionBase
    {
        #region インスタンス変数

        /// <summary>
        /// 送信先URI
        /// </summary>
        private string _URI;

        /// <summary>
        /// 対象フィールド名の一覧
        /// </summary>
        private ObservableCollection<string> _FieldList;

        /// <summary>
        /// 対象フィールド名の一覧を除外として扱うかどうか
        /// </summary>
        private bool _IsExclude;

        /// <summary>
        /// 値のないフィールドも送信するかどうか
        /// </summary>
        private bool _IsIncludeNoValue;

        /// <summary>
        /// 対象フィールドの選択方法(画面用)
        /// </summary>
        private FieldsSelectTypes _SelectedType;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SubmitFormAction()
        {
            // _FieldList is not created here and stays null until assigned; ChangeAllSpecified and
            // LoadedInitialize both allow for that null.
            _URI = "";
            _SelectedType = FieldsSelectTypes.AllFields;
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// 'URI'を出力するかどうか
        /// </summary>
        [XmlIgnore]
        public bool URISpecified { get; set; }

        /// <summary>
        /// 'FieldList'を出力するかどうか
        /// </summary>
        [XmlIgnore]
        public bool FieldListSpecified { get; set; }

        /// <summary>
        /// 'IsExclude'を出力するかどうか
        /// </summary>
        [XmlIgnore]
        public bool IsExcludeSpecified { get; set; }

        /// <summary>
        /// 'IsIncludeNoValue'を出力するかどうか
        /// </summary>
        [XmlIgnore]
        public bool IsIncludeNoValueSpecified { get; set; }

        /// <summary>
        /// 送信先URI
        /// </summary>
        [XmlElement("URI")]
        public string URI
        {
            get { return _URI; }
            set { URISpecified |= SetProperty(ref _URI, value); }
        }

        /// <summary>
        /// 対象フィールド名の一覧
        /// </summary>
        [XmlArray("Fields")]
        [XmlArrayItem("Field")]
        public ObservableCollection<string> FieldList
        {
            get { return _FieldList; }
            set { FieldListSpecified |= SetProperty(ref _FieldList, value); }
        }

        /// <summary>
        /// 対象フィールド名の一覧を除外として扱うかどうか
        /// </summary>
        [XmlElement("Exclude")]
        public bool IsExclude
        {
            get { return _IsExclude; }
            set { IsExcludeSpecified |= SetProperty(ref _IsExclude, value); }
        }

        /// <summary>
        /// 値のないフィールドも送信するかどうか
        /// </summary>
        [XmlElement("IncludeNoValue")]
        public bool IsIncludeNoValue
        {
            get { return _IsIncludeNoValue; }
            set { IsIncludeNoValueSpecified |= SetProperty(ref _IsIncludeNoValue, value); }
        }

        /// <summary>
        /// 対象フィールドの選択方法(画面用)
        /// </summary>
        [XmlIgnore]
        public FieldsSelectTypes SelectedType
        {
            get { return _SelectedType; }
            set { SetProperty(ref _SelectedType, value); }
        }

        #endregion

        #region メソッド

        /// <summary>
        /// 送信先URIの書式を検証し、不正な場合はエラーを登録する
        /// </summary>
        public void CheckWellFormedUriString()
        {
            CheckWellFormedUri(URI);
        }

        /// <summary>
        /// 複製を作成する
        /// </summary>
        /// <returns>複製</returns>
        public SubmitFormAction clone()
        {
            return CopyUtils.DeepCopy(this);
        }

        /// <summary>
        /// 全てのSpecifiedの設定
        /// </summary>
        /// <param name="changedFlag">設定するフラグ</param>
        public override void ChangeAllSpecified(bool changedFlag)
        {
            base.ChangeAllSpecified(changedFlag);
            // For a ResetForm action isSubmit is false, so only Trigger, Exclude and a non-null
            // FieldList are flagged. With changedFlag true and FieldList null, the flags come out
            // as Trigger true, URI false, FieldList false, Exclude true and IncludeNoValue false.
            bool isSubmit = ButtonActionType == ButtonActionTypes.SubmitForm;
            URISpecified = changedFlag && isSubmit;
            // A null list is never flagged, so no Fields element is requested for it.
            FieldListSpecified = changedFlag && FieldList != null;
            IsExcludeSpecified = changedFlag;
            IsIncludeNoValueSpecified = changedFlag && isSubmit;
        }

        /// <summary>
        /// XML読込後に対象フィールドの選択方法を復元する
        /// </summary>
        public override void LoadedInitialize()
        {
            // On reading back, a missing or empty list means all fields. Otherwise IsExclude picks
            // between the two list modes: Fields "a","b" with Exclude true gives
            // ExcludeSelectedFields.
            if (FieldList == null || FieldList.Count == 0)
            {
                SelectedType = FieldsSelectTypes.AllFields;
            }
            else
            {
                SelectedType = IsExclude ? FieldsSelectTypes.ExcludeSelectedFields : FieldsSelectTypes.SelectedFields;
            }
        }

        /// <summary>
        /// 整合性チェック
        /// </summary>
        /// <returns>正しい場合はtrue</returns>
        public override bool ValidationCheck()
        {
            // A null URI counts as length 0, so an empty or null URI passes here; only the length
            // limit is checked, not the format.
            return base.ValidationCheck() && (URI ?? "").Length <= CommonConstants.MaxInputURLLength;
        }

        #endregion
    }
}
