using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using CYBETO.FormDesigner.Properties;
using Xunit;

namespace SPFormDesigner.Tests
{
    /// <summary>
    /// The save/load job: the form XML is validated against Resources.ProfileSchema and TabOrderSchema on load.
    /// </summary>
    public class FormSchemaTests
    {
        /// <summary>
        /// A text field, a radio group with a deleted choice and a push button as the writer writes them, with tab orders.
        /// </summary>
        private const string ValidForm =
            "<sv:InputFormInfo xmlns:sv='http://www.forms.example/pdfform/form'>" +
            "<sv:InputForm><sv:Type>1</sv:Type><sv:SubType>0</sv:SubType><sv:FieldName>Field1</sv:FieldName><sv:AddNew>true</sv:AddNew>" +
            "<sv:Position><sv:page>1</sv:page><sv:sx>72</sv:sx><sv:sy>144.5</sv:sy><sv:width>110</sv:width><sv:height>20</sv:height></sv:Position>" +
            "<sv:ItemAttr><sv:EditBox><sv:Align>0</sv:Align><sv:MaxLength>0</sv:MaxLength></sv:EditBox><sv:defaultValue /></sv:ItemAttr>" +
            "<sv:ExtendedAttribute><sv:DataType><sv:Type>-1</sv:Type></sv:DataType><sv:Handwriting>-1</sv:Handwriting></sv:ExtendedAttribute></sv:InputForm>" +
            "<sv:InputForm><sv:Type>2</sv:Type><sv:SubType>1</sv:SubType><sv:FieldName>Group1</sv:FieldName>" +
            "<sv:ItemAttr><sv:SelectedIndex>0</sv:SelectedIndex><sv:defaultValue>A</sv:defaultValue><sv:NoToggleToOff>false</sv:NoToggleToOff></sv:ItemAttr>" +
            "<sv:Choices><sv:Choice><sv:sx>100</sv:sx><sv:Index>0</sv:Index><sv:Value>A</sv:Value><sv:Selected>true</sv:Selected></sv:Choice>" +
            "<sv:Choice><sv:Index>1</sv:Index><sv:Value>B</sv:Value><sv:Delete>true</sv:Delete></sv:Choice></sv:Choices></sv:InputForm>" +
            "<sv:InputForm><sv:ItemAttr><sv:Button><sv:Caption>Go</sv:Caption></sv:Button></sv:ItemAttr>" +
            "<sv:Actions><sv:Action><sv:ActionType>4</sv:ActionType><sv:Trigger>U</sv:Trigger><sv:Target>0</sv:Target><sv:Page>2</sv:Page></sv:Action></sv:Actions>" +
            "<sv:Type>2</sv:Type><sv:SubType>0</sv:SubType><sv:FieldName>Push1</sv:FieldName></sv:InputForm>" +
            "<svt:TabOrders xmlns:svt='http://www.forms.example/pdfform/form/taborder'><svt:TabOrder Page='1'>" +
            "<svt:Field Name='Field1' /><svt:Field Name='Group1'><svt:Values><svt:Value>A</svt:Value></svt:Values></svt:Field>" +
            "</svt:TabOrder></svt:TabOrders></sv:InputFormInfo>";

        /// <summary>
        /// Validates a form document the way InputFormInfo.Deserialize does.
        /// </summary>
        private static void Validate(string xml)
        {
            var doc = new XmlDocument { XmlResolver = null };
            doc.LoadXml(xml);
            ValidationEventHandler fail = (s, e) =>
            {
                if (e.Severity == XmlSeverityType.Error)
                {
                    throw new Exception(e.Message);
                }
            };
            foreach (string schema in new[] { Resources.ProfileSchema, Resources.TabOrderSchema })
            {
                using (var reader = new StringReader(schema))
                {
                    doc.Schemas.Add(XmlSchema.Read(XmlReader.Create(reader), fail));
                }
            }
            doc.Validate(fail);
        }

        /// <summary>
        /// What the writer writes for text, radio and push fields with tab orders is accepted.
        /// </summary>
        [Fact]
        public void WrittenFormIsAccepted()
        {
            Validate(ValidForm);
        }

        /// <summary>
        /// A form without its FieldName, an unknown element, a Type out of range or a tab order without Page is refused.
        /// </summary>
        [Theory]
        [InlineData("<sv:FieldName>Field1</sv:FieldName>", "")]
        [InlineData("<sv:Trigger>U</sv:Trigger>", "<sv:Trigger>U</sv:Trigger><sv:Script>x</sv:Script>")]
        [InlineData("<sv:Type>1</sv:Type>", "<sv:Type>4</sv:Type>")]
        [InlineData("TabOrder Page='1'", "TabOrder")]
        public void FormOfAnotherShapeIsRefused(string part, string replacement)
        {
            Assert.ThrowsAny<Exception>(() => Validate(ValidForm.Replace(part, replacement)));
        }
    }
}
