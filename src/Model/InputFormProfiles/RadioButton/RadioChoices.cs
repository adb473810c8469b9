/*
 * Holds the list of radio-button choices that XmlSerializer writes as repeated Choice elements.
 * The RadioChoiceListSpecified flag decides whether that list is written at all. Replacing the
 * whole list goes through the undo-aware setter. Edits inside existing choices reach the flag
 * through the PropertyChanged handler that RegistXMLPropertyChangedEvents attaches to each choice.
 * ChangeAllSpecified pushes one flag value down to every choice in the list.
 */
using System;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using CYBETO.FormDesigner.ViewModel;

namespace CYBETO.FormDesigner.Model.InputFormProfiles.RadioButton
{
    /// <summary>
    /// 選択肢設定
    /// </summary>
    [Serializable()]
    public class RadioChoices : NotificationPropertyUndoRedo
    {
        /// <summary>
        /// 選択肢設定リスト　要素プロパティ
        /// </summary>
        private ObservableCollection<XMLRadioChoice> _RadioChoiceList;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public RadioChoices()
        {
            // 要素プロパティの初期化
            this._RadioChoiceList = new ObservableCollection<XMLRadioChoice>();
        }

        /// <summary>
        /// 選択肢設定リスト　要素プロパティのSpecified
        /// </summary>
        [XmlIgnore]
        public bool RadioChoiceListSpecified { get; set; }

        /// <summary>
        /// 選択肢設定リスト　要素プロパティ
        /// </summary>
        [XmlElement("Choice")]
        public ObservableCollection<XMLRadioChoice> RadioChoiceList
        {
            get { return this._RadioChoiceList; }
            set
            {
                // The flag is OR-ed with the bool that SetPropertyWithUndo returns, so this setter
                // can raise the flag but never clear it. The callback writes back both a list v
                // and a flag f, so the list and its Specified state are reapplied together.
                RadioChoiceListSpecified |= this.SetPropertyWithUndo(
                                                (v, c, f) =>
                                                {
                                                    RadioChoiceListSpecified = f;
                                                    this.SetProperty(ref this._RadioChoiceList, v);
                                                },
                                                ref this._RadioChoiceList,
                                                value,
                                                RadioChoiceListSpecified);
            }
        }

        /// <summary>
        /// 要素プロパティの全てのSpecifiedをfalseにセットする
        /// </summary>
        /// <param name="changedFlag">Specifiedに設定するフラグ</param>
        public void ChangeAllSpecified(bool changedFlag)
        {
            RadioChoiceListSpecified = changedFlag;
            foreach (XMLRadioChoice itemAttr in this.RadioChoiceList)
            {
                itemAttr.ChangeAllSpecified(changedFlag);
            }
        }

        /// <summary>
        /// 再帰的にすべてのPropertyChangedにXMLPropertyChangedを登録する(タグ出力プロパティのSpecified対応)
        /// </summary>
        public void RegistXMLPropertyChangedEvents()
        {
            // Only the choices in the list when this is called get the handler. Each choice then
            // registers its own nested handlers.
            foreach (XMLRadioChoice choice in this.RadioChoiceList)
            {
                // 選択肢設定リストの変更通知
                choice.PropertyChanged += this.RadioChoicesRadioChoiceListPropertyChanged;

                // 選択肢設定の要素の変更通知
                choice.RegistXMLPropertyChangedEvents();
            }
        }

        /// <summary>
        /// 選択肢設定リスト　バックフィールドChanged
        /// </summary>
        protected void RadioChoicesRadioChoiceListPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Any property change on a subscribed choice makes the whole list be serialized,
            // whatever the flag held before.
            RadioChoiceListSpecified = true;
        }

        public bool ValidationCheck()
        {
            // Nothing is checked for the list, and the result is true regardless of its contents.
            return true;
        }
    }
}
