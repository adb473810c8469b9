/*
 * Models a radio-button group as an XML-serializable form profile: a RadioItemAttr holds the
 * group's selected index and default value, and a RadioChoices list holds the XMLRadioChoice
 * items. AddChild and RemoveChild maintain that list; a logical delete leaves a deep-copied entry
 * flagged as deleted in it. Once RegistXMLPropertyChangedEvents has hooked the handlers, property
 * and collection changes keep a single selection and keep SelectedIndex and DefaultValue in step
 * with it, and raise the Specified flags that decide what is serialized. After loading, the loaded
 * font settings are kept for restoring after serialization, and a selection is rebuilt from
 * SelectedIndex or DefaultValue; ValidationCheck then decides whether the group can be exported.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using CYBETO.FormDesigner.Common.Const;
using CYBETO.FormDesigner.Common.Extensions;
using CYBETO.FormDesigner.Common.Utils;
using CYBETO.FormDesigner.Model.InputFormProfiles.RadioButton;
using CYBETO.FormDesigner.ViewModel.Manager;
using System.Windows;
using CYBETO.FormDesigner.Properties;
using System.Runtime.CompilerServices;
using System.Collections.Specialized;
using System.Collections.ObjectModel;

namespace CYBETO.FormDesigner.Model.InputFormProfiles
{
    /// <summary>
    /// ラジオボタンクラス
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = "InputForm", Namespace = CommonConstXML.NamespaceURI)]
    public class XMLRadioButtonProfile : XMLCommonProfile
    {
        /// <summary>
        /// ロード時のフォント名を指定しているか
        /// </summary>
        private bool _LoadFontNameSpecified;

        /// <summary>
        /// ロード時のフォント名
        /// </summary>
        private string _LoadFontName = "";

        /// <summary>
        /// ツールボックスイメージ
        /// </summary>
        [XmlIgnore]
        public override string ImageSource { get; protected set; } = "pack://application:,,,/SPFormDesigner;component/assets/Radiobutton.png";

        /// <summary>
        /// 追加時のコントロールタイプ
        /// </summary>
        [XmlIgnore]
        public override CommonConstants.AddControlType AddControlType { get; protected set; } = CommonConstants.AddControlType.Radio;

        /// <summary>
        /// プロパティーエリアのヘッダー
        /// </summary>
        [XmlIgnore]
        public override string PropertyTitle { get; protected set; } = Resources.PropertyRadiobutton;

        /// <summary>
        /// XMLのタイプ
        /// </summary>
        [XmlElement("Type")]
        public override CommonConstXML.ProfileType Type { get; set; } = CommonConstXML.ProfileType.Button;

        /// <summary>
        /// XMLのサブタイプ
        /// </summary>
        [XmlElement("SubType")]
        public override CommonConstXML.SubType SubType { get; set; } = CommonConstXML.SubType.Radio;

        /// <summary>
        /// プロパティーにグループ名を含むか
        /// </summary>
        [XmlIgnore]
        public override bool IsEnableGroup { get; protected set; } = true;

        /// <summary>
        /// DisplayValueのカウンターの数値
        /// </summary>
        private readonly int _ValueCounterStartIndex = 1;

        /// <summary>
        /// コンストラクター
        /// </summary>
        public XMLRadioButtonProfile()
        {
            // Both sub-objects exist from construction on, so members such as GetControlNum and
            // the handlers can read them without null checks.
            _RadioItemAttr = new RadioItemAttr();
            _RadioChoices = new RadioChoices();
            // The font change is made with undo recording paused, and the caller's previous pause
            // state is restored rather than forced to false, so a profile built inside an already
            // paused operation leaves it paused.
            var isPause = UndoRedoManager.Instance.IsPause;
            UndoRedoManager.Instance.IsPause = true;
            Font.FontName = Resources.FontNameZapfDingbats;
            UndoRedoManager.Instance.IsPause = isPause;
            // A new radio profile starts with position, size, border and background left out of
            // serialization; these flags can be raised again later, for example by
            // ChangeAllSpecified.
            Position.PointSXSpecified = false;
            Position.PointSYSpecified = false;
            Position.WidthSpecified = false;
            Position.HeightSpecified = false;
            BorderSpecified = false;
            BackGroundSpecified = false;
        }

        #region  RadioItemAttr(ラジオボタンの属性)

        private bool _RadioItemAttrSpecified;
        /// <summary>
        /// ラジオボタンの属性 をシリアライズ対象とするかどうか
        /// </summary>
        [XmlIgnore]
        public bool RadioItemAttrSpecified
        {
            get { return _RadioItemAttrSpecified; }
            set { _RadioItemAttrSpecified = value; }
        }

        private RadioItemAttr _RadioItemAttr;
        /// <summary>
        /// ラジオボタンの属性
        /// </summary>
        [XmlElement("ItemAttr")]
        public RadioItemAttr RadioItemAttr
        {
            get
            {
                return _RadioItemAttr;
            }
            set
            {
                // The result of SetPropertyWithUndo is ORed into the flag, so this assignment can
                // raise RadioItemAttrSpecified but never clear it; the callback receives a flag
                // value and writes it back, which lets the flag and the value be set together.
                RadioItemAttrSpecified |= SetPropertyWithUndo(
                        (v, c, f) =>
                        {
                            RadioItemAttrSpecified = f;
                            SetProperty(ref _RadioItemAttr, v);
                        },
                        ref _RadioItemAttr,
                        value,
                        RadioItemAttrSpecified);
            }
        }
        #endregion  RadioItemAttr(ラジオボタンの属性)

        #region RadioButtonChoices(選択肢)

        private bool _RadioChoicesSpecified;
        /// <summary>
        /// 選択肢 をシリアライズ対象とするかどうか
        /// </summary>
        [XmlIgnore]
        public bool RadioChoicesSpecified
        {
            get { return _RadioChoicesSpecified; }
            set { _RadioChoicesSpecified = value; }
        }

        private RadioChoices _RadioChoices;
        /// <summary>
        /// 選択肢
        /// </summary>
        [XmlElement("Choices")]
        public RadioChoices RadioChoices
        {
            get
            {
                return _RadioChoices;
            }
            set
            {
                // Same pattern as RadioItemAttr: the Specified flag is only ever raised by the OR,
                // while the callback writes back whatever flag value it is given.
                RadioChoicesSpecified |= SetPropertyWithUndo(
                            (v, c, f) =>
                            {
                                RadioChoicesSpecified = f;
                                SetProperty(ref _RadioChoices, v);
                            },
                            ref _RadioChoices,
                            value,
                            RadioChoicesSpecified);
            }
        }
        #endregion RadioButtonChoices(選択肢)

        /// <summary>
        /// 表枠線
        /// </summary>
        [XmlIgnore]
        public override bool IsVisibleBorder { get; protected set; } = false;

        /// <summary>
        /// コントロール番号
        /// </summary>
        /// <returns>コントロール番号</returns>
        public override int GetControlNum()
        {
            // The count covers every entry in the list, including the copies that RemoveChild adds
            // for logically deleted choices.
            return _RadioChoices.RadioChoiceList.Count;
        }

        #region RadioChildren(ラジオ子要素(選択肢))

        /// <summary>
        /// 選択肢を追加
        /// </summary>
        public bool AddChild(XMLRadioChoice radio)
        {
            // Returns false for a null radio or one already in the list; any other radio is always
            // added, and the result is then true.
            if (radio == null)
            {
                return false;
            }

            // With an empty list there can be neither a duplicate nor a deleted entry to replace,
            // so both checks are skipped.
            if (this.RadioChoices.RadioChoiceList.Count > 0)
            {
                // 同じチェック
                if (this.RadioChoices.RadioChoiceList.Contains(radio))
                {
                    return false;
                }

                // 論理削除中なのに同じ値で上書きするのであれば、論理削除を削除する
                var deleteChildren = this.RadioChoices.RadioChoiceList.Where(x => x.IsDelete && x.Value == radio.DisplayValue);
                if (deleteChildren.Count() > 0)
                {
                    // Only the first deleted entry whose Value matches the new DisplayValue is
                    // removed; for example, if a deleted copy holds Value "A" and a new choice
                    // arrives with DisplayValue "A", that copy leaves the list and the new choice
                    // takes its place.
                    this.RadioChoices.RadioChoiceList.Remove(deleteChildren.ElementAt(0));
                }
            }

            // 情報更新
            radio.PropertyChanged += this.RadioChildrenPropertyChanged;
            // The change handler is attached before the radio enters the list, so the Add
            // notification and any later edits are seen by RadioChildrenPropertyChanged.
            radio.UpdateIsAddNew();

            // 追加
            this.RadioChoices.RadioChoiceList.Add(radio);
            return true;
        }

        /// <summary>
        /// 選択肢を削除
        /// </summary>
        /// <param name="radio">newラジオボタンのItemXMLオブジェクト</param>
        /// <param name="isLogicalDelete">論理削除フラグ</param>
        public void RemoveChild(XMLRadioChoice radio, bool isLogicalDelete)
        {
            if (radio == null)
            {
                return;
            }

            // With isLogicalDelete false the choice simply leaves the list; with true, a detached
            // copy carrying the delete state stays behind.
            if (isLogicalDelete)
            {
                // 論理削除したものはXMLへ保存されないため、ディープコピーし保存
                UndoRedoManager.Instance.Pause();
                // The copy is built and marked with undo recording paused, so these steps are not
                // recorded as separate user edits.
                XMLRadioChoice copyXml = CopyUtils.DeepCopy(radio);
                this.RadioChoices.RadioChoiceList.Add(copyXml);

                // コピーしたXMLは削除フラグを立てる
                copyXml.IsSelected = false;
                // The copy must not feed selection or update changes back into this profile, so
                // its handler is removed.
                copyXml.PropertyChanged -= this.RadioChildrenPropertyChanged;
                copyXml.UpdateIsDelete();
                copyXml.SetAllSpecifiedDelete();
                UndoRedoManager.Instance.Resume();
            }

            // The original is detached before it is removed, so its later changes no longer reach
            // this profile.
            radio.PropertyChanged -= this.RadioChildrenPropertyChanged;
            this.RadioChoices.RadioChoiceList.Remove(radio);

            // The flag is set on the original object, not on the copy, after it has left the list.
            radio.IsControlDeletedFromTree = true;
        }

        /// <summary>
        /// ラジオボタンの子要素プロパティー変更イベント
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベントの引数</param>
        private void RadioChildrenPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // ラジオボタンの子要素(項目)を取得
            XMLRadioChoice child = sender as XMLRadioChoice;
            // Senders that are not XMLRadioChoice instances are ignored.
            if (child == null)
            {
                return;
            }

            // 名前の変更を反映
            if (e.PropertyName == nameof(child.DisplayFieldName))
            {
                // Each name edit on any choice overwrites the shared last radio profile name held
                // by XMLNameManager.
                XMLNameManager.Instance.LastRadioProfileName = child.DisplayFieldName;
            }
            else if (e.PropertyName == nameof(child.Index) && child.Index == 0)
            {
                // Only an Index change that lands on 0 copies the first choice's IsNotShow to the
                // group; a later change to IsNotShow alone falls into the final branch instead.
                this.IsNotShow = child.IsNotShow;
            }
            else if (e.PropertyName == nameof(child.IsSelected))
            {
                // Selection changes go through ReflectSelected, which updates RadioItemAttr and
                // clears the other choices.
                ReflectSelected(child);
            }
            else
            {
                // 1つの子要素で変更があった場合は更新する
                if (!IsUpdate && child.IsUpdate)
                {
                    // IsUpdate is only ever raised here, never cleared, so a single updated child
                    // is enough to mark the whole group as updated.
                    IsUpdate = true;
                }

                if (e.PropertyName == nameof(child.DisplayValue) && child.IsAddNew)
                {
                    // While a choice is still newly added, its stored Value follows each edit of
                    // DisplayValue; once IsAddNew is false, Value stays as it is.
                    child.Value = child.DisplayValue;
                }
            }
        }

        /// <summary>
        /// ラジオボタンの子要素プロパティー変更イベント（親→子）
        /// </summary>
        /// <typeparam name="T">アクションの型</typeparam>
        /// <param name="action">処理内容</param>
        /// <param name="baseChild">元になる</param>
        /// <param name="param">パラメーター</param>
        private void ReflectSameParam2Children<T>(Action<XMLRadioChoice, T> action, XMLRadioChoice baseChild, T param)
        {
            // すべての子へ伝えるため、全てイベント削除
            foreach (var child in RadioChoices.RadioChoiceList)
            {
                // The handler is removed before the action runs, so setting IsSelected on a
                // sibling does not re-enter ReflectSelected and loop over the list again.
                child.PropertyChanged -= this.RadioChildrenPropertyChanged;
                // baseChild is skipped by Equals, so the choice that triggered the change keeps
                // its own value.
                if (!child.Equals(baseChild))
                {
                    action(child, param);
                }

                // Every child gets the handler back after the action, including baseChild, whose
                // handler was also removed above.
                child.PropertyChanged += this.RadioChildrenPropertyChanged;
            }
        }
        #endregion RadioChildren(ラジオ子要素)

        /// <summary>
        /// XMLWrapper用プロパティー変更イベント登録
        /// </summary>
        public override void RegistXMLPropertyChangedEvents()
        {
            // 自分自身
            this.PropertyChanged += XMLPropertyChanged;
            // Besides the generic XMLPropertyChanged handler, each of the two sub-objects also
            // gets a handler that raises its own Specified flag on any change.
            this.RadioItemAttr.PropertyChanged += XMLPropertyChanged;
            this.RadioItemAttr.PropertyChanged += RadioButtonRadioItemAttrPropertyChanged;
            this.RadioChoices.PropertyChanged += XMLPropertyChanged;
            this.RadioChoices.PropertyChanged += RadioButtonRadioChoicesPropertyChanged;

            // ラジオボタン (選択肢)
            RadioChoices.RegistXMLPropertyChangedEvents();
            // Only children already in the list at registration time get both handlers here;
            // children added later get the handler that AddChild attaches.
            foreach (var child in this.RadioChoices.RadioChoiceList)
            {
                child.PropertyChanged += this.RadioButtonRadioChoicesPropertyChanged;
                child.PropertyChanged += this.RadioChildrenPropertyChanged;
            }
            // Collection changes drive both the generic handler and the selection bookkeeping in
            // RadioChoiceListCollectionChanged.
            this.RadioChoices.RadioChoiceList.CollectionChanged += this.XMLCollectionChanged;
            this.RadioChoices.RadioChoiceList.CollectionChanged += this.RadioChoiceListCollectionChanged;
            // Delegates the per-item registration for the list to the shared base helper before
            // the base class registers its own events.
            RegistXMLCollectionsPropertyChangedEvents(this.RadioChoices.RadioChoiceList);

            // 親の登録を行う
            base.RegistXMLPropertyChangedEvents();
        }

        /// <summary>
        /// XML Collection変更イベント
        /// </summary>
        private void RadioChoiceListCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The handler casts the sender to ObservableCollection of XMLRadioChoice and ignores
            // any other sender type.
            ObservableCollection<XMLRadioChoice> source = sender as ObservableCollection<XMLRadioChoice>;
            if (source == null)
            {
                return;
            }

            // This runs for every kind of collection change: for example, removing the only
            // selected choice leaves none selected, and both attributes are cleared.
            if (!source.Any(x => x.IsSelected))
            {
                this.RadioItemAttr.DefaultValue = "";
                this.RadioItemAttr.SelectedIndex = "";
                return;
            }

            // Beyond that, only additions can introduce a new selection, so removals, moves and
            // resets stop here.
            if (e.Action != NotifyCollectionChangedAction.Add)
            {
                return;
            }

            if (e.NewItems.Count <= 0)
            {
                return;
            }

            // Only the first added item is checked; if it is selected it becomes the group's
            // selection and every other choice is cleared.
            var selectedVal = e.NewItems[0] as XMLRadioChoice;
            ReflectSelected(selectedVal);
        }

        /// <summary>
        /// Keeps RadioItemAttr in step with one choice: a selected child becomes the single
        /// selection; otherwise the attributes are cleared only when no choice at all is still
        /// selected; a null child takes the second path.
        /// </summary>
        private void ReflectSelected(XMLRadioChoice child)
        {
            if (child?.IsSelected == true)
            {
                // SelectedIndex is stored as the decimal text of Index, for example "2" for Index
                // 2, which is the form GetCorrectionSelectedTargetChild later compares against.
                this.RadioItemAttr.SelectedIndex = child.Index.ToString();
                this.RadioItemAttr.DefaultValue = child.DisplayValue;
                // Passing false as the parameter deselects every other choice, which keeps at most
                // one selected.
                ReflectSameParam2Children<bool>((xml, param) => xml.IsSelected = param, child, false);
            }
            else
            {
                // Deselecting one choice while another is still selected leaves both attributes
                // untouched.
                if (!RadioChoices.RadioChoiceList.Any(xml => xml.IsSelected == true))
                {
                    this.RadioItemAttr.DefaultValue = "";
                    this.RadioItemAttr.SelectedIndex = "";
                }
            }
        }

        /// <summary>
        ///  XMLファイル読み込み毎にリセットするプロパティー情報をリセットする
        /// </summary>
        /// <param name="isAllDataUpdated">全データ更新しているか</param>
        public override void LoadedResetInfo(bool isAllDataUpdated)
        {
            // Children are reset before the base class resets the group's own information.
            foreach (var child in RadioChoices.RadioChoiceList)
            {
                child.LoadedResetInfo(isAllDataUpdated);
            }
            base.LoadedResetInfo(isAllDataUpdated);
        }

        /// <summary>
        /// この中のすべてのSpecifiedプロパティーの変更を行います
        /// </summary>
        /// <param name="changedFlag">立たせるか寝かせるか</param>
        public override void ChangeAllSpecified(bool changedFlag)
        {
            // RadioItemAttrSpecified and the choice list's inner flags are forced to true whatever
            // changedFlag is, while RadioChoicesSpecified and RadioItemAttr's own flags follow
            // changedFlag.
            this.RadioItemAttrSpecified = true; // 必須のため
            this.RadioChoicesSpecified = changedFlag;
            this.RadioItemAttr.ChangeAllSpecified(changedFlag);
            this.RadioChoices.ChangeAllSpecified(true);   // 必須のため
            base.ChangeAllSpecified(changedFlag);
        }

        /// <summary>
        /// ラジオボタンのプロパティー変更イベント
        /// </summary>
        /// <param name="sender">発生したオブジェクト</param>
        /// <param name="e">変更情報</param>
        protected void RadioButtonRadioItemAttrPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any change inside RadioItemAttr marks it for serialization; the flag is never
            // cleared here.
            RadioItemAttrSpecified = true;
        }

        /// <summary>
        /// ラジオボタンのプロパティー変更イベント
        /// </summary>
        /// <param name="sender">発生したオブジェクト</param>
        /// <param name="e">変更情報</param>
        protected void RadioButtonRadioChoicesPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Raised both by changes in RadioChoices and by changes in the children registered by
            // RegistXMLPropertyChangedEvents.
            RadioChoicesSpecified = true;
        }

        /// <summary>
        /// 同じグループの中で同じ値があるか
        /// </summary>
        /// <param name="value"></param>
        /// <param name="xml"></param>
        /// <returns></returns>
        public bool IsSameValueInGruop(string value, XMLRadioChoice xml = null)
        {
            // Logically deleted entries and the xml argument itself are left out of the
            // comparison; with xml null every non-deleted choice is compared.
            return RadioChoices.RadioChoiceList.Any(x => xml != x && x.DisplayValue == value && x.IsDelete == false);
        }

        /// <summary>
        /// 同じグループで同じ値がないか
        /// </summary>
        /// <param name="value">値</param>
        /// <param name="xml">処理中の値</param>
        /// <returns>入力に問題がないか</returns>
        public bool IsEnableDisplayValue(string value, XMLRadioChoice xml)
        {
            // Null or empty values are rejected before the uniqueness check runs.
            if (string.IsNullOrEmpty(value)) { return false; }
            return !IsSameValueInGruop(value, xml);
        }

        /// <summary>
        /// 選択肢の初期値を取得
        /// </summary>
        /// <param name="baseValue">補正文字列</param>
        /// <returns>補正文字列＋【 最大選択肢 ＋１ 】</returns>
        public string GetDefalutValue(string baseValue="")
        {
            // With no base text given, the resource text is used as the prefix.
            if (string.IsNullOrEmpty(baseValue))
            {
                baseValue = Resources.PropertyRadiobuttonDefaultValue;
            }

            // The counter starts at 1 and goes up until the text is unused; for example, with base
            // "V" and live choices "V1" and "V2", the result is "V3", while a deleted "V1" would
            // not block "V1".
            var index = this._ValueCounterStartIndex;
            var value = baseValue + index;

            while (IsSameValueInGruop(value))
            {
                index++;
                value = baseValue + index;
            }

            return value;
        }

        #region No Serialize() Method
        /// <summary>
        /// ロード後、XMLを補正する 
        /// </summary>
        public override void LoadXmlAfterCorrection()
        {
            // フォント名補正
            _LoadFontNameSpecified = Font.FontNameSpecified;
            // The loaded font name and its Specified flag are kept so that CorrectionXMLSerialize
            // can put them back after serialization.
            _LoadFontName = Font.FontName;
            Font.SetZapfDingbatsAndChangeSpecified(_LoadFontNameSpecified);

            // 選択肢が選択されていなければ、初期値の一つを選択する
            if (!IsSelectedChild())
            {
                // A selection is rebuilt only when the loaded choices have none; if neither
                // SelectedIndex nor DefaultValue matches a choice, none is selected.
                var child = GetCorrectionSelectedTargetChild();
                if (child != null)
                {
                    // When the change handlers are registered, this goes through ReflectSelected
                    // and fills in the attributes that were not given.
                    child.IsSelected = true;
                }
            }
        }

        /// <summary>
        /// 他の選択肢で選択されているのが存在するか
        /// </summary>
        /// <returns></returns>
        private bool IsSelectedChild()
        {
            // Null entries are skipped; the method returns true at the first selected choice.
            foreach (var child in RadioChoices.RadioChoiceList)
            {
                if (child == null) { continue; }
                if (child.IsSelected)
                {
                    return child.IsSelected;
                }
            }
            return false;
        }

        /// <summary>
        /// 補正で選択状態にする値を取得する
        /// </summary>
        /// <returns>存在しない場合はnull</returns>
        private XMLRadioChoice GetCorrectionSelectedTargetChild()
        {
            // SelectedIndex takes priority; DefaultValue is used only when the index is not
            // specified or matches no choice.
            if (RadioItemAttr.SelectedIndexSpecified)
            {
                // The match is by text: SelectedIndex "2" finds the choice with Index 2, but text
                // that is not exactly the decimal form of an Index finds nothing.
                var selected = RadioChoices.RadioChoiceList.FirstOrDefault(v => v.Index.ToString() == RadioItemAttr.SelectedIndex);
                if (selected != null)
                {
                    return selected;
                }
            }

            // The first choice whose DisplayValue equals DefaultValue is returned, or null if none
            // does.
            if (RadioItemAttr.DefaultValueSpecified)
            {
                return RadioChoices.RadioChoiceList.FirstOrDefault(v => v.DisplayValue == RadioItemAttr.DefaultValue);
            }

            // Neither attribute is specified, so there is nothing to select.
            return null;
        }

        /// <summary>
        /// バリデーション成功後の補正　Model → InputMasterHeader対応補正処理
        /// </summary>
        public override void CorrectionAfterValidationSuccess()
        {
            //Annotフラグを連動させる
            UpdateAnnotFlagLinkedValue();

            // The group's own annotation flags are linked before each child runs its own
            // correction.
            foreach (var item in RadioChoices.RadioChoiceList)
            {
                item.CorrectionAfterValidationSuccess();
            }
        }

        /// <summary>
        /// シリアライズされた後の補正
        /// </summary>
        public override void CorrectionXMLSerialize()
        {
            // Newly added profiles keep the font set in the constructor; loaded profiles get back
            // the font read from the file.
            if (!IsAddNew)
            {
                Font.FontName = _LoadFontName;
                Font.FontNameSpecified = _LoadFontNameSpecified;
            }
        }

        /// <summary>
        /// xmlファイルに保存する前の処理　XML属性毎のデータ補正処理
        /// </summary>
        public override void SaveXmlBefore()
        {
            foreach (var child in RadioChoices.RadioChoiceList)
            {
                // Null entries in the list are skipped.
                child?.SaveXmlBefore();
            }
        }

        /// <summary>
        /// フォームの入力制御支援XMLファイルのデータとして有効か
        /// </summary>
        /// <returns>エクスポートできるか</returns>
        public override bool ValidationCheck()
        {
            // フィールド名チェック
            if (!FieldName.IsFormatFieldName())
            {
                // Every failing check records false in IsReadSuccess and returns it, so the
                // property always holds the result of the last validation.
                IsReadSuccess = false;
                return IsReadSuccess;
            }

            // 初期値の文字数チェック
            if (RadioItemAttr.DefaultValue.Length > CommonConstants.MaxInputTextLength)
            {
                // The default value may not be longer than CommonConstants.MaxInputTextLength.
                IsReadSuccess = false;
                return IsReadSuccess;
            }

            // 選択肢がなければ失敗
            var cont = RadioChoices.RadioChoiceList.Count;
            // A group needs at least one entry; the count includes logically deleted copies.
            if (cont <= 0)
            {
                IsReadSuccess = false;
                return IsReadSuccess;
            }

            // An empty SelectedIndex is allowed; a non-empty one must parse as a short and lie in
            // range.
            if (!string.IsNullOrEmpty(RadioItemAttr.SelectedIndex))
            {
                short index = 0;
                // インデックスの指定がされている場合は、shortで取得できるか、要素の範囲内かチェック
                if (!short.TryParse(RadioItemAttr.SelectedIndex, out index))
                {
                    IsReadSuccess = false;
                    return IsReadSuccess;
                }
                else if (index < 0 || index >= cont)
                {
                    // For example, with 3 choices, "0" to "2" pass, while "3", "-1" and "abc"
                    // fail.
                    IsReadSuccess = false;
                    return IsReadSuccess;
                }
            }

            //AnnotとIsHiddenの不一致なら保存させない
            if (!IsAnnotFlagAndIsHiddenConsistency())
            {
                IsReadSuccess = false;
                return IsReadSuccess;
            }

            // Children are checked last, after all of the group's own checks have passed.
            if (!IsValidationChildren())
            {
                IsReadSuccess = false;
                return IsReadSuccess;
            }

            // Reached only when every check has passed.
            IsReadSuccess = true;
            return IsReadSuccess;
        }

        /// <summary>
        /// ラジオボタンに登録した子要素が検証を成功させるか
        /// </summary>
        /// <returns>成功か失敗</returns>
        private bool IsValidationChildren()
        {
            // cont includes deleted entries, so they also need an index within range.
            var cont = RadioChoices.RadioChoiceList.Count;

            // インデックスの重複チェック用
            HashSet<int> indexList = new HashSet<int>();

            // 選択中の要素数
            var selectedItemCount = 0;

            foreach (var child in RadioChoices.RadioChoiceList)
            {
                // A single null entry fails the whole group.
                if (child == null) { return false; }

                // Each child takes the group's page before its own check, so this assignment
                // happens even when validation later fails.
                child.Page = Position.Page;

                if (!child.ValidationCheck())
                {
                    return false;
                }

                // 値は同じグループ内で同じ値は作成できないため、削除フラグが同じ文字列が登録されてもOK
                if (IsSameValueInGruop(child.DisplayValue, child))
                {
                    // A non-deleted choice sharing this choice's DisplayValue fails the group.
                    return false;
                }

                // The index is added before its range check; a failing index returns false
                // straight away, so the set is only compared when all indexes are in range.
                indexList.Add(child.Index);

                // 選択肢数の範囲内か
                if (child.Index < 0 || child.Index >= cont)
                {
                    return false;
                }

                // 選択中の要素か判定
                if (child.IsSelected)
                {
                    selectedItemCount += 1;
                }
            }

            // すべて異なる値か判定
            if (indexList.Count != cont)
            {
                // Each index lies in 0 to cont-1, so an equal count means they form exactly 0 to
                // cont-1; for example, three choices with indexes 0, 1, 1 give a set of 2 and
                // fail.
                return false;
            }

            // 選択中の要素が複数あるかどうか判定
            if (selectedItemCount > 1)
            {
                // Zero selected choices pass; only two or more fail.
                return false;
            }
            return true;
        }
        #endregion
    }
}
