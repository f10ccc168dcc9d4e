/*
 * Declares three packaging contracts built on the same four base interfaces, all sharing
 * TimeStampSettings and GetOcspUrl. Each names its packaging and signature-type properties
 * differently, so code written against one contract does not compile against another.
 */
using global::DorsaRio.Interfaces;
using global::DorsaRio;
using global::DorsaRio.Enums;
using System.Collections.Generic;
using Validation;

namespace Signing2;

interface IAttachedPackaging : IDescribed, ISignatureBinding, ISignatureTypeProvider, SignatureValidation.ICrlSettings
{
    ITimeStampSettings TimeStampSettings { get; }

    string GetOcspUrl();

    SignaturePackaging Packaging { get; }

    /// <summary>
    /// Only this contract exposes a list of trusted certificates.
    /// </summary>
    IList<CertificateRecord> TrustedCertificates { get; }

    SignatureType SignatureKind { get; }
}

interface IDetachedPackaging : IDescribed, ISignatureBinding, ISignatureTypeProvider, SignatureValidation.ICrlSettings
{
    ITimeStampSettings TimeStampSettings { get; }

    string GetOcspUrl();

    SignaturePackaging PackagingMode { get; }

    SignatureType SignatureVariant { get; }
}

interface IEnvelopingPackaging : IDescribed, ISignatureBinding, ISignatureTypeProvider, SignatureValidation.ICrlSettings
{
    ITimeStampSettings TimeStampSettings { get; }

    string GetOcspUrl();

    SignaturePackaging PackagingFormat { get; }

    SignatureType EnvelopeVariant { get; }
}
