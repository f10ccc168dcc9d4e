/*
 * Describes the validation context that IReportBuilder.Build returns for one certificate and
 * validation time. It exposes the collected BasicOcspResp, X509Crl, status-entry and
 * certificate-result lists, builds chains for a certificate or a timestamp, and validates
 * certificates. ILogWriter is the log sink that Build accepts as its optional cadesLogger, and its
 * ReadEntries returns ILogEntry items.
 */
using System;
using DorsaRio.Enums;
using System.Collections.Generic;
using DorsaRio.Interfaces;
using Validation;
using SignatureValidation;

namespace Signing;

interface ISigningContext
{
    IResolver Configuration();

    AuthorityInfo Profile();

    IList<BasicOcspResp> Entries();

    IList<RevocationCheck> Conditions();

    IList<X509Crl> Steps();

    IList<StatusEntry> Attributes();

    IList<VerificationResult> Certificates();

    IList<CertificateEntry> Documents();

    DateTime SigningTime();

    IDictionary<IEntryRecord, ValueContext> Properties();

    IList<X509Name> Parts();

    /// <summary>
    /// Each Find method takes one VerificationResult and returns the same element type as the
    /// matching whole-context list: FindAttributes as Attributes, FindEntries as Entries,
    /// FindStatusCertificates as Steps and FindConditions as Conditions.
    /// </summary>
    IList<StatusEntry> FindAttributes(VerificationResult result);

    IList<BasicOcspResp> FindEntries(VerificationResult result);

    CertificateRecord RootCertificate { get; }

    void SetValidationTime(DateTime time);

    void BuildChain(CertificateRecord certificate, DateTime validationTime, AuthorityInfo authorityInfo, IChainSource optionalCrlSource, IResolver optionalOcspSource, IList<VerificationResult> usedCertificates, DorsaRio.ValidationParameters parameters);

    void BuildChainForStatus(TimestampResponse timestamp, AuthorityInfo authorityInfo, IChainSource optionalCrlSource, IResolver optionalOcpsSource, IList<VerificationResult> usedCertificates, DorsaRio.ValidationParameters parameters);

    IList<X509Crl> FindStatusCertificates(VerificationResult result);

    /// <summary>
    /// certSet is optional and defaults to null.
    /// </summary>
    List<VerificationResult> CollectCertificateChain(VerificationResult result, List<VerificationResult> certSet = null);

    IList<RevocationCheck> FindConditions(VerificationResult result);

    VerificationResult ResolveStep(VerificationResult result);

    ValidationResult ValidateCertificate(VerificationResult certificate, DorsaRio.ValidationParameters parameters);

    IList<string> Warnings();

    CertificateValidationRecord Summary();
}

interface ILogWriter
{
    void Write(string message);

    void WriteLine(string message);

    void WriteWarning(string message);

    IEnumerable<ILogEntry> ReadEntries();

    void Clear();
}
