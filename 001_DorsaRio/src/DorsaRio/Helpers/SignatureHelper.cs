/*
 * Turns parts of an XAdES signature into canonical bytes for timestamps. The XPath overload
 * selects nodes under the signature element, with the ds and xades prefixes bound, and joins each
 * node's bytes in order. Single nodes go through Canonicalize, which copies the node into a new
 * document, carries over namespace declarations from its ancestors and runs the transform on that
 * document. Raw bytes can also be fed straight to a transform, and XadesHelper forwards to the
 * same code.
 */
using System.Collections;
using System.IO;
using System.Security.Cryptography.Xml;
using System.Xml;
using DorsaRio;
using Microsoft.Xades;

namespace Signing
{
    /// <summary>
    /// Canonical bytes of parts of an XML signature, as the XAdES timestamps cover them.
    /// </summary>
    internal static class SignatureHelper
    {
        /// <summary>
        /// The canonical bytes of the elements the XPath expressions (ds:/xades: prefixes) select in the signature, one after another.
        /// </summary>
        public static byte[] GetCanonicalBytes(XadesSignedXml signedXml, ArrayList xpaths, Transform transform)
        {
            XmlElement signature = signedXml.GetSignatureElement();
            // A node with no owner document gets a new name table, so prefixes still resolve.
            var namespaces = new XmlNamespaceManager(signature.OwnerDocument?.NameTable ?? new NameTable());
            namespaces.AddNamespace(CymeLorConstants.DsiPrefix, CymeLorConstants.XmlDsigNamespaceUrl);
            namespaces.AddNamespace(CymeLorConstants.XadesPrefix, CymeLorConstants.XadesNamespaceUrl);
            using var result = new MemoryStream();
            // Output order is the order of the xpaths list first, then document order within each
            // XPath's matches; an XPath that matches nothing adds no bytes.
            foreach (string xpath in xpaths)
            {
                XmlNodeList nodes = signature.SelectNodes(xpath, namespaces);
                if (nodes == null)
                {
                    continue;
                }
                foreach (XmlNode node in nodes)
                {
                    byte[] bytes = GetCanonicalBytes(signedXml, node, transform);
                    result.Write(bytes, 0, bytes.Length);
                }
            }
            return result.ToArray();
        }

        /// <summary>The canonical bytes of one node, with the namespaces in scope where it sits.</summary>
        public static byte[] GetCanonicalBytes(XadesSignedXml signedXml, XmlNode node, Transform transform)
        {
            return Canonicalize(node, transform);
        }

        /// <summary>The bytes after one transform of a reference.</summary>
        public static byte[] GetCanonicalBytes(byte[] data, Transform transform)
        {
            // The transform reads the bytes as a stream, so the result depends only on the data
            // and not on any surrounding document.
            transform.LoadInput(new MemoryStream(data));
            return ReadOutput(transform);
        }

        public static XmlDocument ToXmlDocument(Stream stream)
        {
            return XmlDocumentHelper.ToXmlDocument(stream);
        }

        internal static byte[] Canonicalize(XmlNode node, Transform transform)
        {
            // Whitespace nodes are kept, so the canonical bytes match the signed document rather
            // than a reformatted one.
            var document = new XmlDocument { PreserveWhitespace = true };
            XmlNode copy = document.ImportNode(node, true);
            if (copy is XmlElement element)
            {
                // Ancestors are walked from the nearest up to the root. The HasAttribute check
                // means the nearest declaration of a prefix wins: if the parent declares
                // xmlns:ds="A" and the grandparent declares xmlns:ds="B", the copy gets "A".
                // Without this step, a detached copy would lose prefixes it inherits.
                for (XmlNode parent = node.ParentNode; parent is XmlElement ancestor; parent = parent.ParentNode)
                {
                    foreach (XmlAttribute attribute in ancestor.Attributes)
                    {
                        // Both prefixed declarations (xmlns:x) and the default one (xmlns) are
                        // carried over.
                        bool declaration = attribute.Prefix == "xmlns" || attribute.Name == "xmlns";
                        if (declaration && !element.HasAttribute(attribute.Name))
                        {
                            XmlAttribute added = document.CreateAttribute(attribute.Prefix, attribute.LocalName, attribute.NamespaceURI);
                            added.Value = attribute.Value;
                            element.Attributes.Append(added);
                        }
                    }
                }
            }
            // The copy is placed in the document only after its added declarations, because the
            // transform is given the whole document.
            document.AppendChild(copy);
            transform.LoadInput(document);
            return ReadOutput(transform);
        }

        private static byte[] ReadOutput(Transform transform)
        {
            // The transform must support stream output; the cast fails for one that does not.
            object output = transform.GetOutput(typeof(Stream));
            using var buffer = new MemoryStream();
            ((Stream)output).CopyTo(buffer);
            return buffer.ToArray();
        }
    }

    internal static class XadesHelper
    {
        public static byte[] ApplyTransform(XmlElement element, Transform transform)
        {
            // Gives the same bytes as SignatureHelper.Canonicalize, including inherited namespace
            // declarations.
            return SignatureHelper.Canonicalize(element, transform);
        }

        /// <summary>The data a signature timestamp covers: the canonical bytes of the listed parts of the signature.</summary>
        public static byte[] GetSignatureData(XadesSignedXml signedXml, ArrayList xpaths, Transform transform)
        {
            return SignatureHelper.GetCanonicalBytes(signedXml, xpaths, transform);
        }
    }
}
