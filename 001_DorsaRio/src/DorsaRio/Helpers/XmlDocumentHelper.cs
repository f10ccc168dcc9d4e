using System.IO;
using System.Xml;

namespace Signing
{
    /// <summary>
    /// Loads XML documents to sign (whitespace kept, as signed XML needs) and reads values from them.
    /// </summary>
    internal static class XmlDocumentHelper
    {
        public static XmlDocument ToXmlDocument(byte[] content)
        {
            return ToXmlDocument(new MemoryStream(content));
        }

        public static XmlDocument ToXmlDocument(Stream content)
        {
            var document = new XmlDocument { PreserveWhitespace = true };
            document.Load(content);
            return document;
        }

        /// <summary>The text of the first element with the given name in the given namespace, or null.</summary>
        public static string GetXmlValue(XmlDocument document, string elementName, string namespaceUri)
        {
            XmlNodeList nodes = document.GetElementsByTagName(elementName, namespaceUri);
            return nodes.Count == 0 ? null : nodes[0].InnerText;
        }
    }
}

namespace Validation
{
    internal static class XmlDocumentLoader
    {
        public static XmlDocument Load(Stream stream)
        {
            return Signing.XmlDocumentHelper.ToXmlDocument(stream);
        }
    }
}
