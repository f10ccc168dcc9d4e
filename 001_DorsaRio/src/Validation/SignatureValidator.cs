/*
 * Validates every signature in a PDF and returns one result per signature field.
 * ValidateSignatures first reads each field's PKCS#7 data into a SignatureInformation2, then makes
 * a second pass that parses it as CMS and checks it. Ordinary signatures get signing-certificate,
 * policy, timestamp-chain and DSS validation-data checks. Document timestamps get their own
 * revocation check, and a valid outcome is pushed onto the other signatures. Each validation
 * context built is stored in a RevocationRecords collection for lookup by later signatures, and
 * static helpers compare the DSS certificates, OCSP responses and CRLs against what a context
 * used.
 */
namespace Validation
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    using App.Localization;
    using App.TimeStamp.Settings;

    using ArchivalProfiles;


    using DevExpress.Pdf;
    using DevExpress.Pdf.Native.DocumentSigning;


    using SignatureValidation;

    using Signing;

    using CymeLor.Globals;

    using DorsaRio;
    using DorsaRio.Enums;
    using DorsaRio.Helpers;
    using DorsaRio.Interfaces;

    /// <summary>
    /// Docalarda imza toplulugunu dogrular.
    /// </summary>
    internal partial class SignatureValidator
    {
        /// <summary>
        /// Called once per signature. The entries the writer collects become that signature's
        /// ValidationPath.
        /// </summary>
        private Func<ILogWriter> _cvcFactory;

        /// <summary>
        /// Builds a validation context from a signing certificate, a validation time and a log
        /// writer. It is used for every signature that does not reuse a recorded context.
        /// </summary>
        private Func<CertificateRecord, DateTime, ILogWriter, ISigningContext>
            _documentValidationContainerFactory;

        private const string CAAtrUri = "https://uri.etsi.org/TrstSvc/eSigDir-1999-93-EC-TrustedList/SvcInfoExt/";

        /// <summary>
        /// These four filters are built once in the constructor and applied together in
        /// GetCertificateValidation. Two test the issuer type and two match an expected name.
        /// </summary>
        private readonly IssuerNameFilter _certificateValidatorCa;

        private readonly ExpectedNameFilter _certificateValidatorCAAttr;

        private readonly ExpectedNameFilter _certificateValidatorOCSPResponder;

        private readonly IssuerNameFilter _certificateStatusServiceValidator;

        /// <summary>
        /// Yapıcı. Gerekli CA ve AC sertifikalarını tesis eder.
        /// </summary>
        public SignatureValidator(
            Func<ILogWriter> cvcFactory,
            Func<CertificateRecord, DateTime, ILogWriter, ISigningContext> documentValidationContainerFactory)
        {
            this._cvcFactory = cvcFactory;
            this._documentValidationContainerFactory = documentValidationContainerFactory;
            this._certificateValidatorCa = new IssuerNameFilter(KEPCertificateType.CA);
            this._certificateValidatorCAAttr = new ExpectedNameFilter(LookupTable.AcIssuerName());
            this._certificateValidatorOCSPResponder = new ExpectedNameFilter(LookupTable.EndEntityIssuerName());
            this._certificateStatusServiceValidator = new IssuerNameFilter(KEPCertificateType.CertificateStatusService);
        }

        /// <summary>
        /// Works in two passes over the signature fields. The first collects raw data for each
        /// field; the second validates them. The split matters because a valid document timestamp
        /// is copied onto the non-timestamp results already in the list.
        /// </summary>
        public SignatureValidationResult2 ValidateSignatures(ICymeLorDocument document)
        {
            // Holds the contexts created during this call, so a later signature with the same
            // signing certificate and creation time can reuse one through FindRecord.
            var Result = new RevocationRecords();
            IEnumerator<ISigningContext> vicEnumerator = null;
            using (PdfDocumentSigner signer = new PdfDocumentSigner(document.GetContent()))
            {
                // The document security store dictionary is read once. It is then passed to each
                // signature model and to the DSS checks.
                PdfDictionaryPrimitive dss = signer.Document.Catalog.DSS;

                List<SignatureInformation2> signVerificationResults = new List<SignatureInformation2>();

                // Declared outside the loop so that afterwards it holds the last field's PKCS#7,
                // whose signer-info version is stamped on the overall result.
                PdfPkcs7Signature pkcs7 = null;
                foreach (PdfSignatureInfo signatureInfo in signer.GetSignatureInfo())
                {
                    // SigningTime is filled with the current time here. The time the signature
                    // itself claims goes into CreationTime below.
                    SignatureInformation2 signVerificationResult = new SignatureInformation2()
                    {
                        RawContent = signatureInfo.Contents,
                        SigningTime = DateTime.Now,
                        SignatureName = signatureInfo.FieldName
                    };

                    pkcs7 = signer.GetPdfPkcs7Signature(signatureInfo.FieldName);
                    CertificateRecord signerCertificate = new CertificateRecord(pkcs7.signCert.RawData);
                    // A signature with no signing time gets DateTime.MinValue as its creation
                    // time.
                    signVerificationResult.CreationTime = signatureInfo.SigningTime.HasValue ? signatureInfo.SigningTime.Value.LocalDateTime : DateTime.MinValue;
                    // Records only the cryptographic check of the PKCS#7. It later feeds the
                    // SignatureVerificationInfo outcome.
                    signVerificationResult.DocumentStatus = pkcs7.VerifySignature() ? ResultStatus.VALID : ResultStatus.INVALID;
                    // When the digest algorithm OID value is null, SHA-256 is assumed.
                    signVerificationResult.DigestAlgorithm = DigestAlgorithm.GetByOid(pkcs7.SignerInfo.DigestAlgorithm.Value ?? DigestAlgorithm.Sha256.OID);
                    signVerificationResult.SignerName = signerCertificate.GetNameInfo();

                    signVerificationResult.SigningCertificate = new X509Certificate(signerCertificate.GetEncoded());
                    signVerificationResult.IsDocumentTimeStamp = pkcs7.IsDocumentTimeStamp;

                    // Every certificate embedded in the PKCS#7 is copied into the result,
                    // re-encoded through CertificateRecord.
                    foreach (var item in pkcs7.certs)
                    {
                        signVerificationResult.Certificates.Add(new X509Certificate(new CertificateRecord(item.RawData).GetEncoded()));
                    }

                    signVerificationResult.FilterSubtype = LookupTable.PdfFilterSubtype();
                    signVerificationResult.Location = signatureInfo.Location;
                    signVerificationResult.Reason = signatureInfo.Reason;
                    signVerificationResult.ContactInfo = signatureInfo.ContactInfo;

                    PdfCertificationLevel certificationLevel = signatureInfo.CertificationLevel;
                    // Any certification level other than None marks a certifying signature.
                    // FormsFilling or AnnotationsAndFormsFilling allow form filling, and only
                    // AnnotationsAndFormsFilling also allows annotations.
                    signVerificationResult.IsCertification = certificationLevel != PdfCertificationLevel.None;
                    signVerificationResult.IsFieldsFillAllowed = certificationLevel is PdfCertificationLevel.FormsFilling or PdfCertificationLevel.AnnotationsAndFormsFilling;
                    signVerificationResult.IsAddingAnnotationsAllowed = certificationLevel == PdfCertificationLevel.AnnotationsAndFormsFilling;
                    signVerificationResult.FieldsLocks = new List<string>();
                    // The raw PKCS#7 bytes are kept only until the second pass parses them. They
                    // are set to null once validation of that signature is done.
                    signVerificationResult.SignatureBytes = pkcs7.contents;
                    signVerificationResults.Add(signVerificationResult);
                }

                foreach (var signVerificationResult in signVerificationResults)
                {
                    // Each signature gets its own log writer, so validation paths do not mix
                    // between fields.
                    ILogWriter logWriter = this._cvcFactory();
                    if (vicEnumerator != null)
                    {
                        vicEnumerator.MoveNext();
                    }

                    ISigningContext previousContext = vicEnumerator != null ? vicEnumerator.Current : null;
                    // Null signature bytes are parsed as an empty array.
                    CmsSignedData signedData = new CmsSignedData(signVerificationResult.SignatureBytes ?? Array.Empty<byte>());
                    // The CMS data is re-encoded and paired with the DSS dictionary, giving the
                    // signature model access to the document's validation data.
                    Signing2.PdfSignature signature = new Signing2.PdfSignature(signedData.GetEncoded(), dss);
                    SignatureVerificationInfo signatureVerification = new SignatureVerificationInfo(
                        new SignatureValidationOutcome(signVerificationResult.DocumentStatus == ResultStatus.VALID),
                        signature.GetFilter(),
                        signVerificationResult.CreationTime);
                    // Looks for a context already recorded for this signing certificate and
                    // creation time. Null means the signature is validated in a fresh context
                    // below.
                    ISigningContext validationContext = previousContext ?? Result.FindRecord(signature.FirstSignatureField, signVerificationResult.CreationTime);
                    IList<VerificationResult> usedCertificates = new List<VerificationResult>();
                    ValidationParameters optionalParameteres = new(null!, SignaturePolicyType.NO_POLICY, null, true);

                    // Validates the timestamp chains in the given context. If the chain slot is
                    // not VALID, or any timestamp's data check or read-only attributes are not
                    // VALID, the context's validation time is moved to now. For example, two
                    // timestamps where one data check is INVALID fail the All test and trigger the
                    // move.
                    TimestampsResult ValidateSignature(ISigningContext context)
                    {
                        TimestampsResult timestampsResult = GetCertificateChainValidation(signature, context, optionalParameteres);
                        if (timestampsResult.Slot.Status != ResultStatus.VALID
                            || !timestampsResult.TimestampVerifications.All(x => x.GetUnsignedAttributes().Status == ResultStatus.VALID && x.ReadOnlyAttributes.Status == ResultStatus.VALID))
                        {
                            context.SetValidationTime(DateTime.Now);
                        }

                        return timestampsResult;
                    }

                    SignatureInfoWrapper signatureInfoWrapper;
                    CertPathAnalysis certPathAnalysis;
                    CertificateSlots certificateSlots;
                    ReadonlyCertificateSlots certificateAttributes;

                    // Ordinary signatures take this branch. Document timestamps take the else
                    // branch.
                    if (signVerificationResult != null && !signVerificationResult.IsDocumentTimeStamp)
                    {
                        SignerValidationResult signingCertificateValidation = GetSigningCertificateValidation(signature);
                        PolicyValidationResult sigPolicyVerifications = GetSignaturePolicy(signature);

                        TimestampsResult certificateChainValidation;
                        ValidationLevelsResult validationDataVerification;

                        if (validationContext == null)
                        {
                            // A new context is anchored at the generation time of the first
                            // timestamp token when one exists, otherwise at the current time.
                            DateTime verificationTime = signature.Signatures().FirstOrDefault()?.GetTimeStampToken().TimeStampInfo.GenTime ?? DateTime.Now;
                            validationContext = this._documentValidationContainerFactory(signature.FirstSignatureField, verificationTime, logWriter);

                            // In this branch chain validation runs before BuildChain. The context
                            // is then added to Result so later signatures can find it.
                            certificateChainValidation = ValidateSignature(validationContext);
                            validationContext.BuildChain(signature.FirstSignatureField, validationContext.SigningTime(), signature.CreateUnsignedRange(), signature.CreateDictionaryReader(), signature.CreateDictionaryWriter(), usedCertificates, optionalParameteres);
                            Result.Records.Add(validationContext);
                        }
                        else
                        {
                            certificateChainValidation = ValidateSignature(validationContext);
                            // A reused context supplies the certificates it already used, instead
                            // of building the chain again.
                            usedCertificates = validationContext.Certificates().ToList();
                        }

                        // Slots, attribute checks and path analysis read state from the context,
                        // so they must come after the chain work above.
                        certificateSlots = this.GetCertificateValidation(signature.FirstSignatureField);
                        certificateAttributes = GetCertAuthAttrsVerification(validationContext);
                        signatureInfoWrapper = new SignatureInfoWrapper(validationContext.Summary() ?? new CertificateValidationRecord());
                        certPathAnalysis = new CertPathAnalysis(validationContext, signatureInfoWrapper, usedCertificates, optionalParameteres);
                        // Compares the document's DSS contents against what this context used.
                        validationDataVerification = GetValidationDataVerification(signature, validationContext, dss);
                        signVerificationResult.SignerInfo = new SignatureValidator3(signature, signingCertificateValidation, sigPolicyVerifications, certificateChainValidation, validationDataVerification);
                    }
                    else
                    {
                        // The timestamp's PKCS#7 is fetched again by field name, and a null result
                        // throws.
                        PdfPkcs7Signature timestampPkcs7 = signer.GetPdfPkcs7Signature(signVerificationResult.SignatureName);
                        CymeLorArgumentNullException.ThrowIfNullOrEmpty(timestampPkcs7, LookupTable.SignatureParameterName(), LookupTable.SignatureNullMessage());
                        // A document timestamp always gets a fresh context at its creation time,
                        // never a reused one.
                        validationContext = this._documentValidationContainerFactory(signature.FirstSignatureField, signVerificationResult.CreationTime, logWriter);
                        SignatureTimestampsResult sigBlokResult = GetCertificateRevocationValidation(signature, signVerificationResult, validationContext, optionalParameteres, timestampPkcs7);

                        // Only a VALID timestamp result is copied onto the non-timestamp
                        // signatures. Entries whose SignerInfo is still null are skipped by the
                        // null-conditional call.
                        if (sigBlokResult.Slot?.Status == ResultStatus.VALID)
                        {
                            foreach (var item in signVerificationResults.Where(x => !x.IsDocumentTimeStamp))
                            {
                                item.SignerInfo?.SetSignatureTimestamps(sigBlokResult);
                            }
                        }

                        signVerificationResult.SignerInfo = new SignatureValidator3(signature, sigBlokResult);
                        // Unlike the fresh-context branch above, BuildChain here runs after the
                        // timestamp's revocation result has been computed.
                        validationContext.BuildChain(signature.FirstSignatureField, validationContext.SigningTime(), signature.CreateUnsignedRange(), signature.CreateDictionaryReader(), signature.CreateDictionaryWriter(), usedCertificates, optionalParameteres);
                        Result.Records.Add(validationContext);
                        certificateSlots = this.GetCertificateValidation(signature.FirstSignatureField);
                        certificateAttributes = GetCertAuthAttrsVerification(validationContext);
                        signatureInfoWrapper = new SignatureInfoWrapper(validationContext.Summary() ?? new CertificateValidationRecord());
                        certPathAnalysis = new CertPathAnalysis(validationContext, signatureInfoWrapper, usedCertificates, optionalParameteres);
                    }

                    // Both branches end with the same assembly of results from the context and the
                    // log.
                    signVerificationResult.ValidationSummary = certificateSlots;
                    signVerificationResult.ValidationData = certificateAttributes;
                    signVerificationResult.CertPathRevocationAnalysis = certPathAnalysis;
                    // Select is deferred, so each CertificateSource is created only when the
                    // sequence is enumerated.
                    signVerificationResult.UsedCertsWithVerification = validationContext.Certificates().Select(x => new Signing.CertificateSource(x, validationContext, optionalParameteres));
                    signVerificationResult.SignatureDictionary = validationContext;
                    signVerificationResult.ValidationPath = logWriter.ReadEntries();
                    signVerificationResult.SignatureVerification = signatureVerification;
                    signVerificationResult.SignatureBytes = null;
                    // Called only after every other field has been set, so the conclusion sees the
                    // complete result.
                    signVerificationResult.ComputeFinalConclusion();
                    signVerificationResult.SignedContent = signature.Document;
                }

                SignatureValidationResult2 documentSignatureCollectionverificationResult = new SignatureValidationResult2(DateTime.Now, signVerificationResults);
                // pkcs7 stays null only when the document has no signature fields, in which case
                // no version is set.
                if (pkcs7 != null)
                {
                    documentSignatureCollectionverificationResult.SetVersion(pkcs7.SignerInfo.Version);
                }

                return documentSignatureCollectionverificationResult;
            }
        }

        /// <summary>
        /// The outcome is VALID exactly when the signature model has a signing certificate. Any
        /// exception yields INVALID with ExceptionWhileVerifying in both outcomes and a null
        /// signature.
        /// </summary>
        private static SignerValidationResult GetSigningCertificateValidation(IDocumentModel signature)
        {
            CymeLorArgumentNullException.ThrowIfNullOrEmpty(signature, LookupTable.SigningCertificateParameterName(), LookupTable.NullOrEmptyMessage());
            try
            {
                var scv = new SignatureValidationOutcome();
                if (signature.SigningCertificate is not null)
                {
                    scv.SetStatus(ResultStatus.VALID, null);
                }
                else
                {
                    scv.SetStatus(ResultStatus.INVALID, ValidationStatement.NoSigningCertificate);
                }
                return new SignerValidationResult(new SignatureValidationOutcome(scv.Status == ResultStatus.VALID), signature, scv, null);
            }
            catch (Exception)
            {
                return new SignerValidationResult(new SignatureValidationOutcome(ResultStatus.INVALID, ValidationStatement.ExceptionWhileVerifying), null, new SignatureValidationOutcome(ResultStatus.INVALID, ValidationStatement.ExceptionWhileVerifying), null);
            }
        }

        /// <summary>
        /// Reports the signature's policy profile, or None when it has no policy. The status is
        /// VALID unless reading the profile throws.
        /// </summary>
        private static PolicyValidationResult GetSignaturePolicy(IDocumentModel signature)
        {
            CymeLorArgumentNullException.ThrowIfNullOrEmpty(signature, LookupTable.PolicyParameterName(), LookupTable.NullOrEmptyMessage());
            try
            {
                return new PolicyValidationResult(new SignatureValidationOutcome(ResultStatus.VALID, ValidationStatement.LevelReachedInvalid), signature.SignaturePolicy?.Profile ?? SignaturePolicyProfile.None);
            }
            catch (Exception)
            {
                return new PolicyValidationResult(new SignatureValidationOutcome(ResultStatus.INVALID, ValidationStatement.LevelReachedInvalid), SignaturePolicyProfile.None);
            }
        }

        /// <summary>
        /// İmza Zaman Damgası ve ya sertifika katlaşmış zaman damgası dogrulamalarını gerçekleştirir.
        /// </summary>
        private static TimestampsResult GetCertificateChainValidation(IDocumentModel signature, ISigningContext context, ValidationParameters validationParameters)
        {
            CymeLorArgumentNullException.ThrowIfNullOrEmpty(signature, LookupTable.TimestampsParameterName(), LookupTable.NullOrEmptyMessage());
            // Each timestamp is checked against the signature's digest. The combined status comes
            // from IsTimeStampMatchesCertificateData applied to a fresh outcome.
            IList<TimestampResponse> timestamps = signature.Signatures();
            List<SignatureInfo> stampVerifications = GetTimestampsAndValidations(signature, context, timestamps, signature.Digest(), validationParameters);
            var tv = new SignatureValidationOutcome();
            return new TimestampsResult(IsTimeStampMatchesCertificateData(stampVerifications, tv), stampVerifications);
        }

        /// <summary>
        /// Certificate and revocation statuses start VALID and can only be downgraded. The overall
        /// result is VALID only when both remain VALID, and any exception makes all three outcomes
        /// INVALID.
        /// </summary>
        private static ValidationLevelsResult GetValidationDataVerification(IDocumentModel signature, ISigningContext context, PdfDictionaryPrimitive dss)
        {
            try
            {
                CymeLorArgumentNullException.ThrowIfNullOrEmpty(signature, LookupTable.ValidationDataParameterName(), LookupTable.NullOrEmptyMessage());
                var results = new SignatureValidationOutcome();
                var certificateValues = new SignatureValidationOutcome();
                var revocationValues = new SignatureValidationOutcome();
                certificateValues.SetStatus(ResultStatus.VALID, null);
                revocationValues.SetStatus(ResultStatus.VALID, null);

                IList<CertificateRecord> dssCertificates = GetDssCertificates(dss);
                // An empty DSS certificate list is INVALID whatever the context holds.
                if (!dssCertificates.Any())
                {
                    Logger.Info(LookupTable.NoCertificateValuesLog());
                    certificateValues.SetStatus(ResultStatus.INVALID, ValidationStatement.NoCertificateValues);
                }
                else if (signature.SigningCertificate is null || !ContainsAllCertificates(context, dssCertificates, signature.SigningCertificate))
                {
                    // Reached when the signing certificate is missing, or when some context
                    // certificate other than the signer's is absent from the DSS.
                    certificateValues.SetStatus(ResultStatus.INVALID, ValidationStatement.NoValuesToAllCertificatesNeeded);
                }

                Logger.Info(LookupTable.CertificateValuesStatusLog() + certificateValues?.ToString());

                // OCSP responses and CRLs are counted together. For example, 2 OCSP responses and
                // 0 CRLs give 2, so only the per-type checks decide; 0 of both gives
                // NoRevocationData.
                int revocationCount = 0;
                IList<BasicOcspResp> ocspResponses = GetDssOcspResponses(dss);
                if (ocspResponses != null)
                {
                    revocationCount += ocspResponses.Count;
                    // Every OCSP response the context used must be present in the DSS.
                    if (!ContainsAllOcspResponses(context, ocspResponses))
                    {
                        revocationValues.SetStatus(ResultStatus.INVALID, ValidationStatement.NoValuesToAllOCSPCertificatesNeeded);
                    }
                }

                IList<X509Crl> crls = GetDssCrls(dss);
                if (crls != null)
                {
                    revocationCount += crls.Count;
                    // Every CRL the context used must be present in the DSS.
                    if (!ContainsAllCrls(context, crls))
                    {
                        revocationValues.SetStatus(ResultStatus.INVALID, ValidationStatement.NoValuesToAllCRLCertificatesNeeded);
                    }
                }

                if (revocationCount == 0)
                {
                    revocationValues.SetStatus(ResultStatus.INVALID, ValidationStatement.NoRevocationData);
                }

                results.SetStatus(certificateValues.Status == ResultStatus.VALID && revocationValues.Status == ResultStatus.VALID ? ResultStatus.VALID : ResultStatus.INVALID, null);
                return new ValidationLevelsResult(results, certificateValues, revocationValues);
            }
            catch (Exception)
            {
                return new ValidationLevelsResult(
                    new SignatureValidationOutcome(ResultStatus.INVALID, ValidationStatement.ExceptionWhileVerifying),
                    new SignatureValidationOutcome(ResultStatus.INVALID, ValidationStatement.ExceptionWhileVerifying),
                    new SignatureValidationOutcome(ResultStatus.INVALID, ValidationStatement.ExceptionWhileVerifying));
            }
        }

        /// <summary>
        /// Mutates and returns the outcome passed in. A null or empty list gives INVALID with
        /// NoTimeStamp. Otherwise the status starts VALID: an UNDETERMINED data check sets
        /// UNDETERMINED and scanning continues, while an INVALID one sets INVALID and stops. For
        /// example, [VALID, UNDETERMINED, INVALID] ends INVALID and [UNDETERMINED, VALID] ends
        /// UNDETERMINED.
        /// </summary>
        private static SignatureValidationOutcome IsTimeStampMatchesCertificateData(IList<SignatureInfo> timestampVerifications, SignatureValidationOutcome results)
        {
            if (timestampVerifications == null || !timestampVerifications.Any())
            {
                results.SetStatus(ResultStatus.INVALID, ValidationStatement.NoTimeStamp);
            }
            else
            {
                results.SetStatus(ResultStatus.VALID, null);
                foreach (var verification in timestampVerifications)
                {
                    if (verification.GetUnsignedAttributes().Status == ResultStatus.UNDETERMINED)
                    {
                        results.SetStatus(ResultStatus.UNDETERMINED, ValidationStatement.OneTimestampDigestUndetermined);
                    }
                    else if (verification.GetUnsignedAttributes().Status == ResultStatus.INVALID)
                    {
                        results.SetStatus(ResultStatus.INVALID, ValidationStatement.TimestampDataDoesNotMatch);
                        break;
                    }
                }
            }

            return results;
        }

        /// <summary>
        /// Each of these three helpers wraps the DSS dictionary in an extractor and returns its
        /// list.
        /// </summary>
        private static IList<CertificateRecord> GetDssCertificates(PdfDictionaryPrimitive dss)
        {
            return new CertificateExtractor(dss).GetCertificates();
        }

        private static IList<X509Crl> GetDssCrls(PdfDictionaryPrimitive dss)
        {
            return new CrlExtractor(dss).GetSingleResponses();
        }

        private static IList<BasicOcspResp> GetDssOcspResponses(PdfDictionaryPrimitive dss)
        {
            return new OcspExtractor(dss).GetResponses();
        }

        /// <summary>
        /// For each timestamp, the data check compares its imprint with the signed hash, then its
        /// certificate chain is validated. A null list yields an empty result.
        /// </summary>
        private static List<SignatureInfo> GetTimestampsAndValidations(IDocumentModel signature, ISigningContext containerValidationContext, IList<TimestampResponse> commitmentTimestamps, byte[] signedHash, ValidationParameters validationParameters)
        {
            var timestampVerifications = new List<SignatureInfo>();
            if (commitmentTimestamps == null)
            {
                return timestampVerifications;
            }

            foreach (var commitmentTimestamp in commitmentTimestamps)
            {
                var timestampVerification = new SignatureInfo(commitmentTimestamp);

                timestampVerification.SetUnsignedAttributes(commitmentTimestamp.MatchesData(signedHash) ? new SignatureValidationOutcome(ResultStatus.VALID, null) : new SignatureValidationOutcome(ResultStatus.INVALID, ValidationStatement.TimestampDataDoesNotMatch));
                GetTimestampVerification(commitmentTimestamp, timestampVerification, containerValidationContext, signature, validationParameters);

                timestampVerifications.Add(timestampVerification);
            }

            return timestampVerifications;
        }

        /// <summary>
        /// Document-timestamp form: instead of matching a hash, each timestamp's data check is the
        /// PKCS#7 signature verification, repeated once per timestamp.
        /// </summary>
        private static List<SignatureInfo> GetTimestampsAndValidations(IDocumentModel signature, ISigningContext containerValidationContext, IList<TimestampResponse> commitmentTimestamps, PdfPkcs7Signature pkcs7, ValidationParameters validationParameters)
        {
            var timestampVerifications = new List<SignatureInfo>();
            if (commitmentTimestamps == null)
            {
                return timestampVerifications;
            }

            foreach (var commitmentTimestamp in commitmentTimestamps)
            {
                var timestampVerification = new SignatureInfo(commitmentTimestamp);

                timestampVerification.SetUnsignedAttributes(pkcs7.VerifySignature() ? new SignatureValidationOutcome(ResultStatus.VALID, null) : new SignatureValidationOutcome(ResultStatus.INVALID, ValidationStatement.TimestampDataDoesNotMatch));
                GetTimestampVerification(commitmentTimestamp, timestampVerification, containerValidationContext, signature, validationParameters);

                timestampVerifications.Add(timestampVerification);
            }

            return timestampVerifications;
        }

        private static void GetTimestampVerification(TimestampResponse commitmentTimestamp, SignatureInfo tcr,
            ISigningContext containerValidationContext, IDocumentModel signature, ValidationParameters validationParameters)
        {
            try
            {
                // tcr.Attributes is passed to BuildChainForStatus and then read back as the
                // certificates to judge.
                containerValidationContext.BuildChainForStatus(commitmentTimestamp, signature.CreateSignatureReader(),
                    signature.CreateSignatureBuilder(), signature.CreateSignatureFormatter(), tcr.Attributes, validationParameters);

                List<Signing.CertificateSource> backedCertificateVerifications =
                    new List<Signing.CertificateSource>();

                backedCertificateVerifications.AddRange(tcr.Attributes.Select(item =>
                    new Signing.CertificateSource(item, containerValidationContext, validationParameters)));

                // The status starts VALID, and no certificates gives UNDETERMINED. The first
                // INVALID certificate stops the scan with its own statement or
                // CertificateIsNotValid. UNDETERMINED keeps scanning, so a later INVALID still
                // wins.
                tcr.SignedAttributes.SetStatus(ResultStatus.VALID, null);

                if (backedCertificateVerifications.Count == 0)
                {
                    tcr.SignedAttributes.SetStatus(ResultStatus.UNDETERMINED, ValidationStatement.NoRevocationData);
                }
                else
                {
                    foreach (var backedVerification in backedCertificateVerifications)
                    {
                        if (backedVerification.Summary.Status == ResultStatus.INVALID)
                        {
                            tcr.SignedAttributes.SetStatus(ResultStatus.INVALID,
                                backedVerification.Summary.ValidationStatement ??
                                ValidationStatement.CertificateIsNotValid);
                            break;
                        }

                        if (backedVerification.Summary.Status == ResultStatus.UNDETERMINED)
                        {
                            tcr.SignedAttributes.SetStatus(ResultStatus.UNDETERMINED,
                                backedVerification.Summary.ValidationStatement ??
                                ValidationStatement.NoRevocationData);
                        }
                    }
                }
            }
            catch (IOException)
            {
                // Only IOException is caught here and mapped to UNDETERMINED. Other exceptions
                // reach the caller.
                tcr.SignedAttributes.SetStatus(ResultStatus.UNDETERMINED, ValidationStatement.ExceptionWhileVerifying);
            }
        }

        /// <summary>
        /// Returns true when every context certificate other than the signing certificate equals
        /// some DSS certificate. A context certificate with no data returns false at once, and an
        /// empty context returns true.
        /// </summary>
        private static bool ContainsAllCertificates(ISigningContext context, IList<CertificateRecord> dssCertificates, CertificateRecord signingCertificate)
        {
            foreach (VerificationResult certificate in context.Certificates())
            {
                if (certificate.GetCertificateData() is null)
                {
                    return false;
                }

                if (!certificate.GetCertificateData().Equals(signingCertificate))
                {
                    Logger.Info(LookupTable.CertificateMismatchLog() + certificate?.ToString());
                    bool found = false;
                    foreach (CertificateRecord candidate in dssCertificates)
                    {
                        Logger.Info(LookupTable.CandidateCertificateLog() + candidate.SubjectDN?.ToString());
                        if (candidate.Equals(certificate.GetCertificateData()))
                        {
                            found = true;
                            break;
                        }
                    }

                    Logger.Info(LookupTable.CertificateSearchResultLog() + (found ? LookupTable.FoundText() : LookupTable.NotFoundText()));
                    if (!found)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Throws on a null context or list. Each OCSP response the context used must match some
        /// item: by Equals when the item is a BasicOcspResp, or by Matches when it is a
        /// SignatureDigestInfo; other item types never match. The first unmatched response returns
        /// false.
        /// </summary>
        private static bool ContainsAllOcspResponses<T>(ISigningContext context, IList<T> responses)
        {
            CymeLorArgumentNullException.ThrowIfNullOrEmpty(context, LookupTable.ContextParameterName(), LookupTable.ContextNullMessage());
            CymeLorArgumentNullException.ThrowIfNullOrEmpty(responses, LookupTable.ContextParameterName(), LookupTable.ListNullMessage());
            foreach (RevocationCheck check in context.Conditions())
            {
                // The response is rebuilt from its encoding so it can be compared as a
                // BasicOcspResp.
                BasicOcspResp response = new BasicOcspResp(BasicOcspResponse.GetInstance(check.GetResponse().GetEncoded()));
                Logger.Info(LookupTable.OcspResponseLog() + response.ProducedAt.ToString());
                bool found = false;
                foreach (T item in responses)
                {
                    if (item is BasicOcspResp record)
                    {
                        if (record.Equals(response))
                        {
                            found = true;
                        }
                    }
                    else if (item is SignatureDigestInfo digestInfo && digestInfo.Matches(response))
                    {
                        found = true;
                    }

                    if (found)
                    {
                        break;
                    }
                }

                Console.WriteLine(LookupTable.OcspSearchDoneLog());
                Logger.Info(LookupTable.RevocationSearchResultLog() + (found ? LookupTable.FoundText() : LookupTable.NotFoundText()));
                if (!found)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Same search as for OCSP, over the CRLs the context used. A DSS item matches by Equals
        /// when it is an X509Crl, or by Matches when it is a DigestInfo; the first unmatched CRL
        /// returns false.
        /// </summary>
        private static bool ContainsAllCrls<T>(ISigningContext context, IList<T> crls)
        {
            foreach (StatusEntry entry in context.Attributes())
            {
                X509Crl crl = entry.GetRevocationSource();
                Logger.Info(crl.IssuerDN?.ToString() + LookupTable.CrlLog());
                bool found = false;
                foreach (T item in crls)
                {
                    if (item is X509Crl record)
                    {
                        if (record.Equals(crl))
                        {
                            found = true;
                        }
                    }
                    else if (item is DigestInfo digestInfo && digestInfo.Matches(crl))
                    {
                        found = true;
                    }

                    if (found)
                    {
                        break;
                    }
                }

                Logger.Info(LookupTable.RevocationSearchResultLog() + (found ? LookupTable.FoundText() : LookupTable.NotFoundText()));
                if (!found)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Gelen sertifikayı dogrular.
        /// </summary>
        private CertificateSlots GetCertificateValidation(CertificateRecord certificate)
        {
            // A null certificate gives four null slots.
            if (certificate is null)
            {
                return new CertificateSlots(null, null, null, null);
            }

            // Slot order: CA attribute-authority name, OCSP-responder name, CA issuer type,
            // status-service issuer type. Each filter gets its own VerificationResult wrapper.
            var certificateVerification = new SignatureValidationOutcome(this._certificateValidatorCAAttr.Matches(new VerificationResult(certificate)));
            var authCertVerification = new SignatureValidationOutcome(this._certificateValidatorOCSPResponder.Matches(new VerificationResult(certificate)));
            var certificateChainVerification = new SignatureValidationOutcome(this._certificateValidatorCa.Matches(new VerificationResult(certificate)));
            var ocspResponderCertVerification = new SignatureValidationOutcome(this._certificateStatusServiceValidator.Matches(new VerificationResult(certificate)));

            return new CertificateSlots(certificateVerification, authCertVerification, certificateChainVerification, ocspResponderCertVerification);
        }

        /// <summary>
        /// Sertifika OID degerlerini dogrular.
        /// </summary>
        private static ReadonlyCertificateSlots GetCertAuthAttrsVerification(ISigningContext context)
        {
            // The four outcomes start default-constructed and are returned unchanged when the
            // warnings list is null.
            var qCSt = new SignatureValidationOutcome();
            var pCAttr = new SignatureValidationOutcome();
            var oidSt = new SignatureValidationOutcome();
            var qCType = new SignatureValidationOutcome();

            IList<string> certAttrList = context.Warnings();
            if (certAttrList == null)
            {
                return new ReadonlyCertificateSlots(qCSt, pCAttr, oidSt, qCType);
            }

            // Each slot records whether its key is present in the context's Warnings list.
            qCSt = new SignatureValidationOutcome(certAttrList.Contains(LookupTable.QcStatementsKey()));
            pCAttr = new SignatureValidationOutcome(certAttrList.Contains(LookupTable.PolicyConstraintsKey()));
            oidSt = new SignatureValidationOutcome(certAttrList.Contains(LookupTable.OidStatementsKey()));
            qCType = new SignatureValidationOutcome(certAttrList.Contains(LookupTable.QcTypeKey()));
            return new ReadonlyCertificateSlots(qCSt, pCAttr, oidSt, qCType);
        }
    }
}
