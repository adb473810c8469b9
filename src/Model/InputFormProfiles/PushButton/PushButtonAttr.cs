/*
 * Holds a push button's caption for XML output, with CaptionSpecified telling XmlSerializer
 * whether to write it. The constructor fills the field directly, so the flag starts false. The
 * undoable setter can only raise the flag, while its callback and ChangeAllSpecified assign it
 * outright. PushButtonItemAttr watches this object's PropertyChanged to raise its own flag.
 */
using System;
using System.Xml.Serialization;
using CYBETO.FormDesigner.ViewModel;

namespace CYBETO.FormDesigner.Model.InputFormProfiles.PushButton
{
    /// <summary>
    /// プッシュボタンのボタン属性(&lt;Button&gt;)
    /// </summary>
    [Serializable]
    public class PushButtonAttr : NotificationPropertyUndoRedo
    {
        /// <summary>
        /// 表示ラベル
        /// </summary>
        private string _Caption;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PushButtonAttr()
        {
            // Caption starts as an empty string rather than null, so readers get a string before
            // any value is set.
            _Caption = "";
        }

        /// <summary>
        /// 'Caption'を出力するかどうか
        /// </summary>
        [XmlIgnore]
        public bool CaptionSpecified { get; set; }

        /// <summary>
        /// 表示ラベル
        /// </summary>
        [XmlElement("Caption")]
        public string Caption
        {
            get { return _Caption; }
            set
            {
                CaptionSpecified |= SetPropertyWithUndo(
                    (v, c, f) =>
                    {
                        CaptionSpecified = f;
                        SetProperty(ref _Caption, v, nameof(Caption));
                    },
                    ref _Caption, value, CaptionSpecified, nameof(Caption));
            }
        }

        /// <summary>
        /// 全てのSpecifiedの設定
        /// </summary>
        /// <param name="changedFlag">設定するフラグ</param>
        public void ChangeAllSpecified(bool changedFlag)
        {
            CaptionSpecified = changedFlag;
        }
    }
}
