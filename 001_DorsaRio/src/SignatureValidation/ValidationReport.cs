/*
 * Builds a summary of signature validation results from a list of per-signature information
 * objects and a report date. The constructor hands the list to EvaluateSignatures, which sends
 * each entry by its runtime type to one of three EvaluateSignature overloads. Each overload counts
 * the signature and any counter signatures, widens the first/last signing-time window, checks the
 * signing certificate chain and each timestamp's digest and chain, and appends ValidationStatement
 * messages. The overloads pass results back only through shared fields: four issue flags and three
 * status counters. Once every entry is done, the flags are read in a fixed priority order to
 * choose FinalResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using App.Localization;
using CymeLor.Globals;
using DorsaRio;
using DorsaRio.Enums;
using DorsaRio.Interfaces;
namespace SignatureValidation;

/// <summary>
/// Every computed value is filled in during construction, so the getters only return stored results
/// and nothing is evaluated again if properties are set later.
/// </summary>
internal class ValidationReport : IValidationReport
{
    /// <summary>
    /// Maps each of the four timestamp kinds to a localized name that is inserted into timestamp
    /// messages. Indexing with any other TimestampType value throws KeyNotFoundException, which
    /// would abort evaluation partway through the list.
    /// </summary>
    private readonly Dictionary<TimestampType, string> timestampTypeNames = new()
    {
        {
            TimestampType.SIGNATURE_TIMESTAMP,
            LookupTable.GetCachedString815()
        },
        {
            TimestampType.ARCHIVE_TIMESTAMP,
            LookupTable.GetCachedString816()
        },
        {
            TimestampType.DOCUMENT_TIMESTAMP,
            LookupTable.GetCachedString817()
        },
        {
            TimestampType.CONTENT_TIMESTAMP,
            LookupTable.GetCachedString818()
        }
    };
    /// <summary>
    /// Set when any main or counter signature has status INVALID. It has the highest priority when
    /// FinalResult is chosen.
    /// </summary>
    private bool hasInvalidSignature;
    /// <summary>
    /// Set by a CONDITIANALLY_VALID or UNDETERMINED signature status and by any signing-chain
    /// problem: a chain of one certificate or none, or an invalid or undetermined certificate. It
    /// is third in priority.
    /// </summary>
    private bool hasCertificateIssue;
    /// <summary>
    /// Set when a timestamp's SameDigest is INVALID. It is second in priority and yields
    /// CONDITIANALLY_VALID, not INVALID.
    /// </summary>
    private bool hasTimestampDigestMismatch;
    /// <summary>
    /// Set by any timestamp chain problem. It is the lowest-priority flag and is checked just
    /// before the VALID fallback.
    /// </summary>
    private bool hasTimestampCertificateIssue;
    /// <summary>
    /// Stays null when the constructor receives a null list.
    /// </summary>
    private readonly IList<ISignatureInformation> signatureInformations;
    private DateTime reportDate;
    /// <summary>
    /// Overwritten by each SignatureInformation3 or SignatureInformation entry, so the last such
    /// entry in the list wins. SignatureInformation2 entries never set it.
    /// </summary>
    private ICymeLorDocument signedContent;
    /// <summary>
    /// Counts main signatures and counter signatures alike. SignatureInformation2 entries flagged
    /// as document timestamps are not counted.
    /// </summary>
    private int signatureCount;
    /// <summary>
    /// Each counted signature lands in at most one of these three buckets, according to its own
    /// status. A later chain or timestamp problem can move a VALID one from valid to conditionally
    /// valid at most once, so the move never changes the sum of the three.
    /// </summary>
    private int validSignatureCount;
    private int invalidSignatureCount;
    private int conditionallyValidSignatureCount;
    /// <summary>
    /// These start at the extreme values so that the first signing time seen replaces both. If no
    /// signature includes a signing time, they stay at DateTime.MaxValue and DateTime.MinValue.
    /// </summary>
    private DateTime firstSignatureTime = DateTime.MaxValue;
    private DateTime lastSignatureTime = DateTime.MinValue;
    /// <summary>
    /// Collects DENIED and WARNING messages in processing order. The getter returns this same list,
    /// so callers share it rather than getting a copy.
    /// </summary>
    private readonly List<ValidationStatement> statements = [];
    private ISignatureValidationResult finalResult;
    /// <summary>
    /// Set when any timestamp on a main or counter signature is an archive timestamp. Evaluation
    /// never sets it back to false.
    /// </summary>
    private bool containsArchiveTimeStamp;

    /// <summary>
    /// The date is stored first so it is kept even when signatureInfos is null. In that case the
    /// constructor returns before evaluation, leaving all counts at zero, FinalResult null and
    /// SignatureInformations null.
    /// </summary>
    public ValidationReport(IList<ISignatureInformation> signatureInfos, DateTime reportDate)
    {
        ReportDate = reportDate;
        if (signatureInfos == null)
        {
            return;
        }

        signatureInformations = signatureInfos;
        // Evaluation runs here, once. An entry of an unsupported type or a counter signature
        // without verification data makes the constructor throw, so no partly filled report is
        // returned.
        EvaluateSignatures(SignatureInformations);
    }

    public IList<ISignatureInformation> SignatureInformations => signatureInformations;

    /// <summary>
    /// Publicly settable and not read during evaluation, so changing it afterwards affects nothing
    /// else in the report.
    /// </summary>
    public DateTime ReportDate
    {
        get => reportDate;
        set => reportDate = value;
    }

    public ICymeLorDocument SignedContent
    {
        get => signedContent;
        private set => signedContent = value;
    }

    public int SignatureCount
    {
        get => signatureCount;
        private set => signatureCount = value;
    }

    public int ValidSignatureCount
    {
        get => validSignatureCount;
        private set => validSignatureCount = value;
    }

    public int InvalidSignatureCount
    {
        get => invalidSignatureCount;
        private set => invalidSignatureCount = value;
    }

    public int ConditionallyValidSignatureCount
    {
        get => conditionallyValidSignatureCount;
        private set => conditionallyValidSignatureCount = value;
    }

    public DateTime FirstSignatureTime
    {
        get => firstSignatureTime;
        private set => firstSignatureTime = value;
    }

    public DateTime LastSignatureTime
    {
        get => lastSignatureTime;
        private set => lastSignatureTime = value;
    }

    public List<ValidationStatement> Statements => statements;

    /// <summary>
    /// Publicly settable, so a caller can replace the outcome that EvaluateSignatures chose.
    /// </summary>
    public ISignatureValidationResult FinalResult
    {
        get => finalResult;
        set => finalResult = value;
    }

    /// <summary>
    /// Publicly settable as well, so a caller can overwrite what evaluation found.
    /// </summary>
    public bool IsContainsArchiveTimeStamp
    {
        get => containsArchiveTimeStamp;
        set => containsArchiveTimeStamp = value;
    }

    /// <summary>
    /// Takes the entries as plain objects so it can dispatch on each entry's concrete runtime type.
    /// The IList of ISignatureInformation is accepted here through IEnumerable covariance.
    /// </summary>
    private void EvaluateSignatures(IEnumerable<object> iEnumerable)
    {
        // Materialized once so that the empty check and the loop below see the same items.
        List<object> list = iEnumerable.ToList();
        // An empty list gives an UNDETERMINED outcome and skips the flag checks entirely. Counts
        // stay at zero and both signing times stay at their sentinel values.
        if (list.Count == 0)
        {
            FinalResult = new SignatureValidationOutcome(ResultStatus.UNDETERMINED, new ValidationStatement(LookupTable.GetCachedString819(), StatementType.UNDETERMINED));
            return;
        }

        // Entries are processed in list order, and Statements reflects that order.
        foreach (object item in list)
        {
            // Type patterns are tested top to bottom and the first match wins. A type that matched
            // both SignatureInformation3 and SignatureInformation would therefore go to the
            // SignatureInformation3 overload, so reordering these cases can change which overload
            // runs.
            switch (item)
            {
                case SignatureInformation3 signatureInfo3:
                    EvaluateSignature(signatureInfo3);
                    break;
                case SignatureInformation signatureInfo:
                    EvaluateSignature(signatureInfo);
                    break;
                case SignatureInformation2 signatureInfo2:
                    EvaluateSignature(signatureInfo2);
                    break;
                // Any other entry type throws. The counts and flags built up from earlier entries
                // are lost with the unfinished constructor.
                default:
                    throw new ArgumentException(LookupTable.GetCachedString820());
            }
        }

        // Priority order: an INVALID signature beats everything. After that come a timestamp
        // digest mismatch, then signing-chain or status issues, then timestamp chain issues, each
        // giving CONDITIANALLY_VALID with its own message. Only when no flag is set is the result
        // VALID. Example: a valid signature with a mismatched timestamp digest and an undetermined
        // chain certificate sets two flags, and the digest branch wins.
        if (hasInvalidSignature)
        {
            FinalResult = new SignatureValidationOutcome(ResultStatus.INVALID, new ValidationStatement(LookupTable.GetCachedString821(), StatementType.DENIED));
        }
        else if (hasTimestampDigestMismatch)
        {
            FinalResult = new SignatureValidationOutcome(ResultStatus.CONDITIANALLY_VALID, new ValidationStatement(LookupTable.GetCachedString822(), StatementType.DENIED));
        }
        else if (hasCertificateIssue)
        {
            FinalResult = new SignatureValidationOutcome(ResultStatus.CONDITIANALLY_VALID, new ValidationStatement(LookupTable.GetCachedString823(), StatementType.DENIED));
        }
        else if (hasTimestampCertificateIssue)
        {
            FinalResult = new SignatureValidationOutcome(ResultStatus.CONDITIANALLY_VALID, new ValidationStatement(LookupTable.GetCachedString824(), StatementType.DENIED));
        }
        else
        {
            FinalResult = new SignatureValidationOutcome(ResultStatus.VALID, new ValidationStatement(LookupTable.GetCachedString825(), StatementType.INFO));
        }
    }

    /// <summary>
    /// Evaluates one signature and then each of its counter signatures, adding one to
    /// SignatureCount for each. For every signature it runs the same steps in order: status bucket,
    /// signing-chain check, then a digest and chain check for each timestamp.
    /// </summary>
    private void EvaluateSignature(SignatureInformation3 test)
    {
        SignatureCount++;
        // Overwritten on every entry that reaches this overload, so only the last one is kept.
        SignedContent = test.SignedContent;
        // Only signatures that carry a signing time affect the window. Example: times 10:00 and
        // then 09:00 give First 09:00 and Last 10:00, because the first time seen replaces both
        // sentinels.
        if (test.SignatureVerification.IsIncludeSigningTime)
        {
            FirstSignatureTime = ((test.SignatureVerification.SigningTime < FirstSignatureTime)
                ? test.SignatureVerification.SigningTime
                : FirstSignatureTime);
            LastSignatureTime = ((test.SignatureVerification.SigningTime > LastSignatureTime)
                ? test.SignatureVerification.SigningTime
                : LastSignatureTime);
        }

        // Records whether this signature went into the valid bucket. That is the only case a later
        // problem can move to conditionally valid.
        bool countedValid = false;
        // Any status other than these four leaves all three buckets and every flag untouched.
        switch (test.SignatureVerification.SignatureVerificationResult.Status)
        {
            case ResultStatus.VALID:
                ValidSignatureCount++;
                countedValid = true;
                break;
            case ResultStatus.INVALID:
                InvalidSignatureCount++;
                Statements.Add(new ValidationStatement(test.SigningCertificate.SDNCommonName + LookupTable.GetCachedString826(), StatementType.DENIED));
                hasInvalidSignature = true;
                break;
            // A conditionally valid or undetermined signature goes straight into the conditional
            // bucket and raises the certificate-issue flag without adding a statement.
            case ResultStatus.CONDITIANALLY_VALID:
            case ResultStatus.UNDETERMINED:
                ConditionallyValidSignatureCount++;
                hasCertificateIssue = true;
                break;
        }

        // Guards the move so a signature is moved from valid to conditional at most once, however
        // many later problems it has.
        bool countedConditionally = false;
        // A chain of one certificate or none gets the warning in the else branch. Only longer
        // chains are looked up certificate by certificate.
        if (test.CertificateChain.Count > 1)
        {
            bool chainHasInvalidCertificate = false;
            bool chainHasUndeterminedCertificate = false;
            // For each chain certificate, the first entry in UsedCertsWithVerification with an
            // equal SerialNumber decides its result. Later entries with the same serial are
            // ignored, and a certificate with no match adds nothing. VALID and CONDITIANALLY_VALID
            // matches raise no flag.
            foreach (X509Certificate item in test.CertificateChain)
            {
                using IEnumerator<ICertificateVerification> enumerator2 = test.UsedCertsWithVerification.GetEnumerator();
                // A new enumerator is created for every chain certificate, so the lookup costs
                // chain length times list length. The using declaration disposes it at the end of
                // each pass.
                while (enumerator2.MoveNext())
                {
                    ICertificateVerification current2 = enumerator2.Current;
                    if (current2.Certificate.SerialNumber.Equals(item.SerialNumber))
                    {
                        switch (current2.Summary.Status)
                        {
                            case ResultStatus.VALID:
                            case ResultStatus.CONDITIANALLY_VALID:
                                break;
                            case ResultStatus.INVALID:
                                chainHasInvalidCertificate = true;
                                break;
                            case ResultStatus.UNDETERMINED:
                                chainHasUndeterminedCertificate = true;
                                break;
                        }

                        // This break leaves only the while loop, not the outer foreach, so the
                        // next chain certificate is still examined.
                        break;
                    }
                }
            }

            // An invalid certificate anywhere in the chain outranks undetermined ones, so at most
            // one chain warning is added per signature.
            if (chainHasInvalidCertificate)
            {
                Statements.Add(new ValidationStatement(test.SigningCertificate.SDNCommonName + LookupTable.GetCachedString827(), StatementType.WARNING));
                hasCertificateIssue = true;
                // Worked example: a VALID status gives Valid 1, and an invalid chain certificate
                // then changes this to Valid 0 and Conditional 1. A signature already counted
                // INVALID or conditional only gets the warning and the flag.
                if (countedValid)
                {
                    ConditionallyValidSignatureCount++;
                    ValidSignatureCount--;
                    countedConditionally = true;
                }
            }
            else if (chainHasUndeterminedCertificate)
            {
                Statements.Add(new ValidationStatement(test.SigningCertificate.SDNCommonName + LookupTable.GetCachedString828(), StatementType.WARNING));
                hasCertificateIssue = true;
                if (countedValid)
                {
                    ConditionallyValidSignatureCount++;
                    ValidSignatureCount--;
                    countedConditionally = true;
                }
            }
        }
        else
        {
            // A chain of one certificate or none is treated as a certificate issue and moves a
            // valid signature to conditional, just like a bad chain does.
            Statements.Add(new ValidationStatement(test.SigningCertificate.SDNCommonName + LookupTable.GetCachedString829(), StatementType.WARNING));
            hasCertificateIssue = true;
            if (countedValid)
            {
                ConditionallyValidSignatureCount++;
                ValidSignatureCount--;
                countedConditionally = true;
            }
        }

        // Each timestamp is checked on its own. Statements and flags add up across timestamps, but
        // the count moves at most once because of countedConditionally.
        foreach (ITimeStampInfo timeStampInfo in test.TimeStampInfos)
        {
            // Recorded before any other check, so an archive timestamp counts even when its chain
            // check later takes the continue below.
            if (timeStampInfo.TimestampType == TimestampType.ARCHIVE_TIMESTAMP)
            {
                IsContainsArchiveTimeStamp = true;
            }

            // The digest check runs before the chain-length check, so a mismatch is reported even
            // for a timestamp whose chain is too short. The message includes the timestamp's type
            // name and its GenerationTime as text.
            if (timeStampInfo.SameDigest == ResultStatus.INVALID)
            {
                Statements.Add(new ValidationStatement($"{test.SigningCertificate.SDNCommonName}{LookupTable.GetCachedString830()}{timestampTypeNames[timeStampInfo.TimestampType]}{LookupTable.GetCachedString831()}{timeStampInfo.GenerationTime}{LookupTable.GetCachedString832()}", StatementType.DENIED));
                hasTimestampDigestMismatch = true;
                // Unlike the signing-chain step, this guard also tests countedConditionally,
                // because that step may already have moved this signature.
                if (countedValid && !countedConditionally)
                {
                    ConditionallyValidSignatureCount++;
                    ValidSignatureCount--;
                    countedConditionally = true;
                }
            }

            bool timestampChainHasInvalidCertificate = false;
            bool timestampChainHasUndeterminedCertificate = false;
            // A timestamp chain of one certificate or none gets a warning and is then skipped,
            // since continue bypasses the lookup below.
            if (timeStampInfo.CertificateChain.Count <= 1)
            {
                Statements.Add(new ValidationStatement(test.SigningCertificate.SDNCommonName + LookupTable.GetCachedString836() + timestampTypeNames[timeStampInfo.TimestampType] + LookupTable.GetCachedString837(), StatementType.WARNING));
                hasTimestampCertificateIssue = true;
                if (countedValid && !countedConditionally)
                {
                    ConditionallyValidSignatureCount++;
                    ValidSignatureCount--;
                    countedConditionally = true;
                }

                continue;
            }

            // Timestamp chain certificates are matched against the signature's own
            // UsedCertsWithVerification list, the same one used for the signing chain.
            foreach (X509Certificate item2 in timeStampInfo.CertificateChain)
            {
                using IEnumerator<ICertificateVerification> enumerator2 = test.UsedCertsWithVerification.GetEnumerator();
                while (enumerator2.MoveNext())
                {
                    ICertificateVerification current2 = enumerator2.Current;
                    if (current2.Certificate.SerialNumber.Equals(item2.SerialNumber))
                    {
                        switch (current2.Summary.Status)
                        {
                            case ResultStatus.VALID:
                            case ResultStatus.CONDITIANALLY_VALID:
                                break;
                            case ResultStatus.INVALID:
                                timestampChainHasInvalidCertificate = true;
                                break;
                            case ResultStatus.UNDETERMINED:
                                timestampChainHasUndeterminedCertificate = true;
                                break;
                        }

                        // As in the signing-chain lookup, this break ends the search for the
                        // current certificate only.
                        break;
                    }
                }
            }

            // Invalid again outranks undetermined, so at most one chain warning is added per
            // timestamp.
            if (timestampChainHasInvalidCertificate)
            {
                Statements.Add(new ValidationStatement(test.SigningCertificate.SDNCommonName + LookupTable.GetCachedString833() + timestampTypeNames[timeStampInfo.TimestampType] + LookupTable.GetCachedString834(), StatementType.WARNING));
                hasTimestampCertificateIssue = true;
                if (countedValid && !countedConditionally)
                {
                    ConditionallyValidSignatureCount++;
                    ValidSignatureCount--;
                    countedConditionally = true;
                }
            }
            else if (timestampChainHasUndeterminedCertificate)
            {
                Statements.Add(new ValidationStatement(test.SigningCertificate.SDNCommonName + LookupTable.GetCachedString833() + timestampTypeNames[timeStampInfo.TimestampType] + LookupTable.GetCachedString835(), StatementType.WARNING));
                hasTimestampCertificateIssue = true;
                if (countedValid && !countedConditionally)
                {
                    ConditionallyValidSignatureCount++;
                    ValidSignatureCount--;
                    countedConditionally = true;
                }
            }
        }

        // Counter signatures use the same totals, time window and shared flags as main signatures,
        // so a problem on a counter signature can change FinalResult.
        foreach (ICounterSignatureInfo counterSignatureInfo in test.CounterSignatureInfos)
        {
            SignatureCount++;
            ISignatureVerification signatureVerification = counterSignatureInfo.SignatureInformation.SignatureVerification;
            // A counter signature without verification data stops evaluation with a
            // CymeLorException. That ends the constructor, even though earlier entries already
            // updated the counts.
            if (signatureVerification != null)
            {
                if (signatureVerification.IsIncludeSigningTime)
                {
                    FirstSignatureTime = ((counterSignatureInfo.SignatureInformation.SignatureVerification.SigningTime < FirstSignatureTime)
                        ? counterSignatureInfo.SignatureInformation.SignatureVerification.SigningTime
                        : FirstSignatureTime);
                    LastSignatureTime = ((counterSignatureInfo.SignatureInformation.SignatureVerification.SigningTime > LastSignatureTime)
                        ? counterSignatureInfo.SignatureInformation.SignatureVerification.SigningTime
                        : LastSignatureTime);
                }
            }
            else
            {
                throw new CymeLorException(LookupTable.GetCachedString838(), LookupTable.GetCachedString839(), CymeLorErrorCodes.UYGULAMA_IC_HATA, null);
            }

            // Reset for each counter signature so that a problem on one counter signature cannot
            // move another one, or the main signature, out of the valid bucket.
            countedValid = false;
            // A null verification has already thrown above, so status has a value whenever this
            // line is reached. The null-conditional only makes the type nullable.
            ResultStatus? status = counterSignatureInfo.SignatureInformation.SignatureVerification?.SignatureVerificationResult.Status;
            if (status.HasValue)
            {
                switch (status.GetValueOrDefault())
                {
                    case ResultStatus.VALID:
                        ValidSignatureCount++;
                        countedValid = true;
                        break;
                    case ResultStatus.INVALID:
                        InvalidSignatureCount++;
                        // SigningCertificate is read with ?. here. A missing certificate therefore
                        // gives a message with no name, because concatenating null gives an empty
                        // string.
                        Statements.Add(new ValidationStatement(counterSignatureInfo.SignatureInformation.SigningCertificate?.SDNCommonName + LookupTable.GetCachedString840(), StatementType.DENIED));
                        hasInvalidSignature = true;
                        break;
                    case ResultStatus.CONDITIANALLY_VALID:
                    case ResultStatus.UNDETERMINED:
                        ConditionallyValidSignatureCount++;
                        hasCertificateIssue = true;
                        break;
                }
            }

            // Reset for the same reason as countedValid, so each counter signature can be moved at
            // most once.
            countedConditionally = false;
            if (counterSignatureInfo.SignatureInformation.CertificateChain.Count > 1)
            {
                bool counterChainHasInvalidCertificate = false;
                bool counterChainHasUndeterminedCertificate = false;
                foreach (X509Certificate item3 in counterSignatureInfo.SignatureInformation.CertificateChain)
                {
                    // A null verification list ends the loop at the first chain certificate.
                    // Neither flag is set, so no chain warning is added even though the chain is
                    // long enough.
                    if (counterSignatureInfo.SignatureInformation.UsedCertsWithVerification == null)
                    {
                        break;
                    }

                    using IEnumerator<ICertificateVerification> enumerator2 = counterSignatureInfo.SignatureInformation.UsedCertsWithVerification.GetEnumerator();
                    while (enumerator2.MoveNext())
                    {
                        ICertificateVerification current3 = enumerator2.Current;
                        if (current3.Certificate.SerialNumber.Equals(item3.SerialNumber))
                        {
                            switch (current3.Summary.Status)
                            {
                                case ResultStatus.VALID:
                                case ResultStatus.CONDITIANALLY_VALID:
                                    break;
                                case ResultStatus.INVALID:
                                    counterChainHasInvalidCertificate = true;
                                    break;
                                case ResultStatus.UNDETERMINED:
                                    counterChainHasUndeterminedCertificate = true;
                                    break;
                            }

                            break;
                        }
                    }
                }

                // Same precedence as for the main signature: an invalid certificate outranks an
                // undetermined one, and only a counter signature counted valid is moved.
                if (counterChainHasInvalidCertificate)
                {
                    Statements.Add(new ValidationStatement(counterSignatureInfo.SignatureInformation.SigningCertificate?.SDNCommonName + LookupTable.GetCachedString841(), StatementType.WARNING));
                    hasCertificateIssue = true;
                    if (countedValid)
                    {
                        ConditionallyValidSignatureCount++;
                        ValidSignatureCount--;
                        countedConditionally = true;
                    }
                }
                else if (counterChainHasUndeterminedCertificate)
                {
                    Statements.Add(new ValidationStatement(counterSignatureInfo.SignatureInformation.SigningCertificate?.SDNCommonName + LookupTable.GetCachedString842(), StatementType.WARNING));
                    hasCertificateIssue = true;
                    if (countedValid)
                    {
                        ConditionallyValidSignatureCount++;
                        ValidSignatureCount--;
                        countedConditionally = true;
                    }
                }
            }
            else
            {
                // A counter signature whose chain has one certificate or none is treated as a
                // certificate issue, just like a main signature.
                Statements.Add(new ValidationStatement(counterSignatureInfo.SignatureInformation.SigningCertificate?.SDNCommonName + LookupTable.GetCachedString843(), StatementType.WARNING));
                hasCertificateIssue = true;
                if (countedValid)
                {
                    ConditionallyValidSignatureCount++;
                    ValidSignatureCount--;
                    countedConditionally = true;
                }
            }

            // Same per-timestamp steps as for the main signature, but the checks use the counter
            // signature's own timestamps and verification list.
            foreach (ITimeStampInfo timeStampInfo2 in counterSignatureInfo.SignatureInformation.TimeStampInfos)
            {
                if (timeStampInfo2.TimestampType == TimestampType.ARCHIVE_TIMESTAMP)
                {
                    IsContainsArchiveTimeStamp = true;
                }

                // A mismatch is recorded before the chain-length check, so it is reported even
                // when the timestamp is skipped by the continue below.
                if (timeStampInfo2.SameDigest == ResultStatus.INVALID)
                {
                    Statements.Add(new ValidationStatement($"{counterSignatureInfo.SignatureInformation.SigningCertificate?.SDNCommonName}{LookupTable.GetCachedString836()}{timestampTypeNames[timeStampInfo2.TimestampType]}{LookupTable.GetCachedString844()}{timeStampInfo2.GenerationTime}{LookupTable.GetCachedString832()}", StatementType.DENIED));
                    hasTimestampDigestMismatch = true;
                    if (countedValid && !countedConditionally)
                    {
                        ConditionallyValidSignatureCount++;
                        ValidSignatureCount--;
                        countedConditionally = true;
                    }
                }

                bool counterTimestampChainHasInvalidCertificate = false;
                bool counterTimestampChainHasUndeterminedCertificate = false;
                // A short timestamp chain still moves a valid counter signature to conditional
                // before the lookup is skipped.
                if (timeStampInfo2.CertificateChain.Count <= 1)
                {
                    Statements.Add(new ValidationStatement(counterSignatureInfo.SignatureInformation.SigningCertificate?.SDNCommonName + LookupTable.GetCachedString836() + timestampTypeNames[timeStampInfo2.TimestampType] + LookupTable.GetCachedString837(), StatementType.WARNING));
                    hasTimestampCertificateIssue = true;
                    if (countedValid && !countedConditionally)
                    {
                        ConditionallyValidSignatureCount++;
                        ValidSignatureCount--;
                        countedConditionally = true;
                    }

                    continue;
                }

                foreach (X509Certificate item4 in timeStampInfo2.CertificateChain)
                {
                    // As with the signing chain, a null verification list skips the lookup, so
                    // this timestamp gets no chain warning.
                    if (counterSignatureInfo.SignatureInformation.UsedCertsWithVerification == null)
                    {
                        break;
                    }

                    using IEnumerator<ICertificateVerification> enumerator2 = counterSignatureInfo.SignatureInformation.UsedCertsWithVerification.GetEnumerator();
                    while (enumerator2.MoveNext())
                    {
                        ICertificateVerification current3 = enumerator2.Current;
                        if (current3.Certificate.SerialNumber.Equals(item4.SerialNumber))
                        {
                            switch (current3.Summary.Status)
                            {
                                case ResultStatus.VALID:
                                case ResultStatus.CONDITIANALLY_VALID:
                                    break;
                                case ResultStatus.INVALID:
                                    counterTimestampChainHasInvalidCertificate = true;
                                    break;
                                case ResultStatus.UNDETERMINED:
                                    counterTimestampChainHasUndeterminedCertificate = true;
                                    break;
                            }

                            break;
                        }
                    }
                }

                // The shared timestamp-certificate flag is raised whether the problem is invalid
                // or undetermined, so either one ranks last in the final priority.
                if (counterTimestampChainHasInvalidCertificate)
                {
                    Statements.Add(new ValidationStatement(counterSignatureInfo.SignatureInformation.SigningCertificate?.SDNCommonName + LookupTable.GetCachedString836() + timestampTypeNames[timeStampInfo2.TimestampType] + LookupTable.GetCachedString834(), StatementType.WARNING));
                    hasTimestampCertificateIssue = true;
                    if (countedValid && !countedConditionally)
                    {
                        ConditionallyValidSignatureCount++;
                        ValidSignatureCount--;
                        countedConditionally = true;
                    }
                }
                else if (counterTimestampChainHasUndeterminedCertificate)
                {
                    Statements.Add(new ValidationStatement(counterSignatureInfo.SignatureInformation.SigningCertificate?.SDNCommonName + LookupTable.GetCachedString836() + timestampTypeNames[timeStampInfo2.TimestampType] + LookupTable.GetCachedString835(), StatementType.WARNING));
                    hasTimestampCertificateIssue = true;
                    if (countedValid && !countedConditionally)
                    {
                        ConditionallyValidSignatureCount++;
                        ValidSignatureCount--;
                        countedConditionally = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Handles SignatureInformation2 entries with the same status, chain and timestamp steps as the
    /// other overloads. There are no counter signatures and SignedContent is not set.
    /// SigningCertificate and UsedCertsWithVerification may be null here.
    /// </summary>
    private void EvaluateSignature(SignatureInformation2 detachedTest)
    {
        // Entries flagged as document timestamps return before counting. They affect no count,
        // flag, statement, time window or IsContainsArchiveTimeStamp.
        if (detachedTest.IsDocumentTimeStamp)
        {
            return;
        }

        SignatureCount++;
        // Throws through ThrowIfNullOrEmpty before SignatureVerification is used. SignatureCount
        // has already been increased by then, but the exception abandons the report.
        CymeLorArgumentNullException.ThrowIfNullOrEmpty(detachedTest.SignatureVerification, LookupTable.GetCachedString845(), LookupTable.GetCachedString846());
        if (detachedTest.SignatureVerification.IsIncludeSigningTime)
        {
            FirstSignatureTime = ((detachedTest.SignatureVerification.SigningTime < FirstSignatureTime)
                ? detachedTest.SignatureVerification.SigningTime
                : FirstSignatureTime);
            LastSignatureTime = ((detachedTest.SignatureVerification.SigningTime > LastSignatureTime)
                ? detachedTest.SignatureVerification.SigningTime
                : LastSignatureTime);
        }

        // Same bucket and move bookkeeping as in the SignatureInformation3 overload.
        bool countedValid = false;
        switch (detachedTest.SignatureVerification.SignatureVerificationResult.Status)
        {
            case ResultStatus.VALID:
                ValidSignatureCount++;
                countedValid = true;
                break;
            case ResultStatus.INVALID:
                InvalidSignatureCount++;
                Statements.Add(new ValidationStatement(detachedTest.SigningCertificate?.SDNCommonName + LookupTable.GetCachedString826(), StatementType.DENIED));
                hasInvalidSignature = true;
                break;
            case ResultStatus.CONDITIANALLY_VALID:
            case ResultStatus.UNDETERMINED:
                ConditionallyValidSignatureCount++;
                hasCertificateIssue = true;
                break;
        }

        bool countedConditionally = false;
        if (detachedTest.CertificateChain.Count > 1)
        {
            bool chainHasInvalidCertificate = false;
            bool chainHasUndeterminedCertificate = false;
            foreach (X509Certificate item in detachedTest.CertificateChain)
            {
                // A null verification list is accepted: the loop breaks at once and no chain flag
                // is set, so a chain longer than one adds no warning.
                if (detachedTest.UsedCertsWithVerification == null)
                {
                    break;
                }

                using IEnumerator<ICertificateVerification> enumerator2 = detachedTest.UsedCertsWithVerification.GetEnumerator();
                while (enumerator2.MoveNext())
                {
                    ICertificateVerification current2 = enumerator2.Current;
                    if (current2.Certificate.SerialNumber.Equals(item.SerialNumber))
                    {
                        switch (current2.Summary.Status)
                        {
                            case ResultStatus.VALID:
                            case ResultStatus.CONDITIANALLY_VALID:
                                break;
                            case ResultStatus.INVALID:
                                chainHasInvalidCertificate = true;
                                break;
                            case ResultStatus.UNDETERMINED:
                                chainHasUndeterminedCertificate = true;
                                break;
                        }

                        break;
                    }
                }
            }

            // Invalid outranks undetermined, and only a signature counted valid is moved to
            // conditional.
            if (chainHasInvalidCertificate)
            {
                Statements.Add(new ValidationStatement(detachedTest.SigningCertificate?.SDNCommonName + LookupTable.GetCachedString827(), StatementType.WARNING));
                hasCertificateIssue = true;
                if (countedValid)
                {
                    ConditionallyValidSignatureCount++;
                    ValidSignatureCount--;
                    countedConditionally = true;
                }
            }
            else if (chainHasUndeterminedCertificate)
            {
                Statements.Add(new ValidationStatement(detachedTest.SigningCertificate?.SDNCommonName + LookupTable.GetCachedString828(), StatementType.WARNING));
                hasCertificateIssue = true;
                if (countedValid)
                {
                    ConditionallyValidSignatureCount++;
                    ValidSignatureCount--;
                    countedConditionally = true;
                }
            }
        }
        else
        {
            // A chain of one certificate or none still gets a warning and the certificate-issue
            // flag, whether or not the verification list is present.
            Statements.Add(new ValidationStatement(detachedTest.SigningCertificate?.SDNCommonName + LookupTable.GetCachedString829(), StatementType.WARNING));
            hasCertificateIssue = true;
            if (countedValid)
            {
                ConditionallyValidSignatureCount++;
                ValidSignatureCount--;
                countedConditionally = true;
            }
        }

        // The timestamp loop works as in the other overloads. A short chain still moves a valid
        // signature to conditional and then continues to the next timestamp.
        foreach (ITimeStampInfo timeStampInfo in detachedTest.TimeStampInfos)
        {
            if (timeStampInfo.TimestampType == TimestampType.ARCHIVE_TIMESTAMP)
            {
                IsContainsArchiveTimeStamp = true;
            }

            if (timeStampInfo.SameDigest == ResultStatus.INVALID)
            {
                // With a null SigningCertificate, the interpolation writes the name as empty text.
                Statements.Add(new ValidationStatement($"{detachedTest.SigningCertificate?.SDNCommonName}{LookupTable.GetCachedString833()}{timestampTypeNames[timeStampInfo.TimestampType]}{LookupTable.GetCachedString831()}{timeStampInfo.GenerationTime}{LookupTable.GetCachedString832()}", StatementType.DENIED));
                hasTimestampDigestMismatch = true;
                if (countedValid && !countedConditionally)
                {
                    ConditionallyValidSignatureCount++;
                    ValidSignatureCount--;
                    countedConditionally = true;
                }
            }

            bool timestampChainHasInvalidCertificate = false;
            bool timestampChainHasUndeterminedCertificate = false;
            if (timeStampInfo.CertificateChain.Count <= 1)
            {
                Statements.Add(new ValidationStatement(detachedTest.SigningCertificate?.SDNCommonName + LookupTable.GetCachedString836() + timestampTypeNames[timeStampInfo.TimestampType] + LookupTable.GetCachedString837(), StatementType.WARNING));
                hasTimestampCertificateIssue = true;
                if (countedValid && !countedConditionally)
                {
                    ConditionallyValidSignatureCount++;
                    ValidSignatureCount--;
                    countedConditionally = true;
                }

                continue;
            }

            foreach (X509Certificate item2 in timeStampInfo.CertificateChain)
            {
                // A null verification list skips the lookup for this timestamp, so only the digest
                // and chain-length checks can flag it.
                if (detachedTest.UsedCertsWithVerification == null)
                {
                    break;
                }

                using IEnumerator<ICertificateVerification> enumerator2 = detachedTest.UsedCertsWithVerification.GetEnumerator();
                while (enumerator2.MoveNext())
                {
                    ICertificateVerification current2 = enumerator2.Current;
                    if (current2.Certificate.SerialNumber.Equals(item2.SerialNumber))
                    {
                        switch (current2.Summary.Status)
                        {
                            case ResultStatus.VALID:
                            case ResultStatus.CONDITIANALLY_VALID:
                                break;
                            case ResultStatus.INVALID:
                                timestampChainHasInvalidCertificate = true;
                                break;
                            case ResultStatus.UNDETERMINED:
                                timestampChainHasUndeterminedCertificate = true;
                                break;
                        }

                        break;
                    }
                }
            }

            // At most one timestamp chain warning is added per timestamp, and countedConditionally
            // limits the count move to once per signature.
            if (timestampChainHasInvalidCertificate)
            {
                Statements.Add(new ValidationStatement(detachedTest.SigningCertificate?.SDNCommonName + LookupTable.GetCachedString833() + timestampTypeNames[timeStampInfo.TimestampType] + LookupTable.GetCachedString834(), StatementType.WARNING));
                hasTimestampCertificateIssue = true;
                if (countedValid && !countedConditionally)
                {
                    ConditionallyValidSignatureCount++;
                    ValidSignatureCount--;
                    countedConditionally = true;
                }
            }
            else if (timestampChainHasUndeterminedCertificate)
            {
                Statements.Add(new ValidationStatement(detachedTest.SigningCertificate?.SDNCommonName + LookupTable.GetCachedString833() + timestampTypeNames[timeStampInfo.TimestampType] + LookupTable.GetCachedString835(), StatementType.WARNING));
                hasTimestampCertificateIssue = true;
                if (countedValid && !countedConditionally)
                {
                    ConditionallyValidSignatureCount++;
                    ValidSignatureCount--;
                    countedConditionally = true;
                }
            }
        }
    }

    /// <summary>
    /// Runs the same steps as the SignatureInformation3 overload for the main signature and its
    /// counter signatures, and again overwrites SignedContent with this entry's content.
    /// </summary>
    private void EvaluateSignature(SignatureInformation xadesTest)
    {
        SignatureCount++;
        SignedContent = xadesTest.SignedContent;
        if (xadesTest.SignatureVerification.IsIncludeSigningTime)
        {
            FirstSignatureTime = ((xadesTest.SignatureVerification.SigningTime < FirstSignatureTime)
                ? xadesTest.SignatureVerification.SigningTime
                : FirstSignatureTime);
            LastSignatureTime = ((xadesTest.SignatureVerification.SigningTime > LastSignatureTime)
                ? xadesTest.SignatureVerification.SigningTime
                : LastSignatureTime);
        }

        bool countedValid = false;
        switch (xadesTest.SignatureVerification.SignatureVerificationResult.Status)
        {
            case ResultStatus.VALID:
                ValidSignatureCount++;
                countedValid = true;
                break;
            case ResultStatus.INVALID:
                InvalidSignatureCount++;
                Statements.Add(new ValidationStatement(xadesTest.SigningCertificate.SDNCommonName + LookupTable.GetCachedString826(), StatementType.DENIED));
                hasInvalidSignature = true;
                break;
            case ResultStatus.CONDITIANALLY_VALID:
            case ResultStatus.UNDETERMINED:
                ConditionallyValidSignatureCount++;
                hasCertificateIssue = true;
                break;
        }

        bool countedConditionally = false;
        // A chain of one certificate or none goes to the warning in the else branch. Longer chains
        // are looked up certificate by certificate against UsedCertsWithVerification.
        if (xadesTest.CertificateChain.Count > 1)
        {
            bool chainHasInvalidCertificate = false;
            bool chainHasUndeterminedCertificate = false;
            foreach (X509Certificate item in xadesTest.CertificateChain)
            {
                using IEnumerator<ICertificateVerification> enumerator2 = xadesTest.UsedCertsWithVerification.GetEnumerator();
                while (enumerator2.MoveNext())
                {
                    ICertificateVerification current2 = enumerator2.Current;
                    if (current2.Certificate.SerialNumber.Equals(item.SerialNumber))
                    {
                        switch (current2.Summary.Status)
                        {
                            case ResultStatus.VALID:
                            case ResultStatus.CONDITIANALLY_VALID:
                                break;
                            case ResultStatus.INVALID:
                                chainHasInvalidCertificate = true;
                                break;
                            case ResultStatus.UNDETERMINED:
                                chainHasUndeterminedCertificate = true;
                                break;
                        }

                        // This ends the search for the current chain certificate only. The first
                        // matching serial decides its result.
                        break;
                    }
                }
            }

            if (chainHasInvalidCertificate)
            {
                Statements.Add(new ValidationStatement(xadesTest.SigningCertificate.SDNCommonName + LookupTable.GetCachedString827(), StatementType.WARNING));
                hasCertificateIssue = true;
                if (countedValid)
                {
                    ConditionallyValidSignatureCount++;
                    ValidSignatureCount--;
                    countedConditionally = true;
                }
            }
            else if (chainHasUndeterminedCertificate)
            {
                Statements.Add(new ValidationStatement(xadesTest.SigningCertificate.SDNCommonName + LookupTable.GetCachedString828(), StatementType.WARNING));
                hasCertificateIssue = true;
                if (countedValid)
                {
                    ConditionallyValidSignatureCount++;
                    ValidSignatureCount--;
                    countedConditionally = true;
                }
            }
        }
        else
        {
            Statements.Add(new ValidationStatement(xadesTest.SigningCertificate.SDNCommonName + LookupTable.GetCachedString829(), StatementType.WARNING));
            hasCertificateIssue = true;
            if (countedValid)
            {
                ConditionallyValidSignatureCount++;
                ValidSignatureCount--;
                countedConditionally = true;
            }
        }

        // Each timestamp records the archive flag, then checks its digest, then its chain. The
        // count moves at most once per signature.
        foreach (ITimeStampInfo timeStampInfo in xadesTest.TimeStampInfos)
        {
            if (timeStampInfo.TimestampType == TimestampType.ARCHIVE_TIMESTAMP)
            {
                IsContainsArchiveTimeStamp = true;
            }

            if (timeStampInfo.SameDigest == ResultStatus.INVALID)
            {
                Statements.Add(new ValidationStatement($"{xadesTest.SigningCertificate.SDNCommonName}{LookupTable.GetCachedString830()}{timestampTypeNames[timeStampInfo.TimestampType]}{LookupTable.GetCachedString831()}{timeStampInfo.GenerationTime}{LookupTable.GetCachedString832()}", StatementType.DENIED));
                hasTimestampDigestMismatch = true;
                if (countedValid && !countedConditionally)
                {
                    ConditionallyValidSignatureCount++;
                    ValidSignatureCount--;
                    countedConditionally = true;
                }
            }

            bool timestampChainHasInvalidCertificate = false;
            bool timestampChainHasUndeterminedCertificate = false;
            // A timestamp chain of one certificate or none gets a warning and skips the lookup
            // below.
            if (timeStampInfo.CertificateChain.Count <= 1)
            {
                Statements.Add(new ValidationStatement(xadesTest.SigningCertificate.SDNCommonName + LookupTable.GetCachedString836() + timestampTypeNames[timeStampInfo.TimestampType] + LookupTable.GetCachedString837(), StatementType.WARNING));
                hasTimestampCertificateIssue = true;
                if (countedValid && !countedConditionally)
                {
                    ConditionallyValidSignatureCount++;
                    ValidSignatureCount--;
                    countedConditionally = true;
                }

                continue;
            }

            foreach (X509Certificate item2 in timeStampInfo.CertificateChain)
            {
                using IEnumerator<ICertificateVerification> enumerator2 = xadesTest.UsedCertsWithVerification.GetEnumerator();
                while (enumerator2.MoveNext())
                {
                    ICertificateVerification current2 = enumerator2.Current;
                    if (current2.Certificate.SerialNumber.Equals(item2.SerialNumber))
                    {
                        switch (current2.Summary.Status)
                        {
                            case ResultStatus.VALID:
                            case ResultStatus.CONDITIANALLY_VALID:
                                break;
                            case ResultStatus.INVALID:
                                timestampChainHasInvalidCertificate = true;
                                break;
                            case ResultStatus.UNDETERMINED:
                                timestampChainHasUndeterminedCertificate = true;
                                break;
                        }

                        break;
                    }
                }
            }

            // Invalid outranks undetermined, so at most one chain warning is added per timestamp.
            if (timestampChainHasInvalidCertificate)
            {
                Statements.Add(new ValidationStatement(xadesTest.SigningCertificate.SDNCommonName + LookupTable.GetCachedString833() + timestampTypeNames[timeStampInfo.TimestampType] + LookupTable.GetCachedString834(), StatementType.WARNING));
                hasTimestampCertificateIssue = true;
                if (countedValid && !countedConditionally)
                {
                    ConditionallyValidSignatureCount++;
                    ValidSignatureCount--;
                    countedConditionally = true;
                }
            }
            else if (timestampChainHasUndeterminedCertificate)
            {
                Statements.Add(new ValidationStatement(xadesTest.SigningCertificate.SDNCommonName + LookupTable.GetCachedString833() + timestampTypeNames[timeStampInfo.TimestampType] + LookupTable.GetCachedString835(), StatementType.WARNING));
                hasTimestampCertificateIssue = true;
                if (countedValid && !countedConditionally)
                {
                    ConditionallyValidSignatureCount++;
                    ValidSignatureCount--;
                    countedConditionally = true;
                }
            }
        }

        // Counter signatures add to the same counts, time window and flags as the main signature.
        foreach (ICounterSignatureInfo counterSignatureInfo in xadesTest.CounterSignatureInfos)
        {
            // Counted before the null check below. An entry that throws has already been counted,
            // but the exception abandons the report anyway.
            SignatureCount++;
            ISignatureVerification signatureVerification = counterSignatureInfo.SignatureInformation.SignatureVerification;
            if (signatureVerification != null && signatureVerification.IsIncludeSigningTime)
            {
                FirstSignatureTime = ((counterSignatureInfo.SignatureInformation.SignatureVerification.SigningTime < FirstSignatureTime)
                    ? counterSignatureInfo.SignatureInformation.SignatureVerification.SigningTime
                    : FirstSignatureTime);
                LastSignatureTime = ((counterSignatureInfo.SignatureInformation.SignatureVerification.SigningTime > LastSignatureTime)
                    ? counterSignatureInfo.SignatureInformation.SignatureVerification.SigningTime
                    : LastSignatureTime);
            }

            signatureVerification = counterSignatureInfo.SignatureInformation.SignatureVerification;
            // A counter signature without verification data throws here, so every step after this
            // point has verification data to work with.
            if (signatureVerification != null)
            {
                if (signatureVerification.IsIncludeSigningTime)
                {
                    FirstSignatureTime = ((counterSignatureInfo.SignatureInformation.SignatureVerification.SigningTime < FirstSignatureTime)
                        ? counterSignatureInfo.SignatureInformation.SignatureVerification.SigningTime
                        : FirstSignatureTime);
                    LastSignatureTime = ((counterSignatureInfo.SignatureInformation.SignatureVerification.SigningTime > LastSignatureTime)
                        ? counterSignatureInfo.SignatureInformation.SignatureVerification.SigningTime
                        : LastSignatureTime);
                }
            }
            else
            {
                throw new CymeLorException(LookupTable.GetCachedString847(), LookupTable.GetCachedString839(), CymeLorErrorCodes.UYGULAMA_IC_HATA, null);
            }

            // Reset for each counter signature so that problems on one counter signature never
            // move another.
            countedValid = false;
            if (counterSignatureInfo.SignatureInformation.SignatureVerification != null)
            {
                // Puts the counter signature into a bucket by its own status, exactly as for main
                // signatures, and raises the matching flag.
                switch (counterSignatureInfo.SignatureInformation.SignatureVerification.SignatureVerificationResult.Status)
                {
                    case ResultStatus.VALID:
                        ValidSignatureCount++;
                        countedValid = true;
                        break;
                    case ResultStatus.INVALID:
                        InvalidSignatureCount++;
                        Statements.Add(new ValidationStatement(counterSignatureInfo.SignatureInformation.SigningCertificate?.SDNCommonName + LookupTable.GetCachedString840(), StatementType.DENIED));
                        hasInvalidSignature = true;
                        break;
                    case ResultStatus.CONDITIANALLY_VALID:
                    case ResultStatus.UNDETERMINED:
                        ConditionallyValidSignatureCount++;
                        hasCertificateIssue = true;
                        break;
                }
            }
            countedConditionally = false;
            // Chain handling for the counter signature: a chain of one certificate or none warns
            // directly, and a longer chain is looked up.
            if (counterSignatureInfo.SignatureInformation.CertificateChain.Count > 1)
            {
                bool counterChainHasInvalidCertificate = false;
                bool counterChainHasUndeterminedCertificate = false;
                foreach (X509Certificate item3 in counterSignatureInfo.SignatureInformation.CertificateChain)
                {
                    // A null verification list ends the lookup at once, so no chain flag or chain
                    // warning is added.
                    if (counterSignatureInfo.SignatureInformation.UsedCertsWithVerification == null)
                    {
                        break;
                    }

                    using IEnumerator<ICertificateVerification> enumerator2 = counterSignatureInfo.SignatureInformation.UsedCertsWithVerification.GetEnumerator();
                    while (enumerator2.MoveNext())
                    {
                        ICertificateVerification current3 = enumerator2.Current;
                        if (current3.Certificate.SerialNumber.Equals(item3.SerialNumber))
                        {
                            switch (current3.Summary.Status)
                            {
                                case ResultStatus.VALID:
                                case ResultStatus.CONDITIANALLY_VALID:
                                    break;
                                case ResultStatus.INVALID:
                                    counterChainHasInvalidCertificate = true;
                                    break;
                                case ResultStatus.UNDETERMINED:
                                    counterChainHasUndeterminedCertificate = true;
                                    break;
                            }

                            break;
                        }
                    }
                }

                // An invalid certificate outranks an undetermined one, and a counter signature
                // counted valid moves to conditional.
                if (counterChainHasInvalidCertificate)
                {
                    Statements.Add(new ValidationStatement(counterSignatureInfo.SignatureInformation.SigningCertificate?.SDNCommonName + LookupTable.GetCachedString841(), StatementType.WARNING));
                    hasCertificateIssue = true;
                    if (countedValid)
                    {
                        ConditionallyValidSignatureCount++;
                        ValidSignatureCount--;
                        countedConditionally = true;
                    }
                }
                else if (counterChainHasUndeterminedCertificate)
                {
                    Statements.Add(new ValidationStatement(counterSignatureInfo.SignatureInformation.SigningCertificate?.SDNCommonName + LookupTable.GetCachedString842(), StatementType.WARNING));
                    hasCertificateIssue = true;
                    if (countedValid)
                    {
                        ConditionallyValidSignatureCount++;
                        ValidSignatureCount--;
                        countedConditionally = true;
                    }
                }
            }
            else
            {
                Statements.Add(new ValidationStatement(counterSignatureInfo.SignatureInformation.SigningCertificate?.SDNCommonName + LookupTable.GetCachedString843(), StatementType.WARNING));
                hasCertificateIssue = true;
                if (countedValid)
                {
                    ConditionallyValidSignatureCount++;
                    ValidSignatureCount--;
                    countedConditionally = true;
                }
            }

            // Timestamps on the counter signature follow the same steps and feed the same shared
            // flags.
            foreach (ITimeStampInfo timeStampInfo2 in counterSignatureInfo.SignatureInformation.TimeStampInfos)
            {
                if (timeStampInfo2.TimestampType == TimestampType.ARCHIVE_TIMESTAMP)
                {
                    IsContainsArchiveTimeStamp = true;
                }

                if (timeStampInfo2.SameDigest == ResultStatus.INVALID)
                {
                    Statements.Add(new ValidationStatement($"{counterSignatureInfo.SignatureInformation.SigningCertificate?.SDNCommonName}{LookupTable.GetCachedString836()}{timestampTypeNames[timeStampInfo2.TimestampType]}{LookupTable.GetCachedString844()}{timeStampInfo2.GenerationTime}{LookupTable.GetCachedString832()}", StatementType.DENIED));
                    hasTimestampDigestMismatch = true;
                    if (countedValid && !countedConditionally)
                    {
                        ConditionallyValidSignatureCount++;
                        ValidSignatureCount--;
                        countedConditionally = true;
                    }
                }

                bool counterTimestampChainHasInvalidCertificate = false;
                bool counterTimestampChainHasUndeterminedCertificate = false;
                // A short timestamp chain warns, moves a valid counter signature at most once, and
                // skips the lookup.
                if (timeStampInfo2.CertificateChain.Count <= 1)
                {
                    Statements.Add(new ValidationStatement(counterSignatureInfo.SignatureInformation.SigningCertificate?.SDNCommonName + LookupTable.GetCachedString836() + timestampTypeNames[timeStampInfo2.TimestampType] + LookupTable.GetCachedString837(), StatementType.WARNING));
                    hasTimestampCertificateIssue = true;
                    if (countedValid && !countedConditionally)
                    {
                        ConditionallyValidSignatureCount++;
                        ValidSignatureCount--;
                        countedConditionally = true;
                    }

                    continue;
                }

                // Certificates are looked up in the counter signature's own verification list, and
                // a null list skips the lookup.
                foreach (X509Certificate item4 in timeStampInfo2.CertificateChain)
                {
                    if (counterSignatureInfo.SignatureInformation.UsedCertsWithVerification == null)
                    {
                        break;
                    }

                    using IEnumerator<ICertificateVerification> enumerator2 = counterSignatureInfo.SignatureInformation.UsedCertsWithVerification.GetEnumerator();
                    while (enumerator2.MoveNext())
                    {
                        ICertificateVerification current3 = enumerator2.Current;
                        if (current3.Certificate.SerialNumber.Equals(item4.SerialNumber))
                        {
                            switch (current3.Summary.Status)
                            {
                                case ResultStatus.VALID:
                                case ResultStatus.CONDITIANALLY_VALID:
                                    break;
                                case ResultStatus.INVALID:
                                    counterTimestampChainHasInvalidCertificate = true;
                                    break;
                                case ResultStatus.UNDETERMINED:
                                    counterTimestampChainHasUndeterminedCertificate = true;
                                    break;
                            }

                            break;
                        }
                    }
                }

                // The last step for each timestamp. At most one chain warning is added, and
                // countedConditionally keeps the counter signature from being moved twice.
                if (counterTimestampChainHasInvalidCertificate)
                {
                    Statements.Add(new ValidationStatement(counterSignatureInfo.SignatureInformation.SigningCertificate?.SDNCommonName + LookupTable.GetCachedString836() + timestampTypeNames[timeStampInfo2.TimestampType] + LookupTable.GetCachedString834(), StatementType.WARNING));
                    hasTimestampCertificateIssue = true;
                    if (countedValid && !countedConditionally)
                    {
                        ConditionallyValidSignatureCount++;
                        ValidSignatureCount--;
                        countedConditionally = true;
                    }
                }
                else if (counterTimestampChainHasUndeterminedCertificate)
                {
                    Statements.Add(new ValidationStatement(counterSignatureInfo.SignatureInformation.SigningCertificate?.SDNCommonName + LookupTable.GetCachedString836() + timestampTypeNames[timeStampInfo2.TimestampType] + LookupTable.GetCachedString835(), StatementType.WARNING));
                    hasTimestampCertificateIssue = true;
                    if (countedValid && !countedConditionally)
                    {
                        ConditionallyValidSignatureCount++;
                        ValidSignatureCount--;
                        countedConditionally = true;
                    }
                }
            }
        }
    }
}
