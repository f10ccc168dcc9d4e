/*
 * Holds a signature commitment type with its XML qualifier elements, each parsed from a string.
 */
using System.Collections.Generic;
using System.Xml;
using DorsaRio.Enums;

namespace DorsaRio.XAdES.Signature.Parameters;

/// <summary>
/// İmza taahhüdü bilgilerini barındırır.
/// </summary>
public class SignatureCommitment
{
    public SignatureCommitmentType CommitmentType { get; set; }

    public List<XmlElement> CommitmentTypeQualifiers { get; private set; }

    public SignatureCommitment(SignatureCommitmentType commitmentType)
    {
        CommitmentType = commitmentType;
        CommitmentTypeQualifiers = new List<XmlElement>();
    }

    /// <summary>
    /// Each qualifier is the root of its own XmlDocument, so it must be imported before insertion
    /// elsewhere; malformed XML throws and adds nothing.
    /// </summary>
    public void AddQualifierFromXml(string xml)
    {
        XmlDocument document = new XmlDocument();
        document.LoadXml(xml);
        CommitmentTypeQualifiers.Add(document.DocumentElement);
    }
}
