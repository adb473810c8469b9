/*
 * Models the edit-box settings of a text field for XML serialization, with one Specified flag per
 * written element that XmlSerializer reads to decide output. Three bool options (password, comb
 * and multi-line) are tied to the unserialized TextType. Turning one of them on moves TextType to
 * the matching state, and setting TextType rewrites all three bools. MaxLength, the unserialized
 * IsSetedLimitLength toggle and LastSetMaxLength keep each other consistent, so a limit can be
 * switched off and later restored. Compound setters put the shared UndoRedoManager into
 * accumulation mode around their undoable steps.
 */
using System;
using System.Xml.Serialization;
using CYBETO.FormDesigner.Common.Const;
using CYBETO.FormDesigner.ViewModel;
using CYBETO.FormDesigner.ViewModel.Manager;

namespace CYBETO.FormDesigner.Model.InputFormProfiles.TextField
{
    /// <summary>
    /// テキストの表示形式(ItemJAttr/ItemJ)
    /// </summary>
    [Serializable()]
    public class EditBox : NotificationPropertyUndoRedo
    {
        /// <summary>
        /// IsScroll バックフィールド
        /// </summary>
        private bool _IsScroll;

        /// <summary>
        /// IsPassword バックフィールド
        /// </summary>
        private bool _IsPassword;

        /// <summary>
        /// Align バックフィールド
        /// </summary>
        private CommonConstXML.Align _Align;

        /// <summary>
        /// IsComb バックフィールド
        /// </summary>
        private bool _IsComb;

        /// <summary>
        /// MaxLength バックフィールド
        /// </summary>
        private short _MaxLength;

        /// <summary>
        /// IsMultiLine バックフィールド
        /// </summary>
        private bool _IsMultiLine;

        /// <summary>
        /// テキストのタイプ 単行 複数行 コンボ フィールド
        /// </summary>
        private CommonConstants.TextState _TextType;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public EditBox()
        {
            // The constructor writes fields directly, so no Specified flag is raised and no undo
            // step is recorded. MaxLength 0 with the limit toggle off means no length limit.
            // LastSetMaxLength 100 is the length applied when the limit is first switched on.
            this._TextType = CommonConstants.TextState.None;
            this._IsScroll = true;
            this._IsPassword = false;
            this._Align = CommonConstXML.Align.Left;
            this._IsComb = false;
            this._MaxLength = 0;
            this._LastSetMaxLength = 100;
            this._IsMultiLine = false;
            this._IsSetedLimitLength = false;
        }

        /// <summary>
        /// スクロールのSpecified
        /// </summary>
        [XmlIgnore]
        public bool IsScrollSpecified { get; set; }

        /// <summary>
        /// パスワードのSpecified
        /// </summary>
        [XmlIgnore]
        public bool IsPasswordSpecified { get; set; }

        /// <summary>
        /// テキストの表示形式位置のSpecified
        /// </summary>
        [XmlIgnore]
        public bool AlignSpecified { get; set; }

        /// <summary>
        /// コンブのSpecified
        /// </summary>
        [XmlIgnore]
        public bool IsCombSpecified { get; set; }

        /// <summary>
        /// 入力文字制限のSpecified
        /// </summary>
        [XmlIgnore]
        public bool MaxLengthSpecified { get; set; }

        /// <summary>
        /// 複数行のSpecified
        /// </summary>
        [XmlIgnore]
        public bool IsMultiLineSpecified { get; set; }

        /// <summary>
        /// 要素プロパティ スクロール
        /// </summary>
        [XmlElement("Scroll")]
        public bool IsScroll
        {
            get { return this._IsScroll; }
            set
            {
                // The bool from SetPropertyWithUndo is OR-ed in, so the flag only rises here. The
                // callback restores both the value and the flag it is handed.
                IsScrollSpecified |= this.SetPropertyWithUndo(
                                                (v, c, f) =>
                                                {
                                                    IsScrollSpecified = f;
                                                    this.SetProperty(ref this._IsScroll, v);
                                                },
                                                ref this._IsScroll,
                                                value,
                                                IsScrollSpecified);
            }
        }

        /// <summary>
        /// 要素プロパティ パスワード
        /// </summary>
        [XmlElement("Password")]
        public bool IsPassword
        {
            get { return this._IsPassword; }
            set
            {
                // Accumulation mode stays on across both undoable steps below, the password flag
                // and the TextType change. At the end it is switched off unconditionally rather
                // than restored to an earlier state.
                UndoRedoManager.Instance.IsAccumulationMode = true;

                IsPasswordSpecified |= this.SetPropertyWithUndo(
                                                (v, c, f) =>
                                                {
                                                    IsPasswordSpecified = f;
                                                    this.SetProperty(ref this._IsPassword, v);
                                                },
                                                ref this._IsPassword,
                                                value,
                                                IsPasswordSpecified);
                // TextTypeパスワード時
                if (IsPassword == true)
                {
                    // Only a true value moves TextType, by writing its backing field directly to
                    // Password; setting false leaves TextType as it was. The result of this second
                    // step also feeds IsPasswordSpecified.
                    IsPasswordSpecified |= this.SetPropertyWithUndo(
                                                (v, c, f) =>
                                                {
                                                    IsPasswordSpecified = f;
                                                    this.SetProperty(ref this._TextType, v);
                                                },
                                                ref this._TextType,
                                                CommonConstants.TextState.Password,
                                                IsPasswordSpecified);
                }
                UndoRedoManager.Instance.IsAccumulationMode = false;
            }
        }

        /// <summary>
        /// 要素プロパティテキストの表示形式
        /// </summary>
        [XmlElement("Align")]
        public CommonConstXML.Align Align
        {
            get { return this._Align; }
            set
            {
                // This is a plain undoable set with no side effects, and AlignSpecified can only
                // rise here.
                AlignSpecified |= this.SetPropertyWithUndo(
                                                (v, c, f) =>
                                                {
                                                    AlignSpecified = f;
                                                    this.SetProperty(ref this._Align, v);
                                                },
                                                ref this._Align,
                                                value,
                                                AlignSpecified);
            }
        }

        /// <summary>
        /// 要素プロパティ コンブ
        /// </summary>
        [XmlElement("Comb")]
        public bool IsComb
        {
            get { return this._IsComb; }
            set
            {
                // This has the same two-step shape as IsPassword: first the comb flag, then
                // TextType set to Comb when the flag is true, both inside accumulation mode.
                UndoRedoManager.Instance.IsAccumulationMode = true;

                IsCombSpecified |= this.SetPropertyWithUndo(
                                                (v, c, f) =>
                                                {
                                                    IsCombSpecified = f;
                                                    this.SetProperty(ref this._IsComb, v);
                                                },
                                                ref this._IsComb,
                                                value,
                                                IsCombSpecified);

                // TextTypeコンブ時
                if (IsComb == true)
                {
                    IsCombSpecified |= this.SetPropertyWithUndo(
                                                (v, c, f) =>
                                                {
                                                    IsCombSpecified = f;
                                                    this.SetProperty(ref this._TextType, v);
                                                },
                                                ref this._TextType,
                                                CommonConstants.TextState.Comb,
                                                IsCombSpecified);
                }
                UndoRedoManager.Instance.IsAccumulationMode = false;
            }
        }

        /// <summary>
        /// 入力文字制限バックフィールド
        /// </summary>
        private bool _IsSetedLimitLength;

        /// <summary>
        /// 入力文字制限バックフィールド
        /// </summary>
        private short _LastSetMaxLength;

        /// <summary>
        /// 入力文字制限バックフィールド
        /// </summary>
        [XmlIgnore()]
        public bool IsSetedLimitLength
        {
            get { return this._IsSetedLimitLength; }
            set
            {
                // The equality guard ends the mutual calls between this setter and MaxLength. When
                // MaxLength sets this toggle, the recomputed length already matches, so nothing
                // recurses.
                if (this.IsSetedLimitLength != value)
                {
                    UndoRedoManager.Instance.IsAccumulationMode = true;

                    // This toggle has no Specified partner, so it uses the overload that takes no
                    // flag argument.
                    this.SetPropertyWithUndo(
                                    (v, c, f) =>
                                    {
                                        // Specifiedの対象ではない(直接XMLには出力しない)
                                        this.SetProperty(ref this._IsSetedLimitLength, v);
                                    },
                                    ref this._IsSetedLimitLength,
                                    value);
                    // Turning the limit on restores the last used length, and turning it off gives
                    // 0. For example, with LastSetMaxLength at 100, true sets MaxLength to 100,
                    // and false sets it to 0 while keeping 100 for the next switch-on.
                    short maxLength = this.IsSetedLimitLength ? this._LastSetMaxLength : (short)0;
                    if (this.MaxLength != maxLength)
                    {
                        // This nested setter switches accumulation mode off before returning. Any
                        // undoable step added after this call, before the end of this setter,
                        // would run outside accumulation mode unless the mode is switched on
                        // again.
                        this.MaxLength = maxLength;
                    }

                    UndoRedoManager.Instance.IsAccumulationMode = false;
                }
            }
        }

        /// <summary>
        /// 入力文字制限（最後に文字制限設定した際の制限長）バックフィールド
        /// </summary>
        [XmlIgnore()]
        public short LastSetMaxLength
        {
            get { return this._LastSetMaxLength; }
            set
            {
                // This value is kept out of XML. It only remembers the last nonzero MaxLength so
                // that IsSetedLimitLength can restore it.
                this.SetPropertyWithUndo(
                                    (v, c, f) =>
                                    {
                                        // Specifiedの対象ではない(直接XMLには出力しない)
                                        this.SetProperty(ref this._LastSetMaxLength, v);
                                    },
                                    ref this._LastSetMaxLength,
                                    value);
            }
        }

        /// <summary>
        /// 要素プロパティ 入力文字制限
        /// </summary>
        [XmlElement("MaxLength")]
        public short MaxLength
        {
            get { return this._MaxLength; }
            set
            {
                // 0 means no limit and skips the range check. Any other value outside
                // MinimumMaxLength..MaximumMaxLength is recorded as an error on MaxLength, and the
                // setter returns before changing anything or touching accumulation mode.
                if (value != 0)
                {
                    if ((value < CommonConstants.MinimumMaxLength) ||
                        (value > CommonConstants.MaximumMaxLength))
                    {
                        this.AddError(Properties.Resources.errorMsgOverMaxTextLength, "MaxLength");
                        return;
                    }
                }

                UndoRedoManager.Instance.IsAccumulationMode = true;
                MaxLengthSpecified |= this.SetPropertyWithUndo(
                                                                (v, c, f) =>
                                                                {
                                                                    MaxLengthSpecified = f;
                                                                    this.SetProperty(ref this._MaxLength, v);
                                                                },
                                                                ref this._MaxLength,
                                                                value,
                                                                MaxLengthSpecified);
                // Only nonzero lengths are remembered, so clearing the limit does not lose the
                // previous length.
                if (value != 0)
                {
                    this.LastSetMaxLength = value;
                }
                // This keeps the limit toggle in step with the value. Example: MaxLength = 50 with
                // the toggle off stores 50, remembers 50 and turns the toggle on; the toggle's
                // setter computes 50, finds it equal and stops. A later MaxLength = 0 turns the
                // toggle off and leaves LastSetMaxLength at 50.
                if (this.IsSetedLimitLength == false && value != 0)
                {
                    this.IsSetedLimitLength = true;
                }
                else if (this.IsSetedLimitLength == true && value == 0)
                {
                    this.IsSetedLimitLength = false;
                }
                UndoRedoManager.Instance.IsAccumulationMode = false;
            }
        }

        /// <summary>
        /// 要素プロパティ 複数行
        /// </summary>
        [XmlElement("MultiLine")]
        public bool IsMultiLine
        {
            get { return this._IsMultiLine; }
            set
            {
                // This follows the same pattern as IsPassword and IsComb, setting TextType to
                // MultiLine when the flag is true.
                UndoRedoManager.Instance.IsAccumulationMode = true;

                IsMultiLineSpecified |= this.SetPropertyWithUndo(
                                                (v, c, f) =>
                                                {
                                                    IsMultiLineSpecified = f;
                                                    this.SetProperty(ref this._IsMultiLine, v);
                                                },
                                                ref this._IsMultiLine,
                                                value,
                                                IsMultiLineSpecified);
                // TextTypeMultiLine時
                if (IsMultiLine == true)
                {
                    IsMultiLineSpecified |= this.SetPropertyWithUndo(
                                                (v, c, f) =>
                                                {
                                                    IsMultiLineSpecified = f;
                                                    this.SetProperty(ref this._TextType, v);
                                                },
                                                ref this._TextType,
                                                CommonConstants.TextState.MultiLine,
                                                IsMultiLineSpecified);
                }
                UndoRedoManager.Instance.IsAccumulationMode = false;
            }
        }

        /// <summary>
        /// singleline,multiline,password,combo,none プロパティ
        /// </summary>
        [XmlIgnore()]
        public CommonConstants.TextState TextType
        {
            get
            {
                return this._TextType;
            }

            set
            {
                // TextType is not serialized and has no Specified flag. After it is stored, the
                // three bools below are recomputed from it, so at most one of them stays true. For
                // example, TextType = Comb leaves IsComb true and IsPassword and IsMultiLine
                // false, and any other state outside the three clears all of them.
                this.SetPropertyWithUndo(
                                                (v, c, f) =>
                                                {
                                                    this.SetProperty(ref this._TextType, v);
                                                },
                                                ref this._TextType,
                                                value);

                // 以下３つのフラグは、他と排他の関係にある
                this.IsPasswordSpecified |= this.SetProperty(ref this._IsPassword, this._TextType == CommonConstants.TextState.Password);
                // These writes use SetProperty rather than SetPropertyWithUndo, and each Specified
                // flag is OR-ed with the bool that SetProperty returns.
                this.IsCombSpecified |= this.SetProperty(ref this._IsComb, this._TextType == CommonConstants.TextState.Comb);
                this.IsMultiLineSpecified |= this.SetProperty(ref this._IsMultiLine, this._TextType == CommonConstants.TextState.MultiLine);
            }
        }

        /// <summary>
        /// 要素プロパティの全てのSpecifiedをfalseにセットする
        /// </summary>
        /// <param name="changedFlag">Specifiedに設定するフラグ</param>
        public void ChangeAllSpecified(bool changedFlag)
        {
            // This covers the six serialized elements only. TextType, IsSetedLimitLength and
            // LastSetMaxLength are XmlIgnore and have no flags.
            IsScrollSpecified = changedFlag;
            IsPasswordSpecified = changedFlag;
            AlignSpecified = changedFlag;
            IsCombSpecified = changedFlag;
            MaxLengthSpecified = changedFlag;
            IsMultiLineSpecified = changedFlag;
        }

        public bool ValidationCheck()
        {
            // Nothing is checked here; a rejected MaxLength shows up through the error its setter
            // records, which the owning profile reads.
            return true;
        }
    }
}
