/*
 * Summarises the validation of one signature from results that are computed elsewhere. The
 * constructor stores the verifier output and the trusted-list and path-validation slot sets. It
 * then turns those slot sets into a row index and a column index of a fixed table, which sets
 * FinalConclusion once. Most other properties query the stored SignatureVerifier afresh on every
 * read, so each read rebuilds its lists and certificate wrappers. SimpleReport reads those
 * properties in turn and joins them into newline-separated text. The private helpers at the end
 * match timestamp tokens to slot entries by serial number and drop end certificates from the
 * chain.
 */
using App.Localization;
using Signing;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Numerics;
using CymeLor.Globals;
using CymeLor.TSWrapper;
using CymeLor.TSWrapper.Results;
using DorsaRio;
using DorsaRio.Enums;
using DorsaRio.Helpers;
using DigestAlgorithm = DorsaRio.Helpers.DigestAlgorithm;
using DorsaRio.Interfaces;
using Validation;
using X509Certificate = DorsaRio.X509Certificate;


namespace SignatureValidation
{
    /// <summary>
    /// Mostly a read-only view over stored results; the string and bool properties near the end are
    /// settable, and nothing in this class assigns them.
    /// </summary>
    class SignatureInformation3 : ISignatureInformation
    {
        /// <summary>
        /// Every input is stored before the indexes are derived. _SignatureCode is readonly, so it
        /// can only be assigned here. An all-VALID First/Second/Third path result throws
        /// InvalidOperationException out of the constructor, because the switch runs before the try
        /// block.
        /// </summary>
        public SignatureInformation3(SignatureVerificationInfo signatureVerification, CertPathAnalysis certPathAnalysis,
            SignatureVerifier documentValidation, ReadonlyCertificateSlots trustedListResult, CertificateSlots pathValidationResult,
            IEnumerable<CertificateSource> certificateSources, ISigningContext signingContext, DateTime verificationTime,
            SignatureValidator2 validator, DorsaRio.Interfaces.ICymeLorDocument signedContent)
        {
            SetVerificationTime(verificationTime);
            _SigningContext = signingContext;
            _CertificateVerifications = certificateSources;
            SignatureVerification = signatureVerification;
            CertPathRevocationAnalysis = certPathAnalysis;
            _DocumentValidation = documentValidation;
            _TrustedListResult = trustedListResult;
            _PathValidationResult = pathValidationResult;
            _SignatureInformation = validator;
            _SignedContent = signedContent;

            // The index stays -1 when trusted-list information is available but trustedListResult
            // is null. Row -1 is outside the table, so FinalConclusion then becomes UNDETERMINED.
            int trustedListIndex = -1;
            if (certPathAnalysis.TrustedListInformation.IsAvailable() && trustedListResult != null)
            {
                // The first VALID slot wins, checked from First to Fourth, which gives 1 to 4. A
                // null slot yields a null status through ?. and so counts as not valid. When no
                // slot is VALID the index is 0.
                trustedListIndex = trustedListResult.First?.Status == ResultStatus.VALID ? 1
                    : trustedListResult.Second?.Status == ResultStatus.VALID ? 2
                    : trustedListResult.Third?.Status == ResultStatus.VALID ? 3
                    : trustedListResult.Fourth?.Status == ResultStatus.VALID ? 4
                    : 0;
            }

            // This check and the next run after the slot lookup and override it. Unavailable
            // information gives 5, and available but invalid information gives 7; the two
            // conditions exclude each other. In every other case _SignatureCode is left null.
            if (!certPathAnalysis.TrustedListInformation.IsAvailable())
            {
                trustedListIndex = 5;
                _SignatureCode = LookupTable.GetCachedString848();
            }

            if (certPathAnalysis.TrustedListInformation.IsAvailable() && !certPathAnalysis.TrustedListInformation.IsValid())
            {
                trustedListIndex = 7;
                _SignatureCode = LookupTable.GetCachedString849();
            }

            int pathValidationIndex;
            // A missing path result selects column 9, the last one in each table row.
            if (pathValidationResult == null)
            {
                pathValidationIndex = 9;
            }
            else
            {
                bool third = pathValidationResult.Third.Status == ResultStatus.VALID;
                bool second = pathValidationResult.Second.Status == ResultStatus.VALID;
                bool first = pathValidationResult.First.Status == ResultStatus.VALID;
                bool fourth = pathValidationResult.Fourth.Status == ResultStatus.VALID;

                // The tuple order is (Third, Second, First, Fourth), not slot order. For example,
                // Third and First VALID with Second and Fourth not VALID gives 1. Any combination
                // where Third is false but First or Second is true falls to -1, which later means
                // UNDETERMINED.
                pathValidationIndex = (third, second, first, fourth) switch
                {
                    (false, false, false, true) => 7,
                    (false, false, false, false) => 3,
                    (true, false, false, false) => 6,
                    (true, false, false, true) => 8,
                    (true, false, true, false) => 1,
                    (true, false, true, true) => 2,
                    (true, true, false, false) => 4,
                    (true, true, false, true) => 5,
                    (true, true, true, _) => throw new InvalidOperationException(LookupTable.GetCachedString850()),
                    _ => -1,
                };
            }

            // Both values are logged one-based, so an index of -1 shows as 0.
            Logger.Trace(LookupTable.GetCachedString851() + (trustedListIndex + 1).ToString() +
                         LookupTable.GetCachedString852() + (pathValidationIndex + 1).ToString());

            try
            {
                // The table has eight rows indexed by the trusted-list index (0 to 7) and ten
                // columns indexed by the path index (0 to 9). Rows 0 and 3 to 7 are identical. Row
                // 1 is QES except columns 7 and 9, and row 2 is AdES_QC except those same two
                // columns. Columns 7 and 9 are AdES in every row.
                FinalConclusions[][] conclusions = new FinalConclusions[][]
                {
                    new[] { FinalConclusions.AdES_QC, FinalConclusions.AdES_QC, FinalConclusions.QES, FinalConclusions.QES, FinalConclusions.QES, FinalConclusions.QES, FinalConclusions.AdES_QC, FinalConclusions.AdES, FinalConclusions.QES, FinalConclusions.AdES },
                    new[] { FinalConclusions.QES, FinalConclusions.QES, FinalConclusions.QES, FinalConclusions.QES, FinalConclusions.QES, FinalConclusions.QES, FinalConclusions.QES, FinalConclusions.AdES, FinalConclusions.QES, FinalConclusions.AdES },
                    new[] { FinalConclusions.AdES_QC, FinalConclusions.AdES_QC, FinalConclusions.AdES_QC, FinalConclusions.AdES_QC, FinalConclusions.AdES_QC, FinalConclusions.AdES_QC, FinalConclusions.AdES_QC, FinalConclusions.AdES, FinalConclusions.AdES_QC, FinalConclusions.AdES },
                    new[] { FinalConclusions.AdES_QC, FinalConclusions.AdES_QC, FinalConclusions.QES, FinalConclusions.QES, FinalConclusions.QES, FinalConclusions.QES, FinalConclusions.AdES_QC, FinalConclusions.AdES, FinalConclusions.QES, FinalConclusions.AdES },
                    new[] { FinalConclusions.AdES_QC, FinalConclusions.AdES_QC, FinalConclusions.QES, FinalConclusions.QES, FinalConclusions.QES, FinalConclusions.QES, FinalConclusions.AdES_QC, FinalConclusions.AdES, FinalConclusions.QES, FinalConclusions.AdES },
                    new[] { FinalConclusions.AdES_QC, FinalConclusions.AdES_QC, FinalConclusions.QES, FinalConclusions.QES, FinalConclusions.QES, FinalConclusions.QES, FinalConclusions.AdES_QC, FinalConclusions.AdES, FinalConclusions.QES, FinalConclusions.AdES },
                    new[] { FinalConclusions.AdES_QC, FinalConclusions.AdES_QC, FinalConclusions.QES, FinalConclusions.QES, FinalConclusions.QES, FinalConclusions.QES, FinalConclusions.AdES_QC, FinalConclusions.AdES, FinalConclusions.QES, FinalConclusions.AdES },
                    new[] { FinalConclusions.AdES_QC, FinalConclusions.AdES_QC, FinalConclusions.QES, FinalConclusions.QES, FinalConclusions.QES, FinalConclusions.QES, FinalConclusions.AdES_QC, FinalConclusions.AdES, FinalConclusions.QES, FinalConclusions.AdES }
                };
                // Two traces show how the table is read. A VALID First trusted-list slot (1) with
                // path index 1 gives QES. An unavailable trusted list (5) with a null path result
                // (9) gives AdES. Either index at -1 throws and is caught below.
                FinalConclusion = conclusions[trustedListIndex][pathValidationIndex];
            }
            catch (IndexOutOfRangeException)
            {
                // Only an out-of-range index is turned into UNDETERMINED here; other exceptions
                // propagate.
                FinalConclusion = FinalConclusions.UNDETERMINED;
            }
        }

        /// <summary>
        /// Builds the report from computed properties, so each call re-queries the verifier. The
        /// certificate lines stamp DateTime.Now (local time), so two calls can differ.
        /// </summary>
        public string SimpleReport()
        {
            List<string> lines = new()
            {
                LookupTable.GetCachedString853(),
                LookupTable.GetCachedString854() + GetVerificationTime().ToString(CultureInfo.InvariantCulture)
            };

            // SignatureType is the first VALID level found, checked from the highest level to the
            // lowest; see that property.
            lines.Add(LookupTable.GetCachedString855() + SignatureType.ToString());
            lines.Add($"{LookupTable.GetCachedString856()}{SignatureVerification.SignatureVerificationResult.Status}");
            lines.Add(LookupTable.GetCachedString857() + DigestAlgorithm.Name);
            lines.Add(LookupTable.GetCachedString858() + SignatureAlgorithm.Name);

            lines.Add(LookupTable.GetCachedString859() +
                      SignaturePolicyProfile.SignaturePolicyDescription + LookupTable.GetCachedString860() + SignaturePolicyType.ToString());
            lines.Add(LookupTable.GetCachedString861() + SignatureVerification.SigningTime.ToString(CultureInfo.InvariantCulture));
            // Together with the next three lines, this reports four slot statuses. Each is read
            // from the CertificateChain or RevocationChains slot holders.
            lines.Add(LookupTable.GetCachedString862() + VerifiedCertificateReferences.ToString());
            lines.Add(LookupTable.GetCachedString863() + VerifiedRevocationReferences.ToString());
            lines.Add(LookupTable.GetCachedString864() + VerifiedCertificateValues.ToString());
            lines.Add(LookupTable.GetCachedString865() + VerifiedRevocationValues.ToString());
            lines.Add(LookupTable.GetCachedString866() + FinalConclusion.ToString());

            lines.Add(LookupTable.GetCachedString867());

            // SigningCertificate builds a new wrapper on every access. Each access here fetches
            // the certificate record again, three times for this one line.
            lines.Add(
                $"{LookupTable.GetCachedString868()}{DateTime.Now.ToString(CultureInfo.InvariantCulture)}{LookupTable.GetCachedString869()}{SigningCertificate.GetCertificateRecord().IsValidNow}{LookupTable.GetCachedString870()}{SigningCertificate.GetCertificateRecord().SubjectDN}{LookupTable.GetCachedString871()}{SigningCertificate.GetCertificateRecord().IssuerDN}");

            lines.Add(LookupTable.GetCachedString872());

            // TimeStampInfos rebuilds the whole list, including serial-number matching, on this
            // read.
            foreach (var timestampInfo in TimeStampInfos)
            {
                // When no signer certificate matched, the default issuer name replaces the issuer
                // DN.
                lines.Add($"{LookupTable.GetCachedString873()}{timestampInfo.TimestampType.ToString()}{LookupTable.GetCachedString874()}{timestampInfo.SameDigest.ToString()}{LookupTable.GetCachedString875()}{timestampInfo.GenerationTime.ToString(CultureInfo.InvariantCulture)}{LookupTable.GetCachedString876()}{(timestampInfo.Signer != null ? timestampInfo.Signer.GetCertificateRecord().IssuerDN.ToString() : LookupTable.GetDefaultIssuerName())}");
            }

            lines.Add(LookupTable.GetCachedString877());

            // Counter signatures are numbered from 0. CounterSignatureInfos is read once per loop
            // test and once per item, and each read rebuilds the list.
            for (int i = 0; i < CounterSignatureInfos.Count; i++)
            {
                ICounterSignatureInfo counterSignatureInfo = CounterSignatureInfos[i];
                lines.Add($"{LookupTable.GetCachedString878()}{i}{LookupTable.GetCachedString879()}");
                lines.Add($"{LookupTable.GetCachedString880()}{counterSignatureInfo.SigningTime}");
                lines.Add($"{LookupTable.GetCachedString881()}{counterSignatureInfo.SignatureVerificationResult}");
                lines.Add(LookupTable.GetCachedString882() + counterSignatureInfo.SignaturePolicyProfile.SignaturePolicyDescription + LookupTable.GetCachedString860() +
                          counterSignatureInfo.SignaturePolicyType.ToString());
                lines.Add(LookupTable.GetCachedString883() + counterSignatureInfo.SignatureDigestAlgorithm.Name);

                lines.Add(
                    $"{LookupTable.GetCachedString884()}{DateTime.Now.ToString(CultureInfo.InvariantCulture)}{LookupTable.GetCachedString869()}{counterSignatureInfo.SigningCertificate.GetCertificateRecord().IsValidNow}{LookupTable.GetCachedString870()}{counterSignatureInfo.SigningCertificate.GetCertificateRecord().SubjectDN}{LookupTable.GetCachedString871()}{counterSignatureInfo.SigningCertificate.GetCertificateRecord().IssuerDN}");

                lines.Add(LookupTable.GetCachedString885());

                foreach (var timestampInfo in counterSignatureInfo.TimeStampInfos)
                {
                    lines.Add($"{LookupTable.GetCachedString886()}{timestampInfo.TimestampType.ToString()}{LookupTable.GetCachedString874()}{timestampInfo.SameDigest.ToString()}{LookupTable.GetCachedString875()}{timestampInfo.GenerationTime.ToString(CultureInfo.InvariantCulture)}{LookupTable.GetCachedString876()}{(timestampInfo.Signer != null ? timestampInfo.Signer.GetCertificateRecord().IssuerDN.ToString() : LookupTable.GetDefaultIssuerName())}");
                }

                lines.Add(LookupTable.GetCachedString887());

                // These certificates belong to the counter signature, not to the main signature.
                foreach (var certificate in counterSignatureInfo.Certificates)
                {
                    lines.Add(
                        $"{LookupTable.GetCachedString888()}{DateTime.Now.ToString(CultureInfo.InvariantCulture)}{LookupTable.GetCachedString869()}{certificate.GetCertificateRecord().IsValidNow}{LookupTable.GetCachedString870()}{certificate.GetCertificateRecord().SubjectDN}{LookupTable.GetCachedString871()}{certificate.GetCertificateRecord().IssuerDN}");
                }
            }

            lines.Add(LookupTable.GetCachedString889());

            // Certificates lists every certificate held by the signature, with no filtering,
            // unlike CertificateChain.
            foreach (var certificate in Certificates)
            {
                lines.Add(
                    $"{LookupTable.GetCachedString868()}{DateTime.Now.ToString(CultureInfo.InvariantCulture)}{LookupTable.GetCachedString869()}{certificate.GetCertificateRecord().IsValidNow}{LookupTable.GetCachedString870()}{certificate.GetCertificateRecord().SubjectDN}{LookupTable.GetCachedString871()}{certificate.GetCertificateRecord().IssuerDN}");
            }

            // Lines are joined with the platform newline, and no trailing newline is added.
            return string.Join(Environment.NewLine, lines);
        }
        /// <summary>
        /// This is the validator handed to each CounterSignatureInfo; it is not used otherwise
        /// here.
        /// </summary>
        readonly SignatureValidator2 _SignatureInformation;
        /// <summary>
        /// Holds the verificationTime passed to the constructor, returned by GetVerificationTime.
        /// </summary>
        DateTime _SignatureCreationTime;

        public DateTime GetVerificationTime() => _SignatureCreationTime;

        internal void SetVerificationTime(DateTime value) => _SignatureCreationTime = value;

        public ISignatureVerification SignatureVerification { get; private set; }

        /// <summary>
        /// Starts as an empty list, so GetTimeStampTokens does not return null unless null is set.
        /// </summary>
        IEnumerable<ILogEntry> _TimeStampTokens = new List<ILogEntry>();

        public IEnumerable<ILogEntry> GetTimeStampTokens() => _TimeStampTokens;

        public void SetTimeStampTokens(IEnumerable<ILogEntry> value) => _TimeStampTokens = value;

        readonly ISigningContext _SigningContext;

        public ISigningContext GetVerificationPolicy() => _SigningContext;

        readonly DorsaRio.Interfaces.ICymeLorDocument _SignedContent;

        readonly IEnumerable<ICertificateVerification> _CertificateVerifications;

        readonly ReadonlyCertificateSlots _TrustedListResult;

        public ReadonlyCertificateSlots GetTrustedListResult() => _TrustedListResult;

        readonly CertificateSlots _PathValidationResult;

        public CertificateSlots GetPathValidationResult() => _PathValidationResult;

        /// <summary>
        /// Set only when the trusted list is unavailable or invalid; null otherwise.
        /// </summary>
        readonly string _SignatureCode;

        public string GetSignatureCode() => _SignatureCode;

        readonly SignatureVerifier _DocumentValidation;

        internal SignatureVerifier GetDocumentValidation() => _DocumentValidation;

        #pragma warning disable S1104
        /// <summary>
        /// Holds the certPathAnalysis given to the constructor; the constructor reads its
        /// trusted-list information directly rather than through this property.
        /// </summary>
        public ICertPathRevocationAnalysis CertPathRevocationAnalysis { get; private set; }
        #pragma warning restore S1104

        /// <summary>
        /// Each read walks the signature's timestamp fields and builds a fresh TimestampInfo per
        /// field. Each info is then enriched from the slot list that matches its timestamp type.
        /// </summary>
        public IList<ITimeStampInfo> TimeStampInfos
        {
            get
            {
                // The capacity comes from a separate Fields() call, so Fields() is evaluated twice
                // per read.
                IList<ITimeStampInfo> listInfos = new List<ITimeStampInfo>(GetDocumentValidation().Signature().Fields().Count);
                foreach (TimestampResponse time in GetDocumentValidation().Signature().Fields())
                {
                    // The signer wrapper below calls FindFirstMatch again rather than reusing this
                    // result; the local only decides whether the signer is null.
                    CertificateRecord certificate = time.FindFirstMatch();
                    TimestampInfo info = new TimestampInfo()
                    {
                        GenerationTime = time.GetGenerationTime(),
                        Signer = certificate != null ? new X509Certificate(time.FindFirstMatch()) : null,
                        TimestampType = time.GetTimestampType(),
                        TimestampToken = time.GetToken().GetEncoded(),
                        Certificates = time.GetToken().GetCertificates().EnumerateMatches(null).ToList().Select(c => new X509Certificate(c)).ToList()
                    };
                    // VALIDATION_DATA_TIMESTAMP and VALIDATION_DATA_REFSONLY_TIMESTAMP both read
                    // SignatureTimestamps(). Any other type keeps the default SameDigest,
                    // SerialNumber and path result.
                    switch (time.GetTimestampType())
                    {
                        case TimestampType.SIGNATURE_TIMESTAMP:
                            info = Verification(time, info, GetDocumentValidation().TimestampVerification().Slot());
                            break;
                        case TimestampType.ARCHIVE_TIMESTAMP:
                            info = Verification(time, info, GetDocumentValidation().ArchiveTimestamps().Slot());
                            break;
                        case TimestampType.VALIDATION_DATA_TIMESTAMP:
                            info = Verification(time, info, GetDocumentValidation().SignatureTimestamps().Slot());
                            break;
                        case TimestampType.CONTENT_TIMESTAMP:
                            info = Verification(time, info, GetDocumentValidation().SignatureVerification().Timestamps());
                            break;
                        case TimestampType.VALIDATION_DATA_REFSONLY_TIMESTAMP:
                            info = Verification(time, info, GetDocumentValidation().SignatureTimestamps().Slot());
                            break;
                        default:
                            break;
                    }
                    listInfos.Add(info);
                }
                return listInfos;
            }
        }

        /// <summary>
        /// Returns the first level whose slot is VALID, checked from highest to lowest. For
        /// example, a VALID archive slot yields CAdES_A even if the basic signature slot is not
        /// VALID. If none is VALID the result is NONE.
        /// </summary>
        public DorsaRio.Enums.SignatureType SignatureType
        {
            get
            {
                var signatureType = SignatureType.NONE;

                if (((SlotHolderBase)GetDocumentValidation().ArchiveTimestamps()).Slot.Status == ResultStatus.VALID)
                {
                    signatureType = SignatureType.CAdES_A;
                }
                else if (GetDocumentValidation().RevocationChains().Slot().Status == ResultStatus.VALID)
                {
                    signatureType = SignatureType.CAdES_XL;
                }
                else if (GetDocumentValidation().CertificateChain().Slot().Status == ResultStatus.VALID)
                {
                    signatureType = SignatureType.CAdES_C;
                }
                else if (((SlotHolderBase)GetDocumentValidation().TimestampVerification()).Slot.Status == ResultStatus.VALID)
                {
                    signatureType = SignatureType.CAdES_T;
                }
                else if (((SlotHolderBase)GetDocumentValidation().SignerVerification()).Slot.Status == ResultStatus.VALID)
                {
                    signatureType = SignatureType.CAdES_EPES;
                }
                else if (GetDocumentValidation().SignatureVerification().Slot().Status == ResultStatus.VALID)
                {
                    signatureType = SignatureType.CAdES_BES;
                }

                return signatureType;

            }
        }

        /// <summary>
        /// Signer certificate
        /// </summary>
        public X509Certificate SigningCertificate
        {
            // Wraps the signature's signing certificate in a new X509Certificate on every read.
            get
            {
                return new X509Certificate(GetDocumentValidation().Signature().SigningCertificate);
            }
        }

        /// <summary>
        /// Decoders for the certification path
        /// </summary>
        public IList<X509Certificate> Certificates
        {
            // Builds a new list of wrappers on each read, one per certificate the signature
            // carries.
            get
            {
                return GetDocumentValidation().Signature().GetCertificates().Select(c => new X509Certificate(c)).ToList();
            }
        }

        /// <summary>
        /// Returns None unless the signer-verification slot is VALID. Otherwise it looks up the
        /// profile by the policy OID in the signature's policy reference.
        /// </summary>
        public SignaturePolicyProfile SignaturePolicyProfile
        {
            get
            {
                if (((SlotHolderBase)GetDocumentValidation().SignerVerification()).Slot.Status != ResultStatus.VALID)
                {
                    return SignaturePolicyProfile.None;
                }

                return SignaturePolicyProfile.GetSignatureProfileByOid(GetDocumentValidation().Signature().PolicyReference.PolicyId);
            }
        }

        public SignaturePackaging SignaturePackaging { get; set; }

        /// <summary>
        /// Uses the same signer-verification gate as SignaturePolicyProfile, so the two properties
        /// agree on when no policy is reported.
        /// </summary>
        public SignaturePolicyType SignaturePolicyType
        {
            get
            {
                if (((SlotHolderBase)GetDocumentValidation().SignerVerification()).Slot.Status != ResultStatus.VALID)
                {
                    return SignaturePolicyType.NO_POLICY;
                }

                return GetDocumentValidation().Signature().PolicyReference.PolicyType;
            }
        }

        /// <summary>
        /// The digest is looked up from the OID held in SignatureVerification.SignatureAlgorithm,
        /// not from the signature's own SignatureAlgorithm used below.
        /// </summary>
        public DigestAlgorithm DigestAlgorithm => global::DorsaRio.Helpers.DigestAlgorithm.GetByOid(SignatureVerification.SignatureAlgorithm);

        public SignatureAlgorithm SignatureAlgorithm => SignatureAlgorithm.GetByOids(GetDocumentValidation().Signature().SignatureAlgorithm);

        public IEnumerable<ICertificateVerification> UsedCertsWithVerification => _CertificateVerifications;

        /// <summary>
        /// Reads the same slot that SignatureType checks for CAdES_XL. Whenever this is VALID,
        /// SignatureType is CAdES_XL or CAdES_A.
        /// </summary>
        public ResultStatus VerifiedCertificateValues => GetDocumentValidation().RevocationChains().Slot().Status;

        public ResultStatus VerifiedRevocationValues => GetDocumentValidation().RevocationChains().SecondChain().Status;

        /// <summary>
        /// Fixed in the constructor and never recomputed, unlike the other derived properties.
        /// </summary>
        public FinalConclusions FinalConclusion { get; }

        /// <summary>
        /// Each read builds one CounterSignatureInfo per child of the signature. Each child is then
        /// matched to a counter-signature verification result by equal signing time.
        /// </summary>
        public IList<ICounterSignatureInfo> CounterSignatureInfos
        {
            get
            {
                var listInfos = new List<ICounterSignatureInfo>();
                foreach (IDocumentModel signatures in GetDocumentValidation().Signature().Children())
                {
                    var info = new CounterSignatureInfo(signatures, _SignatureInformation,
                        GetDocumentValidation().Signature());

                    foreach (SignatureVerificationInfo verification in GetDocumentValidation().SignatureVerification().CounterSignatureResults())
                    {
                        // When several results share a signing time, the last matching one wins. A
                        // child with no match keeps whatever result CounterSignatureInfo starts
                        // with.
                        if (verification.SigningTime == signatures.SigningTime())
                        {
                            info.SignatureVerificationResult = verification.SignatureVerificationResult.Status;
                        }
                    }
                    listInfos.Add(info);
                }
                return listInfos;
            }
        }
        /// <summary>
        /// Reads the slot that SignatureType checks for CAdES_C. Whenever this is VALID,
        /// SignatureType is CAdES_C or higher.
        /// </summary>
        public ResultStatus VerifiedCertificateReferences => GetDocumentValidation().CertificateChain().Slot().Status;

        public ResultStatus VerifiedRevocationReferences => GetDocumentValidation().CertificateChain().SecondCertificate().Status;

        public DorsaRio.Interfaces.ICymeLorDocument SignedContent => _SignedContent;

        /// <summary>
        ///     Gets signing certificate chain (includes signing certificate itself!)
        /// </summary>
        public IList<X509Certificate> CertificateChain
        {
            // Drops end certificates from the verified certificates and lets
            // CertificateChainBuilder arrange the rest, starting from the signing certificate.
            get
            {
                var certificateChain = UsedCertsWithVerification.Where(c => !IsEndCertificate(c)).Select(c => c.Certificate).ToList();
                return CertificateChainBuilder.BuildChain(SigningCertificate, certificateChain);
            }
        }

        /// <summary>
        ///     Sets or gets filter subtype.
        /// </summary>
        public string FilterSubtype { get; set; }

        /// <summary>
        ///     Sets or gets signer's name.
        /// </summary>
        /// <value>The signer's name.</value>
        public string SignerName { get; set; }

        /// <summary>
        /// A plain settable value with no logic; like the other descriptive properties here, this
        /// class never assigns it.
        /// </summary>
        public string AlternativeSignerName { get; set; }

        /// <summary>
        ///     Sets or gets signature's location or physical address.
        /// </summary>
        /// <value>Signature's location or physical address.</value>
        public string Location { get; set; }

        /// <summary>
        ///     Sets or gets the reason of signing.
        /// </summary>
        /// <value>The reason.</value>
        public string Reason { get; set; }

        /// <summary>
        ///     Sets or gets the contact info.
        /// </summary>
        /// <value>The signer's contact info.</value>
        public string ContactInfo { get; set; }

        /// <summary>
        ///     Sets or Gets certification type.
        /// </summary>
        /// <value>The certification type.</value>
        public bool IsCertification { get; set; }

        /// <summary>
        ///     Sets or gets value. True if FillForm permission is granted to the
        ///     current signature document.
        /// </summary>
        /// <value>The is fill forms allowed.</value>
        public bool IsFieldsFillAllowed { get; set; }

        /// <summary>
        ///     Sets or gets value. True, if Annotations permission is granted to
        ///     the current signature document.
        /// </summary>
        /// <value>The is annotations allowed.</value>
        public bool IsAddingAnnotationsAllowed { get; set; }

        /// <summary>
        ///     Sets or gets the pdf form fields that can only be changed without
        ///     invalidating the signature.
        /// </summary>
        /// <value>The pdf form fileds where only modification can be made.</value>
        public IList<string> FieldsLocks { get; set; }

        /// <summary>
        ///     Sets or gets the signature's name.
        /// </summary>
        /// <value>The signature's name.</value>
        public string SignatureName { get; set; }

        /// <summary>
        ///     Sets or gets the true if signature is a timestamp. Defaults to false.
        /// </summary>
        /// <value>The is document time stamp or false if it is a signature.</value>
        public bool IsDocumentTimeStamp { get; set; }

        /// <summary>
        ///     Sets or gets the signature's revision number.
        /// </summary>
        /// <value>The signature's revision number.</value>
        public int RevisionNumber { get; set; }

        /// <summary>
        /// A settable flag; nothing in this class reads or assigns it.
        /// </summary>
        public bool SignatureCoversWholeDocument { get; set; }

        /// <summary>
        /// A certificate counts as an end certificate when its extension list lacks the
        /// BasicConstraints OID, including when that list is null.
        /// </summary>
        private bool IsEndCertificate(ICertificateVerification verification)
        {
            return !HasBasicConstraints(verification.Certificate.GetCertificateRecord());
        }

        private bool HasBasicConstraints(CertificateRecord certificate)
        {
            // A null extension list is treated as having no BasicConstraints, which avoids calling
            // Contains on null.
            if (certificate.GetExtensionOids() == null)
            {
                return false;
            }

            return certificate.GetExtensionOids().Contains(X509Extensions.BasicConstraints);
        }

        /// <summary>
        /// Mutates and returns the same info. A reference matches when its signer-reference text
        /// equals the token's serial number text. For each match, the code copies the status,
        /// parses the serial number and adds the attribute certificates.
        /// </summary>
        private TimestampInfo Verification(TimestampResponse time, TimestampInfo info, IList<SignatureInfo> CERTIFICATE_REFS)
        {
            foreach (var reference in CERTIFICATE_REFS)
            {
                // If several references match, SameDigest, SerialNumber and
                // CertPathVerificationResult end with the values from the last match.
                // Certificates, by contrast, accumulate from every match.
                if (reference.GetSignerReference().ToString().Equals(time.GetToken().TimeStampInfo.SerialNumber.ToString()))
                {
                    info.SameDigest = reference.GetUnsignedAttributes().Status;
                    // The parsed text already equals the serial number's string form, which is why
                    // it is parsed as a BigInteger.
                    info.SerialNumber = BigInteger.Parse(reference.GetSignerReference().ToString());
                    foreach (var validation in reference.Attributes.Select(c => new X509Certificate(c.GetCertificateData())))
                    {
                        info.GetCertificateList().Add(validation);
                    }
                    info.CertPathVerificationResult = reference.ReadOnlyAttributes;
                }
            }
            return info;
        }
    }
}
