using System.Collections.Generic;
using Validation;

namespace Validation;

interface IDocumentModel
{
    string Identifier { get; }

    IList<global::SignatureValidation.TimestampResponse>? Signatures { get; }

    IList<global::SignatureValidation.TimestampResponse>? SignatureItems { get; }

    IList<global::SignatureValidation.TimestampResponse>? Certificates { get; }

    IList<global::SignatureValidation.TimestampResponse>? CertificateItems { get; }

    /// <summary>
    /// Digest edilmiş hash değeri.
    /// </summary>
    byte[]? Digest { get; }

    IList<global::SignatureValidation.TimestampResponse>? Timestamps { get; }

    IList<global::SignatureValidation.TimestampResponse> Revisions { get; }

    IList<global::SignatureValidation.TimestampResponse>? RevisionItems { get; }

    IList<global::SignatureValidation.TimestampResponse> Fields { get; }

    IList<IDocumentModel>? Children { get; }

    IList<global::Signing.SignedAttributeData> Annotations { get; }

    IList<global::Signing.DigestInfo> AnnotationItems { get; }

    IList<global::Signing.SignatureDigestInfo> Attachments { get; }

    IList<ChainLink>? ReferencedObjects { get; }

    IList<TrustResult>? Links { get; }

    global::App.TimeStamp.Settings.PolicyDocument Root { get; }
}
