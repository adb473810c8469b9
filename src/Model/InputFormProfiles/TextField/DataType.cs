/*
 * Holds a text field's data type setting (a type value, a pattern and a pattern message) as an
 * XML-serializable model with undo support. Each setter goes through SetPropertyWithUndo and keeps
 * a matching Specified flag. XmlSerializer reads a public bool named after a member plus
 * "Specified" to decide whether to write that member's element, so these flags control which of
 * the three elements appear in the output.
 */
using System;
using System.Xml.Serialization;
using CYBETO.FormDesigner.Common.Const;
using CYBETO.FormDesigner.ViewModel;

namespace CYBETO.FormDesigner.Model.InputFormProfiles.TextField
{
    /// <summary>
    /// データ型
    /// </summary>
    [Serializable]
    public class DataType : NotificationPropertyUndoRedo
    {
        /// <summary>
        /// Starts as NONE rather than the enum's default value, so an untouched instance reports no
        /// type.
        /// </summary>
        private CommonConstXML.Type_FormAttribute _Type;
        private string _Pattern;
        private string _CustomExplanation;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DataType()
        {
            // The Specified flags are left false, so a new instance writes none of the three
            // elements until a setter or ChangeAllSpecified turns them on.
            _Type = CommonConstXML.Type_FormAttribute.NONE;
            _Pattern = null;
            _CustomExplanation = null;
        }

        /// <summary>
        /// タイプの定義の有無
        /// </summary>
        [XmlIgnore]
        public bool TypeSpecified { get; set; }

        /// <summary>
        /// カスタム説明の有無
        /// </summary>
        [XmlIgnore]
        public bool CustomExplanationSpecified { get; set; }

        /// <summary>
        /// ユーザーが任意で設定したパターンの定義の有無
        /// </summary>
        [XmlIgnore]
        public bool PatternSpecified { get; set; }

        /// <summary>
        /// タイプ属性
        /// </summary>
        [XmlElement("Type")]
        public CommonConstXML.Type_FormAttribute Type
        {
            get { return _Type; }
            set 
            {
                // The bool returned by SetPropertyWithUndo is OR'd in, so a direct assignment can
                // turn the flag on but never off. The callback writes the flag and the field
                // together as a pair, and goes through SetProperty so change notification fires.
                // Pattern and CustomExplanation repeat this pattern.
                TypeSpecified |= SetPropertyWithUndo(((v,c,f) =>
                {
                    TypeSpecified = f;
                    SetProperty(ref _Type, v,nameof(Type));
                }) , ref _Type,value, TypeSpecified, nameof(Type));
            }
        }

        /// <summary>
        /// パターンの定義
        /// </summary>
        [XmlElement("Pattern")]
        public string Pattern
        {
            get { return _Pattern; }
            set 
            {
                PatternSpecified |= SetPropertyWithUndo(((v,c,f) =>
                {
                    PatternSpecified = f;
                    SetProperty(ref _Pattern, v,nameof(Pattern));
                }) ,ref _Pattern, value, PatternSpecified, nameof(Pattern));
            }
        }

        /// <summary>
        /// カスタム説明
        /// </summary>
        [XmlElement("PatternMsg")]
        public string CustomExplanation
        {
            get { return _CustomExplanation; }
            set 
            {
                CustomExplanationSpecified |= SetPropertyWithUndo(((v,c,f) =>
                {
                    CustomExplanationSpecified = f;
                    SetProperty(ref _CustomExplanation, v,nameof(CustomExplanation));
                }) ,ref _CustomExplanation, value, CustomExplanationSpecified, nameof(CustomExplanation));
            }
        }

        // 制御

        /// <summary>
        /// データ型の定義フラグをすべて更新する
        /// </summary>
        public void ChangeAllSpecified(bool changedFlag)
        {
            // Sets the flags directly, bypassing SetPropertyWithUndo, so the change records no
            // undo entry and raises no notification.
            TypeSpecified = changedFlag;
            PatternSpecified = changedFlag;
            CustomExplanationSpecified = changedFlag;
        }
    }
}
