/*
 * Groups a combo box's list-box settings with its default value for serialization. Each is changed
 * through SetPropertyWithUndo, with a Specified flag that decides whether XmlSerializer writes it.
 * ChangeAllSpecified cascades into the nested ComboListBox. RegistXMLPropertyChangedEvents makes
 * any change inside that ComboListBox raise this object's ComboListBoxSpecified, so the ListBox
 * element is written even when only a child setting changed.
 */
using System;
using System.Xml.Serialization;
using CYBETO.FormDesigner.Common.Const;
using CYBETO.FormDesigner.ViewModel;

namespace CYBETO.FormDesigner.Model.InputFormProfiles.ComboBox
{
    /// <summary>
    /// コンボボックスの属性クラス
    /// </summary>
    [Serializable]
    public class ComboItemAttr : NotificationPropertyUndoRedo
    {
        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ComboItemAttr()
        {
            // A ComboListBox is created up front because ChangeAllSpecified and
            // RegistXMLPropertyChangedEvents dereference it without a null check.
            _ComboListBox = new ComboListBox();
            // This empty default bypasses the setter, which would substitute a single space.
            _DefaultValue = "";
        }
        #endregion

        #region インスタンス変数
        /// <summary>
        /// オブジェクトの属性
        /// </summary>
        private ComboListBox _ComboListBox;

        /// <summary>
        /// デフォルト値
        /// </summary>
        private string _DefaultValue;

        #endregion

        #region プロパティ

        /// <summary>
        /// Gets or sets a value of 'ComboListBoxSpecified'
        /// </summary>
        /// <value>
        /// The 'ComboListBoxSpecified' of value.
        /// </value>
        [XmlIgnore]
        public bool ComboListBoxSpecified { get; set; }

        /// <summary>
        /// Gets or sets a value of 'DefaultValueSpecified'
        /// </summary>
        /// <value>
        /// The 'DefaultValueSpecified' of value.
        /// </value>
        [XmlIgnore]
        public bool DefaultValueSpecified { get; set; }

        /// <summary>
        /// オブジェクトの属性
        /// </summary>
        [XmlElement("ListBox")]
        public ComboListBox ComboListBox
        {
            get
            {
                return _ComboListBox;
            }
            set
            {
                // A replacement ComboListBox is not hooked by an earlier
                // RegistXMLPropertyChangedEvents call, so its changes no longer raise this flag
                // until that method runs again.
                ComboListBoxSpecified |= SetPropertyWithUndo(
                    (v, c, f) =>
                    {
                        ComboListBoxSpecified = f;
                        SetProperty(ref this._ComboListBox, v, nameof(ComboListBox));
                    },
                    ref this._ComboListBox, value, ComboListBoxSpecified, nameof(ComboListBox));
            }
        }

        /// <summary>
        /// デフォルト値
        /// </summary>
        [XmlElement("defaultValue")]
        public string DefaultValue
        {
            get
            {
                return _DefaultValue;
            }
            set
            {
                // 値にString.Emptyがセットされた場合、" "をセットする（表示用）。
                if (value != null && value.Length == 0)
                {
                    value = " ";
                }
                // Null passes the empty check above unchanged and is handed to SetPropertyWithUndo
                // as is.
                DefaultValueSpecified |= SetPropertyWithUndo(
                    (v, c, f) =>
                    {
                        DefaultValueSpecified = f;
                        SetProperty(ref this._DefaultValue, v, nameof(DefaultValue));
                    },
                    ref this._DefaultValue, value, DefaultValueSpecified, nameof(DefaultValue));
            }
        }

        /// <summary>
        /// 全てのSpecifiedの設定
        /// </summary>
        public void ChangeAllSpecified(bool changedFlag)
        {
            this.ComboListBoxSpecified = changedFlag;
            this.DefaultValueSpecified = changedFlag;
            // The cascade keeps the nested flags in step with this object's. For example, false
            // here also stops Sort, AllowEdit and CommitOnSelChange from being written.
            this.ComboListBox.ChangeAllSpecified(changedFlag);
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
            // Only the ComboListBox instance current at this call is subscribed. A second call
            // subscribes the same handler again.
            this.ComboListBox.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(ComboItemAttrComboListBoxPropertyChanged);
        }

        /// <summary>
        /// ComboListBoxの変更検知用XML出力用モニタ
        /// </summary>
        protected void ComboItemAttrComboListBoxPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The handler ignores which property changed; any change counts.
            this.ComboListBoxSpecified = true;
        }
        
        /// <summary>
        /// 整合性チェック
        /// </summary>
        /// <returns></returns>
        public bool ValidationCheck()
        {
            // Always passes; neither the list box nor the default value is inspected.
            return true;
        }
    }
}
