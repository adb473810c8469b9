/*
 * Models a button action that opens a URI, flagged for output by URISpecified. ValidationCheck
 * tests only the trigger and the URI length. The absolute-URI format check runs through
 * CheckWellFormedUriString, which records an error instead of returning a result.
 */
using System;
using System.Xml.Serialization;
using CYBETO.FormDesigner.Common.Const;

namespace CYBETO.FormDesigner.Model.InputFormProfiles.PushButton
{
    /// <summary>
    /// URIを開くアクション
    /// </summary>
    [Serializable]
    public class URIAction : PushActionBase
    {
        /// <summary>
        /// 開くURI
        /// </summary>
        private string _URI;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public URIAction()
        {
            _URI = "";
        }

        /// <summary>
        /// 'URI'を出力するかどうか
        /// </summary>
        [XmlIgnore]
        public bool URISpecified { get; set; }

        /// <summary>
        /// 開くURI
        /// </summary>
        [XmlElement("URI")]
        public string URI
        {
            get { return _URI; }
            set { URISpecified |= SetProperty(ref _URI, value); }
        }

        /// <summary>
        /// URIの書式を検証し、不正な場合はエラーを登録する
        /// </summary>
        public void CheckWellFormedUriString()
        {
            CheckWellFormedUri(URI);
        }

        /// <summary>
        /// 全てのSpecifiedの設定
        /// </summary>
        /// <param name="changedFlag">設定するフラグ</param>
        public override void ChangeAllSpecified(bool changedFlag)
        {
            base.ChangeAllSpecified(changedFlag);
            // URI is flagged whenever changedFlag is true, whatever ButtonActionType holds.
            URISpecified = changedFlag;
        }

        /// <summary>
        /// 整合性チェック
        /// </summary>
        /// <returns>正しい場合はtrue</returns>
        public override bool ValidationCheck()
        {
            // Null is treated as an empty string, so an empty URI passes this check.
            return base.ValidationCheck() && (URI ?? "").Length <= CommonConstants.MaxInputURLLength;
        }
    }
}
