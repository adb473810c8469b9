/*
 * Wraps the observable list of ComboChoice entries that XmlSerializer writes as repeated Choice
 * elements. The list flag starts true, so the list is written by default.
 * RegistXMLPropertyChangedEvents hooks each current entry so that editing any of them raises that
 * flag again. ChangeAllSpecified pushes a flag down to the entries without touching the list's own
 * flag.
 */
using System;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using CYBETO.FormDesigner.Common.Const;
using CYBETO.FormDesigner.ViewModel;

namespace CYBETO.FormDesigner.Model.InputFormProfiles.ComboBox
{
    /// <summary>
    /// コンボボックスの選択情報リスト
    /// </summary>
    [Serializable]
    public class ComboChoices : NotificationPropertyUndoRedo
    {
        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ComboChoices()
        {
            _ComboChoiceList = new ObservableCollection<ComboChoice>();
        }
        #endregion

        #region インスタンス変数

        /// <summary>
        /// コンボボックスの選択情報リスト
        /// </summary>
        private ObservableCollection<ComboChoice> _ComboChoiceList;

        #endregion

        #region プロパティ

        /// <summary>
        /// Gets or sets a value of 'ComboChoiceList'
        /// </summary>
        /// <value>
        /// The 'ComboChoiceList' of value.
        /// </value>
        [XmlIgnore]
        public bool ComboChoiceListSpecified { get; set; } = true;

        /// <summary>
        /// コンボボックスの選択情報リスト
        /// </summary>
        [XmlElement("Choice")]
        public ObservableCollection<ComboChoice> ComboChoiceList
        {
            get
            {
                return _ComboChoiceList;
            }
            set
            {
                // Replacing the list does not carry over subscriptions made by
                // RegistXMLPropertyChangedEvents. Entries of the new list are not monitored until
                // that method is called again.
                ComboChoiceListSpecified |= SetPropertyWithUndo(
                    (v, c, f) =>
                    {
                        ComboChoiceListSpecified = f;
                        SetProperty(ref this._ComboChoiceList, v, nameof(ComboChoiceList));
                    },
                    ref this._ComboChoiceList, value, ComboChoiceListSpecified, nameof(ComboChoiceList));
            }
        }

        /// <summary>
        /// Specifiedの設定
        /// </summary>
        public void ChangeAllSpecified(bool changedFlag)
        {
            // Only the entries' flags change; ComboChoiceListSpecified keeps its value, so passing
            // false can still leave the list element itself written.
            foreach (ComboChoice choice in ComboChoiceList)
            {
                choice.ChangeAllSpecified(changedFlag);
            }
        }

        /// <summary>
        /// 各Specifiedの設定
        /// </summary>
        public void SetAllSpecifiedDelete()
        {
            // Only the list flag is raised here; the entries' flags are left as they are.
            this.ComboChoiceListSpecified = true;
        }
        #endregion

        /// <summary>
        /// XMLへ出力する為のProperetyモニタ開始関数
        /// </summary>
        /// <remarks>XMLへの出力時にオブジェクト毎にモニタを保持しないと</remarks>
        /// <remarks>XMLへの出力時に正しい変更箇所を検知できない為、</remarks>
        /// <remarks>XMLへの出力オブジェクト内に個別にモニタを保持する。</remarks>
        public void RegistXMLPropertyChangedEvents()
        {
            // Only entries present at the time of the call are hooked; choices added later are
            // not. A second call attaches the handler again, which only repeats the same flag
            // assignment.
            foreach (ComboChoice choice in this.ComboChoiceList)
            {
                if (choice != null)
                {
                    choice.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(ComboChoicesComboChoiceListPropertyChanged);
                }
            }
        }

        /// <summary>
        /// ComboChoiceListの変更検知用XML出力用モニタ
        /// </summary>
        protected void ComboChoicesComboChoiceListPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Any property change on any hooked entry, whatever the property's name, marks the
            // whole list for output.
            this.ComboChoiceListSpecified = true;
        }

        /// <summary>
        /// 整合性チェック
        /// </summary>
        /// <returns></returns>
        public bool ValidationCheck()
        {
            // Always passes; no entry is inspected.
            return true;
        }
    }
}
