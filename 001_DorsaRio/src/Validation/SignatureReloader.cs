/*
 * Writes pending unsigned properties into a document's XML, then rebuilds its XadesSignedXml from
 * the updated tree so the object and the XML agree.
 */
using System.Xml;
using Microsoft.Xades;
using Signing;
using DorsaRio;

namespace Validation;

/// <summary>
/// Güncellenen dokümandaki imzayı yeniden yükler.
/// </summary>
internal static class SignatureReloader
{
    public static XadesDocument Reload(XadesDocument document)
    {
        document.UpdateUnsignedProperties(false);

        // The signature element is looked up by the old object's Id before that object is
        // replaced.
        var signatureElement = document.GetXmlDocument()!.SelectSingleNode(CymeLorConstants.PrefixOfIdAttribute + document.GetSignedXml().Signature.Id +
                                                                           CymeLorConstants.SuffixOfIdAttribute) as XmlElement;

        document.SetSignedXml(new XadesSignedXml(document.GetXmlDocument()));
        document.GetSignedXml().LoadXml(signatureElement);

        return document;
    }
}
