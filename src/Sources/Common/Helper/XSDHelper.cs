/*
 * Validates an XML file against an XSD file, turning each schema error into an exception, so a
 * returned true means validation passed.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;

namespace CYBETO.FormDesigner.Sources.Common.Helper
{
    class XSDHelper
    {
        // XMLファイルがXSDファイルに合うかどうか判定
        // input: xml, xmlPath, xsdPath
        static public Boolean checkXml(XmlDocument xml, String xmlPath, String xsdPath)
        {
            XmlSchema mySchema = null;

            using (XmlReader file = XmlReader.Create(xsdPath))
            {
                mySchema = XmlSchema.Read(file, XsdHasError);
            }
            xml.Schemas.Add(mySchema);
            // The document passed in is loaded from xmlPath, so its previous content is replaced.
            xml.Load(xmlPath);
            xml.Validate(XsdHasError);

            return true;
        }

        //XSDエラーが発生する場合、例外を投げる
        static void XsdHasError(object sender, ValidationEventArgs e)
        {
            // Warnings fall through without effect.
            if (e.Severity == XmlSeverityType.Error)
            {
                throw new Exception(e.Message);
            }
        }
    }
}
