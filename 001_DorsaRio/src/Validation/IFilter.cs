using System;
using Validation;

namespace Validation;

interface IFilter
{
    bool Matches(VerificationResult result);
}

interface ILookup
{
    AuthorityInfo? Find(global::I.CertificateRecord certificate);
}

interface IReportBuilder
{
    global::Signing.ISigningContext Build(global::I.CertificateRecord certificate, DateTime validationTime, global::Signing.ILogWriter? cadesLogger = null);
}

interface IResolver
{
    internal global::I.TrustResult Resolve(global::I.CertificateRecord certificate, global::I.CertificateRecord issuerCertificate);
}
