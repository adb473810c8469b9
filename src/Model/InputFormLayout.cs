namespace CYBETO.FormDesigner.Model
{
    using System;
    using System.Linq;
    using CYBETO.FormDesigner.Common.Const;
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace=CommonConstXML.MobileLayoutNamespaceURI)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace=CommonConstXML.MobileLayoutNamespaceURI, IsNullable=false)]
    public class InputFormLayout {
        
        private Group[] groupsField;

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Group", IsNullable=false)]
        public Group[] Groups {
            get {
                return this.groupsField;
            }
            set {
                this.groupsField = value;
            }
        }
        public static InputFormLayout Deserialize(string mobileLayoutXMLPath)
        {

            System.Xml.XmlDocument spXmlDoc = new System.Xml.XmlDocument();
            InputFormLayout formLayout;

            try
            {
                using (System.IO.StreamReader streamReader = new System.IO.StreamReader(mobileLayoutXMLPath))
                {
                    spXmlDoc.Load(streamReader);
                    System.Xml.Schema.XmlSchema schema = null;
                    using (System.IO.StringReader sr = new System.IO.StringReader(Properties.Resources.MobileLayoutSchema))
                    {
                        schema = System.Xml.Schema.XmlSchema.Read(System.Xml.XmlReader.Create(sr), ValidationCallBack);
                    }
                    spXmlDoc.Schemas.Add(schema);
                    spXmlDoc.Validate(ValidationCallBack);

                    // フォーム情報を Deserialize
                    System.Xml.Serialization.XmlSerializer xs = new System.Xml.Serialization.XmlSerializer(typeof(InputFormLayout));
                    formLayout = null;
                    using (System.Xml.XmlNodeReader nodeReader = new System.Xml.XmlNodeReader(spXmlDoc.DocumentElement))
                    {
                        formLayout = (InputFormLayout)xs.Deserialize(nodeReader);
                    }

                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(@"Error is-->" + ex.Message);
                throw ex;
            }

            return formLayout;
        }

        private static void ValidationCallBack(object sender, System.Xml.Schema.ValidationEventArgs e)
        {
            if (e.Severity == System.Xml.Schema.XmlSeverityType.Error)
            {
                System.Console.WriteLine(@"Error: " + e.Message);
                throw new System.Exception(e.Message);
            }

        }

        public bool Serialize(string savePath)
        {
            bool isSuccess = true;

            System.Xml.Serialization.XmlSerializerNamespaces ns = new System.Xml.Serialization.XmlSerializerNamespaces();
            ns.Add(CommonConstXML.MobileLayoutNamespacePrefix, CommonConstXML.MobileLayoutNamespaceURI);
            System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings();

            settings.Indent = true;
            try
            {
                using (System.IO.FileStream stream = new System.IO.FileStream(savePath, System.IO.FileMode.Create))
                {
                    using (System.Xml.XmlWriter xw = System.Xml.XmlWriter.Create(stream, settings))
                    {
                        System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(InputFormLayout));
                        serializer.Serialize(xw, this, ns);
                    }
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(@"Error: " + ex.Message);
                isSuccess = false;
            }
            return isSuccess;
        }

        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is InputFormLayout))
            {
                return false;
            }

            IOrderable[] myGroups = this.Groups;
            IOrderable[] otherGroups = (obj as InputFormLayout).Groups;
            return OrderableEquals(myGroups, otherGroups);
        }

        public override int GetHashCode()
        {
            var hashCode = -286362505;
            hashCode = hashCode + (this.groupsField?.Length ?? 0);
            return hashCode;
        }

        /// <summary>
        /// オブジェクトを比較します。
        /// </summary>
        /// <param name="groups">比較対象１</param>
        /// <param name="comparerGroups">比較対象２</param>
        /// <returns></returns>
        public static bool OrderableEquals(IOrderable[] groups, IOrderable[] comparerGroups)
        {
            //双方がnullであるか
            if ((groups == null || groups.Length == 0) && (comparerGroups == null || comparerGroups.Length == 0))
            {
                return true;
            }

            //片方のみnull かｎつ要素数が異なる
            if (((groups == null) ^ (comparerGroups == null)) ||
                (groups.Length != comparerGroups.Length))
            {
                return false;
            }

            //Order属性があるオブジェクトは順序が逆になっていることを考慮
            foreach (var group in groups)
            {
                var compareGroup = comparerGroups.FirstOrDefault(x => x.Order == group.Order);
                if (compareGroup == null)
                {
                    return false;
                }
                //比較対象のオブジェクトと自分自身を比較
                if (!group.Equals(compareGroup))
                {
                    return false;
                }
            }
            return true;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace=CommonConstXML.MobileLayoutNamespaceURI)]
    public class Group : IOrderable {
        
        private string orderField;
        
        private ushort typeField;
        
        private ushort subTypeField;
        
        private string nameField;
        
        private string labelField;
        
        private bool labelFieldSpecified;
        
        private bool hiddenField;
        
        private bool hiddenFieldSpecified;
        
        private bool disableField;

        private bool disableFieldSpecified;
        
        private bool lineBreakField;
        
        private bool lineBreakFieldSpecified;
        
        private bool applicationDefaultSizeField;
        
        private bool applicationDefaultSizeFieldSpecified;
        
        private decimal widthField;
        
        private bool widthFieldSpecified;
        
        private decimal heightField;
        
        private bool heightFieldSpecified;
        
        private Group[] groupsField;
        
        private Choice[] choicesField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string Order {
            get {
                return this.orderField;
            }
            set {
                this.orderField = value;
            }
        }
        
        /// <remarks/>
        public ushort Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        public ushort SubType {
            get {
                return this.subTypeField;
            }
            set {
                this.subTypeField = value;
            }
        }
        
        /// <remarks/>
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        public string Label {
            get {
                return this.labelField;
            }
            set {
                this.labelField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LabelSpecified {
            get {
                return this.labelFieldSpecified;
            }
            set {
                this.labelFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool Hidden {
            get {
                return this.hiddenField;
            }
            set {
                this.hiddenField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HiddenSpecified {
            get {
                return this.hiddenFieldSpecified;
            }
            set {
                this.hiddenFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool Disable {
            get {
                return this.disableField;
            }
            set {
                this.disableField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DisableSpecified {
            get {
                return this.disableFieldSpecified;
            }
            set {
                this.disableFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool LineBreak {
            get {
                return this.lineBreakField;
            }
            set {
                this.lineBreakField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LineBreakSpecified {
            get {
                return this.lineBreakFieldSpecified;
            }
            set {
                this.lineBreakFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool ApplicationDefaultSize {
            get {
                return this.applicationDefaultSizeField;
            }
            set {
                this.applicationDefaultSizeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ApplicationDefaultSizeSpecified {
            get {
                return this.applicationDefaultSizeFieldSpecified;
            }
            set {
                this.applicationDefaultSizeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public decimal Width {
            get {
                return this.widthField;
            }
            set {
                this.widthField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WidthSpecified {
            get {
                return this.widthFieldSpecified;
            }
            set {
                this.widthFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public decimal Height {
            get {
                return this.heightField;
            }
            set {
                this.heightField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HeightSpecified {
            get {
                return this.heightFieldSpecified;
            }
            set {
                this.heightFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Group", IsNullable=false)]
        public Group[] Groups {
            get {
                return this.groupsField;
            }
            set {
                this.groupsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Choice", IsNullable=false)]
        public Choice[] Choices {
            get {
                return this.choicesField;
            }
            set {
                this.choicesField = value;
            }
        }

        public override bool Equals(object obj)
        {
            //何方がnullであるか
            if (!(obj is Group) || obj == null)
            {
                return false;
            }

            Group g = (obj as Group);
            bool isEqual = true;
            isEqual &= this.orderField == g.orderField;
            isEqual &= this.typeField == g.typeField;
            isEqual &= this.subTypeField == g.subTypeField;
            isEqual &= this.nameField == g.nameField;
            isEqual &= this.labelField == g.labelField;
            isEqual &= this.hiddenField == g.hiddenField;
            isEqual &= this.disableField == g.disableField;
            isEqual &= this.lineBreakField == g.lineBreakField;
            isEqual &= this.applicationDefaultSizeField == g.applicationDefaultSizeField;
            isEqual &= this.widthField == g.widthField;
            isEqual &= this.heightField == g.heightField;

            if (!isEqual)
            {
                return false;
            }

            IOrderable[] myGroups = this.groupsField as IOrderable[];
            IOrderable[] otherGroups = g.groupsField as IOrderable[];
            if (!InputFormLayout.OrderableEquals(myGroups, otherGroups))
            {
                return false;
            }

            IOrderable[] myChoices = this.choicesField as IOrderable[];
            IOrderable[] otherChoices = g.choicesField as IOrderable[];
            if (!InputFormLayout.OrderableEquals(myChoices, otherChoices))
            {
                return false;
            }

            return true;
        }
        public override int GetHashCode()
        {
            var hashCode = 825326736;
            hashCode = hashCode * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(this.orderField);
            hashCode = hashCode * -1521134295 + this.typeField.GetHashCode();
            hashCode = hashCode * -1521134295 + this.subTypeField.GetHashCode();
            hashCode = hashCode * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(this.nameField);
            hashCode = hashCode * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(this.labelField);
            hashCode = hashCode * -1521134295 + this.hiddenField.GetHashCode();
            hashCode = hashCode * -1521134295 + this.disableField.GetHashCode();
            hashCode = hashCode * -1521134295 + this.lineBreakField.GetHashCode();
            hashCode = hashCode * -1521134295 + this.applicationDefaultSizeField.GetHashCode();
            hashCode = hashCode * -1521134295 + this.widthField.GetHashCode();
            hashCode = hashCode * -1521134295 + this.heightField.GetHashCode();
            hashCode = hashCode * -1521134295 + (this.groupsField?.Length ?? 0);
            hashCode = hashCode * -1521134295 + (this.choicesField?.Length ?? 0);
            return hashCode;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace=CommonConstXML.MobileLayoutNamespaceURI)]
    public class Choice : IOrderable {
        
        private string valueField;
        
        private string labelField;
        
        private bool labelFieldSpecified;
        
        private string orderField;
        
        /// <remarks/>
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
        
        /// <remarks/>
        public string Label {
            get {
                return this.labelField;
            }
            set {
                this.labelField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LabelSpecified {
            get {
                return this.labelFieldSpecified;
            }
            set {
                this.labelFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string Order {
            get {
                return this.orderField;
            }
            set {
                this.orderField = value;
            }
        }

        public override bool Equals(object obj)
        {
            //何方がnullであるか
            if (!(obj is Choice) || obj == null)
            {
                return false;
            }

            Choice c = (obj as Choice);
            return
                this.valueField == c.valueField &&
                this.labelField == c.labelField &&
                this.orderField == c.orderField;
        }
        public override int GetHashCode()
        {
            var hashCode = 1786626190;
            hashCode = hashCode * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(this.valueField);
            hashCode = hashCode * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(this.labelField);
            hashCode = hashCode * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(this.orderField);
            return hashCode;
        }
    }
}
