/*
 * Models a button action named by a string that must equal one of the public field values of
 * CommonConstXML.Named to pass validation. Its element is flagged for output through
 * NamedSpecified, which the setter can raise and ChangeAllSpecified sets outright.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using CYBETO.FormDesigner.Common.Const;

namespace CYBETO.FormDesigner.Model.InputFormProfiles.PushButton
{
    /// <summary>
    /// 名前付き動作(次ページ、前ページ、先頭ページ、最終ページ)のアクション
    /// </summary>
    [Serializable]
    public class NamedAction : PushActionBase
    {
        /// <summary>
        /// 名前付き動作(CommonConstXML.Namedの値)
        /// </summary>
        private string _Named;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public NamedAction()
        {
            _Named = CommonConstXML.Named.NextPage;
        }

        /// <summary>
        /// 'Named'を出力するかどうか
        /// </summary>
        [XmlIgnore]
        public bool NamedSpecified { get; set; }

        /// <summary>
        /// 名前付き動作(CommonConstXML.Namedの値)
        /// </summary>
        [XmlElement("Named")]
        public string Named
        {
            get { return _Named; }
            set { NamedSpecified |= SetProperty(ref _Named, value); }
        }

        /// <summary>
        /// 全てのSpecifiedの設定
        /// </summary>
        /// <param name="changedFlag">設定するフラグ</param>
        public override void ChangeAllSpecified(bool changedFlag)
        {
            base.ChangeAllSpecified(changedFlag);
            NamedSpecified = changedFlag;
        }

        /// <summary>
        /// 整合性チェック
        /// </summary>
        /// <returns>正しい場合はtrue</returns>
        public override bool ValidationCheck()
        {
            // Reflecting over the fields of CommonConstXML.Named makes the allowed set follow that
            // class, so a constant added there becomes valid here with no change to this code. The
            // static Equals accepts a null Named without throwing, and returns false unless some
            // field holds null.
            return base.ValidationCheck()
                && typeof(CommonConstXML.Named).GetFields().Any(f => Equals(f.GetValue(null), Named));
        }
    }
}
