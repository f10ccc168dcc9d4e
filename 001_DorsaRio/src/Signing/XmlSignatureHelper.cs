/*
 * Canonicalizes XML for signature digests. TransformSignedNodes and TransformSignedNode take nodes
 * from a XAdES signature element, clone them and copy the signature's in-scope namespaces onto
 * each clone. CanonicalizeElement then serializes each clone and feeds it to the given transform.
 * TransformBytes applies a transform to raw bytes, and LoadXmlDocument and SelectNodeValue read
 * documents and reference values.
 */
using Microsoft.Xades;
using System;
using System.Collections;
using System.IO;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Xml;
using App.Localization;

namespace Signing;

internal static class XmlSignatureHelper
{
   /// <summary>
   /// Works on the element's OuterXml as UTF-8 bytes, so only namespaces declared on the element
   /// itself reach the transform. For that reason callers copy inherited namespaces onto the clone
   /// first.
   /// </summary>
   public static byte[] CanonicalizeElement(XmlElement elem, Transform transform)
   {
      // wrap in stream
      using var msIn = new MemoryStream(Encoding.UTF8.GetBytes(elem.OuterXml));
      // LoadInput the doc
      transform.LoadInput(msIn);

      using var msOut = (MemoryStream)transform.GetOutput(typeof(Stream));

      return msOut.ToArray();
   }

   public static byte[] TransformBytes(byte[] data, Transform transform)
   {
      try
      {
         // The type checks are exact. A subclass such as XmlDsigC14NWithCommentsTransform matches
         // neither branch, and any other transform makes the method return null.
         if (transform.GetType() == typeof(XmlDsigC14NTransform) ||
             transform.GetType() == typeof(XmlDsigExcC14NTransform))
         {
            using var msIn = new MemoryStream(data);
            transform.LoadInput(msIn);

            using var msOut = (MemoryStream)transform.GetOutput(typeof(Stream));

            return msOut.ToArray();
         }

         // The enveloped-signature transform needs a parsed document, so the bytes are loaded with
         // whitespace preserved and the result is serialized back to UTF-8.
         if (transform.GetType() == typeof(XmlDsigEnvelopedSignatureTransform))
         {
            var doc = LoadXmlDocument(new MemoryStream(data));
            transform.LoadInput(doc);
            var msOut = (XmlDocument)transform.GetOutput(typeof(XmlDocument));

            return Encoding.UTF8.GetBytes(msOut.OuterXml);
         }

         return null;
      }
      catch (Exception e)
      {
         // Errors are printed to the console and then rethrown unchanged.
         Console.WriteLine(e);
         throw;
      }
   }

   /// <summary>
   /// Uses inclusive canonicalization when no transform is passed.
   /// </summary>
   public static byte[] TransformSignedNodes(XadesSignedXml signedXml, ArrayList wantedResultFromElementsTrees)
   {
      return TransformSignedNodes(signedXml, wantedResultFromElementsTrees,
                                new XmlDsigC14NTransform());
   }

   public static byte[] TransformSignedNodes(XadesSignedXml signedXml, ArrayList wantedResultFromElementsTrees,
                                            Transform transform)
   {
      var xmlUnsignedObject = signedXml.GetSignatureElement();
      var signatureNamespaces = signedXml.GetAllNamespaces(xmlUnsignedObject);

      var nsMgr = new XmlNamespaceManager(xmlUnsignedObject.OwnerDocument.NameTable);
      nsMgr.AddNamespace(LookupTable.CachedString451(), LookupTable.BP());
      nsMgr.AddNamespace(LookupTable.CachedString452(), LookupTable.bC());

      using var msOut = new MemoryStream();
      // Each XPath is evaluated relative to the signature element. Outputs are joined with nothing
      // between them, in list order and, within one XPath, in document order. The cast below
      // throws if an XPath selects a node that is not an element.
      foreach (string xPathString in wantedResultFromElementsTrees)
      {
         var nodeList = xmlUnsignedObject.SelectNodes(xPathString, nsMgr);

         if (nodeList != null)
         {
            foreach (XmlNode xmlElement in nodeList)
            {
               var clonedXmlElement = (XmlElement)xmlElement.CloneNode(true);
               // The clone is detached from its ancestors, so LookupTable.BP() under the name
               // built from bF() and the XmlDSig prefix, plus every namespace in scope on the
               // signature, are set on it so that canonicalization still emits them.
               clonedXmlElement.SetAttribute(LookupTable.bF() + XadesSignedXml.XmlDSigPrefix,
                  LookupTable.BP());
               //add namespaces to inherit
               foreach (XmlAttribute attr in signatureNamespaces)
               {
                  clonedXmlElement.SetAttribute(attr.Name, attr.Value);
               }
               var digestObject = CanonicalizeElement(clonedXmlElement, transform);
               msOut.Write(digestObject, 0, digestObject.Length);
            }
         }
      }

      return msOut.ToArray();
   }

   /// <summary>
   /// Same cloning and canonicalization as TransformSignedNodes, applied to one node the caller has
   /// already selected.
   /// </summary>
   public static byte[] TransformSignedNode(XadesSignedXml signedXml, XmlNode xmlNode, Transform transform)
   {
      var xmlUnsignedObject = signedXml.GetSignatureElement();
      var signatureNamespaces = signedXml.GetAllNamespaces(xmlUnsignedObject);

      var nsMgr = new XmlNamespaceManager(xmlUnsignedObject.OwnerDocument.NameTable);
      nsMgr.AddNamespace(LookupTable.CachedString451(), LookupTable.BP());
      nsMgr.AddNamespace(LookupTable.CachedString452(), LookupTable.bC());

      using var msOut = new MemoryStream();
      var clonedXmlElement = (XmlElement)xmlNode.CloneNode(true);
      clonedXmlElement.SetAttribute(LookupTable.bF() + XadesSignedXml.XmlDSigPrefix, LookupTable.BP());
      //add namespaces to inherit
      foreach (XmlAttribute attr in signatureNamespaces)
      {
         clonedXmlElement.SetAttribute(attr.Name, attr.Value);
      }
      var digestObject = CanonicalizeElement(clonedXmlElement, transform);
      msOut.Write(digestObject, 0, digestObject.Length);

      return msOut.ToArray();
   }

   public static XmlDocument LoadXmlDocument(Stream inputStream)
   {
      // Whitespace is preserved because it changes the canonical bytes and so the digests. A null
      // XmlResolver keeps external resources from being resolved while loading.
      var doc = new XmlDocument { PreserveWhitespace = true, XmlResolver = null };
      doc.Load(inputStream);

      return doc;
   }

   /// <summary>
   /// Looks up the node named by a cached path prefix plus referenceUri, with the given namespace
   /// bound to a cached prefix. When the node's text starts with LookupTable.Bs(), exactly one
   /// leading character is dropped; a missing node yields null.
   /// </summary>
   public static string SelectNodeValue(XmlDocument doc, string namespaces, string referenceUri)
   {
      var nsmgr = new XmlNamespaceManager(doc.NameTable);
      nsmgr.AddNamespace(LookupTable.CachedString453(), namespaces);
      var node = doc.SelectSingleNode(LookupTable.CachedString454() + referenceUri, nsmgr);

      if (node != null && node.InnerText.StartsWith(LookupTable.Bs()))
      {
         return node.InnerText[1..];
      }

      if (node != null)
      {
         return node.InnerText;
      }

      return null;
   }
}
