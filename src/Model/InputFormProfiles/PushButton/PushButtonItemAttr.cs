/*
 * Wraps a PushButtonAttr as the button's item attributes, with PushButtonSpecified deciding
 * whether XmlSerializer writes the Button element. ChangeAllSpecified passes its flag down to the
 * wrapped object. Once RegistXMLPropertyChangedEvents has run, any property change on the current
 * PushButtonAttr raises PushButtonSpecified.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using CYBETO.FormDesigner.ViewModel;

namespace CYBETO.FormDesigner.Model.InputFormProfiles.PushButton
{
    /// <summary>
    /// プッシュボタンの属性クラス(&lt;ItemAttr&gt;)
    /// </summary>
    [Serializable]
    public class PushButtonItemAttr : NotificationPropertyUndoRedo
    {
        /// <summary>
        /// ボタン属性
        /// </summary>
        private PushButtonAttr _PushButton;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PushButtonItemAttr()
        {
            _PushButton = new PushButtonAttr();
        }

        /// <summary>
        /// 'PushButton'を出力するかどうか
        /// </summary>
        [XmlIgnore]
        public bool PushButtonSpecified { get; set; }

        /// <summary>
        /// ボタン属性
        /// </summary>
        [XmlElement("Button")]
        public PushButtonAttr PushButton
        {
            get { return _PushButton; }
            set
            {
                // The OR means this setter can only raise the flag; the callback assigns the f it
                // receives, which may be false.
                PushButtonSpecified |= SetPropertyWithUndo(
                    (v, c, f) =>
                    {
                        PushButtonSpecified = f;
                        SetProperty(ref _PushButton, v, nameof(PushButton));
                    },
                    ref _PushButton, value, PushButtonSpecified, nameof(PushButton));
            }
        }

        /// <summary>
        /// 全てのSpecifiedの設定
        /// </summary>
        /// <param name="changedFlag">設定するフラグ</param>
        public void ChangeAllSpecified(bool changedFlag)
        {
            PushButtonSpecified = changedFlag;
            PushButton.ChangeAllSpecified(changedFlag);
        }

        /// <summary>
        /// XMLへ出力する為のプロパティ変更のモニタ開始
        /// </summary>
        public void RegistXMLPropertyChangedEvents()
        {
            // The handler is bound to the instance held at this moment, so a PushButtonAttr
            // assigned later through the setter is not watched. Calling this twice attaches the
            // handler twice.
            PushButton.PropertyChanged += PushButtonItemAttrPushButtonPropertyChanged;
        }

        /// <summary>
        /// ボタン属性の変更検知(XML出力用)
        /// </summary>
        protected void PushButtonItemAttrPushButtonPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            PushButtonSpecified = true;
        }
    }
}
