/*
 * Validates every XAdES signature found in an XML document and builds one SignatureInformation per
 * signature. Validate parses the document into per-signature packages and passes each one to
 * ValidateSignature. ValidateSignature reuses or creates an ISigningContext, then checks
 * timestamps, the certificate chain, revocation references and archive timestamps against it.
 * Contexts created along the way are stored in a RevocationRecords list shared by all signatures
 * of one Validate call, so later signatures whose certificate and signing time match a stored
 * record reuse its chain instead of building a new one. Each check returns
 * SignatureValidationOutcome objects that the wrapper types combine into the final report.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using App.Localization;
using SignatureValidation;
using Signing;
using DorsaRio.Enums;
using Certificate = Org.BouncyCastle.X509.X509Certificate;
using OcspRecord = Org.BouncyCastle.Ocsp.BasicOcspResp;
using Config = DorsaRio.ValidationParameters;
using Document = DorsaRio.Interfaces.ICymeLorDocument;
using Logger = CymeLor.Globals.Logger;
using CymeLorArgumentNullException = CymeLor.Globals.CymeLorArgumentNullException;
using CymeLorErrorCodes = CymeLor.Globals.CymeLorErrorCodes;
using CymeLorException = CymeLor.Globals.CymeLorException;

namespace Validation;

internal partial class XadesValidator
{
    /// <summary>
    /// Factory for a fresh signing context, given the signing certificate, the time to validate at
    /// and the log writer. ValidateSignature calls it only when no existing or recorded context is
    /// available.
    /// </summary>
    private Func<Certificate, DateTime, ILogWriter, ISigningContext> _temporaryValidationContext;
    private const string ParNamespace = "http://uri.etsi.org/TrstSvc/eSigDir-1999-93-EC-TrustedList/SvcInfoExt/";
    private readonly IssuerNameFilter _primaryIssuerFilter;
    private readonly ExpectedNameFilter _firstNameFilter;
    private readonly ExpectedNameFilter _secondNameFilter;
    private readonly IssuerNameFilter _secondaryIssuerFilter;

    /// <summary>
    /// Produces a new log writer. Validate calls it once per signature, so each signature's
    /// certificate entries are read from its own writer.
    /// </summary>
    private Func<ILogWriter> _validationDataContextPreparation;

    /// <summary>
    /// The four name and issuer filters are built once here and reused for every signature this
    /// instance checks.
    /// </summary>
    public XadesValidator(Func<ILogWriter> validationDataContextPreparation,
        Func<Certificate, DateTime, ILogWriter, ISigningContext> temporaryValidationContext)
    {
        _temporaryValidationContext = temporaryValidationContext;
        _primaryIssuerFilter = new IssuerNameFilter(IssuerKind.Primary);
        _firstNameFilter = new ExpectedNameFilter(LookupTable.FirstExpectedName());
        _secondNameFilter = new ExpectedNameFilter(LookupTable.SecondExpectedName());
        _secondaryIssuerFilter = new IssuerNameFilter(IssuerKind.Secondary);
        _validationDataContextPreparation = validationDataContextPreparation;
    }

    /// <summary>
    /// Exposes the log-writer factory so it can be replaced after construction. A replacement takes
    /// effect on the next Validate call.
    /// </summary>
    public Func<ILogWriter> SignerFactory
    {
        get => _validationDataContextPreparation;
        set => _validationDataContextPreparation = value;
    }

    /// <summary>
    /// Every signature in one call is checked against the same validationTime captured here. The
    /// result's own timestamp is taken again after the loop. Signatures for which ValidateSignature
    /// returns null, such as those with no signing certificate, are left out of the result.
    /// </summary>
    public SignatureValidationResult Validate(Document document, Config validateParameters)
    {
        var packages = LoadSignatures(document);
        var validationTime = DateTime.Now;
        var signatures = new List<SignatureInformation>();
        var records = new RevocationRecords();

        foreach (var package in packages)
        {
            // A new writer is taken per package so that the entries read back later belong only to
            // this signature.
            var validationDataContext = SignerFactory();
            var localSignatureDetails = ValidateSignature(new XadesSignature(package), null,
                validationDataContext, records, validateParameters, validationTime);
            if (localSignatureDetails != null)
            {
                // Packaging is derived from the first reference of the signature's SignedInfo; see
                // GetSignaturePackaging.
                localSignatureDetails.SignaturePackaging = GetSignaturePackaging(package.GetSignedXml());
            }
            localSignatureDetails?.SetCertificateEntries(validationDataContext.ReadEntries());
            if (localSignatureDetails != null)
                signatures.Add(localSignatureDetails);
        }

        return new SignatureValidationResult(DateTime.Now, signatures);
    }

    /// <summary>
    /// Returns null only when the signature has no signing certificate. existedContext lets a
    /// caller force a context; otherwise one is looked up in records or created. rootSignature is
    /// passed down so that its revocation reference lists are merged into this signature's lists.
    /// </summary>
    protected internal SignatureInformation? ValidateSignature(IDocumentModel signature,
        ISigningContext? existedContext, ILogWriter logWriter, RevocationRecords records,
        Config validationParameters, DateTime validationTime, IDocumentModel? rootSignature = null)
    {
        // A null signature or document throws here, before any logging or record lookup.
        CymeLorArgumentNullException.ThrowIfNullOrEmpty(signature, LookupTable.ValidateSignatureSource(),
            LookupTable.SignatureParameterName());
        CymeLorArgumentNullException.ThrowIfNullOrEmpty(signature.Document, LookupTable.ValidateSignatureSource(),
            LookupTable.DocumentParameterName());

        if (signature.SigningCertificate == null)
        {
            Logger.Error(LookupTable.SigningCertificateSource(),
                new CymeLorException(LookupTable.MissingSigningCertificateMessage(),
                    LookupTable.SigningCertificateSource(), CymeLorErrorCodes.UYGULAMA_IC_HATA, null));
            return null;
        }

        // When CheckIntegrity is false, the integrity outcome is valid without calling Verify at
        // all.
        var originalContent = new SignatureVerificationInfo(
            new SignatureValidationOutcome(!validationParameters.CheckIntegrity ||
                                           signature.Verify(new ByteDocument(validationParameters.ExternalContent))),
            signature.SignatureAlgorithm, signature.GetSigningTime());

        // A record is reused when FindRecord matches the signing certificate and signing time.
        var context = existedContext ?? records.FindRecord(signature.SigningCertificate, signature.GetSigningTime());
        IList<VerificationResult> certificates = new List<VerificationResult>();
        TimestampVerification timestampVerification;

        // New context path: the chain is built from scratch and the context is stored for later
        // signatures.
        if (context == null)
        {
            // The context time is the generation time of the first signature timestamp; with no
            // timestamps it falls back to the current time.
            var signingTime = signature.Signatures()?.FirstOrDefault()?.GetTokenInfo().GenTime ??
                              DateTime.Now;
            context = _temporaryValidationContext(signature.SigningCertificate, signingTime, logWriter);
            // Timestamps are checked before BuildChain, so any validation-time change made by
            // ValidateWithContext is already applied when the chain is built.
            timestampVerification = ValidateWithContext(signature, context, validationParameters);
            // BuildChain fills the certificates list passed in, which CertPathAnalysis uses below.
            context.BuildChain(signature.SigningCertificate, context.SigningTime(),
                signature.CreateSignatureReader(), signature.CreateSignatureBuilder(),
                signature.CreateSignatureFormatter(), certificates, validationParameters);
            // Adding the context lets the next signatures in the same Validate call find it
            // through FindRecord.
            records.Records.Add(context);
        }
        else
        {
            timestampVerification = ValidateWithContext(signature, context, validationParameters);
            // Reused context path: the certificates come from the context's earlier chain build,
            // not from a new one.
            certificates = new List<VerificationResult>(context.Certificates());
        }

        var certificateSlots = CheckSigningCertificate(signature.SigningCertificate);
        var warningSlots = CheckWarnings(context);
        // A context with no summary gets an empty CertificateValidationRecord so the wrapper never
        // receives null.
        var summary = new SignatureInfoWrapper(context.Summary() ?? new CertificateValidationRecord());
        var pathAnalysis = new CertPathAnalysis(context, summary, certificates, validationParameters);
        var chainVerification = VerifyChain(signature, context, rootSignature);
        var validationResult = new ValidationResult(signature,
            VerifySignature(signature, context, new ByteDocument(validationParameters.ExternalContent), validationParameters),
            timestampVerification, chainVerification,
            VerifyArchiveTimestamps(signature, context, validationParameters));

        return new SignatureInformation(originalContent, pathAnalysis, validationResult, warningSlots, certificateSlots,
            context.Certificates().Select(certificate => new CertificateSource(certificate, context, validationParameters)),
            context, validationTime, this, signature.SignedContent);
    }

    /// <summary>
    /// Runs the signature-timestamp check and switches the context's validation time to now when
    /// the timestamps cannot be relied on. That happens when the summary is missing or not VALID,
    /// or when any timestamp's data or read-only attributes are not VALID. With no timestamps, the
    /// summary is INVALID (NoTimeStamp), so the time is switched too.
    /// </summary>
    private static TimestampVerification ValidateWithContext(IDocumentModel signature, ISigningContext context,
        Config validationParameters)
    {
        var verification = VerifySignatureTimestamps(signature, context, validationParameters);
        var summary = ((SlotHolderBase)verification).Slot;
        if (summary == null || summary.Status != ResultStatus.VALID ||
            !verification.Slot().All(timestamp =>
                timestamp.GetUnsignedAttributes()?.Status == ResultStatus.VALID &&
                timestamp.ReadOnlyAttributes.Status == ResultStatus.VALID))
        {
            context.SetValidationTime(DateTime.Now);
        }

        return verification;
    }

    /// <summary>
    /// Returns null when the signature has no children. Otherwise it returns one entry per
    /// counter-signature, each verified on its own against the external content.
    /// </summary>
    private static SignatureVerificationInfo[]? VerifyCounterSignatures(IDocumentModel signature,
        Document externalContent)
    {
        if (signature.Children() == null)
        {
            return null;
        }

        var counterSignatures = signature.Children();
        var results = new List<SignatureVerificationInfo>();
        results.AddRange(counterSignatures.Select(counterSignature => new SignatureVerificationInfo(
            new SignatureValidationOutcome(counterSignature.Verify(externalContent)),
            counterSignature.SignatureAlgorithm, counterSignature.GetSigningTime())));
        return results.ToArray();
    }

    /// <summary>
    /// Checks each timestamp against the given bytes. The data match is stored as unsigned
    /// attributes, and the certificate status as signed attributes through
    /// VerifyTimestampCertificates. A null timestamp list or null data yields an empty list rather
    /// than an error.
    /// </summary>
    private static List<SignatureInfo> VerifyTimestamps(IDocumentModel signature, ISigningContext context,
        IList<TimestampResponse>? timestamps, byte[]? data, Config validationConfig)
    {
        var results = new List<SignatureInfo>();
        if (timestamps == null || data == null)
        {
            return results;
        }

        foreach (var timestamp in timestamps)
        {
            var timeStampReport = new SignatureInfo(timestamp);
            // VALID only when the timestamp's imprint matches data; the certificate check below
            // does not change this outcome.
            timeStampReport.SetUnsignedAttributes(timestamp.MatchesData(data)
                ? new SignatureValidationOutcome(ResultStatus.VALID, ValidationStatement.TimestampDataIsValid)
                : new SignatureValidationOutcome(ResultStatus.INVALID, ValidationStatement.TimestampDataDoesNotMatch));
            VerifyTimestampCertificates(timestamp, timeStampReport, context, signature, validationConfig);
            results.Add(timeStampReport);
        }

        return results;
    }

    /// <summary>
    /// The summary depends only on whether a signing certificate is present; counter-signature and
    /// content-timestamp results are collected but not folded into it. Any exception produces an
    /// INVALID result with null signature, counter-signature and timestamp parts.
    /// </summary>
    private static SignatureVerification2 VerifySignature(IDocumentModel signature, ISigningContext context,
        Document externalContent, Config validationConfig)
    {
        CymeLorArgumentNullException.ThrowIfNullOrEmpty(signature, LookupTable.VerifySignatureSource(),
            LookupTable.SignatureParameterName());

        try
        {
            var signingCertificate = new SignatureValidationOutcome();
            if (signature.SigningCertificate != null)
            {
                signingCertificate.SetStatus(ResultStatus.VALID, null);
            }
            else
            {
                signingCertificate.SetStatus(ResultStatus.INVALID, ValidationStatement.NoSigningCertificate);
            }

            var counterSignatures = VerifyCounterSignatures(signature, externalContent);
            var summary = new SignatureValidationOutcome(signingCertificate.Status == ResultStatus.VALID);
            // Content timestamps are checked against the signed content bytes; when SignedContent
            // is null, VerifyTimestamps returns an empty list.
            var contentTimestamps = signature.CertificateItems();
            var timestamps = VerifyTimestamps(signature, context, contentTimestamps, signature.SignedContent?.Content,
                validationConfig);
            return new SignatureVerification2(summary, signature, signingCertificate, counterSignatures, timestamps);
        }
        catch
        {
            return new SignatureVerification2(
                new SignatureValidationOutcome(ResultStatus.INVALID, ValidationStatement.ExceptionWhileVerifying), null,
                new SignatureValidationOutcome(ResultStatus.INVALID, ValidationStatement.ExceptionWhileVerifying), null,
                null);
        }
    }

    /// <summary>
    /// Signature timestamps are matched against the signature's digest, and SummarizeTimestamps
    /// fills the fresh outcome passed to it.
    /// </summary>
    private static TimestampVerification VerifySignatureTimestamps(IDocumentModel signature, ISigningContext context,
        Config validationConfig)
    {
        CymeLorArgumentNullException.ThrowIfNullOrEmpty(signature, LookupTable.VerifyTimestampsSource(),
            LookupTable.SignatureParameterName());

        var timestamps = signature.Signatures();
        var timestampverification = VerifyTimestamps(signature, context, timestamps, signature.Digest(), validationConfig);
        return new TimestampVerification(SummarizeTimestamps(timestampverification, new SignatureValidationOutcome()),
            timestampverification);
    }

    /// <summary>
    /// Every certificate in the context, apart from the signing certificate itself and self-issued
    /// ones (subject equal to issuer), must appear in certificates. Returns false at the first one
    /// missing. A null list fails as soon as one such certificate exists, and a context with none
    /// returns true.
    /// </summary>
    private static bool CertificateValuesMatch(ISigningContext validationContext, IList<Certificate>? certificates,
        Certificate signingCertificate)
    {
        foreach (var certificate in validationContext.Certificates())
        {
            var certificateData = certificate.GetCertificateData();
            if (certificateData != null && !certificateData.Equals(signingCertificate) &&
                !certificateData.SubjectDN.Equals(certificateData.IssuerDN))
            {
                Logger.Info(LookupTable.CertificateLogPrefix() + certificate);
                var isGood = false;
                if (certificates != null)
                {
                    foreach (var candidate in certificates)
                    {
                        Logger.Info(LookupTable.CandidateLogPrefix() + candidate.IssuerDN?.ToString());
                        if (candidate.Equals(certificateData))
                        {
                            isGood = true;
                            break;
                        }
                    }
                }

                Logger.Info(LookupTable.CertificateResultLogPrefix() +
                            (isGood ? LookupTable.FoundText() : LookupTable.NotFoundText()));
                if (!isGood)
                {
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Every OCSP response held by the context must match some reference, either as an equal
    /// BasicOcspResp or through a SignatureDigestInfo match. Items of other types are skipped.
    /// Returns false at the first unmatched response, and true when the context holds no responses.
    /// </summary>
    private static bool OcspReferencesMatch<T>(ISigningContext validationContext, IList<T> references)
    {
        // These argument checks throw, and both callers run inside try blocks that turn the
        // exception into INVALID outcomes.
        CymeLorArgumentNullException.ThrowIfNullOrEmpty(validationContext, LookupTable.OcspReferencesSource(),
            LookupTable.ContextParameterName());
        CymeLorArgumentNullException.ThrowIfNullOrEmpty(references, LookupTable.OcspReferencesSource(),
            LookupTable.ReferencesParameterName());

        foreach (var check in validationContext.Conditions())
        {
            var response = check.GetResponse();
            Logger.Info(response.ResponderId.ToAsn1Object().ToAsn1Object().ToString() + LookupTable.OcspLogSuffix());
            var isGood = false;
            foreach (var reference in references)
            {
                object item = reference!;
                if (item is OcspRecord record && record.Equals(response))
                {
                    isGood = true;
                    break;
                }

                if (item is SignatureDigestInfo digest && digest.Matches(response))
                {
                    isGood = true;
                    break;
                }
            }

            Logger.Info(LookupTable.ReferenceResultLogPrefix() +
                        (isGood ? LookupTable.FoundText() : LookupTable.NotFoundText()));
            if (!isGood)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Same rule as OcspReferencesMatch for the CRLs held by the context: each one must equal an
    /// X509Crl reference or match a DigestInfo reference. A context with no CRLs returns true.
    /// </summary>
    private static bool CrlReferencesMatch<T>(ISigningContext validationContext, IList<T> references)
    {
        foreach (var entry in validationContext.Attributes())
        {
            var crl = entry.GetRevocationSource();
            Logger.Info(crl.GetIdentifier()?.ToString() + LookupTable.CrlLogSuffix());
            var isGood = false;
            foreach (var reference in references)
            {
                object item = reference!;
                if (item is X509Crl record && record.Equals(crl))
                {
                    isGood = true;
                    break;
                }

                if (item is DigestInfo digest && digest.Matches(crl))
                {
                    isGood = true;
                    break;
                }
            }

            Logger.Info(LookupTable.ReferenceResultLogPrefix() +
                        (isGood ? LookupTable.CrlFoundText() : LookupTable.CrlNotFoundText()));
            if (!isGood)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Builds the chain result from three checks: path (certificate values), revocation (OCSP and
    /// CRL values) and, through CheckRevocationReferences, the reference lists. Path and revocation
    /// start VALID and are only ever lowered. Any exception makes all five outcomes INVALID.
    /// </summary>
    private ChainVerification VerifyChain(IDocumentModel signature, ISigningContext temporaryValidationData,
        IDocumentModel? rootSignature = null)
    {
        try
        {
            var summary = new SignatureValidationOutcome();
            var path = new SignatureValidationOutcome();
            path.SetStatus(ResultStatus.VALID, null);
            var revocation = new SignatureValidationOutcome();
            revocation.SetStatus(ResultStatus.VALID, null);
            var certificateValues = signature.GetCertificateValues();
            if (!certificateValues.Any())
            {
                Logger.Info(LookupTable.MissingCertificateValuesMessage());
                path.SetStatus(ResultStatus.INVALID, ValidationStatement.NoCertificateValues);
            }
            else if (!CertificateValuesMatch(temporaryValidationData, certificateValues,
                         signature.SigningCertificate))
            {
                path.SetStatus(ResultStatus.INVALID, ValidationStatement.NoValuesToAllCertificatesNeeded);
            }

            Logger.Info(LookupTable.CertificateValuesLogPrefix() + path);
            var counter = 0;
            // counter adds up the OCSP and CRL values embedded in the signature. For example, 2
            // OCSP items and 0 CRL items give 2, so the NoRevocationData rule below does not
            // apply.
            var revocations = signature.Links();
            if (revocations != null)
            {
                counter += revocations.Count;
                if (!OcspReferencesMatch(temporaryValidationData, revocations))
                {
                    revocation.SetStatus(ResultStatus.INVALID,
                        ValidationStatement.NoReferenceToAllOCSPCertificatesNeeded);
                }
            }

            var crls = signature.ReferencedObjects();
            if (crls != null)
            {
                counter += crls.Count;
                // If both the OCSP and the CRL checks fail, the CRL statement set here replaces
                // the OCSP one.
                if (!CrlReferencesMatch(temporaryValidationData, crls))
                {
                    revocation.SetStatus(ResultStatus.INVALID,
                        ValidationStatement.NoReferenceToAllCRLCertificatesNeeded);
                }
            }

            if (counter == 0)
            {
                // Having no embedded revocation values at all overrides any earlier revocation
                // statement.
                revocation.SetStatus(ResultStatus.INVALID, ValidationStatement.NoRevocationData);
            }

            // The summary is VALID only when both the path and the revocation outcomes are VALID.
            // Its status picks which branch CheckRevocationReferences takes.
            summary.SetStatus(path.Status == ResultStatus.VALID && revocation.Status == ResultStatus.VALID
                ? ResultStatus.VALID
                : ResultStatus.INVALID, null);
            var (chained, trusted) =
                CheckRevocationReferences(signature, temporaryValidationData, summary.Status, rootSignature);
            return new ChainVerification(summary, path, revocation, chained, trusted);
        }
        catch (Exception)
        {
            return new ChainVerification(
                new SignatureValidationOutcome(ResultStatus.INVALID, ValidationStatement.ExceptionWhileVerifying),
                new SignatureValidationOutcome(ResultStatus.INVALID, ValidationStatement.ExceptionWhileVerifying),
                new SignatureValidationOutcome(ResultStatus.INVALID, ValidationStatement.ExceptionWhileVerifying),
                new SignatureValidationOutcome(ResultStatus.INVALID, ValidationStatement.ExceptionWhileVerifying),
                new SignatureValidationOutcome(ResultStatus.INVALID, ValidationStatement.ExceptionWhileVerifying));
        }
    }

    /// <summary>
    /// Returns the certificate-reference outcome and the revocation-reference outcome. When the
    /// chain result is VALID, every OCSP response and CRL in the context must be referenced.
    /// Otherwise only the existence of at least one reference is checked. Any exception after the
    /// argument check makes both outcomes INVALID.
    /// </summary>
    private (SignatureValidationOutcome references, SignatureValidationOutcome revocationReferences)
        CheckRevocationReferences(IDocumentModel signature, ISigningContext existedContext,
            ResultStatus signingCertificateChainResult, IDocumentModel? rootSignature = null)
    {
        CymeLorArgumentNullException.ThrowIfNullOrEmpty(signature, LookupTable.RevocationReferencesSource(),
            LookupTable.SignatureParameterName());

        try
        {
            var certificateRefs = signature.Annotations();
            var certs = new SignatureValidationOutcome();
            // No certificate references, or an empty list, is INVALID without calling
            // CertificateRefsMatch.
            if (certificateRefs == null || !certificateRefs.Any())
            {
                certs.SetStatus(ResultStatus.INVALID, ValidationStatement.NoCertificateRefs);
            }
            else if (CertificateRefsMatch(existedContext, certificateRefs, signature.Fields()))
            {
                certs.SetStatus(ResultStatus.VALID, null);
            }
            else
            {
                certs.SetStatus(ResultStatus.INVALID, ValidationStatement.NoReferenceToAllCertificatesNeeded);
            }

            Logger.Info(LookupTable.CertificateRefsLogPrefix() + certs);

            // For a counter-signature, the root signature's OCSP and CRL references are added to
            // its own, so references held only on the root still count.
            IList<SignatureDigestInfo> ocspRefPackages = rootSignature == null
                ? signature.Attachments()
                : signature.Attachments().Concat(rootSignature.Attachments()).ToList();
            IList<DigestInfo> crlRefPackages = rootSignature == null
                ? signature.AnnotationItems()
                : signature.AnnotationItems().Concat(rootSignature.AnnotationItems()).ToList();

            // The reference count is used only in the non-VALID branch. For example, 1 OCSP
            // reference and 0 CRL references give 1, which yields VALID with AtLeastOneRef.
            var verificationNumbers = 0;
            var verificationReferences =
                new SignatureValidationOutcome(ResultStatus.VALID, null);
            verificationNumbers += ocspRefPackages.Count;
            verificationNumbers += crlRefPackages.Count;
            if (signingCertificateChainResult == ResultStatus.VALID)
            {
                if (!OcspReferencesMatch(existedContext, ocspRefPackages))
                {
                    verificationReferences.SetStatus(ResultStatus.INVALID,
                        ValidationStatement.NoReferenceToAllOCSPCertificatesNeeded);
                }

                // When both lists fail to match, this CRL statement replaces the OCSP one.
                if (!CrlReferencesMatch(existedContext, crlRefPackages))
                {
                    verificationReferences.SetStatus(ResultStatus.INVALID,
                        ValidationStatement.NoReferenceToAllCRLCertificatesNeeded);
                }

                return (certs, verificationReferences);
            }

            var referencesSummary = new SignatureValidationOutcome();
            if (verificationNumbers == 0)
            {
                referencesSummary.SetStatus(ResultStatus.INVALID, ValidationStatement.NoRevocationDataRefs);
            }
            else
            {
                referencesSummary.SetStatus(ResultStatus.VALID, ValidationStatement.AtLeastOneRef);
            }

            return (certs, referencesSummary);
        }
        catch (Exception)
        {
            return (new SignatureValidationOutcome(ResultStatus.INVALID, ValidationStatement.ExceptionWhileVerifying),
                new SignatureValidationOutcome(ResultStatus.INVALID, ValidationStatement.ExceptionWhileVerifying));
        }
    }

    /// <summary>
    /// Matches archive timestamps against bytes recomputed from the signed data plus the external
    /// content, when configured. An IOException is logged and the summary is marked UNDETERMINED,
    /// leaving the timestamp list empty. Any other exception, including a failed cast to
    /// XadesSignature, returns INVALID with no timestamp list.
    /// </summary>
    private static ArchiveTimestampsVerification VerifyArchiveTimestamps(IDocumentModel signature,
        ISigningContext existedContext, Config validationConfig)
    {
        try
        {
            var summary = new SignatureValidationOutcome();
            IList<SignatureInfo> timestamps = new List<SignatureInfo>();
            try
            {
                var archiveTimestamps = signature.RevisionItems();
                timestamps = VerifyTimestamps(signature, existedContext, archiveTimestamps,
                    ((XadesSignature)signature).ComputeSignedDataBytes(0,
                        validationConfig.ExternalContent == null
                            ? null
                            : new ByteDocument(validationConfig.ExternalContent)),
                    validationConfig);
            }
            catch (IOException ex)
            {
                Logger.Error(LookupTable.ArchiveTimestampsSource(),
                    new CymeLorException(LookupTable.ArchiveTimestampsMessage(), ex.Message,
                        CymeLorErrorCodes.UYGULAMA_IC_HATA, ex, null));
                summary.SetStatus(ResultStatus.UNDETERMINED, ValidationStatement.ExceptionWhileVerifying);
            }

            return new ArchiveTimestampsVerification(SummarizeTimestamps(timestamps, summary), timestamps);
        }
        catch (Exception)
        {
            return new ArchiveTimestampsVerification(
                new SignatureValidationOutcome(ResultStatus.INVALID, ValidationStatement.ExceptionWhileVerifying), null);
        }
    }

    /// <summary>
    /// Maps the context's warning list to four outcomes, each valid when the list contains the
    /// matching key. A null list yields four default outcomes.
    /// </summary>
    private static ReadonlyCertificateSlots CheckWarnings(ISigningContext existedContext)
    {
        var summary = new SignatureValidationOutcome();
        var valueValidation = new SignatureValidationOutcome();
        var fedTree = new SignatureValidationOutcome();
        var fedTreeRoot = new SignatureValidationOutcome();

        var policies = existedContext.Warnings();
        if (policies == null)
            return new ReadonlyCertificateSlots(summary, valueValidation, fedTree, fedTreeRoot);
        summary = new SignatureValidationOutcome(policies.Contains(LookupTable.FirstWarningKey()));
        valueValidation = new SignatureValidationOutcome(policies.Contains(LookupTable.SecondWarningKey()));
        fedTree = new SignatureValidationOutcome(policies.Contains(LookupTable.ThirdWarningKey()));
        fedTreeRoot = new SignatureValidationOutcome(policies.Contains(LookupTable.FourthWarningKey()));
        return new ReadonlyCertificateSlots(summary, valueValidation, fedTree, fedTreeRoot);
    }

    /// <summary>
    /// Runs the two expected-name and two issuer filters on the signing certificate. A null
    /// certificate yields four null slots; in ValidateSignature the certificate is already non-null
    /// at this point.
    /// </summary>
    private CertificateSlots CheckSigningCertificate(Certificate? signingCertificate)
    {
        if (signingCertificate != null)
        {
            var first = new SignatureValidationOutcome(
                _firstNameFilter.Matches(new VerificationResult(signingCertificate)));
            var second = new SignatureValidationOutcome(
                _secondNameFilter.Matches(new VerificationResult(signingCertificate)));
            var third = new SignatureValidationOutcome(
                _primaryIssuerFilter.Matches(new VerificationResult(signingCertificate)));
            var fourth = new SignatureValidationOutcome(
                _secondaryIssuerFilter.Matches(new VerificationResult(signingCertificate)));
            return new CertificateSlots(first, second, third, fourth);
        }

        return new CertificateSlots(null, null, null, null);
    }

    /// <summary>
    /// Mutates and returns the outcome passed in, using only each timestamp's data-match status. It
    /// is INVALID when there are none. Otherwise it starts VALID, any UNDETERMINED lowers it, and
    /// the first INVALID sets INVALID and stops. For example, [VALID, UNDETERMINED] gives
    /// UNDETERMINED, while [UNDETERMINED, INVALID, VALID] gives INVALID.
    /// </summary>
    private static SignatureValidationOutcome SummarizeTimestamps(IList<SignatureInfo>? timestampverification,
        SignatureValidationOutcome generationTime)
    {
        if (timestampverification == null || !timestampverification.Any())
        {
            generationTime.SetStatus(ResultStatus.INVALID, ValidationStatement.NoTimeStamp);
        }
        else
        {
            generationTime.SetStatus(ResultStatus.VALID, null);
            foreach (var time in timestampverification)
            {
                if (time.GetUnsignedAttributes()?.Status == ResultStatus.UNDETERMINED)
                {
                    generationTime.SetStatus(ResultStatus.UNDETERMINED,
                        ValidationStatement.OneTimestampDigestUndetermined);
                }
                else if (time.GetUnsignedAttributes()?.Status == ResultStatus.INVALID)
                {
                    generationTime.SetStatus(ResultStatus.INVALID, ValidationStatement.TimestampDataDoesNotMatch);
                    break;
                }
            }
        }

        return generationTime;
    }

    /// <summary>
    /// Builds the timestamp signer's chain into timeStampReport.Attributes and rates it in the
    /// signed attributes. The first INVALID certificate sets INVALID and stops. UNDETERMINED lowers
    /// the status but keeps scanning. An empty chain, or an IOException, gives UNDETERMINED.
    /// </summary>
    private static void VerifyTimestampCertificates(TimestampResponse timestamp, SignatureInfo timeStampReport,
        ISigningContext validationContext, IDocumentModel signature, Config validationConfig)
    {
        try
        {
            validationContext.BuildChainForStatus(timestamp, signature.CreateSignatureReader(),
                signature.CreateSignatureBuilder(), signature.CreateSignatureFormatter(), timeStampReport.Attributes,
                validationConfig);
            var timestampCertificateVerification = new List<CertificateSource>();
            timestampCertificateVerification.AddRange(timeStampReport.Attributes.Select(certificate =>
                new CertificateSource(certificate, validationContext, validationConfig)));
            timeStampReport.SignedAttributes.SetStatus(ResultStatus.VALID, null);
            if (timestampCertificateVerification.Count != 0)
            {
                foreach (var certificateVerification in timestampCertificateVerification)
                {
                    if (certificateVerification.Summary.Status == ResultStatus.INVALID)
                    {
                        // The certificate's own statement is kept when it has one; otherwise
                        // CertificateIsNotValid is used.
                        timeStampReport.SignedAttributes.SetStatus(ResultStatus.INVALID,
                            certificateVerification.Summary.ValidationStatement ??
                            ValidationStatement.CertificateIsNotValid);
                        break;
                    }

                    if (certificateVerification.Summary.Status == ResultStatus.UNDETERMINED)
                    {
                        timeStampReport.SignedAttributes.SetStatus(ResultStatus.UNDETERMINED,
                            certificateVerification.Summary.ValidationStatement ??
                            ValidationStatement.NoRevocationData);
                    }
                }
            }
            else
            {
                timeStampReport.SignedAttributes.SetStatus(ResultStatus.UNDETERMINED,
                    ValidationStatement.NoRevocationData);
            }
        }
        catch (IOException)
        {
            timeStampReport.SignedAttributes.SetStatus(ResultStatus.UNDETERMINED,
                ValidationStatement.ExceptionWhileVerifying);
        }
    }

    /// <summary>
    /// Only the first SignedInfo reference decides, since every branch inside the loop returns. For
    /// example, a first reference URI of "#id" gives InternallyDetached, and "doc.xml" gives
    /// Detached. No SignedInfo or no references gives HashInternallyDetached.
    /// </summary>
    private static SignaturePackaging GetSignaturePackaging(Microsoft.Xades.XadesSignedXml signedXml)
    {
        System.Security.Cryptography.Xml.SignedXml baseXml = signedXml;
        if (baseXml.SignedInfo == null)
        {
            return SignaturePackaging.HashInternallyDetached;
        }

        foreach (System.Security.Cryptography.Xml.Reference reference in baseXml.SignedInfo.References)
        {
            // An empty URI points at the enclosing document. The presence of the packaging element
            // in the signature XML separates Enveloping from Enveloped.
            if (string.IsNullOrEmpty(reference.Uri))
            {
                return signedXml.GetXml().GetElementsByTagName(LookupTable.PackagingElementName()).Count > 0
                    ? SignaturePackaging.Enveloping
                    : SignaturePackaging.Enveloped;
            }

            return reference.Uri.StartsWith('#')
                ? SignaturePackaging.InternallyDetached
                : SignaturePackaging.Detached;
        }

        return SignaturePackaging.HashInternallyDetached;
    }

    /// <summary>
    /// Finds signature elements by name and namespace and skips those whose parent matches the
    /// lookup parent element and namespace. Each kept signature gets its own clone of the whole
    /// document, with whitespace preserved, and a XadesSignedXml loaded from the matched element.
    /// </summary>
    private static List<XadesDocument> LoadSignatures(Document document)
    {
        var xmlDocument = XmlDocumentLoader.Load(document.GetStream());
        var signatureNodes = xmlDocument.GetElementsByTagName(LookupTable.SignatureElementName(),
            LookupTable.SignatureNamespace());
        var packages = new List<XadesDocument>();
        foreach (XmlNode signatureNode in signatureNodes)
        {
            var parent = signatureNode.ParentNode;
            if (parent == null || parent.LocalName != LookupTable.ParentElementName() ||
                parent.NamespaceURI != LookupTable.ParentNamespace())
            {
                var package = new XadesDocument();
                package.SetXmlDocument((XmlDocument)xmlDocument.Clone());
                package.GetXmlDocument().PreserveWhitespace = true;
                package.SetSignedXml(new Microsoft.Xades.XadesSignedXml(package.GetXmlDocument()));
                package.GetSignedXml().LoadXml((XmlElement)signatureNode);
                packages.Add(package);
            }
        }

        return packages;
    }
}
