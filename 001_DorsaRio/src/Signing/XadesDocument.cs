/*
 * Pairs an XML tree with the XadesSignedXml that describes a signature in it, and serializes the
 * tree as UTF-8 to bytes, streams or files. Upgraders change the signed XML's unsigned properties
 * and then call UpdateUnsignedProperties, which writes those changes back into the tree. Depending
 * on the tree, it loads the whole signature into an empty document, appends a canonical copy when
 * no element has the signature Id, or merges new elements into the existing unsigned properties.
 */
using System;
using Microsoft.Xades;
using System.IO;
using System.Linq;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Xml;
using DorsaRio;
using DorsaRio.Interfaces;

namespace Signing;

/// <summary>
/// Gelen dokümanı Xades olarak imzalama işlemi için kullanılan alanlar.
/// </summary>
internal class XadesDocument : ICymeLorDocument
{

    private XmlDocument? xmlDocument;

    /// <summary>
    /// Gelen form dokümanının data yapısı.
    /// </summary>
    public XmlDocument? GetXmlDocument()
    {
        return xmlDocument;
    }

    public Microsoft.Xades.XadesSignedXml GetSignedXml()
    {
        return signedXml;
    }

    public void SetXmlDocument(XmlDocument? value)
    {
        xmlDocument = value;
    }

    public void SetSignedXml(XadesSignedXml value)
    {
        signedXml = value;
    }
    /// <summary>
    /// Dokümanı imzalamak için kullanılan yapı.
    /// </summary>
    private XadesSignedXml? signedXml;


    /// <summary>
    /// XmlDocument verisi byte dizisi olarak döner.
    /// </summary>
    public byte[]? Content { get => ToByteArray(); set { } }

    public Stream Stream
    {
        get
        {
            if (Content is null)
                return null;
            return new MemoryStream(Content);
        }
    }

    /// <summary>
    /// Validates first, then serializes the tree as UTF-8 through SaveToStream, so the bytes
    /// reflect the tree's state at the time of the call.
    /// </summary>
    public byte[] ToByteArray()
    {
        ValidateDocument(this);

        using MemoryStream ms = new();
        SaveToStream(ms);
        byte[] bytes = ms.ToArray();

        return bytes;
    }

    /// <summary>
    /// Validates both parts, then writes the XML to the named file as UTF-8 without a byte order
    /// mark.
    /// </summary>
    public void SaveToFile(string fileName)
    {
        ValidateDocument(this);

        XmlWriterSettings settings = new()
        {
            Encoding = new UTF8Encoding()
        };

        using XmlWriter writer = XmlWriter.Create(fileName, settings);

        GetXmlDocument()!.Save(writer);
    }

    /// <summary>
    /// Skips validation, so a missing XmlDocument fails at the null-forgiving call; the writer
    /// leaves the caller's stream open because CloseOutput defaults to false.
    /// </summary>
    public void SaveToStream(Stream stream)
    {
        XmlWriterSettings settings = new()
        {
            Encoding = new UTF8Encoding()
        };

        using XmlWriter writer = XmlWriter.Create(stream, settings);

        GetXmlDocument()!.Save(writer);
    }

    /// <summary>
    /// Synchronizes the XML tree with the signed XML's in-memory unsigned properties;
    /// replaceSignature first strips the nodes matching the timestamp path before merging.
    /// </summary>
    internal void UpdateUnsignedProperties(bool replaceSignature = false)
    {
        // An absent document becomes an empty one, which sends control to the branch that loads
        // the whole signature.
        if (GetXmlDocument() is null)
        {
            SetXmlDocument(new XmlDocument());
        }
        if (GetXmlDocument()!.DocumentElement is not null)
        {
            

            var node = GetXmlDocument()
                !.SelectSingleNode("//*[@Id='" + GetSignedXml().Signature.Id + "']");

            if (node is not null)
            {

                var nsm = new XmlNamespaceManager(GetXmlDocument()!.NameTable);

                nsm.AddNamespace(CymeLorConstants.DsiPrefix, CymeLorConstants.XmlDsigNamespaceUrl);
                nsm.AddNamespace(CymeLorConstants.XadesPrefix, CymeLorConstants.XadesNamespaceUrl);

                var add = node.SelectSingleNode(CymeLorConstants.Signature, nsm);

                var unsignedSignatureProperties =
                    node.SelectSingleNode(CymeLorConstants.UnsignedSignatureProperties, nsm);

                if (unsignedSignatureProperties is not null)
                {
                    var counterSignature = node.SelectSingleNode(CymeLorConstants.CounterSignature, nsm);
                    // With replacement on, two more prefixes are registered, the node is
                    // reselected, and every matching timestamp node is removed; the list is copied
                    // first so removals do not disturb the live node list being iterated.
                    if (replaceSignature)
                    {
                        nsm.AddNamespace(CymeLorConstants.XadesPrefixDepOne, CymeLorConstants.XadesDepOneNamespaceUrl);
                        nsm.AddNamespace(CymeLorConstants.XadesPrefixDepTwo, CymeLorConstants.XadesDepOneNamespaceUrl);
                        counterSignature = node.SelectSingleNode(CymeLorConstants.CounterSignature, nsm);
                        var timeCounters = counterSignature.SelectNodes(CymeLorConstants.TimeStampCounterAndFiller,nsm);
                        if (timeCounters is not null)
                        {
                            foreach (XmlNode timeStampNode in timeCounters.Cast<XmlNode>().ToList())
                            {
                                counterSignature.RemoveChild(timeStampNode);
                            }
                        }
                    }

                    // Copies each Id-bearing child of the in-memory unsigned signature properties
                    // only when no element with that Id is found, so repeated calls add nothing
                    // twice; children without an Id are not copied here. For example, a timestamp
                    // with a fresh GUID-based Id is appended once.
                    foreach (XmlNode child in GetSignedXml().XadesObject.QualifyingProperties.UnsignedProperties
                                 .UnsignedSignatureProperties.GetXml().ChildNodes)
                    {
                        if (child.Attributes[CymeLorConstants.Id] != null)
                        {

                            if (counterSignature.SelectSingleNode(CymeLorConstants.PrefixOfIdAttribute + child.Attributes[CymeLorConstants.Id].Value +
                                                                  CymeLorConstants.SuffixOfIdAttribute) == null)
                            {
                                var copyNode = GetXmlDocument()!.ImportNode(child, true);
                                counterSignature.AppendChild(copyNode);
                            }
                        }
                    }

                    #region CounterSignature
                    // Counter signatures not yet found under the signature node are wrapped in a
                    // new CounterSignature element, appended, and then filled with an imported
                    // copy.
                    if (GetSignedXml().XadesObject.QualifyingProperties.UnsignedProperties
                            .UnsignedSignatureProperties.CounterSignatureCollection.Count > 0)
                    {
                        foreach (XadesSignedXml counterSign in GetSignedXml().XadesObject.QualifyingProperties.UnsignedProperties
                                     .UnsignedSignatureProperties.CounterSignatureCollection)
                        {
                            if (node.SelectSingleNode(CymeLorConstants.PrefixOfIdAttribute + counterSign.Signature.Id +
                                                      CymeLorConstants.SuffixOfIdAttribute) == null)
                            {

                                var xmlElement = GetXmlDocument()!.CreateElement(XadesSignedXml.XmlXadesPrefix,
                                    "CounterSignature", CymeLorConstants.XadesNamespaceUrl);

                                counterSignature.AppendChild(
                                    xmlElement

                                );

                                xmlElement.AppendChild(GetXmlDocument()!.ImportNode(counterSign.GetXml(), true));
                            }
                        }
                    }
                    #endregion
                }
                else
                {
                    // With no unsigned signature properties in the tree yet, the whole unsigned
                    // properties block is imported and appended under the signature node selected
                    // earlier.
                    unsignedSignatureProperties =
                        GetXmlDocument()!.ImportNode(GetSignedXml().XadesObject.QualifyingProperties.UnsignedProperties.GetXml(), true);

                    add.AppendChild(unsignedSignatureProperties);
                }
            }
            else 
            {
                // When no element carries the signature Id, a canonicalized copy of the signature
                // is parsed with whitespace preserved and appended under the document root.
                byte[] stream = XadesHelper.ApplyTransform(GetSignedXml().GetXml(),new XmlDsigC14NTransform());

                XmlDocument doc = new XmlDocument { PreserveWhitespace = true };
                string xmlString = Encoding.UTF8.GetString(stream);

                doc.LoadXml(xmlString);
                var importNode = GetXmlDocument()!.ImportNode(doc.DocumentElement, true);

                GetXmlDocument()!.DocumentElement!.AppendChild(importNode);
            }
        }
        else
        {
            // An empty document is loaded with the signature's outer XML, making the signature the
            // root.
            GetXmlDocument()!.LoadXml(GetSignedXml().GetXml().OuterXml);

        }
    }
    /// <summary>
    /// Throws ArgumentNullException for a null argument and a general Exception when either the XML
    /// document or the signed XML is missing.
    /// </summary>
    internal static void ValidateDocument(XadesDocument? xadesData)
    {
        if (xadesData == null)
        {
            throw new ArgumentNullException(nameof(xadesData));
        }

        if (xadesData.GetXmlDocument() == null || xadesData.GetSignedXml() == null)
        {
            throw new Exception("XML veri veya XAdES imzalı XML belgesi hiçe sayıldı.");
        }
    }
}
