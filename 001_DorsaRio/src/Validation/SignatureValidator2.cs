/*
 * Validates every signer in a CMS signed document and builds one result per signature from many
 * separate checks. ValidateDocument parses the document bytes into CmsSignedData, wraps each
 * signer, and passes each one to ValidateSignature together with one shared RevocationRecords
 * cache. ValidateSignature uses a supplied context, a cached context found by signing certificate
 * and signing time, or a new one from loadContext, which it then caches. It revalidates the
 * signature timestamps, which can reset the context's validation time, and then runs the
 * certificate, revocation, reference and timestamp checks and packs their outcomes into a
 * SignatureInformation3. Most check helpers catch exceptions and return INVALID outcomes marked
 * ExceptionWhileVerifying instead of throwing, and VerifySingTimeStamp builds each timestamp's own
 * certificate chain through the shared context.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using App.Localization;
using App.TimeStamp.Settings;
using Signing;
using Signing2;
using SignatureValidation;
using CymeLor.Globals;
using DorsaRio;
using DorsaRio.Enums;
using DorsaRio.Helpers;
using DorsaRio.Interfaces;

namespace Validation
{
    internal partial class SignatureValidator2
    {
        /// <summary>
        ///     Function to load the signing context
        /// </summary>
        private Func<CertificateRecord, DateTime, ILogWriter, ISigningContext> loadContext;
        /// <summary>
        ///     Trusted list service information extension URI
        /// </summary>
        private const string _tsURI = "http://uri.etsi.org/TrstSvc/eSigDir-1999-93-EC-TrustedList/SvcInfoExt/";
        /// <summary>
        ///     CA Issuer Certificate Store
        /// </summary>
        private readonly IssuerNameFilter _caIssuerCertStore;
        /// <summary>
        ///     Trusted CA Certificate Validator
        /// </summary>
        private readonly ExpectedNameFilter _caValidator;
        /// <summary>
        ///     Trusted Certification Service Certificate Validator
        /// </summary>
        private readonly ExpectedNameFilter _caCSrvValidator;
        /// <summary>
        ///     OCSP Certificate Store
        /// </summary>
        private readonly IssuerNameFilter _ocspCertStore;

        /// <summary>
        /// Stores the context loader and builds the four filters CertHandler uses: two match
        /// expected names taken from LookupTable, and two match issuer claims for CA issuers and
        /// OCSP signing. ValidateDocument calls contextProvider once per signature and reads that
        /// writer's entries back into that signature's result.
        /// </summary>
        public SignatureValidator2(IReportBuilder settings, Func<ILogWriter> contextProvider, Func<CertificateRecord, DateTime, ILogWriter, ISigningContext> loadContext)
        {
            // loadContext runs only when no context was passed in and none is cached in
            // RevocationRecords; it gets the signing certificate, a reference time and the
            // per-signature log writer.
            this.loadContext = loadContext;
            _caIssuerCertStore = new IssuerNameFilter(KnownClaims.CaIssuers);
            _caValidator = new ExpectedNameFilter(LookupTable.TrustedCaName());
            _caCSrvValidator = new ExpectedNameFilter(LookupTable.TrustedServiceName());
            _ocspCertStore = new IssuerNameFilter(KnownClaims.OcspSigning);
            ContextProvider = contextProvider;
            Settings = settings;
        }

        /// <summary>
        ///     Function to get the log writer used per signature
        /// </summary>
        public Func<ILogWriter> ContextProvider { get; set; }

        public IReportBuilder Settings { get; private set; }

        /// <summary>
        /// Throws through ThrowIfNullOrEmpty when the document is missing; LoadDocument can also
        /// throw ArgumentException or IOException. A signer without a signing certificate comes
        /// back null and is left out, so the list can be shorter than the signer count or empty.
        /// </summary>
        public SignatureValidationResult3 ValidateDocument(ICymeLorDocument signedDocument, ValidationParameters validationParameters)
        {
            CymeLorArgumentNullException
                .ThrowIfNullOrEmpty(signedDocument, LookupTable.SignedDocumentMissing(), LookupTable.SignedDocumentIsNull());
            var Cs = LoadDocument(signedDocument);
            // Taken once before the loop, so every signature result shares the same start time,
            // while the returned result gets a second DateTime.Now taken after all signatures are
            // done.
            var start = DateTime.Now;
            var signatures = new List<SignatureInformation3>();
            // Shared by all signers of the document: each context built for one signature is added
            // to rb.Records, and FindRecord can return it for a later signature, which then skips
            // chain building.
            var rb = new RevocationRecords();
            foreach (var signature in GetSignatures(Cs))
            {
                // A new log writer per signature keeps the timestamp entries read back below
                // limited to that signature's validation.
                var valProvider = ContextProvider();
                // Top-level signatures pass no existing context and no root signature, so the
                // context comes from the cache or from loadContext, and the revocation references
                // of no other signature are merged in.
                SignatureInformation3 signatureValidationResult = ValidateSignature(signature, null, valProvider, rb, validationParameters, start, null);
                // Labels the packaging from the container alone: a CmsSignedData without
                // SignedContent is marked Enveloping, and one with content is marked Enveloped.
                if (signatureValidationResult != null)
                    signatureValidationResult.SignaturePackaging = Cs.SignedContent == null ? SignaturePackaging.Enveloping : SignaturePackaging.Enveloped;
                // Attaches the entries the per-signature log writer collected during
                // ValidateSignature, so this must run after validation has finished.
                signatureValidationResult?.SetTimeStampTokens(valProvider.ReadEntries());
                if (signatureValidationResult != null) signatures.Add(signatureValidationResult);
            }
            return new SignatureValidationResult3(DateTime.Now, signatures);
        }
        /// <summary>
        ///     Verify a single signature
        /// </summary>
        protected internal SignatureInformation3 ValidateSignature(IDocumentModel Signature, ISigningContext existedContext, ILogWriter valProvider, RevocationRecords rb,
            ValidationParameters validationParameters, DateTime start, IDocumentModel rootSignature = null)
        {
            // A missing signature or identifier throws. A missing signing certificate does not
            // throw: it is logged and null is returned, and ValidateDocument then skips that
            // signature.
            CymeLorArgumentNullException.ThrowIfNullOrEmpty(Signature, LookupTable.SignatureIsNull(),
                LookupTable.CheckArgumentNull());
            CymeLorArgumentNullException.ThrowIfNullOrEmpty(Signature.Identifier(), LookupTable.SignatureIsNull(),
                LookupTable.SignatureIdIsNull());
            if (Signature.SigningCertificate == null)
            {
                Logger.Error(LookupTable.SignaturesNotFound(),
                    new CymeLorException(LookupTable.NoSignatureCheckYourData(), LookupTable.SignaturesNotFound(), CymeLorErrorCodes.UYGULAMA_IC_HATA));
                return null;
            }
            // With CheckIntegrity off, the reference outcome is built from true without verifying
            // anything. With it on, Signature.Verify runs over ExternalContent wrapped in a
            // ByteDocument.
            var sigReference = new SignatureVerificationInfo(new SignatureValidationOutcome(!validationParameters.CheckIntegrity ||
                                         Signature.Verify(new ByteDocument(validationParameters.ExternalContent))), Signature.Identifier(), Signature.GetSigningTime());
            // A context passed in by the caller wins. Otherwise the shared cache is searched with
            // the signing certificate and the signing time.
            ISigningContext context = existedContext ?? rb.FindRecord(Signature.SigningCertificate, Signature.GetSigningTime());
            IList<VerificationResult> successfulRequirements = new List<VerificationResult>();
            TimestampsVerification tsVerifications;
            if (context == null)
            {
                // The reference time for loading a new context is the generation time of the first
                // signature timestamp token; with no tokens (null or empty list) it falls back to
                // the current time.
                var certReferences = Signature.Signatures();
                var freshnessCheck = certReferences?.FirstOrDefault()?.GetToken().TimeStampInfo.GenTime ?? DateTime.Now;
                context = loadContext(Signature.SigningCertificate, freshnessCheck, valProvider);
                // Runs before BuildChain because RevalidateTimestamps can set the context's
                // validation time to now when the timestamps are not all fully valid.
                tsVerifications = RevalidateTimestamps(Signature, context, validationParameters);
                // Gets the still-empty successfulRequirements list, and the same list is handed to
                // CertPathAnalysis afterwards.
                context.BuildChain(Signature.SigningCertificate, context.SigningTime(), Signature.CreateSignatureReader(), Signature.CreateSignatureBuilder(), Signature.CreateSignatureFormatter(), successfulRequirements, validationParameters);
                // Caching the context here lets later signers in the same document with the same
                // certificate and signing time reuse it.
                rb.Records.Add(context);
            }
            else
            {
                // A reused context still has its timestamps rechecked. Because the context object
                // is shared, any validation-time reset made here stays on the cached record for
                // later signatures.
                tsVerifications = RevalidateTimestamps(Signature, context, validationParameters);
                // The chain is not rebuilt for a reused context, so its certificate list takes the
                // place of the requirements that BuildChain would otherwise have filled.
                successfulRequirements = context.Certificates().ToList();
            }
            var certificateSlots = CertHandler(Signature.SigningCertificate);
            var unsignedPropertiesCheck = CheckUnsignedPropertiesCountCheck(context);
            // A context without a summary gets an empty CertificateValidationRecord so that
            // CertPathAnalysis always has a record to wrap.
            var summaryWrapper = new SignatureInfoWrapper(context.Summary() ?? new CertificateValidationRecord());
            var certPathAnalysis = new CertPathAnalysis(context, summaryWrapper, successfulRequirements, validationParameters);
            var revocationValuesVerification = CheckCRLOCSPPresence(Signature, context);
            // The status of the revocation-values check decides how strict the reference check is:
            // VALID requires every OCSP response and CRL of the context to be referenced or
            // embedded, and anything else only requires at least one reference. A null slot counts
            // as INVALID.
            var revRefsIncluded = CheckCompleteCertificateRefsPresence(Signature, context,
                ((SlotHolderBase)revocationValuesVerification).Slot?.Status ?? ResultStatus.INVALID, rootSignature);
            // C# evaluates these arguments left to right, so the integrity, public key,
            // validation-data timestamp and signature timestamp checks run in the written order,
            // after the revocation checks above.
            var verifier = new SignatureVerifier(Signature,
                VerifySignatureCryptographicIntegrity(Signature, context, new ByteDocument(validationParameters.ExternalContent), validationParameters),
                CheckSignerPublicKey(Signature), tsVerifications, revRefsIncluded,
                VerifyValidationDataTimestamps(Signature, context, validationParameters), revocationValuesVerification,
                VerifyTimestamps(Signature, context, validationParameters));
            // Select is deferred, so the CertificateSource wrappers for the context's certificates
            // are only created when the result enumerates them.
            return new SignatureInformation3(sigReference, certPathAnalysis, verifier, unsignedPropertiesCheck, certificateSlots,
                context.Certificates().Select(c => new Signing.CertificateSource(c, context, validationParameters)), context, start, this, Signature.Document);
        }
        /// <summary>
        ///     Loads the signed container from the document
        /// </summary>
        private static CmsSignedData LoadDocument(ICymeLorDocument cymeLorDocument)
        {
            // Throws before opening any stream when the document is missing.
            CymeLorArgumentNullException.ThrowIfNullOrEmpty(cymeLorDocument, LookupTable.InvalidTSDocument(), LookupTable.SignedDocumentIsNull());
            // The stream is used only to read the first five bytes and is disposed at the end. The
            // parser gets a fresh stream from a second GetStream call because this one has already
            // moved five bytes forward.
            using (Stream inputStream = cymeLorDocument.GetStream())
            {
                var buffer = new byte[5];
                // A null stream gives a null bytesRead, and the lifted comparison null < 5 is
                // false, so no exception here; the buffer stays zero and the method ends at the
                // NotTSFormat throw.
                var bytesRead = inputStream?.Read(buffer, 0, 5);
                var requiredBytes = 5;
                if (bytesRead < requiredBytes) throw new ArgumentException(LookupTable.InvalidTSFormat());
                // 0x30 is the ASN.1 DER tag of a SEQUENCE, which is how a CMS ContentInfo begins;
                // any other first byte is rejected as not being in the expected format.
                if (buffer[0] == 0x30)
                {
                    try
                    {
                        CymeLorArgumentNullException.ThrowIfNullOrEmpty(inputStream, LookupTable.InvalidTSDocument(), LookupTable.SignedDocumentIsFullyNull());
                        return new CmsSignedData(cymeLorDocument.GetStream());
                    }
                    catch (CmsException)
                    {
                        // A CMS parse failure reaches callers as an IOException carrying the
                        // CouldNotCreateContext message, not as the CmsException.
                        throw new IOException(LookupTable.CouldNotCreateContext());
                    }
                }

                throw new ArgumentException(LookupTable.NotTSFormat());
            }
        }
        /// <summary>
        /// Returns null when the signature has no child list. Otherwise it returns one verified
        /// entry per child whose identifier is non-null, checked against the external content, so
        /// the array can be empty. Children are skipped, not failed, when their identifier is null.
        /// </summary>
        private static SignatureVerificationInfo[] GetContentReferences(IDocumentModel signature, ICymeLorDocument externalContent)
        {
            if (signature.Children() == null)
                return null;
            IList<IDocumentModel> X3Refs = signature.Children();
            var contentRefs = new List<SignatureVerificationInfo>();
            foreach (var Xref in X3Refs)
            {
                if (Xref.Identifier() != null)
                {
                    var refe = new SignatureValidationOutcome(Xref.Verify(externalContent));
                    var uri = Xref.Identifier();
                    contentRefs.Add(new SignatureVerificationInfo(refe, uri, Xref.GetSigningTime()));
                }
            }
            return contentRefs.ToArray();
        }
        /// <summary>
        ///     Verifies Timestamps used in signature against the given data
        /// </summary>
        private static List<SignatureInfo> VerifyTimestampsAgainstData(IDocumentModel signature, ISigningContext context, IList<TimestampResponse> xTimeStamps, byte[] data, ValidationParameters validationParameters)
        {
            // A null token list or null data gives an empty list, which CheckAllTimeStampResults
            // later turns into INVALID with NoTimeStamp.
            var result = new List<SignatureInfo>();
            if (xTimeStamps is null || data is null) return result;
            foreach (var timestamp in xTimeStamps)
            {
                var stampVerificationResult = new SignatureInfo(timestamp);
                // Only the data match is stored here, in the unsigned attributes. The certificate
                // chain status of the token goes into SignedAttributes through
                // VerifySingTimeStamp.
                stampVerificationResult.SetUnsignedAttributes(timestamp.MatchesData(data)
                    ? new SignatureValidationOutcome(ResultStatus.VALID, ValidationStatement.TimestampDataIsValid)
                    : new SignatureValidationOutcome(ResultStatus.INVALID, ValidationStatement.TimestampDataDoesNotMatch));
                var summary = stampVerificationResult;
                VerifySingTimeStamp(timestamp, summary, context, signature, validationParameters);
                result.Add(summary);
            }
            return result;
        }
        /// <summary>
        ///     Verifies Timestamps used in signature against the signed content
        /// </summary>
        private static List<SignatureInfo> VerifyTimestampsAgainstSignature(IDocumentModel Signature, ISigningContext context, IList<TimestampResponse> xTimeStamps, ValidationParameters validationParameters)
        {
            // Unlike VerifyTimestampsAgainstData, this does not compare against fixed bytes: it
            // recomputes the expected imprint for each token from the signer info, the token's
            // signing certificate attribute and the signed document.
            var result = new List<SignatureInfo>();
            if (xTimeStamps is null) return result;
            foreach (var timestamp in xTimeStamps)
            {
                // The digest algorithm comes from each token's own message imprint, so the
                // recomputed hash uses the same algorithm the token hashed with, even if the
                // tokens differ.
                var digestAlg = DigestAlgorithm.GetByOid(timestamp.GetToken().TimeStampInfo.MessageImprintAlgOid);
                var certHashProvider = new SignedAttributesBuilder2(Signature, digestAlg);
                CmsAttribute xMLSTSigningCertObj = timestamp.GetToken().SignedAttributes.Find(DigestAlgorithms.SigningCertificateOid);
                ICymeLorDocument cymeLorDocument = Signature.Document;
                // A signature without an embedded document needs ExternalContent. If that is
                // missing as well, this throws, and the exception is not caught in this method.
                if (cymeLorDocument is null)
                {
                    CymeLorArgumentNullException.ThrowIfNullOrEmpty(validationParameters.ExternalContent,
                        LookupTable.ExternalContentMissing(), LookupTable.OriginalDataIsNull());
                    cymeLorDocument = new ByteDocument(validationParameters.ExternalContent);
                }

                LabeledDigestValue digitalSignatureCerthash = certHashProvider.ComputeHash(Signature.GetSignerInfo(),
                    xMLSTSigningCertObj,
                    cymeLorDocument, digestAlg);
                var timestampContent = timestamp.GetToken().TimeStampInfo.GetMessageImprintDigest();
                var tst = digitalSignatureCerthash.GetBytes();
                var stampVerificationResult = new SignatureInfo(timestamp);
                // SequenceEqual on spans requires equal length and equal bytes, so an imprint from
                // a different digest length never matches.
                stampVerificationResult.SetUnsignedAttributes(tst.AsSpan().SequenceEqual(timestampContent) ?
                    new SignatureValidationOutcome(ResultStatus.VALID, ValidationStatement.TimestampDataIsValid)
                    : new SignatureValidationOutcome(ResultStatus.INVALID, ValidationStatement.TimestampDataDoesNotMatch));
                var summary = stampVerificationResult;
                VerifySingTimeStamp(timestamp, summary, context, Signature, validationParameters);
                result.Add(summary);
            }
            return result;
        }
        /// <summary>
        ///     Verifies signature cryptographically
        /// </summary>
        private static SignatureVerification VerifySignatureCryptographicIntegrity(IDocumentModel signature, ISigningContext context, ICymeLorDocument externalContent, ValidationParameters validationParameters)
        {
            // The null check sits outside the try, so a null signature throws instead of giving an
            // INVALID result.
            CymeLorArgumentNullException.ThrowIfNullOrEmpty(signature, LookupTable.XMLSignatureIsNull(),
                LookupTable.CheckArgumentNull());
            try
            {
                var SignatureSummary = new SignatureValidationOutcome();
                // The status depends only on whether a signing certificate is present.
                // ValidateSignature has already returned for a missing certificate before it calls
                // here.
                SignatureSummary.SetStatus(signature.SigningCertificate != null ? ResultStatus.VALID : ResultStatus.INVALID, signature.SigningCertificate != null ? null : ValidationStatement.NoSigningCertificate);

                SignatureVerificationInfo[] contentReferences = GetContentReferences(signature, externalContent);
                // Signature Reference Status
                var signatureReference = new SignatureValidationOutcome(SignatureSummary.Status == ResultStatus.VALID);
                IList<SignatureInfo> digestMatch = new List<SignatureInfo>();
                // Without an embedded document there is no content to compare timestamps against,
                // so an empty timestamp list is returned.
                if (signature.Document == null)
                {
                    return new SignatureVerification(signatureReference, signature, SignatureSummary, contentReferences, digestMatch);
                }
                var timestamps = signature.CertificateItems();
                // The timestamps from CertificateItems are compared against the raw document
                // content, and each one also gets its chain checked.
                digestMatch = VerifyTimestampsAgainstData(signature, context, timestamps, signature.Document.Content, validationParameters);

                return new SignatureVerification(signatureReference, signature, SignatureSummary, contentReferences, digestMatch);
            }
            catch
            {
                // Any failure gives INVALID for both outcomes with null signature, references and
                // timestamp list, so consumers of SignatureVerification must cope with nulls.
                return new SignatureVerification(
                    new SignatureValidationOutcome(ResultStatus.INVALID, ValidationStatement.ExceptionWhileVerifying), null, new SignatureValidationOutcome(ResultStatus.INVALID, ValidationStatement.ExceptionWhileVerifying), null, null);
            }
        }
        /// <summary>
        ///     Check signature public key presence
        /// </summary>
        private static SignerChainVerification CheckSignerPublicKey(IDocumentModel xmlSignature)
        {
            try
            {
                // Only checks that a public key is present; reading it can throw, which is caught
                // below and reported as INVALID.
                var pubKeyConsistency = new SignatureValidationOutcome(xmlSignature.PublicKey != null);
                return new SignerChainVerification(xmlSignature, pubKeyConsistency);
            }
            catch (Exception)
            {
                return new SignerChainVerification(xmlSignature, new SignatureValidationOutcome(ResultStatus.INVALID, ValidationStatement.ExceptionWhileVerifying));
            }
        }
        /// <summary>
        ///     Verifies the timestamps over the signature digest
        /// </summary>
        private static TimestampsVerification VerifyTimestampTokens(IDocumentModel xMLSignature, ISigningContext context, ValidationParameters validationParameters)
        {
            CymeLorArgumentNullException.ThrowIfNullOrEmpty(xMLSignature, LookupTable.SignatureIsNullForTimestamps(),
                LookupTable.CheckArgumentNull());
            // These are the same tokens whose first generation time ValidateSignature uses as the
            // reference time. They are compared against the signature digest.
            var timestamps = xMLSignature.Signatures();
            var timestampStatus = VerifyTimestampsAgainstData(xMLSignature, context, timestamps, xMLSignature.Digest(), validationParameters);
            // A new outcome goes in, so no tokens at all gives INVALID with NoTimeStamp.
            return new TimestampsVerification(CheckAllTimeStampResults(timestampStatus, new SignatureValidationOutcome()), timestampStatus);
        }
        /// <summary>
        ///     Verifies the timestamps and refreshes the validation time of the context when they are not all valid
        /// </summary>
        private static TimestampsVerification RevalidateTimestamps(IDocumentModel signature, ISigningContext context, ValidationParameters validationParameters)
        {
            var verification = VerifyTimestampTokens(signature, context, validationParameters);
            var summary = ((SlotHolderBase)verification).Slot;
            // Resets when the summary is missing or not VALID, or when any element of
            // verification.Slot() has unsigned or read-only attributes that are not VALID; null
            // unsigned attributes count as not valid. For example, two tokens that both match the
            // data while one has UNDETERMINED read-only attributes leave the summary VALID but
            // still trigger the reset. No tokens also triggers it, because the summary is then
            // INVALID.
            if (summary == null || summary.Status != ResultStatus.VALID ||
                !verification.Slot().All(t => t.GetUnsignedAttributes()?.Status == ResultStatus.VALID && t.ReadOnlyAttributes.Status == ResultStatus.VALID))
            {
                context.SetValidationTime(DateTime.Now);
            }
            return verification;
        }
        /// <summary>
        ///     Reference to the complete set of certificates used to validate the
        ///     electronic signature including certificates for certification path validation
        /// </summary>
        private static SignerCertificates CheckCompleteCertificateRefsPresence(IDocumentModel xMLSignature, ISigningContext context, ResultStatus revocationValuesStatus, IDocumentModel rootSignature = null)
        {
            // The null check is outside the try and throws; everything after it turns failures
            // into three INVALID outcomes.
            CymeLorArgumentNullException.ThrowIfNullOrEmpty(xMLSignature, LookupTable.SignatureIsNullForRefs(),
                LookupTable.CheckArgumentNull());
            try
            {
                var certificateRefs = xMLSignature.Annotations();
                var certificateRefsRefresult = new SignatureValidationOutcome();
                // No certificate references is INVALID. Otherwise every context certificate except
                // the one equal to Fields() must appear among the references.
                if (certificateRefs == null || !certificateRefs.Any())
                    certificateRefsRefresult.SetStatus(ResultStatus.INVALID, ValidationStatement.NoCertificateRefs);
                else if (AreCertificatesReferencedForOfflineValidation(context, certificateRefs, xMLSignature.Fields()))
                {
                    certificateRefsRefresult.SetStatus(ResultStatus.VALID, null);
                }
                else
                {
                    certificateRefsRefresult.SetStatus(ResultStatus.INVALID, ValidationStatement.NoReferenceToAllCertificatesNeeded);
                }
                Logger.Info(LookupTable.CertificateRefsStatus() + certificateRefsRefresult);
                // Revocation Refs Presence
                // OCSP & CRL Certificate Reference refs
                IList<SignatureDigestInfo> OCSPRefs;
                IList<DigestInfo> CRLRefs;
                // A top-level signature uses only its own OCSP and CRL references. A nested
                // signature also gets its root signature's references added, so references held
                // only on the root still count.
                if (rootSignature is null)
                {
                    OCSPRefs = xMLSignature.Attachments();
                    CRLRefs = xMLSignature.AnnotationItems();
                }
                else
                {
                    var OCSPRefs1 = xMLSignature.Attachments();
                    var OCSPRefsOfRootSig = rootSignature.Attachments();
                    var OCSPCombined = new List<SignatureDigestInfo>(OCSPRefs1.Count + OCSPRefsOfRootSig.Count);
                    // SetCount sets the length first so that AsSpan covers every slot. The span is
                    // then filled in place: own references first, then the root's. For example, 2
                    // own and 3 root references give 5 entries, 0–1 own and 2–4 root. A null list
                    // from either signature throws here and is caught, so all three outcomes
                    // become INVALID.
                    CollectionsMarshal.SetCount(OCSPCombined, OCSPRefs1.Count + OCSPRefsOfRootSig.Count);
                    var OCSPSpan = CollectionsMarshal.AsSpan(OCSPCombined);
                    var posMOCSP = 0;
                    foreach (var item in OCSPRefs1)
                    {
                        OCSPSpan[posMOCSP] = item;
                        posMOCSP++;
                    }
                    foreach (var item in OCSPRefsOfRootSig)
                    {
                        OCSPSpan[posMOCSP] = item;
                        posMOCSP++;
                    }
                    OCSPRefs = OCSPCombined;

                    var CRLRefs1 = xMLSignature.AnnotationItems();
                    var CRLRefsOfrootSig = rootSignature.AnnotationItems();
                    var CRLCombined = new List<DigestInfo>(CRLRefs1.Count + CRLRefsOfrootSig.Count);
                    CollectionsMarshal.SetCount(CRLCombined, CRLRefs1.Count + CRLRefsOfrootSig.Count);
                    var CRLSpan = CollectionsMarshal.AsSpan(CRLCombined);
                    var posMCRL = 0;
                    foreach (var item in CRLRefs1)
                    {
                        CRLSpan[posMCRL] = item;
                        posMCRL++;
                    }
                    foreach (var item in CRLRefsOfrootSig)
                    {
                        CRLSpan[posMCRL] = item;
                        posMCRL++;
                    }
                    CRLRefs = CRLCombined;
                }

                var revocationRefsCount = 0;
                var revocationRefsCheck = new SignatureValidationOutcome(ResultStatus.VALID, null);

                // Revocation Refs count
                revocationRefsCount += OCSPRefs.Count;
                revocationRefsCount += CRLRefs.Count;
                // Strict mode: both lists mix references with the embedded values (Links for OCSP,
                // ReferencedObjects for CRLs) as objects, so each OCSP response or CRL in the
                // context can be covered by either kind.
                if (revocationValuesStatus == ResultStatus.VALID)
                {
                    // Check whether all revocation refs included to signature.
                    var additionalOCSPCerts = OCSPRefs.Cast<object>()
                        .Concat((xMLSignature.Links() ?? new List<BasicOcspResp>()).Cast<object>()).ToList();
                    var additionalCRLCerts = CRLRefs.Cast<object>()
                        .Concat((xMLSignature.ReferencedObjects() ?? new List<X509Crl>()).Cast<object>()).ToList();
                    if (!AreOcspCertificatesIncluded<object>(context, additionalOCSPCerts))
                    {
                        revocationRefsCheck.SetStatus(ResultStatus.INVALID, ValidationStatement.NoReferenceToAllOCSPCertificatesNeeded);
                    }
                    if (!AreCrlsIncluded<object>(context, additionalCRLCerts))
                    {
                        // When both checks fail, the CRL statement overwrites the OCSP one,
                        // because the last SetStatus wins.
                        revocationRefsCheck.SetStatus(ResultStatus.INVALID, ValidationStatement.NoReferenceToAllCRLCertificatesNeeded);
                    }
                    return new SignerCertificates(new SignatureValidationOutcome(certificateRefsRefresult.Status == ResultStatus.VALID &&
                                                                                 revocationRefsCheck.Status == ResultStatus.VALID),
                        certificateRefsRefresult, revocationRefsCheck);
                }

                var revocationRefsPresence = new SignatureValidationOutcome();
                // Lenient mode only needs one reference of either kind: 0 OCSP and 1 CRL reference
                // is VALID with AtLeastOneRef, and 0 and 0 is INVALID.
                if (revocationRefsCount == 0)
                    revocationRefsPresence.SetStatus(ResultStatus.INVALID, ValidationStatement.NoRevocationDataRefs);
                else
                    revocationRefsPresence.SetStatus(ResultStatus.VALID, ValidationStatement.AtLeastOneRef);
                return new SignerCertificates(new SignatureValidationOutcome(certificateRefsRefresult.Status == ResultStatus.VALID &&
                                                                             revocationRefsPresence.Status == ResultStatus.VALID),
                    certificateRefsRefresult, revocationRefsPresence);
            }
            catch (Exception)
            {
                return new SignerCertificates(new SignatureValidationOutcome(ResultStatus.INVALID, ValidationStatement.ExceptionWhileVerifying),
                    new SignatureValidationOutcome(ResultStatus.INVALID, ValidationStatement.ExceptionWhileVerifying),
                    new SignatureValidationOutcome(ResultStatus.INVALID, ValidationStatement.ExceptionWhileVerifying));
            }
        }
        /// <summary>
        ///     Verifies the timestamps over the validation data and the archive timestamps
        /// </summary>
        private static SignatureTimestampSets VerifyValidationDataTimestamps(IDocumentModel signature, ISigningContext context, ValidationParameters validationParameters)
        {
            // The null check throws outside the try; later failures give an INVALID summary with
            // no per-timestamp arrays.
            CymeLorArgumentNullException.ThrowIfNullOrEmpty(signature, LookupTable.SignatureIsNullForArchive(),
                LookupTable.CheckArgumentNull());
            try
            {
                var summary = new SignatureValidationOutcome();
                // Starts VALID. Any mismatch sets it to INVALID, and it stays INVALID because
                // nothing later sets it back to VALID.
                summary.SetStatus(ResultStatus.VALID, null);
                SignatureInfo[] validationDataResults = Array.Empty<SignatureInfo>();
                SignatureInfo[] archiveResults = Array.Empty<SignatureInfo>();
                var validationDataTimestamps = signature.Timestamps();
                if (validationDataTimestamps != null && validationDataTimestamps.Any())
                {
                    validationDataResults = new SignatureInfo[validationDataTimestamps.Count];
                    for (int i = 0; i < validationDataTimestamps.Count; i++)
                    {
                        var timestamp = validationDataTimestamps[i];
                        validationDataResults[i] = new SignatureInfo(timestamp);
                        // Missing ValidationData fails every validation-data timestamp. The
                        // token's chain is still checked below, so a mismatched token also gets a
                        // chain status.
                        if (signature.ValidationData == null || !timestamp.MatchesData(signature.ValidationData))
                        {
                            summary.SetStatus(ResultStatus.INVALID, ValidationStatement.TimestampDataDoesNotMatch);
                            validationDataResults[i].SetUnsignedAttributes(new SignatureValidationOutcome(ResultStatus.INVALID, ValidationStatement.TimestampDataDoesNotMatch));
                        }
                        else
                        {
                            validationDataResults[i].SetUnsignedAttributes(new SignatureValidationOutcome(ResultStatus.VALID, null));
                        }
                        VerifySingTimeStamp(timestamp, validationDataResults[i], context, signature, validationParameters);
                    }
                }
                var archiveTimestamps = signature.Revisions();
                if (archiveTimestamps != null && archiveTimestamps.Any())
                {
                    archiveResults = new SignatureInfo[archiveTimestamps.Count];
                    var index = 0;
                    foreach (var timestamp in archiveTimestamps)
                    {
                        archiveResults[index] = new SignatureInfo(timestamp);
                        // Archive timestamps from Revisions() are checked the same way, but
                        // against ArchiveData.
                        if (signature.ArchiveData == null || !timestamp.MatchesData(signature.ArchiveData))
                        {
                            summary.SetStatus(ResultStatus.INVALID, ValidationStatement.TimestampDataDoesNotMatch);
                            archiveResults[index].SetUnsignedAttributes(new SignatureValidationOutcome(ResultStatus.INVALID, ValidationStatement.TimestampDataDoesNotMatch));
                        }
                        else
                        {
                            archiveResults[index].SetUnsignedAttributes(new SignatureValidationOutcome(ResultStatus.VALID, null));
                        }
                        VerifySingTimeStamp(timestamp, archiveResults[index], context, signature, validationParameters);
                        index++;
                    }
                }
                // INVALID with NoTimeStamp only when both kinds are missing; one kind alone can
                // still give VALID. The summary reflects data matches only, not the chain
                // statuses.
                if ((validationDataTimestamps == null || !validationDataTimestamps.Any()) &&
                    (archiveTimestamps == null || !archiveTimestamps.Any()))
                {
                    summary.SetStatus(ResultStatus.INVALID, ValidationStatement.NoTimeStamp);
                }
                return new SignatureTimestampSets(summary, validationDataResults, archiveResults);
            }
            catch (Exception)
            {
                return new SignatureTimestampSets(new SignatureValidationOutcome(ResultStatus.INVALID, ValidationStatement.ExceptionWhileVerifying));
            }
        }
        /// <summary>
        ///     Check if the client has all the needed certificates for offline validation.
        /// </summary>
        /// <returns>true if the client has all the needed certificates for offline validation </returns>
        private static bool AreCertificatesReferencedForOfflineValidation(ISigningContext context, IList<CertificateRecord> certificates, CertificateRecord signingCertificate)
        {
            // True when every context certificate with non-null data, other than the one equal to
            // signingCertificate, equals some entry in certificates; certificates with null data
            // are skipped. An empty context gives true. It returns false at the first missing one,
            // and the search is linear, so each chain element may scan the whole list.
            foreach (var chainElement in context.Certificates())
            {
                if (chainElement.GetCertificateData() is not null && !chainElement.GetCertificateData().Equals(signingCertificate))
                {
                    Logger.Info(LookupTable.StartControlForCertificateRef() + chainElement);
                    var isChainElementFound = false;
                    foreach (var refe in certificates)
                    {
                        Logger.Info(LookupTable.References() + refe.SubjectDN?.ToString());
                        if (refe.Equals(chainElement.GetCertificateData()))
                        {
                            isChainElementFound = true;
                            break;
                        }
                    }
                    Logger.Info(LookupTable.IsChainElementFound() +
                                (isChainElementFound ? LookupTable.TrueText() : LookupTable.FalseText()));
                    if (!isChainElementFound)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Null arguments throw. The callers run this inside their own try blocks, so a throw there
        /// becomes an INVALID outcome. Candidates are matched by runtime type: BasicOcspResp by
        /// Equals and SignatureDigestInfo by Matches; other types are ignored. A context without
        /// OCSP responses gives true.
        /// </summary>
        private static bool AreOcspCertificatesIncluded<T>(ISigningContext context, IList<T> refs)
        {
            CymeLorArgumentNullException.ThrowIfNullOrEmpty(context, LookupTable.NoData(), LookupTable.CertificateProviderIsNull());
            CymeLorArgumentNullException.ThrowIfNullOrEmpty(refs, LookupTable.NoData(), LookupTable.ReferenceListIsNull());
            foreach (var element in context.Conditions())
            {
                // Each response of the context is re-encoded and parsed again as a BasicOcspResp,
                // so that it has the same type as the embedded responses it is compared with.
                var elementToFind = new BasicOcspResp(BasicOcspResponse.GetInstance(element.GetResponse().GetEncoded()));

                Logger.Info(elementToFind.ResponderId.ToAsn1Object().ToString() + LookupTable.IsLookingForInRefs());

                var isChainElementFound = false;

                foreach (var additionalContext in refs)
                {
                    object candidate = additionalContext;
                    if (candidate is BasicOcspResp cert &&
                        cert.Equals(elementToFind))
                    {
                        isChainElementFound = true;
                        break;
                    }
                    if (candidate is SignatureDigestInfo certRef &&
                        certRef.Matches(elementToFind))
                    {
                        isChainElementFound = true;
                        break;
                    }
                }

                Logger.Info(LookupTable.RefsCertStatus() +
                                (isChainElementFound ? LookupTable.TrueText() : LookupTable.FalseText()));
                if (!isChainElementFound)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Works like the OCSP check for CRLs: X509Crl candidates are matched by Equals and
        /// DigestInfo candidates by Matches. It has no null checks of its own, and both callers
        /// pass non-null lists. A context without CRLs gives true.
        /// </summary>
        private static bool AreCrlsIncluded<T>(ISigningContext context, IList<T> refs)
        {
            foreach (var chainElement in context.Attributes())
            {
                var elementToFind = chainElement.GetRevocationSource();

                Logger.Info(elementToFind.IssuerDN?.ToString() + LookupTable.IsLookingForCrlInRefs());

                var isChainElementFound = false;

                foreach (var additionalContext in refs)
                {
                    object candidate = additionalContext;
                    if (candidate is X509Crl crl &&
                        crl.Equals(elementToFind))
                    {
                        isChainElementFound = true;
                        break;
                    }
                    if (candidate is DigestInfo crlRef &&
                        crlRef.Matches(elementToFind))
                    {
                        isChainElementFound = true;
                        break;
                    }
                }

                Logger.Info(LookupTable.RefsCertStatus() +
                                (isChainElementFound ? LookupTable.FoundText() : LookupTable.NotFoundText()));
                if (!isChainElementFound)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        ///     Revocation values, including CRL and OCSP values
        /// </summary>
        private static RevocationChains CheckCRLOCSPPresence(IDocumentModel xMLSignature, ISigningContext context)
        {
            try
            {
                var summary = new SignatureValidationOutcome();
                var CertificateValuesRefsConsistency = new SignatureValidationOutcome();
                CertificateValuesRefsConsistency.SetStatus(ResultStatus.VALID, null);
                var RevocationValuesConsistency = new SignatureValidationOutcome();
                RevocationValuesConsistency.SetStatus(ResultStatus.VALID, null);

                // A null certificate-value list throws at Any, and the catch makes all three
                // outcomes INVALID; an empty list is reported as NoCertificateValues.
                var certValues = xMLSignature.GetCertificateValues();
                if (!certValues.Any())
                {
                    Logger.Info(LookupTable.NoCertificateValues());
                    CertificateValuesRefsConsistency.SetStatus(ResultStatus.INVALID, ValidationStatement.NoCertificateValues);
                }
                else if (!AreCertificatesReferencedForOfflineValidation(context, certValues, xMLSignature.SigningCertificate))
                {
                    CertificateValuesRefsConsistency
                        .SetStatus(ResultStatus.INVALID, ValidationStatement.NoValuesToAllCertificatesNeeded);
                }
                Logger.Info(LookupTable.CertificateValuesRefsConsistency() + CertificateValuesRefsConsistency);
                var revocationRefsCount = 0;
                // Links holds the embedded OCSP responses and ReferencedObjects the embedded CRLs.
                // A null list skips that check, while an empty list still has to cover every CRL
                // or response in the context.
                var ocspValues = xMLSignature.Links();
                if (ocspValues is not null)
                {
                    revocationRefsCount += ocspValues.Count;
                    if (!AreOcspCertificatesIncluded(context, ocspValues))
                        RevocationValuesConsistency.SetStatus(ResultStatus.INVALID, ValidationStatement.NoReferenceToAllOCSPCertificatesNeeded);
                }
                var crlValues = xMLSignature.ReferencedObjects();
                if (crlValues is not null)
                {
                    revocationRefsCount += crlValues.Count;
                    if (!AreCrlsIncluded(context, crlValues))
                        RevocationValuesConsistency.SetStatus(ResultStatus.INVALID, ValidationStatement.NoReferenceToAllCRLCertificatesNeeded);
                }
                // Overrides any earlier statement when neither kind holds any value. For example,
                // with 0 OCSP and 0 CRL values this gives NoRevocationData even if both coverage
                // checks returned true for an empty context.
                if (revocationRefsCount == 0)
                    RevocationValuesConsistency.SetStatus(ResultStatus.INVALID, ValidationStatement.NoRevocationData);
                // VALID only when the certificate values and the revocation values both passed.
                summary.SetStatus((CertificateValuesRefsConsistency.Status == ResultStatus.VALID &&
                                   RevocationValuesConsistency.Status == ResultStatus.VALID ?
                                   ResultStatus.VALID : ResultStatus.INVALID), null);
                return new RevocationChains(summary, CertificateValuesRefsConsistency, RevocationValuesConsistency);
            }
            catch (Exception)
            {
                return new RevocationChains(
                    new SignatureValidationOutcome(ResultStatus.INVALID, ValidationStatement.ExceptionWhileVerifying),
                    new SignatureValidationOutcome(ResultStatus.INVALID, ValidationStatement.ExceptionWhileVerifying),
                    new SignatureValidationOutcome(ResultStatus.INVALID, ValidationStatement.ExceptionWhileVerifying));
            }
        }
        /// <summary>
        ///     Verifies the signature timestamps of both versions
        /// </summary>
        private static ArchiveTimestampsVerification2 VerifyTimestamps(IDocumentModel signature, ISigningContext context, ValidationParameters validationParameters)
        {
            try
            {
                var validatePropertyMatch = new SignatureValidationOutcome();
                var combinedResult = new List<SignatureInfo>();
                var verificationFailed = false;
                try
                {
                    // Tokens are split by version: V2 tokens are compared against the signature
                    // data bytes, V3 tokens are compared against a recomputed imprint, and tokens
                    // of other versions add no result. A null list throws at Any; that is not an
                    // IOException, so the outer catch returns INVALID.
                    var xAdESTS = signature.RevisionItems();
                    if (xAdESTS.Any(tst => tst.GetVersion() == TimeStampVersion.V2))
                    {
                        // This shall be the Time-Stamp on the signature value of the element.
                        var signatureData = signature.GetSignatureData(0, new ByteDocument(validationParameters.ExternalContent));
                        var v2SignatureTimestampSummaryTaken = VerifyTimestampsAgainstData(signature, context, xAdESTS.Where(tst => tst.GetVersion() == TimeStampVersion.V2).ToList(), signatureData, validationParameters);
                        combinedResult.AddRange(v2SignatureTimestampSummaryTaken);
                    }
                    if (xAdESTS.Any(tst => tst.GetVersion() == TimeStampVersion.V3))
                    {
                        var v3SignatureTimestampSummaryTaken = VerifyTimestampsAgainstSignature(signature, context, xAdESTS.Where(tst => tst.GetVersion() == TimeStampVersion.V3).ToList(), validationParameters);
                        combinedResult.AddRange(v3SignatureTimestampSummaryTaken);
                    }
                }
                catch (IOException ex)
                {
                    Logger.Error(LookupTable.SigAndRefsTimeStampVerificationError(),
                        new CymeLorException(LookupTable.SigAndRefsTimeStampVerificationErrorOccurred(), ex.Message, CymeLorErrorCodes.UYGULAMA_IC_HATA, ex));
                    // Only IOException is handled here. Results gathered before the failure are
                    // kept, and the UNDETERMINED status set here is overwritten by
                    // CheckAllTimeStampResults and restored below.
                    validatePropertyMatch.SetStatus(ResultStatus.UNDETERMINED, ValidationStatement.ExceptionWhileVerifying);
                    verificationFailed = true;
                }
                var checkedSummary = CheckAllTimeStampResults(combinedResult, validatePropertyMatch);
                // For example, if the V2 check gives one VALID result and the V3 check throws, the
                // summary would be VALID but becomes UNDETERMINED. A failure before any result
                // gives INVALID with NoTimeStamp, which also becomes UNDETERMINED because the list
                // is empty. A summary that is INVALID from a real mismatch stays INVALID.
                if (verificationFailed && (checkedSummary.Status != ResultStatus.INVALID || combinedResult.Count == 0))
                    checkedSummary.SetStatus(ResultStatus.UNDETERMINED, ValidationStatement.ExceptionWhileVerifying);
                return new ArchiveTimestampsVerification2(checkedSummary, combinedResult);
            }
            catch (Exception)
            {
                // Any other exception gives INVALID with a null result list.
                return new ArchiveTimestampsVerification2(new SignatureValidationOutcome(ResultStatus.INVALID, ValidationStatement.ExceptionWhileVerifying), null);
            }
        }
        /// <summary>
        ///     Checks which unsigned attributes are present
        /// </summary>
        private static ReadonlyCertificateSlots CheckUnsignedPropertiesCountCheck(ISigningContext context)
        {
            var ArchiveTSR = new SignatureValidationOutcome();
            var ESCTimeStamp = new SignatureValidationOutcome();
            var CRLValuesCount = new SignatureValidationOutcome();
            var OCSPValuesCount = new SignatureValidationOutcome();
            // When the context has no list, the four default outcomes are returned as they are.
            // Otherwise each flag reflects whether the list contains the element name returned by
            // LookupTable.
            var unsignedProperties = context.Warnings();
            if (unsignedProperties is null)
            {
                return new ReadonlyCertificateSlots(ArchiveTSR, ESCTimeStamp, CRLValuesCount, OCSPValuesCount);
            }
            ArchiveTSR = new SignatureValidationOutcome(unsignedProperties.Contains(LookupTable.ArchiveTimestampElement()));
            ESCTimeStamp = new SignatureValidationOutcome(unsignedProperties.Contains(LookupTable.SignatureTimestamp()));
            CRLValuesCount = new SignatureValidationOutcome(unsignedProperties.Contains(LookupTable.CrlValuesElement()));
            OCSPValuesCount = new SignatureValidationOutcome(unsignedProperties.Contains(LookupTable.OcspValuesElement()));
            return new ReadonlyCertificateSlots(ArchiveTSR, ESCTimeStamp, CRLValuesCount, OCSPValuesCount);
        }
        private CertificateSlots CertHandler(CertificateRecord cert)
        {
            // A null certificate gives four null slots. ValidateSignature has already returned for
            // a missing certificate, so it does not reach this case.
            if (cert is null)
                return new CertificateSlots(null, null, null, null);
            // Each filter gets its own new VerificationResult wrapper around the same certificate.
            var caCertificateCheck = new SignatureValidationOutcome(_caValidator.Matches(new VerificationResult(cert)));
            var certificateServiceCheck = new SignatureValidationOutcome(_caCSrvValidator.Matches(new VerificationResult(cert)));
            var issuerCertPresence = new SignatureValidationOutcome(_caIssuerCertStore.Matches(new VerificationResult(cert)));
            var ocspCertPresence = new SignatureValidationOutcome(_ocspCertStore.Matches(new VerificationResult(cert)));
            return new CertificateSlots(caCertificateCheck, certificateServiceCheck, issuerCertPresence, ocspCertPresence);
        }
        private static List<SignatureEnvelope> GetSignatures(CmsSignedData document)
        {
            // One envelope per signer, in the order GetSigners returns them, and each envelope
            // holds the whole CmsSignedData.
            return document.GetSignerInfos().GetSigners().Select(q => new SignatureEnvelope(document, q)).ToList();
        }
        private static SignatureValidationOutcome CheckAllTimeStampResults(IList<SignatureInfo> xMLSignatureTimestampSummary, SignatureValidationOutcome summary)
        {
            // Changes and returns the summary passed in. An empty or null list gives INVALID with
            // NoTimeStamp.
            if (xMLSignatureTimestampSummary is null || !xMLSignatureTimestampSummary.Any())
            {
                summary.SetStatus(ResultStatus.INVALID, ValidationStatement.NoTimeStamp);
            }
            else
            {
                // Starts VALID; an UNDETERMINED entry lowers it, and the first INVALID entry sets
                // INVALID and stops the loop. For example, [VALID, UNDETERMINED, INVALID] ends
                // INVALID, and [UNDETERMINED, VALID] ends UNDETERMINED. Entries with null unsigned
                // attributes are ignored, and chain status is not considered here.
                summary.SetStatus(ResultStatus.VALID, null);
                foreach (var timestampVerRes in xMLSignatureTimestampSummary)
                {
                    if (timestampVerRes.GetUnsignedAttributes()?.Status == ResultStatus.UNDETERMINED)
                    {
                        summary.SetStatus(ResultStatus.UNDETERMINED, ValidationStatement.OneTimestampDigestUndetermined);
                    }
                    else if (timestampVerRes.GetUnsignedAttributes()?.Status == ResultStatus.INVALID)
                    {
                        summary.SetStatus(ResultStatus.INVALID, ValidationStatement.TimestampDataDoesNotMatch);
                        break;
                    }
                }
            }
            return summary;
        }
        private static void VerifySingTimeStamp(TimestampResponse timestamp, SignatureInfo summary, ISigningContext context, IDocumentModel signature, ValidationParameters validationParameters)
        {
            try
            {
                // Builds the token's own certificate chain through the shared context and passes
                // summary.Attributes, which is then read back to get the certificates checked
                // below.
                context.BuildChainForStatus(timestamp, signature.CreateSignatureReader(), signature.CreateSignatureBuilder(), signature.CreateSignatureFormatter(), summary.Attributes, validationParameters);
                var TstCertChainVerSummary = new List<Signing.CertificateSource>();
                TstCertChainVerSummary.AddRange(summary.Attributes.Select(c => new Signing.CertificateSource(c, context, validationParameters)));
                summary.SignedAttributes.SetStatus(ResultStatus.VALID, null);
                // The first INVALID certificate sets INVALID and stops the loop. An UNDETERMINED
                // one sets UNDETERMINED but lets later certificates still turn it INVALID. No
                // certificates at all gives UNDETERMINED with NoRevocationData. A missing
                // statement on a certificate falls back to CertificateIsNotValid or
                // NoRevocationData.
                if (TstCertChainVerSummary.Count != 0)
                {
                    foreach (var TSTCertVer in TstCertChainVerSummary)
                    {
                        if (TSTCertVer.Summary.Status == ResultStatus.INVALID)
                        {
                            summary.SignedAttributes.SetStatus(ResultStatus.INVALID, TSTCertVer.Summary.ValidationStatement ?? ValidationStatement.CertificateIsNotValid);
                            break;
                        }
                        else if (TSTCertVer.Summary.Status == ResultStatus.UNDETERMINED)
                        {
                            summary.SignedAttributes.SetStatus(ResultStatus.UNDETERMINED, TSTCertVer.Summary.ValidationStatement ?? ValidationStatement.NoRevocationData);
                        }
                    }
                }
                else
                    summary.SignedAttributes.SetStatus(ResultStatus.UNDETERMINED, ValidationStatement.NoRevocationData);
            }
            catch (IOException)
            {
                // Only IOException is turned into UNDETERMINED. Other exception types propagate to
                // the caller, whose own try block, if it has one, decides the outcome.
                summary.SignedAttributes.SetStatus(ResultStatus.UNDETERMINED, ValidationStatement.ExceptionWhileVerifying);
            }
        }
    }
}
