/*
 * Turns the outcome of an XAdES signature validation into a read-only summary of one signature,
 * plus a plain-text report. The constructor receives the signature verification, the
 * certificate-path analysis, the per-revision ValidationResult and the trusted-list and revocation
 * slot sets. From the trusted-list and revocation slots it picks a row and a column in a fixed
 * table, and that cell becomes the final conclusion. Most other properties are computed on each
 * read from the stored ValidationResult, wrapping raw certificates in DorsaRio.X509Certificate and
 * rebuilding timestamp and counter-signature lists each time. SimpleReport reads these properties
 * in turn and joins the results line by line.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Numerics;
using App.Localization;
using Signing;
using CymeLor.Globals;
using DorsaRio.Enums;
using DorsaRio.Helpers;
using DorsaRio.Interfaces;
using Validation;

namespace SignatureValidation
{
    /// <summary>
    /// The object is created only through the constructor, which sets FinalConclusion once. Several
    /// getters assume the revision data passed in there is not null.
    /// </summary>
    internal class SignatureInformation : ISignatureInformation
    {
        /// <summary>
        /// This object is also handed to every CounterSignatureInfo built in CounterSignatureInfos.
        /// </summary>
        private XadesValidator verificationOptions;

        /// <summary>
        /// Comes from the constructor argument. It is separate from
        /// SignatureVerification.SigningTime, and SimpleReport prints both.
        /// </summary>
        private DateTime signingTime;

        /// <summary>
        /// Starts as an empty list, so readers get an empty sequence rather than null until
        /// SetCertificateEntries replaces it.
        /// </summary>
        private IEnumerable<ILogEntry> certificateEntries = new List<ILogEntry>();

        private readonly ISigningContext signingPolicy;

        /// <summary>
        /// The four slots (First to Fourth) give the row index for the conclusion table in the
        /// constructor.
        /// </summary>
        private ReadonlyCertificateSlots trustedListResult;

        /// <summary>
        /// The four slots give the column index for the conclusion table. The constructor reads
        /// their statuses directly once the value is not null.
        /// </summary>
        private CertificateSlots revocationResult;

        /// <summary>
        /// Most computed properties read through this value: the signature, the chain, the
        /// timestamp and archive-timestamp verifications.
        /// </summary>
        private ValidationResult revisionData;

        /// <summary>
        /// Holds whatever GetSignatureId returns. The constructor sets it only when the
        /// trusted-list chain is not working or has no qualified certificate, and otherwise leaves
        /// it null.
        /// </summary>
        private string _InfoType;

        /// <summary>
        /// Set once in the constructor from the conclusion table, or to UNDETERMINED when the
        /// computed indices fall outside the table.
        /// </summary>
        private readonly FinalConclusions _FinalConclusions;

        private readonly ICymeLorDocument _SignedContent;

        public XadesValidator GetVerificationOptions()
        {
            return verificationOptions;
        }

        public void SetVerificationOptions(XadesValidator value)
        {
            verificationOptions = value;
        }

        public DateTime GetSigningTime()
        {
            return signingTime;
        }

        internal void SetSigningTime(DateTime value)
        {
            signingTime = value;
        }

        public ISignatureVerification SignatureVerification { get; private set; }

        public IEnumerable<ILogEntry> GetCertificateEntries()
        {
            return certificateEntries;
        }

        public void SetCertificateEntries(IEnumerable<ILogEntry> value)
        {
            certificateEntries = value;
        }

        /// <summary>
        /// The digest algorithm is looked up from the URI in
        /// SignatureVerification.SignatureAlgorithm, not from the revision data used by
        /// SignatureAlgorithm below.
        /// </summary>
        public DigestAlgorithm DigestAlgorithm => DigestAlgorithm.GetByUri(SignatureVerification.SignatureAlgorithm);
        public SignatureAlgorithm SignatureAlgorithm => SignatureAlgorithm.GetByUri(GetRevisionData().GetSignature().SignatureAlgorithm);

        public IList<ITimeStampInfo> TimeStampInfos
        {
            get
            {
                // A new list is built on every read, sized to the number of timestamp fields on
                // the signature.
                IList<ITimeStampInfo> timeStampInfos = new List<ITimeStampInfo>(GetRevisionData().GetSignature().Fields().Count);
                foreach (TimestampResponse timeStamp in GetRevisionData().GetSignature().Fields())
                {
                    // The signer is wrapped only when a first matching certificate exists, and
                    // otherwise stays null. SimpleReport handles a null signer by printing the
                    // no-signer text.
                    var signingCertificate = timeStamp.FindFirstMatch();

                    // All certificates carried in the timestamp token are taken, using a null
                    // selector, and each is wrapped.
                    var certs = timeStamp.GetTimeStampToken().GetCertificates().EnumerateMatches(null).ToList().ToList().Select(x => new DorsaRio.X509Certificate(x)).ToList();
                    TimestampInfo timeStampInfo = new TimestampInfo
                    {
                        GenerationTime = timeStamp.GetGenerationTime(),
                        Signer = signingCertificate != null ? new DorsaRio.X509Certificate(timeStamp.FindFirstMatch()) : null,
                        TimestampType = timeStamp.GetTimestampType(),
                        TimestampToken = timeStamp.GetTimeStampToken().GetEncoded(),
                        Certificates = certs,
                    };
                    // Only signature, archive and content timestamps are enriched with matching
                    // verification references. Timestamps of any other type are added with just
                    // the basic fields.
                    switch (timeStamp.GetTimestampType())
                    {
                        case TimestampType.SIGNATURE_TIMESTAMP:
                            timeStampInfo = AddTimestampReferences(timeStamp, timeStampInfo, GetRevisionData().GetTimestampVerification().Slot());
                            break;
                        case TimestampType.ARCHIVE_TIMESTAMP:
                            timeStampInfo = AddTimestampReferences(timeStamp, timeStampInfo, GetRevisionData().GetArchiveTimestampVerification().ArchiveTimestamps);
                            break;
                        case TimestampType.CONTENT_TIMESTAMP:
                            timeStampInfo = AddTimestampReferences(timeStamp, timeStampInfo, GetRevisionData().GetSignatureVerification().TimestampsVerifications());
                            break;
                    }

                    timeStampInfos.Add(timeStampInfo);
                }

                return timeStampInfos;
            }
        }

        /// <summary>
        /// The levels are tested from the most complete down. The first VALID status wins, so a
        /// signature with a valid archive timestamp reports XAdES_A even if lower checks also pass.
        /// If none is VALID, the result is NONE.
        /// </summary>
        public SignatureType SignatureType
        {
            get
            {
                SignatureType type = SignatureType.NONE;
                if (GetRevisionData().GetArchiveTimestampVerification().Slot.Status == ResultStatus.VALID)
                {
                    type = SignatureType.XAdES_A;
                }
                else if (GetRevisionData().GetChainVerification().Slot().Status == ResultStatus.VALID)
                {
                    type = SignatureType.XAdES_XL;
                }
                else if (((SlotHolderBase)GetRevisionData().GetTimestampVerification()).Slot.Status == ResultStatus.VALID)
                {
                    type = SignatureType.XAdES_T;
                }
                else if (GetRevisionData().GetSignatureVerification().Slot().Status == ResultStatus.VALID)
                {
                    type = SignatureType.XAdES_BES;
                }
                return type;
            }
        }

        /// <summary>
        /// Wraps the signing certificate again on every read, so each call returns a new wrapper
        /// object.
        /// </summary>
        public DorsaRio.X509Certificate SigningCertificate => new DorsaRio.X509Certificate(GetRevisionData().GetSignature().SigningCertificate);

        public IList<DorsaRio.X509Certificate> Certificates => GetRevisionData().GetSignature().GetCertificates().Select(x => new DorsaRio.X509Certificate(x)).ToList();

        /// <summary>
        /// With no policy reference on the signature, this is SignaturePolicyProfile.None.
        /// Otherwise the profile is looked up by the policy OID.
        /// </summary>
        public SignaturePolicyProfile SignaturePolicyProfile => GetRevisionData().GetSignature().PolicyReference != null ? SignaturePolicyProfile.GetSignatureProfileByOid(GetRevisionData().GetSignature().PolicyReference.PolicyId) : SignaturePolicyProfile.None;

        public SignaturePackaging SignaturePackaging { get; set; }

        /// <summary>
        /// Mirrors SignaturePolicyProfile: NO_POLICY when the reference is absent, otherwise the
        /// reference's own policy type.
        /// </summary>
        public SignaturePolicyType SignaturePolicyType => GetRevisionData().GetSignature().PolicyReference == null ? SignaturePolicyType.NO_POLICY : GetRevisionData().GetSignature().PolicyReference.PolicyType;

        public ISigningContext GetSigningPolicy()
        {
            return signingPolicy;
        }

        /// <summary>
        /// Assigned once from the constructor. CertificateChain filters this set before building
        /// the chain.
        /// </summary>
        public IEnumerable<ICertificateVerification> UsedCertsWithVerification { get; }

        public ICertPathRevocationAnalysis CertPathRevocationAnalysis { get; private set; }

        /// <summary>
        /// This status and the three below (VerifiedRevocationValues,
        /// VerifiedCertificateReferences, VerifiedRevocationReferences) each read one slot of the
        /// chain verification: the chain slot, the root, the intermediate and the trust
        /// certificate.
        /// </summary>
        public ResultStatus VerifiedCertificateValues => GetRevisionData().GetChainVerification().Slot().Status;

        public ResultStatus VerifiedRevocationValues => GetRevisionData().GetChainVerification().GetRootCertificate().Status;

        public ReadonlyCertificateSlots GetTrustedListResult()
        {
            return trustedListResult;
        }

        private void SetTrustedListResult(ReadonlyCertificateSlots value)
        {
            trustedListResult = value;
        }

        public CertificateSlots GetRevocationResult()
        {
            return revocationResult;
        }

        private void SetRevocationResult(CertificateSlots value)
        {
            revocationResult = value;
        }

        /// <summary>
        /// Returns the value set in the constructor, which may be null.
        /// </summary>
        public string GetSignatureId()
        {
            return _InfoType;
        }

        private void SetSignatureId(string value)
        {
            _InfoType = value;
        }

        public FinalConclusions FinalConclusion => _FinalConclusions;

        /// <summary>
        /// Rebuilt on every read. Each child document of the signature becomes one
        /// CounterSignatureInfo, in the order Children() yields them.
        /// </summary>
        public IList<ICounterSignatureInfo> CounterSignatureInfos
        {
            get
            {
                IList<ICounterSignatureInfo> signatureInfos = new List<ICounterSignatureInfo>();
                foreach (IDocumentModel counterSignature in GetRevisionData().GetSignature().Children())
                {
                    var signature = new CounterSignatureInfo(counterSignature, GetVerificationOptions(), GetRevisionData().GetSignature());
                    // A counter-signature is paired with its verification by comparing signing
                    // times only. If several verifications share that time, the last one in the
                    // sequence sets the result. If none matches, the result stays at the value the
                    // CounterSignatureInfo starts with.
                    foreach (SignatureVerificationInfo verification in GetRevisionData().GetSignatureVerification().CounterSignatureVerifications())
                    {
                        if (verification.SigningTime == counterSignature.SigningTime())
                        {
                            signature.SignatureVerificationResult = verification.SignatureVerificationResult.Status;
                        }
                    }
                    signatureInfos.Add(signature);
                }
                return signatureInfos;
            }
        }

        public ResultStatus VerifiedCertificateReferences => GetRevisionData().GetChainVerification().GetIntermediateCertificate().Status;

        public ResultStatus VerifiedRevocationReferences => GetRevisionData().GetChainVerification().GetTrustCertificate().Status;

        public ICymeLorDocument SignedContent => _SignedContent;

        /// <summary>
        /// Certificates carrying the QC compliance statement are removed before the chain is built
        /// from the signing certificate. Certificates with no QC statements at all are kept.
        /// </summary>
        public IList<DorsaRio.X509Certificate> CertificateChain
        {
            get
            {
                var allCerts = UsedCertsWithVerification.Where(c => IsNotExcludedCert(c)).Select(x => x.Certificate).ToList();
                return CertificateChainBuilder.BuildChain(SigningCertificate, allCerts);
            }
        }

        public string FilterSubtype { get; set; }

        public string SignerName { get; set; }

        public string AlternativeSignerName { get; set; }

        public string Location { get; set; }

        public string Reason { get; set; }

        public string ContactInfo { get; set; }

        public bool IsCertification { get; set; }

        public bool IsFieldsFillAllowed { get; set; }

        public bool IsAddingAnnotationsAllowed { get; set; }

        public IList<string> FieldsLocks { get; set; }

        public string SignatureName { get; set; }

        public bool IsDocumentTimeStamp { get; set; }

        public int RevisionNumber { get; set; }

        public bool SignatureCoversWholeDocument { get; set; }

        /// <summary>
        /// Internal getter used throughout this class. It returns exactly the ValidationResult
        /// passed to the constructor.
        /// </summary>
        internal ValidationResult GetRevisionData()
        {
            return revisionData;
        }

        private void SetRevisionData(ValidationResult value)
        {
            revisionData = value;
        }

        /// <summary>
        /// The order matters: the fields are stored first, then the row index (iTemp) and the
        /// column index (iTemp2) are worked out, and finally the conclusion is read from the table.
        /// Only an index out of range is caught, so other exceptions propagate out of the
        /// constructor.
        /// </summary>
        public SignatureInformation(SignatureVerificationInfo sigVerify, CertPathAnalysis certPathRevAnalysis, ValidationResult revisionData,
            ReadonlyCertificateSlots trustedListResult, CertificateSlots revocationResult, IEnumerable<CertificateSource> usedCertsWithVerify,
            ISigningContext signingPolicy, DateTime signingTime, XadesValidator verificationOptions, ICymeLorDocument signedContent)
        {
            SetSigningTime(signingTime);
            this.signingPolicy = signingPolicy;
            UsedCertsWithVerification = usedCertsWithVerify;
            SignatureVerification = sigVerify;
            CertPathRevocationAnalysis = certPathRevAnalysis;
            SetRevisionData(revisionData);
            SetTrustedListResult(trustedListResult);
            SetRevocationResult(revocationResult);
            SetVerificationOptions(verificationOptions);
            _SignedContent = signedContent;
            // -1 means no row was chosen. It is kept when the chain works, a qualified certificate
            // exists and trustedListResult is null, and it then leads to UNDETERMINED.
            var iTemp = -1;

            // The row is the position (1 to 4) of the first VALID trusted-list slot, checked in
            // order, or 0 when none is VALID. For example, if First is invalid and Second is
            // VALID, the row is 2.
            if (certPathRevAnalysis.TrustedListInformation.IsTrustedListChainWorking() && trustedListResult != null)
            {
                if (trustedListResult.First?.Status == ResultStatus.VALID)
                {
                    iTemp = 1;
                }
                else if (trustedListResult.Second?.Status == ResultStatus.VALID)
                {
                    iTemp = 2;
                }
                else if (trustedListResult.Third?.Status == ResultStatus.VALID)
                {
                    iTemp = 3;
                }
                else if (trustedListResult.Fourth?.Status == ResultStatus.VALID)
                {
                    iTemp = 4;
                }
                else
                {
                    iTemp = 0;
                }
            }
            // A chain that is not working forces row 5, replacing the -1 left by the block above,
            // which requires a working chain.
            if (!certPathRevAnalysis.TrustedListInformation.IsTrustedListChainWorking())
            {
                iTemp = 5;
                SetSignatureId(LookupTable.GetCachedString848());
            }
            // This overrides the row chosen above with 7 whenever the chain works but has no
            // qualified certificate, even if a slot was VALID. The previous condition and this one
            // exclude each other, so at most one of them sets the signature id.
            if (certPathRevAnalysis.TrustedListInformation.IsTrustedListChainWorking() && !certPathRevAnalysis.TrustedListInformation.HasQualifiedCertificate())
            {
                iTemp = 7;
                SetSignatureId(LookupTable.GetCachedString849());
            }
            // Column selection starts at -1. A column that is still -1 at the end makes the table
            // lookup throw, so the result is UNDETERMINED.
            var iTemp2 = -1;
            // Column 0 is set only for this combination: Third, Second and Fourth present and not
            // VALID, and First VALID. The switch below keeps that 0, because that case falls
            // through to its default arm.
            if (revocationResult != null)
            {
                var third = revocationResult.Third;
                if (third != null && third.Status != ResultStatus.VALID)
                {
                    var second = revocationResult.Second;
                    if (second != null && second.Status != ResultStatus.VALID)
                    {
                        var first = revocationResult.First;
                        if (first != null && first.Status == ResultStatus.VALID)
                        {
                            var fourth = revocationResult.Fourth;
                            if (fourth != null && fourth.Status != ResultStatus.VALID)
                            {
                                iTemp2 = 0;
                            }
                        }
                    }
                }
            }
            // Without revocation results the column is 9, the last column of every row.
            if (revocationResult == null)
            {
                iTemp2 = 9;
            }
            else
            {
                // A not-null revocationResult is read here without null checks on its four slots.
                var thirdValid = revocationResult.Third.Status == ResultStatus.VALID;
                var secondValid = revocationResult.Second.Status == ResultStatus.VALID;
                var firstValid = revocationResult.First.Status == ResultStatus.VALID;
                var fourthValid = revocationResult.Fourth.Status == ResultStatus.VALID;
                // Worked cases: Third VALID, Second not, First VALID, Fourth not gives 1. Third
                // VALID, Second VALID, First not, Fourth VALID gives 5. Third, Second and First
                // all invalid gives 7 or 3, depending on Fourth. Third, Second and First all VALID
                // throws InvalidOperationException, which the later catch does not handle. Third
                // invalid with Second or First VALID keeps the earlier value, either 0 or -1.
                iTemp2 = thirdValid switch
                {
                    false when !secondValid && !firstValid => fourthValid ? 7 : 3,
                    true => secondValid
                        ? (firstValid ? throw new InvalidOperationException(LookupTable.GetCachedString850()) : (fourthValid ? 5 : 4))
                        : (firstValid ? (fourthValid ? 2 : 1) : (fourthValid ? 8 : 6)),
                    _ => iTemp2,
                };
            }

            // Logs the row and column one-based, so a missing choice (-1) appears as 0.
            Logger.Trace(LookupTable.GetCachedString851() + (iTemp + 1).ToString() + LookupTable.GetCachedString852() + (iTemp2 + 1).ToString());

            try
            {
                // The table has 8 rows (0 to 7) and 10 columns (0 to 9). Row 6 is never chosen by
                // the code above. For example, row 1 and column 1 give QES, and row 2 and column 1
                // give AdES_QC.
                FinalConclusions[][] conclusionTable = new FinalConclusions[][]
                {
                    new FinalConclusions[] { FinalConclusions.AdES_QC, FinalConclusions.AdES_QC, FinalConclusions.QES, FinalConclusions.QES, FinalConclusions.QES, FinalConclusions.QES, FinalConclusions.AdES_QC, FinalConclusions.AdES, FinalConclusions.QES, FinalConclusions.AdES },
                    new FinalConclusions[] { FinalConclusions.QES, FinalConclusions.QES, FinalConclusions.QES, FinalConclusions.QES, FinalConclusions.QES, FinalConclusions.QES, FinalConclusions.QES, FinalConclusions.AdES, FinalConclusions.QES, FinalConclusions.AdES },
                    new FinalConclusions[] { FinalConclusions.AdES_QC, FinalConclusions.AdES_QC, FinalConclusions.AdES_QC, FinalConclusions.AdES_QC, FinalConclusions.AdES_QC, FinalConclusions.AdES_QC, FinalConclusions.AdES_QC, FinalConclusions.AdES, FinalConclusions.AdES_QC, FinalConclusions.AdES },
                    new FinalConclusions[] { FinalConclusions.AdES_QC, FinalConclusions.AdES_QC, FinalConclusions.QES, FinalConclusions.QES, FinalConclusions.QES, FinalConclusions.QES, FinalConclusions.AdES_QC, FinalConclusions.AdES, FinalConclusions.QES, FinalConclusions.AdES },
                    new FinalConclusions[] { FinalConclusions.AdES_QC, FinalConclusions.AdES_QC, FinalConclusions.QES, FinalConclusions.QES, FinalConclusions.QES, FinalConclusions.QES, FinalConclusions.AdES_QC, FinalConclusions.AdES, FinalConclusions.QES, FinalConclusions.AdES },
                    new FinalConclusions[] { FinalConclusions.AdES_QC, FinalConclusions.AdES_QC, FinalConclusions.QES, FinalConclusions.QES, FinalConclusions.QES, FinalConclusions.QES, FinalConclusions.AdES_QC, FinalConclusions.AdES, FinalConclusions.QES, FinalConclusions.AdES },
                    new FinalConclusions[] { FinalConclusions.AdES_QC, FinalConclusions.AdES_QC, FinalConclusions.QES, FinalConclusions.QES, FinalConclusions.QES, FinalConclusions.QES, FinalConclusions.AdES_QC, FinalConclusions.AdES, FinalConclusions.QES, FinalConclusions.AdES },
                    new FinalConclusions[] { FinalConclusions.AdES_QC, FinalConclusions.AdES_QC, FinalConclusions.QES, FinalConclusions.QES, FinalConclusions.QES, FinalConclusions.QES, FinalConclusions.AdES_QC, FinalConclusions.AdES, FinalConclusions.QES, FinalConclusions.AdES },
                };
                // A row or column of -1 throws IndexOutOfRangeException here, so it reaches the
                // catch below.
                _FinalConclusions = conclusionTable[iTemp][iTemp2];
            }
            catch (IndexOutOfRangeException)
            {
                _FinalConclusions = FinalConclusions.UNDETERMINED;
            }
        }

        /// <summary>
        /// Returns false when the certificate has no QC statements. Otherwise it checks for the
        /// compliance OID, which CertificateChain uses to leave such certificates out.
        /// </summary>
        private bool HasQcStatement(CertificateRecord certificate)
        {
            if (certificate.GetQcStatements() == null)
            {
                return false;
            }
            return certificate.GetQcStatements().Contains(SignatureInformation2.QcStatementOid.Compliance);
        }

        /// <summary>
        /// Metoda uzupełnia informację o właściwościach podpisu znacznikiem czasu
        /// </summary>
        /// <param name="timestamp">Obiekt nośnika znacznika czasu <see cref="TimestampResponse"/></param>
        /// <param name="info">Informacja o właściwościach znacznika czasu <see cref="TimestampInfo"/></param>
        /// <param name="references">Referencje</param>
        private TimestampInfo AddTimestampReferences(TimestampResponse timestamp, TimestampInfo info, IList<SignatureInfo> references)
        {
            // A reference matches when the text of its signer reference equals the text of the
            // token's serial number. Every matching reference is applied: the scalar fields end up
            // with the last match's values, while certificates accumulate from all matches. With
            // no match, the info is returned unchanged.
            foreach (SignatureInfo reference in references)
            {
                if (reference.GetSignerReference().ToString().Equals(timestamp.GetTimeStampToken().TimeStampInfo.SerialNumber.ToString()))
                {
                    info.SameDigest = reference.GetUnsignedAttributes().Status;
                    // The serial number is parsed back from the same string that just matched, so
                    // it equals the token's serial number as text.
                    info.SerialNumber = BigInteger.Parse(reference.GetSignerReference().ToString());
                    // Each attribute's certificate data is wrapped and appended to the existing
                    // certificate list, not replacing it.
                    foreach (var certificate in reference.Attributes.Select(x => new DorsaRio.X509Certificate(x.GetCertificateData())))
                    {
                        info.GetCertificateList().Add(certificate);
                    }

                    info.CertPathVerificationResult = reference.ReadOnlyAttributes;
                }
            }
            return info;
        }

        /// <summary>
        /// Builds the report as a list of lines and joins them at the end. Each computed property
        /// read here is evaluated again, so the report reflects the current revision data.
        /// </summary>
        public string SimpleReport()
        {
            List<string> sbTemp = new List<string>();

            sbTemp.Add(LookupTable.GetCachedString853());
            // Dates are formatted with the invariant culture, so the text does not depend on the
            // machine's locale.
            sbTemp.Add(LookupTable.GetCachedString854() + GetSigningTime().ToString(CultureInfo.InvariantCulture));
            sbTemp.Add(LookupTable.GetCachedString855() + SignatureType.ToString());
            sbTemp.Add($"{LookupTable.GetCachedString856()}{SignatureVerification.SignatureVerificationResult.Status}");
            sbTemp.Add(LookupTable.GetCachedString857() + DigestAlgorithm.Name);
            sbTemp.Add(LookupTable.GetCachedString858() + SignatureAlgorithm.Name);
            sbTemp.Add(LookupTable.GetCachedString859() + SignaturePolicyProfile.SignaturePolicyDescription + LookupTable.GetCachedString860() + SignaturePolicyType.ToString());
            sbTemp.Add(LookupTable.GetCachedString861() + SignatureVerification.SigningTime.ToString(CultureInfo.InvariantCulture));
            sbTemp.Add(LookupTable.GetCachedString862() + GetRevisionData().GetChainVerification().GetIntermediateCertificate().Status.ToString());
            sbTemp.Add(LookupTable.GetCachedString863() + GetRevisionData().GetChainVerification().GetTrustCertificate().Status.ToString());
            sbTemp.Add(LookupTable.GetCachedString864() + GetRevisionData().GetChainVerification().Slot().Status.ToString());
            sbTemp.Add(LookupTable.GetCachedString865() + GetRevisionData().GetChainVerification().GetRootCertificate().Status.ToString());
            sbTemp.Add(LookupTable.GetCachedString866() + FinalConclusion.ToString());
            sbTemp.Add(LookupTable.GetCachedString867());
            // The "now" timestamp is taken separately for each certificate line, so lines can
            // differ slightly if the report runs across a second boundary.
            sbTemp.Add($"{LookupTable.GetCachedString868()}{DateTime.Now.ToString(CultureInfo.InvariantCulture)}{LookupTable.GetCachedString869()}{SigningCertificate.GetCertificateRecord().IsValidNow}{LookupTable.GetCachedString870()}{SigningCertificate.GetCertificateRecord().IssuerDN}{LookupTable.GetCachedString871()}{SigningCertificate.GetCertificateRecord().SubjectDN}");
            sbTemp.Add(LookupTable.GetCachedString872());
            // TimeStampInfos is rebuilt for this loop. An empty timestamp list leaves only the
            // section header.
            foreach (var timeStampInfo in TimeStampInfos)
            {
                sbTemp.Add($"{LookupTable.GetCachedString873()}{timeStampInfo.TimestampType.ToString()}{LookupTable.GetCachedString874()}{timeStampInfo.SameDigest}{LookupTable.GetCachedString875()}{timeStampInfo.GenerationTime.ToString(CultureInfo.InvariantCulture)}{LookupTable.GetCachedString876()}{(timeStampInfo.Signer != null ? timeStampInfo.Signer.GetCertificateRecord().SubjectDN.ToString() : LookupTable.GetNoSignerText())}");
            }

            sbTemp.Add(LookupTable.GetCachedString877());
            // CounterSignatureInfos builds a new list on each access, so Count and every index
            // read here rebuild it. The items stay in the same order because they come from the
            // same children.
            for (var i = 0; i < CounterSignatureInfos.Count; i++)
            {
                var counterSignature = CounterSignatureInfos[i];
                // The counter-signature number printed is the zero-based loop index.
                sbTemp.Add($"{LookupTable.GetCachedString878()}{i}{LookupTable.GetCachedString879()}");
                sbTemp.Add($"{LookupTable.GetCachedString880()}{counterSignature.SigningTime}");
                sbTemp.Add($"{LookupTable.GetCachedString881()}{counterSignature.SignatureVerificationResult}");
                sbTemp.Add(LookupTable.GetCachedString882() + counterSignature.SignaturePolicyProfile.SignaturePolicyDescription + LookupTable.GetCachedString860() + counterSignature.SignaturePolicyType.ToString());
                sbTemp.Add(LookupTable.GetCachedString883() + counterSignature.SignatureDigestAlgorithm.Name);
                sbTemp.Add($"{LookupTable.GetCachedString884()}{DateTime.Now.ToString(CultureInfo.InvariantCulture)}{LookupTable.GetCachedString869()}{counterSignature.SigningCertificate.GetCertificateRecord().IsValidNow}{LookupTable.GetCachedString870()}{counterSignature.SigningCertificate.GetCertificateRecord().IssuerDN}{LookupTable.GetCachedString871()}{counterSignature.SigningCertificate.GetCertificateRecord().SubjectDN}");
                sbTemp.Add(LookupTable.GetCachedString885());
                foreach (var timeStampInfo in counterSignature.TimeStampInfos)
                {
                    sbTemp.Add($"{LookupTable.GetCachedString886()}{timeStampInfo.TimestampType.ToString()}{LookupTable.GetCachedString874()}{timeStampInfo.SameDigest}{LookupTable.GetCachedString875()}{timeStampInfo.GenerationTime.ToString(CultureInfo.InvariantCulture)}{LookupTable.GetCachedString876()}{(timeStampInfo.Signer != null ? timeStampInfo.Signer.GetCertificateRecord().SubjectDN.ToString() : LookupTable.GetNoSignerText())}");
                }
                sbTemp.Add(LookupTable.GetCachedString887());
                foreach (var certificate in counterSignature.Certificates)
                {
                    sbTemp.Add($"{LookupTable.GetCachedString888()}{DateTime.Now.ToString(CultureInfo.InvariantCulture)}{LookupTable.GetCachedString869()}{certificate.GetCertificateRecord().IsValidNow}{LookupTable.GetCachedString870()}{certificate.GetCertificateRecord().IssuerDN}{LookupTable.GetCachedString871()}{certificate.GetCertificateRecord().SubjectDN}");
                }
            }
            // Lists all certificates of the main signature, not just the filtered set used by
            // CertificateChain.
            sbTemp.Add(LookupTable.GetCachedString889());
            foreach (var certificate in Certificates)
            {
                sbTemp.Add($"{LookupTable.GetCachedString868()}{DateTime.Now.ToString(CultureInfo.InvariantCulture)}{LookupTable.GetCachedString869()}{certificate.GetCertificateRecord().IsValidNow}{LookupTable.GetCachedString870()}{certificate.GetCertificateRecord().IssuerDN}{LookupTable.GetCachedString871()}{certificate.GetCertificateRecord().SubjectDN}");
            }

            // The lines are joined with the platform's newline, and no trailing newline follows
            // the last line.
            return string.Join(Environment.NewLine, sbTemp);
        }

        /// <summary>
        /// A certificate is kept for the chain only when it lacks the QC compliance statement,
        /// including when it has no QC statements at all.
        /// </summary>
        private bool IsNotExcludedCert(ICertificateVerification c)
        {
            return !HasQcStatement(c.Certificate.GetCertificateRecord());
        }
    }
}
