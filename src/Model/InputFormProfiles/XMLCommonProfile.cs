/*
 * Holds the settings shared by every form-field profile: names, the print/hidden annotation flag,
 * position, font, border, background and several boolean options. These are mapped to XML through
 * XmlSerializer, where the companion XxxSpecified flags decide whether each element is written.
 * Many setters route through SetPropertyWithUndo so the singleton UndoRedoManager records them,
 * and the callbacks they pass re-apply the value, usually together with its Specified flag. After
 * loading, LoadedResetInfo or UpdateIsAddNew settles the Specified flags and then
 * RegistXMLPropertyChangedEvents wires XMLPropertyChanged, which marks the profile updated and
 * keeps AnnotFlag in step with IsAnnotFlag and IsNotShow. Position helpers back up pixel geometry
 * and register undo entries at 1x magnification, and ValidationCheck gates a loaded profile.
 */
using CYBETO.FormDesigner.Common.Const;
using CYBETO.FormDesigner.Common.Extensions;
using CYBETO.FormDesigner.Model.InputFormProfiles.Common;
using CYBETO.FormDesigner.Properties;
using CYBETO.FormDesigner.ViewModel;
using CYBETO.FormDesigner.ViewModel.Manager;
using CYBETO.FormDesigner.ViewModel.Manager.UndoRedo;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Xml;
using System.Xml.Serialization;

namespace CYBETO.FormDesigner.Model.InputFormProfiles
{
    /// <summary>
    /// Virtual members such as Type, SubType, ImageSource, ValidationCheck and the XML hooks near
    /// the end are the points a derived profile can override.
    /// </summary>
    [Serializable]
    public class XMLCommonProfile : NotificationPropertyUndoRedo
    {
        /// <summary>
        /// Assigns backing fields directly rather than through the setters, so construction records
        /// no undo entries and raises no change notifications; every Specified flag not set here
        /// starts false, except TypeSpecified, SubTypeSpecified and FieldNameSpecified, whose
        /// initialisers make them true.
        /// </summary>
        public XMLCommonProfile()
        {
            _ActionType = "";
            _IsAddNew = false;
            _FieldName = "";
            _NewFieldName = "";
            _DisplayFieldName = "";
            _IsAnnotFlag = false;
            _AnnotFlag = CommonConstXML.AnnotFlag.PrintAndNotHidden;
            _Position = new Position();
            _Font = new Model.InputFormProfiles.Common.Font();
            _Border = new Border();
            _BackGround = new BackGround();
            _IsRequired = false;
            _IsReadOnly = false;
            _IsHidden = false;
            _IsNoExport = false;
            _Rotate = 0;
            _IsRequiredEnabled = true;
            // Keeps ActionType out of the XML; ChangeAllSpecified also forces this flag back to
            // false.
            ActionTypeSpecified = false;
            ControlTreePos = 0;
            _IsControlTreePosChanged = false;
            TabOrderAfterXmlRead = 0;
        }


        #region Variable
        private bool _IsUpdate;
        [XmlIgnore]
        private int _ControlTreePos;
        [XmlIgnore]
        private int _TabOrderAfterXmlRead;
        [XmlIgnore]
        private bool _IsControlTreePosChanged;
        private string _ActionType;
        private string _DisplayFieldName;
        private string _FieldName;
        private string _NewFieldName;
        private bool _IsAddNew;
        private bool _IsDelete;
        private bool _IsAnnotFlag;
        private CommonConstXML.AnnotFlag _AnnotFlag;
        private Position _Position;
        private Common.Font _Font;
        private Border _Border;
        private BackGround _BackGround;
        private bool _IsNotShow;
        private bool _IsRequired;
        private bool _IsRequiredEnabled;
        private bool _IsReadOnly;
        private bool _IsHidden;
        private bool _IsNoExport;
        private Int16 _Rotate;
        /// <summary>
        /// Pixel geometry captured by BackupPosition at the magnification in effect at that moment;
        /// RegistUndoRedoPosition and IsUpdatedPosition compare against these values.
        /// </summary>
        protected Double _BeforePixelSX;
        protected Double _BeforePixelSY;
        protected Double _BeforePixelWidth;
        protected Double _BeforePixelHeight;
        #endregion

        #region Common Property

        [XmlIgnore]
        public virtual string ImageSource { get; protected set; } = "pack://application:,,,/SPFormDesigner;component/assets/Page.png";

        [XmlIgnore]
        public virtual CommonConstants.AddControlType AddControlType { get; protected set; } = CommonConstants.AddControlType.None;

        [XmlIgnore]
        public virtual string PropertyTitle { get; protected set; } = Resources.PropertyTextbox;

        [XmlIgnore]
        public virtual bool IsVisibleBorder { get; protected set; } = true;

        /// <summary>
        /// Result of the last ValidationCheck; it starts true, so a profile that was never
        /// validated reports success.
        /// </summary>
        [XmlIgnore]
        public bool IsReadSuccess { get; protected set; } = true;

        /// <summary>
        /// XmlSerializer writes a member only while its matching public bool XxxSpecified property
        /// is true, so these flags, not the values, decide which elements appear in the output.
        /// </summary>
        [XmlIgnore]
        public bool TypeSpecified { get; set; } = true;

        [XmlIgnore]
        public bool SubTypeSpecified { get; set; } = true;

        [XmlIgnore]
        public bool FieldNameSpecified { get; set; } = true;

        /// <summary>
        /// Defaults to Box until the XML or a derived profile supplies another type.
        /// </summary>
        [XmlElement(ElementName = "Type")]
        public virtual CommonConstXML.ProfileType Type { get; set; } = CommonConstXML.ProfileType.Box;

        #endregion

        #region Binding Value
        [XmlIgnore]
        public bool IsUpdate
        {
            get { return _IsUpdate; }
            // The setter does nothing while the undo manager is replaying, so undo/redo cannot
            // change the flag through it. Only the false-to-true edge is handed to
            // PushXmlStatusOnly2LastUndo, together with a callback that writes the stored value
            // back; setting false, or true again, just updates the field.
            set
            {
                if (UndoRedoManager.Instance.IsProcessing)
                {
                    return;
                }
                if (!_IsUpdate && value)
                {
                    PushXmlStatusOnly2LastUndo<bool>((v, c, f) =>
                    {
                        this.SetProperty(ref _IsUpdate, v);
                    }, _IsUpdate, value);
                }
                this.SetProperty(ref _IsUpdate, value);
            }
        }
        [XmlIgnore]
        public int ControlTreePos
        {
            get { return _ControlTreePos; }
            set
            {
                this.SetProperty(ref _ControlTreePos, value);
            }
        }
        [XmlIgnore]
        public int TabOrderAfterXmlRead
        {
            get { return _TabOrderAfterXmlRead; }
            set
            {
                this.SetProperty(ref _TabOrderAfterXmlRead, value);
            }
        }
        [XmlIgnore]
        public bool IsControlTreePosChanged
        {
            get { return _IsControlTreePosChanged; }
            set
            {
                this.SetProperty(ref _IsControlTreePosChanged , value);
            }
        }
        [XmlIgnore]
        public bool IsControlDeletedFromTree { get; set; }

        [XmlIgnore]
        public virtual bool IsEnableGroup { get; protected set; }

        [XmlIgnore]
        public bool NewFieldNameSpecified { get; set; }

        [XmlIgnore]
        public bool ActionTypeSpecified { get; set; }

        [XmlIgnore]
        public bool PositionSpecified { get; set; }

        [XmlIgnore]
        public bool FontSpecified { get; set; }

        [XmlIgnore]
        public bool BorderSpecified { get; set; }

        [XmlIgnore]
        public bool BackGroundSpecified { get; set; }

        [XmlIgnore]
        public bool IsNotShowSpecified { get; set; }

        [XmlIgnore]
        public bool IsReadOnlySpecified { get; set; }

        [XmlIgnore]
        public bool IsRequiredSpecified { get; set; }

        [XmlIgnore]
        public bool IsNoExportSpecified { get; set; }

        [XmlIgnore]
        public bool RotateSpecified { get; set; }

        [XmlIgnore]
        public bool IsHiddenSpecified { get; set; }

        [XmlIgnore]
        public bool IsAddNewSpecified { get; set; }

        [XmlIgnore]
        public bool IsDeleteSpecified { get; set; }

        [XmlIgnore]
        public bool AnnotFlagSpecified { get; set; }

        [XmlIgnore]
        public bool IsSkipEvent { get; set; }

        [XmlElement(ElementName = "SubType")]
        public virtual CommonConstXML.SubType SubType { get; set; }

        /// <summary>
        /// Written only when ActionTypeSpecified is true, and nothing in this class sets that flag
        /// to true.
        /// </summary>
        [XmlElement(ElementName = "ActionType")]
        public string ActionType
        {
            get { return _ActionType; }
            set
            {
                this.SetProperty(ref _ActionType, value);
            }
        }

        /// <summary>
        /// Holds the last display name set outside undo replay; an undo or redo that changes
        /// DisplayFieldName leaves it untouched.
        /// </summary>
        private string _UpdateBeforeDisplayFieldName = "";
        [XmlIgnore]
        public string UpdateBeforeDisplayFieldName
        {
            get { return _UpdateBeforeDisplayFieldName; }
            private set
            {
                this.SetProperty(ref _UpdateBeforeDisplayFieldName, value);
            }
        }

        [XmlIgnore]
        public virtual string DisplayFieldName
        {
            get { return _DisplayFieldName; }
            set
            {
                // Accumulation mode brackets both the display-name change and the FieldName or
                // NewFieldName write it cascades into.
                UndoRedoManager.Instance.StartAccumulationMode();
                SetPropertyWithUndo<string>(
                    (v, c, f) =>
                    {
                        this.SetProperty(ref _DisplayFieldName, v);
                    }, ref _DisplayFieldName, value);
                // A newly added control has no original name, so the display name becomes
                // FieldName itself; an existing control keeps FieldName and records the edit as
                // NewFieldName. Example: with IsAddNew false and FieldName "A", setting the
                // display name to "B" leaves FieldName "A" and makes NewFieldName "B".
                if (IsAddNew)
                {
                    FieldName = _DisplayFieldName;
                }
                else
                {
                    NewFieldName = _DisplayFieldName;
                }
                // During an undo or redo the value recorded from the last user edit is kept.
                if (!UndoRedoManager.Instance.IsProcessing)
                {
                    UpdateBeforeDisplayFieldName = _DisplayFieldName;
                }
                UndoRedoManager.Instance.EndAccumulationMode();
            }
        }

        [XmlElement("FieldName")]
        public virtual string FieldName
        {
            get { return _FieldName; }
            set
            {
                // Null or empty names are dropped, so FieldName can never be cleared through this
                // setter, even when DisplayFieldName is emptied on an added control.
                if (string.IsNullOrEmpty(value))
                {
                    return;
                }

                // Setting DisplayFieldName re-enters that setter, which for a control that isn't
                // IsAddNew also copies the name into NewFieldName. Example: with IsAddNew false,
                // FieldName "A" leaves NewFieldName "A" and NewFieldNameSpecified true, which
                // LoadedResetInfo later clears because the names match. The inequality checks here
                // and in NewFieldName end the cycle.
                if (_FieldName != value)
                {
                    FieldNameSpecified = true;
                    _FieldName = value;
                    DisplayFieldName = value;
                }
            }
        }

        [XmlElement("NewFieldName")]
        public virtual string NewFieldName
        {
            get { return _NewFieldName; }
            set
            {
                // Returns when both the old and the new value are empty, so assigning null over ""
                // (or the reverse) does nothing.
                if (string.IsNullOrEmpty(value) && string.IsNullOrEmpty(_NewFieldName))
                {
                    return;
                }

                if (_NewFieldName != value)
                {
                    SetNewFieldValue(value);
                }
            }
        }

        /// <summary>
        /// Clearing resets only the stored name and leaves NewFieldNameSpecified and
        /// DisplayFieldName as they were; a non-empty name marks the element for output and pushes
        /// the name on to DisplayFieldName.
        /// </summary>
        private void SetNewFieldValue(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                _NewFieldName = value;
                return;
            }

            NewFieldNameSpecified = true;
            _NewFieldName = value;
            DisplayFieldName = value;
        }

        [XmlElement("AddNew")]
        public bool IsAddNew
        {
            get { return _IsAddNew; }
            // Raises no notification and records no undo; the Specified flag follows the value, so
            // AddNew is written only while true.
            set
            {
                IsAddNewSpecified = value;
                _IsAddNew = value;
            }
        }

        [XmlElement("Delete")]
        public bool IsDelete
        {
            get { return _IsDelete; }
            // Like AddNew, Delete is written only while true; the undo callback sets the flag and
            // the value together, so replaying also adds or drops the element.
            set
            {
                IsDeleteSpecified = value;
                SetPropertyWithUndo<bool>(
                    (v, c, f) =>
                    {
                        IsDeleteSpecified = v;
                        this.SetProperty(ref _IsDelete, v);
                    }, ref _IsDelete, value);
            }
        }

        [XmlIgnore]
        public bool IsAnnotFlag
        {
            get { return _IsAnnotFlag; }
            set
            {
                // The equality guard matters because XMLPropertyChanged turns each IsAnnotFlag
                // notification into an AnnotFlag recomputation; returning early stops a repeated
                // value from starting another round.
                if (_IsAnnotFlag == value)
                {
                    return;
                }
                this.SetProperty(ref _IsAnnotFlag, value);
            }
        }

        [XmlElement("AnnotFlag")]
        public CommonConstXML.AnnotFlag AnnotFlag
        {
            get { return _AnnotFlag; }
            set
            {
                // The |= means a successful change sets AnnotFlagSpecified, but a no-op result
                // never clears it; the callback writes back the flag value it is handed together
                // with the enum.
                if (_AnnotFlag == value)
                {
                    return;
                }
                AnnotFlagSpecified |= SetPropertyWithUndo<CommonConstXML.AnnotFlag>(
                    (v, c, f) =>
                    {
                        AnnotFlagSpecified = f;
                        this.SetProperty(ref _AnnotFlag, v);
                    }, ref _AnnotFlag, value, AnnotFlagSpecified);
            }
        }

        /// <summary>
        /// Splits the four-valued AnnotFlag into two booleans: IsAnnotFlag is true for the two
        /// NotPrint values and IsNotShow is true for the two Hidden values; UpdateAnnotFlagValue is
        /// the inverse. Example with handlers registered: a change from PrintAndNotHidden to
        /// PrintAndHidden leaves IsAnnotFlag false and sets IsNotShow true. Its notification
        /// re-encodes PrintAndHidden, which equals the current AnnotFlag, so the AnnotFlag guard
        /// ends the round.
        /// </summary>
        protected void UpdateAnnotFlagLinkedValue()
        {
            CommonConstXML.AnnotFlag innerAnnotFlag = AnnotFlag;
            if (innerAnnotFlag == CommonConstXML.AnnotFlag.NotPrintAndHidden ||
                innerAnnotFlag == CommonConstXML.AnnotFlag.NotPrintAndNotHidden)
            {
                IsAnnotFlag = true;
            }
            else
            {
                IsAnnotFlag = false;
            }

            if (innerAnnotFlag == CommonConstXML.AnnotFlag.NotPrintAndHidden ||
                innerAnnotFlag == CommonConstXML.AnnotFlag.PrintAndHidden)
            {
                IsNotShow = true;
            }
            else
            {
                IsNotShow = false;
            }
        }

        [XmlElement(ElementName = "Position")]
        public Position Position
        {
            get { return _Position; }
            set
            {
                // Replacing the whole object is undoable and sets PositionSpecified; edits inside
                // the existing object reach PositionSpecified through
                // CommonPositionPropertyChanged instead.
                PositionSpecified |= SetPropertyWithUndo<Position>(
                    (v, c, f) =>
                    {
                        PositionSpecified = f;
                        this.SetProperty(ref _Position, v);
                    }, ref _Position, value, PositionSpecified);
            }
        }

        [XmlElement(ElementName = "Font")]
        public Model.InputFormProfiles.Common.Font Font
        {
            get { return _Font; }
            set
            {
                FontSpecified |= SetPropertyWithUndo<Model.InputFormProfiles.Common.Font>(
                    (v, c, f) =>
                    {
                        FontSpecified = f;
                        this.SetProperty(ref _Font, v);
                    }, ref _Font, value, FontSpecified);
            }
        }

        [XmlElement(ElementName = "Border")]
        public Border Border
        {
            get { return _Border; }
            set
            {
                BorderSpecified |= SetPropertyWithUndo<Border>(
                    (v, c, f) =>
                    {
                        BorderSpecified = f;
                        this.SetProperty(ref _Border, v);
                    }, ref _Border, value, BorderSpecified);
            }
        }

        [XmlElement(ElementName = "BackGround")]
        public BackGround BackGround
        {
            get { return _BackGround; }
            set
            {
                BackGroundSpecified |= SetPropertyWithUndo<BackGround>(
                    (v, c, f) =>
                    {
                        BackGroundSpecified = f;
                        this.SetProperty(ref _BackGround, v);
                    }, ref _BackGround, value, BackGroundSpecified);
            }
        }

        [XmlIgnore]
        public bool IsNotShow
        {
            get { return _IsNotShow; }
            set
            {
                if (_IsNotShow==value)
                {
                    return;
                }

                // Accumulation mode brackets this setter's undo entry and the AnnotFlag change
                // that its synchronous notification triggers through XMLPropertyChanged.
                UndoRedoManager.Instance.StartAccumulationMode();
                IsNotShowSpecified |= SetPropertyWithUndo<bool>(
                    (v, c, f) =>
                    {
                        IsNotShowSpecified = f;
                        this.SetProperty(ref _IsNotShow, v);
                    }, ref _IsNotShow, value, IsNotShowSpecified);
                UndoRedoManager.Instance.EndAccumulationMode();
            }
        }

        [XmlElement("Required")]
        public bool IsRequired
        {
            get { return _IsRequired; }
            set
            {
                // Follows the same pattern as the other flags; when handlers are registered, the
                // change also reaches CommonDataManager through XMLPropertyChanged.
                IsRequiredSpecified |= SetPropertyWithUndo<bool>(
                    (v, c, f) =>
                    {
                        IsRequiredSpecified = f;
                        this.SetProperty(ref _IsRequired, v);
                    }, ref _IsRequired, value, IsRequiredSpecified);
            }
        }

        /// <summary>
        /// A plain field write: no notification and no undo, and because the property is XmlIgnore
        /// it is never serialized.
        /// </summary>
        [XmlIgnore]
        public bool IsRequiredEnabled
        {
            get { return _IsRequiredEnabled; }
            set
            {
                _IsRequiredEnabled = value;
            }
        }

        [XmlElement("ReadOnly")]
        public bool IsReadOnly
        {
            get { return _IsReadOnly; }
            set
            {
                IsReadOnlySpecified |= SetPropertyWithUndo<bool>(
                    (v, c, f) =>
                    {
                        IsReadOnlySpecified = f;
                        this.SetProperty(ref _IsReadOnly, v);
                    }, ref _IsReadOnly, value, IsReadOnlySpecified);
            }
        }

        /// <summary>
        /// ValidationCheck accepts Hidden only when AnnotFlag is NotPrintAndHidden; this setter
        /// does not adjust AnnotFlag itself.
        /// </summary>
        [XmlElement("Hidden")]
        public bool IsHidden
        {
            get { return _IsHidden; }
            set
            {
                if (_IsHidden == value)
                {
                    return;
                }
                IsHiddenSpecified |= SetPropertyWithUndo<bool>(
                    (v, c, f) =>
                    {
                        IsHiddenSpecified = f;
                        this.SetProperty(ref _IsHidden, v);
                    }, ref _IsHidden, value, IsHiddenSpecified);
            }
        }

        /// <summary>
        /// Rebuilds AnnotFlag from IsAnnotFlag (not printed) and IsNotShow (hidden); for example,
        /// IsAnnotFlag true with IsNotShow false gives NotPrintAndNotHidden. Assigning through the
        /// AnnotFlag property keeps undo recording and that setter's equality guard.
        /// </summary>
        private void UpdateAnnotFlagValue()
        {
            if (IsAnnotFlag)
            {
                if (IsNotShow)
                {
                    AnnotFlag = CommonConstXML.AnnotFlag.NotPrintAndHidden;
                }
                else
                {
                    AnnotFlag = CommonConstXML.AnnotFlag.NotPrintAndNotHidden;
                }
            }
            else
            {
                if (IsNotShow)
                {
                    AnnotFlag = CommonConstXML.AnnotFlag.PrintAndHidden;
                }
                else
                {
                    AnnotFlag = CommonConstXML.AnnotFlag.PrintAndNotHidden;
                }
            }
        }

        [XmlElement(ElementName = "NoExport")]
        public bool IsNoExport
        {
            get { return _IsNoExport; }
            set
            {
                IsNoExportSpecified |= SetPropertyWithUndo<bool>(
                    (v, c, f) =>
                    {
                        IsNoExportSpecified = f;
                        this.SetProperty(ref _IsNoExport, v);
                    }, ref _IsNoExport, value, IsNoExportSpecified);
            }
        }

        [XmlElementAttribute("Rotate")]
        public Int16 Rotate
        {
            get { return _Rotate; }
            set
            {
                RotateSpecified |= SetPropertyWithUndo<Int16>(
                    (v, c, f) =>
                    {
                        RotateSpecified = f;
                        this.SetProperty(ref _Rotate, v);
                    }, ref _Rotate, value, RotateSpecified);
            }
        }

        /// <summary>
        /// False only for checkbox and radio controls; every other AddControlType, including None,
        /// allows the font name to change.
        /// </summary>
        [XmlIgnore]
        public bool IsChangeableFontName
        {
            get { return AddControlType != CommonConstants.AddControlType.Checkbox && AddControlType != CommonConstants.AddControlType.Radio; }
        }
        #endregion

        #region Load Reset Info

        /// <summary>
        /// Load Xml Reset Info
        /// </summary>
        /// <param name="isAllDataUpdated"></param>
        public virtual void LoadedResetInfo(bool isAllDataUpdated)
        {
            // An added control is described entirely by its own elements, so every Specified flag
            // is switched on. NewFieldNameSpecified stays false because ChangeAllSpecified does
            // not touch it.
            if (IsAddNew)
            {
                IsAddNewSpecified = true;
                NewFieldNameSpecified = false;
                ChangeAllSpecified(true);
            }
            else if (_FieldName == _NewFieldName)
            {
                NewFieldNameSpecified = false;
            }

            // isAllDataUpdated forces full output and marks the profile updated; otherwise
            // IsUpdate is reset to false, which records no undo because only the false-to-true
            // edge is pushed.
            if (isAllDataUpdated)
            {
                ChangeAllSpecified(true);
                IsUpdate = true;
            }
            else
            {
                IsUpdate = false;
            }
            RegistXMLPropertyChangedEvents();
        }

        /// <summary>
        /// Add
        /// </summary>
        public virtual void UpdateIsAddNew()
        {
            // IsAddNew is set first so that later name edits go to FieldName; every Specified flag
            // except NewFieldNameSpecified is switched on, and only then are the handlers
            // attached.
            IsAddNew = true;
            IsUpdate = true;
            ChangeAllSpecified(true);
            NewFieldNameSpecified = false;
            RegistXMLPropertyChangedEvents();
        }

        /// <summary>
        /// Delete
        /// </summary>
        public virtual void UpdateIsDelete()
        {
            // Leaves the Specified flags as they are; SetAllSpecifiedDelete is the separate step
            // that trims output to the fields a delete record keeps.
            IsDelete = true;
            IsUpdate = true;
        }

        #endregion

        #region Copy
        /// <summary>
        /// Copies only the three colours, writing them into this profile's existing BackGround,
        /// Border and Font objects rather than replacing those objects.
        /// </summary>
        public virtual void CopyAfter(XMLCommonProfile src)
        {
            this.BackGround.BackGroundColor = src.BackGround.BackGroundColor;
            this.Border.BorderColor = src.Border.BorderColor;
            this.Font.FontColor = src.Font.FontColor;
        }
        #endregion

        #region FormEditor

        /// <summary>
        /// The viewer is enabled for an edited profile or for a newly added one.
        /// </summary>
        public virtual bool IsEnabledViewer()
        {
            return IsUpdate || IsAddNew;
        }

        /// <summary>
        /// プロパティの値を現在の倍率で保管
        /// </summary>
        public virtual void BackupPosition()
        {
            // X and Y come from the pixel values and width and height from
            // ActualWidth/ActualHeight, all at the magnification in effect now.
            _BeforePixelSX = Position.PixelSX;
            _BeforePixelSY = Position.PixelSY;
            _BeforePixelWidth = Position.ActualWidth;
            _BeforePixelHeight = Position.ActualHeight;
        }

        /// <summary>
        /// Undo/Redoにプロパティの値を等倍で登録する
        /// </summary>
        /// <param name="getCurrentMagnificationFunc">倍率取得</param>
        /// <param name="control">Undo/Redo実行対象コントロールのFrameworkElement</param>
        public virtual void RegistUndoRedoPosition(Func<float> getCurrentMagnificationFunc, FrameworkElement control)
        {
            // Before values are divided by the PDFFileManager magnification to bring them to 1x,
            // and each callback scales the value it receives by the magnification returned when it
            // runs, so a replay lands correctly after zooming. Example: PixelSX 200 backed up at
            // magnification 2 is stored as 100 and applied as 150 when undone at 1.5.
            // BackupPosition must run first, or stale values are registered.
            SetForceUndo<Double>(
                (v, c, f) =>
                {
                    Position.PixelSXWithControl(v * getCurrentMagnificationFunc.Invoke(), c);
                }, _BeforePixelSX / PDFFileManager.Instance.GetMagnification(), Position.GetPixelSXEqualTimes(), Position.PointSXSpecified, control);

            SetForceUndo<Double>(
                (v, c, f) =>
                {
                    Position.PixelSYWithControl(v * getCurrentMagnificationFunc.Invoke(), c);
                }, _BeforePixelSY / PDFFileManager.Instance.GetMagnification(), Position.GetPixelSYEqualTimes(), Position.PointSYSpecified, control);

            // Width and height have no EqualTimes helper, so the after value is ActualWidth or
            // ActualHeight divided by the magnification directly.
            SetForceUndo<Double>(
                (v, c, f) =>
                {
                    Position.WidthWithControl(v * getCurrentMagnificationFunc.Invoke(), c);
                }, _BeforePixelWidth / PDFFileManager.Instance.GetMagnification(), Position.ActualWidth / PDFFileManager.Instance.GetMagnification(), Position.WidthSpecified, control);

            SetForceUndo<Double>(
                (v, c, f) =>
                {
                    Position.HeightWithControl(v * getCurrentMagnificationFunc.Invoke(), c);
                }, _BeforePixelHeight / PDFFileManager.Instance.GetMagnification(), Position.ActualHeight / PDFFileManager.Instance.GetMagnification(), Position.HeightSpecified, control);
        }

        /// <summary>
        /// Undo/Redoにプロパティの値を等倍で登録する
        /// </summary>
        /// <param name="getCurrentMagnificationFunc">倍率取得</param>
        public virtual void RegistUndoRedoPointPosition(Func<float> getCurrentMagnificationFunc, Point value, FrameworkElement control)
        {
            // Point coordinates are registered unscaled; the old values are read from Position
            // before registration, and the new ones come from value.
            Double beforeX = Position.PointSX;
            Double beforeY = Position.PointSY;
            SetForceUndo<Double>(
            (v, c, f) =>
            {
                Position.PointSXWithControl(v, c);
            }, beforeX, value.X, Position.PointSXSpecified, control);
            SetForceUndo<Double>(
            (v, c, f) =>
            {
                Position.PointSYWithControl(v, c);
            }, beforeY, value.Y, Position.PointSYSpecified, control);
        }

        /// <summary>
        /// Returns true at the first of X, Y, width or height that differs from the values saved by
        /// BackupPosition, using exact double comparison, and false when none differ.
        /// </summary>
        public virtual bool IsUpdatedPosition()
        {
            if (_BeforePixelSX != Position.PixelSX)
            {
                return true;
            }
            if (_BeforePixelSY != Position.PixelSY)
            {
                return true;
            }
            if (_BeforePixelWidth != Position.ProfileWidth)
            {
                return true;
            }
            if (_BeforePixelHeight != Position.ProfileHeight)
            {
                return true;
            }
            return false;
        }
        #endregion

        #region SelectParts

        public virtual Double GetPixelSX()
        {
            return Position.PixelSX;
        }

        public virtual Double GetPixelSY()
        {
            return Position.PixelSY;
        }

        public virtual Double GetPointSX()
        {
            return Position.PointSX;
        }

        public virtual Double GetPointSY()
        {
            return Position.PointSY;
        }

        public virtual Double GetWidth()
        {
            return Position.ProfileWidth;
        }

        public virtual Double GetHeight()
        {
            return Position.ProfileHeight;
        }

        public virtual Double GetActualWidth()
        {
            return Position.ActualWidth;
        }

        public virtual Double GetActualHeight()
        {
            return Position.ActualHeight;
        }

        public virtual Double GetMagnification()
        {
            return Position.Magnification;
        }

        public virtual void UpdatePixelSX(double value, FrameworkElement control = null)
        {
            // SpecifiedControl holds the control only for the duration of the Position call and is
            // then reset to null; every Update method below uses the same bracket.
            UndoRedoManager.Instance.SpecifiedControl = control;
            Position.PixelSXWithControl(value, control);
            UndoRedoManager.Instance.SpecifiedControl = null;
        }

        public virtual void UpdatePixelSY(double value, FrameworkElement control = null)
        {
            UndoRedoManager.Instance.SpecifiedControl = control;
            Position.PixelSYWithControl(value, control);
            UndoRedoManager.Instance.SpecifiedControl = null;
        }

        public virtual void UpdatePointSX(double value, FrameworkElement control = null)
        {
            UndoRedoManager.Instance.SpecifiedControl = control;
            Position.PointSXWithControl(value, control);
            UndoRedoManager.Instance.SpecifiedControl = null;
        }

        public virtual void UpdatePointSY(double value, FrameworkElement control = null)
        {
            UndoRedoManager.Instance.SpecifiedControl = control;
            Position.PointSYWithControl(value, control);
            UndoRedoManager.Instance.SpecifiedControl = null;
        }

        public virtual void UpdateWidth(double value, FrameworkElement control = null)
        {
            UndoRedoManager.Instance.SpecifiedControl = control;
            Position.WidthWithControl(value, control);
            UndoRedoManager.Instance.SpecifiedControl = null;
        }

        public virtual void UpdateHeight(double value, FrameworkElement control = null)
        {
            UndoRedoManager.Instance.SpecifiedControl = control;
            Position.HeightWithControl(value, control);
            UndoRedoManager.Instance.SpecifiedControl = null;
        }

        public virtual void UpdateProfileWidth(double value, FrameworkElement control = null)
        {
            UndoRedoManager.Instance.SpecifiedControl = control;
            // Unlike the methods above, the size is set through the plain property rather than a
            // WithControl method, so the control reaches the change only via SpecifiedControl.
            Position.ProfileWidth = value;
            UndoRedoManager.Instance.SpecifiedControl = null;
        }

        public virtual void UpdateProfileHeight(double value, FrameworkElement control = null)
        {
            UndoRedoManager.Instance.SpecifiedControl = control;
            Position.ProfileHeight = value;
            UndoRedoManager.Instance.SpecifiedControl = null;
        }

        public virtual string GetBindingPathPointSX()
        {
            // Binding paths are relative, beginning with a dot, and are virtual so that a derived
            // profile can point them elsewhere.
            return ".Position.PointSX";
        }
        public virtual string GetBindingPathPointSY()
        {
            return ".Position.PointSY";
        }
        public virtual string GetBindingPathProfileWidth()
        {
            return ".Position.ProfileWidth";
        }
        public virtual string GetBindingPathActualWidth()
        {
            return ".Position.ActualWidth";
        }
        public virtual string GetBindingPathProfileHeight()
        {
            return ".Position.ProfileHeight";
        }
        public virtual string GetBindingPathActualHeight()
        {
            return ".Position.ActualHeight";
        }

        public virtual int GetControlNum()
        {
            // The base profile stands for a single control; overrides can report more.
            return 1;
        }
        #endregion

        #region Notification

        public virtual void RegistXMLPropertyChangedEvents()
        {
            // Subscribes XMLPropertyChanged and the per-object Specified handler to the Position,
            // Font, Border and BackGround instances held right now; an object assigned later
            // through those setters is not subscribed. C# events keep one subscription per +=, so
            // a second call makes each handler run twice.
            this.PropertyChanged += XMLPropertyChanged;
            this.Position.PropertyChanged += XMLPropertyChanged;
            this.Position.PropertyChanged += CommonPositionPropertyChanged;
            this.Font.PropertyChanged += XMLPropertyChanged;
            this.Font.PropertyChanged += CommonFontPropertyChanged;
            this.Border.PropertyChanged += XMLPropertyChanged;
            this.Border.PropertyChanged += CommonBorderPropertyChanged;
            this.BackGround.PropertyChanged += XMLPropertyChanged;
            this.BackGround.PropertyChanged += CommonBackGroundPropertyChanged;
        }

        protected void XMLPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any change except IsUpdate's own marks the profile updated; skipping IsUpdate keeps
            // the handler from re-entering through the notification it causes. Because the handler
            // is also attached to the sub-objects, a name is matched whichever object raised it.
            if (e.PropertyName != "IsUpdate")
            {
                IsUpdate = true;
            }
            // AnnotFlag is decoded into IsAnnotFlag and IsNotShow, and a change to either of those
            // re-encodes AnnotFlag, keeping the three in step.
            if (e.PropertyName == "AnnotFlag")
            {
                UpdateAnnotFlagLinkedValue();
            }
            else if (e.PropertyName == "IsNotShow")
            {
                UpdateAnnotFlagValue();
            }
            else if (e.PropertyName == "IsAnnotFlag")
            {
                UpdateAnnotFlagValue();
            }
            else if (e.PropertyName == "IsRequired")
            {
                // The as-cast yields null when the sender is not an XMLRadioButtonProfile, such as
                // a sub-object or a profile of another kind.
                CommonDataManager.Instance.ControlPropertyChanged(IsRequired, sender as XMLRadioButtonProfile);
            }
            // This is a separate if, so the read-only check runs regardless of which branch above
            // matched.
            if (e.PropertyName == "IsReadOnly")
            {
                CommonDataManager.Instance.CheckBoxReadOnlyChanged(IsReadOnly);
            }
        }

        protected void XMLCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Any collection change marks the profile updated. On Add, the return inside the loop
            // stops after the first new item, so only that item is subscribed, and the foreach
            // cast throws InvalidCastException for an item that is not a NotificationPropertyBase.
            IsUpdate = true;
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (NotificationPropertyBase np in e.NewItems)
                {
                    np.PropertyChanged += XMLPropertyChanged;
                    return;
                }
            }
        }

        protected void XMLCollectionChangedWithRegistUndoRedo<O>(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Nothing is recorded when the sender isn't an ObservableCollection<O>, or while the
            // manager is replaying or paused. Add, Remove, Move and Replace each push one
            // UndoRedoListItemCommand built from the event args, and Reset is not recorded.
            var collections = sender as ObservableCollection<O>;
            if (collections == null)
            {
                return;
            }

            if (UndoRedoManager.Instance.IsProcessing)
            {
                return;
            }
            if (UndoRedoManager.Instance.IsPause)
            {
                return;
            }

            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                UndoRedoManager.Instance.Push(new UndoRedoListItemCommand<O>(collections, e));
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                UndoRedoManager.Instance.Push(new UndoRedoListItemCommand<O>(collections, e));
            }
            else if (e.Action == NotifyCollectionChangedAction.Move)
            {
                UndoRedoManager.Instance.Push(new UndoRedoListItemCommand<O>(collections, e));
            }
            else if (e.Action == NotifyCollectionChangedAction.Replace)
            {
                UndoRedoManager.Instance.Push(new UndoRedoListItemCommand<O>(collections, e));
            }
        }

        protected void RegistXMLCollectionsPropertyChangedEvents<O>(ObservableCollection<O> collections) where O : NotificationPropertyBase
        {
            // Covers only the items present at the call, skipping null entries.
            foreach (var collection in collections)
            {
                var np = collection;
                if (np != null)
                {
                    np.PropertyChanged += XMLPropertyChanged;
                }
            }
        }
        #endregion

        #region Specified
        public virtual void ChangeAllSpecified(bool changedFlag)
        {
            // ActionTypeSpecified is forced false whatever the argument, and TypeSpecified,
            // SubTypeSpecified and NewFieldNameSpecified are left as they are; the flag then
            // cascades into Position, BackGround, Border and Font.
            ActionTypeSpecified = false;
            FieldNameSpecified = changedFlag;
            PositionSpecified = changedFlag;
            FontSpecified = changedFlag;
            BorderSpecified = changedFlag;
            BackGroundSpecified = changedFlag;
            IsNotShowSpecified = changedFlag;
            IsReadOnlySpecified = changedFlag;
            IsRequiredSpecified = changedFlag;
            IsNoExportSpecified = changedFlag;
            RotateSpecified = changedFlag;
            IsHiddenSpecified = changedFlag;
            IsAddNewSpecified = changedFlag;
            IsDeleteSpecified = changedFlag;
            AnnotFlagSpecified = changedFlag;

            Position.ChangeAllSpecified(changedFlag);
            BackGround.ChangeAllSpecified(changedFlag);
            Border.ChangeAllSpecified(changedFlag);
            Font.ChangeAllSpecified(changedFlag);
        }

        public virtual void SetAllSpecifiedDelete()
        {
            // A delete record keeps only the control's identity: everything is switched off, then
            // FieldName, Type, SubType and Delete are switched back on.
            ChangeAllSpecified(false);
            FieldNameSpecified = true;
            TypeSpecified = true;
            SubTypeSpecified = true;
            IsDeleteSpecified = true;
        }


        protected virtual void CommonPositionPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any property change on the sub-object marks the whole element for output, which is
            // how a nested edit surfaces in the XML.
            PositionSpecified = true;
        }

        protected virtual void CommonFontPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            FontSpecified = true;
        }

        protected void CommonBorderPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            BorderSpecified = true;
        }
        protected void CommonBackGroundPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            BackGroundSpecified = true;
        }
        #endregion

        #region Xml Specified

        /// <summary>
        /// Xmlを読み込んだ後、不整合な情報を修正する
        /// </summary>
        public virtual void LoadXmlAfterCorrection()
        {
            // At this level only the font is corrected.
            _Font.LoadXmlAfterCorrection();
        }

        /// <summary>
        /// バリデーション成功後に不整合を解消する
        /// </summary>
        public virtual void CorrectionAfterValidationSuccess()
        {
            // Re-derives IsAnnotFlag and IsNotShow so that the two booleans match the AnnotFlag
            // that passed validation.
            UpdateAnnotFlagLinkedValue();
        }

        /// <summary>
        /// xmlを書き出す前の特殊処理
        /// 各サブタイプで処理する
        /// </summary>
        public virtual void SaveXmlBefore()
        {
        }

        /// <summary>
        /// xmlを書き出す前のタグ内容の修正
        /// 各サブタイプで処理する
        /// </summary>
        public virtual void CorrectionXMLSerialize()
        {
        }
        #endregion

        #region Validation

        public virtual bool ValidationCheck()
        {
            // The checks run in a fixed order and stop at the first failure, recording the outcome
            // in IsReadSuccess. Example: a valid name and geometry with IsHidden true and
            // AnnotFlag PrintAndHidden fails only at the last step and sets IsReadSuccess false.
            if (!FieldName.IsFormatFieldName())
            {
                IsReadSuccess = false;
                return false;
            }
            if (!_Position.ValidationCheck())
            {
                IsReadSuccess = false;
                return false;
            }
            if (!_Font.ValidationCheck())
            {
                IsReadSuccess = false;
                return false;
            }
            if (!_Border.ValidationCheck())
            {
                IsReadSuccess = false;
                return false;
            }
            if (!_BackGround.ValidationCheck())
            {
                IsReadSuccess = false;
                return false;
            }
            if (!IsAnnotFlagAndIsHiddenConsistency())
            {
                IsReadSuccess = false;
                return false;
            }

            IsReadSuccess = true;
            return true;
        }

        protected bool IsAnnotFlagAndIsHiddenConsistency()
        {
            // Only IsHidden is constrained: a hidden control requires NotPrintAndHidden, while a
            // control that isn't hidden passes with any AnnotFlag.
            if (IsHidden && AnnotFlag != CommonConstXML.AnnotFlag.NotPrintAndHidden)
            {
                return false;
            }

            return true;
        }

        #endregion
    }
}
