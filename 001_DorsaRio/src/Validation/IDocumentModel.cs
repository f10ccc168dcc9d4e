/*
 * Models a parsed signature document for validation. It exposes signatures, certificates,
 * timestamps, revisions and embedded objects as lists, along with the signing certificate and the
 * signed content. Its factory methods return the AuthorityInfo, IChainSource and IResolver types
 * that ISigningContext.BuildChain takes. Children returns nested models of the same type, so
 * documents can form a tree.
 */
using System;
using System.Collections.Generic;
using Validation;

namespace Validation;

interface IDocumentModel
{
    string Identifier();

    /// <summary>
    /// Several list getters are nullable and need a null check; Revisions, Fields, Annotations,
    /// AnnotationItems and Attachments are declared non-nullable.
    /// </summary>
    IList<global::SignatureValidation.TimestampResponse>? Signatures();

    IList<global::SignatureValidation.TimestampResponse>? SignatureItems();

    IList<global::SignatureValidation.TimestampResponse>? Certificates();

    IList<global::SignatureValidation.TimestampResponse>? CertificateItems();

    /// <summary>
    /// Digest edilmiş hash değeri.
    /// </summary>
    byte[]? Digest();

    IList<global::SignatureValidation.TimestampResponse>? Timestamps();

    IList<global::SignatureValidation.TimestampResponse> Revisions();

    IList<global::SignatureValidation.TimestampResponse>? RevisionItems();

    IList<global::SignatureValidation.TimestampResponse> Fields();

    IList<IDocumentModel>? Children();

    IList<global::Signing.SignedAttributeData> Annotations();

    IList<global::Signing.DigestInfo> AnnotationItems();

    IList<global::Signing.SignatureDigestInfo> Attachments();

    IList<X509Crl>? ReferencedObjects();

    IList<BasicOcspResp>? Links();

    CertificateRecord SigningCertificate { get; }

    global::DorsaRio.Interfaces.ICymeLorDocument Document { get; }

    DateTime GetSigningTime();

    bool Verify(global::DorsaRio.Interfaces.ICymeLorDocument document);

    AuthorityInfo CreateSignatureReader();

    IChainSource CreateSignatureBuilder();

    IResolver CreateSignatureFormatter();

    DateTime SigningTime();

    global::Signing.SignaturePolicyReference PolicyReference { get; }

    global::Signing.SignaturePolicyReference SignaturePolicy { get; }

    IList<CertificateRecord> GetCertificates();

    IList<CertificateRecord> Signers();

    /// <summary>
    /// Signer returns one CertificateRecord, while Signers and GetCertificates return lists of that
    /// type.
    /// </summary>
    CertificateRecord Signer { get; }

    string SignerName { get; }

    string[] ReferenceUris { get; }

    string DigestAlgorithm { get; }

    string SignatureAlgorithm { get; }

    string[] PolicyIdentifiers { get; }

    global::DorsaRio.Interfaces.ICymeLorDocument SignedContent { get; }

    IList<CertificateRecord> GetCertificateValues();

    AsymmetricKeyParameter PublicKey { get; }

    byte[] ValidationData { get; }

    byte[] ArchiveData { get; }

    SignerInformation GetSignerInfo();

    /// <summary>
    /// Takes an int archive timestamp index together with the original document and returns bytes.
    /// </summary>
    byte[] GetSignatureData(int archiveTimestampIndex, global::DorsaRio.Interfaces.ICymeLorDocument originalDocument);

}
