using global::DorsaRio.Interfaces;
using global::DorsaRio;
using global::DorsaRio.Enums;
using Validation;

namespace Signing2;

interface IAttachedPackaging : IDescribed, ISignatureBinding, ISignatureTypeProvider
{
    SignaturePackaging Packaging { get; }

    SignatureType SignatureKind { get; }
}

interface IDetachedPackaging : IDescribed, ISignatureBinding, ISignatureTypeProvider
{
    SignaturePackaging PackagingMode { get; }

    SignatureType SignatureVariant { get; }
}

interface IEnvelopingPackaging : IDescribed, ISignatureBinding, ISignatureTypeProvider
{
    SignaturePackaging PackagingFormat { get; }

    SignatureType EnvelopeVariant { get; }
}
