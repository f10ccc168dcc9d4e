using System;
using DorsaRio.Enums;
using System.Collections.Generic;
using DorsaRio.Interfaces;
using Validation;
using SignatureValidation;

namespace Signing;

interface ISigningContext
{
    IResolver Configuration { get; }

    AuthorityInfo Profile { get; }

    IList<TrustResult> Entries { get; }

    IList<RevocationCheck> Conditions { get; }

    IList<ChainLink> Steps { get; }

    IList<StatusEntry> Attributes { get; }

    IList<VerificationResult> Certificates { get; }

    IList<CertificateEntry> Documents { get; }

    DateTime SigningTime { get; }

    IDictionary<IEntryRecord, ValueContext> Properties { get; }

    IList<FailedCertificate> Parts { get; }

    IList<StatusEntry> FindAttributes(VerificationResult result);

    IList<TrustResult> FindEntries(VerificationResult result);

    IList<RevocationCheck> FindConditions(VerificationResult result);

    VerificationResult ResolveStep(VerificationResult result);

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
