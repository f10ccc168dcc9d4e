/*
 * Groups four single-method lookups: a VerificationResult predicate, an AuthorityInfo lookup that
 * may return null, a report builder producing ISigningContext, and a resolver returning
 * BasicOcspResp.
 */
using System;
using Validation;

namespace Validation;

interface IFilter
{
    bool Matches(VerificationResult result);
}

interface ILookup
{
    AuthorityInfo? Find(CertificateRecord certificate);
}

interface IReportBuilder
{
    global::Signing.ISigningContext Build(CertificateRecord certificate, DateTime validationTime, global::Signing.ILogWriter? cadesLogger = null);
}

interface IResolver
{
    internal BasicOcspResp Resolve(CertificateRecord certificate, CertificateRecord issuerCertificate);
}
