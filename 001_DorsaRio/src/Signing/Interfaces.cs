// Interfaces of the library that its classes implement or hold but that had no declaration.
// Their implementers carry the members; where a caller reaches a member through the interface, it is declared here.
using System.Collections.Generic;

namespace Signing
{
    // The timestamp source the XAdES upgraders get (XadesSigner gives them its TimeStampSettingsAdapter).
    interface ISignatureSettings : Signing2.ITimeStampProvider
    {
    }

    interface IContentDigest
    {
    }

    interface IAlgorithmIdentifierSource
    {
    }
}

namespace Signing2
{
    interface ISignatureTypeProvider
    {
    }

    interface ISignatureBinding
    {
    }

    interface ITimeStampProvider
    {
        string Location { get; }

        SignatureValidation.TimestampResponse GetTimeStamp(byte[] digest);
    }

    interface ISignatureService
    {
    }

    interface ISignatureOptions
    {
    }

    interface ISignatureConfiguration
    {
    }
}

namespace App.TimeStamp.Settings
{
    interface IPolicySource
    {
    }

    interface ITrustSource
    {
    }

    interface ICertificateContainer
    {
        IList<CertificateRecord> GetCertificates();
    }
}

namespace SignatureValidation
{
    interface ITimeStampSource
    {
    }

    interface ICrlSettings
    {
        string CrlUrl { get; }

        IList<X509Crl> GetCrls();
    }
}

// Imported by SignatureInformation3.cs; none of its names is used.
namespace CymeLor.TSWrapper.Results
{
}
