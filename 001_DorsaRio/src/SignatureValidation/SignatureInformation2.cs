/*
 * Gathers the validation results for one signature and turns them into values and a text report.
 * Properties such as SignatureAlgorithm, SignatureType, TimeStampInfos and CertificateChain are
 * recomputed on every read, mostly from SignerInfo, so they return only defaults or empty lists
 * until SignerInfo is set. ComputeFinalConclusion picks a row from CertPathRevocationAnalysis and
 * ValidationData and a column from ValidationSummary, then reads FinalConclusion from a fixed
 * 8-by-10 table; those inputs must be assigned before it runs. SimpleReport reads FinalConclusion
 * and the computed properties, so it gives a complete report only after ComputeFinalConclusion.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Numerics;
using CymeLor.Globals;
using DorsaRio.Enums;
using DorsaRio.Helpers;
using DorsaRio.Interfaces;
using Signing;
using Validation;
using App.Localization;
using DorsaRio;

namespace SignatureValidation
{
    internal class SignatureInformation2 : ISignatureInformation
    {
        // the QCStatement ids (ETSI EN 319 412-5) that the informations look for
        internal static class QcStatementOid
        {
            public static readonly Org.BouncyCastle.Asn1.DerObjectIdentifier Compliance = Org.BouncyCastle.Asn1.X509.Qualified.EtsiQCObjectIdentifiers.IdEtsiQcsQcCompliance;
        }

        public DateTime SigningTime { get; internal set; }
        public ISignatureVerification SignatureVerification { get; internal set; }
        public IEnumerable<ILogEntry> ValidationPath { get; set; } = new List<ILogEntry>();
        public DigestAlgorithm DigestAlgorithm { get; internal set; }

        /// <summary>
        /// Resolved on every read by passing the signature's algorithm string to GetByOids; when
        /// SignerInfo or its signature is missing, an empty string is passed instead.
        /// </summary>
        public SignatureAlgorithm SignatureAlgorithm => SignatureAlgorithm.GetByOids(SignerInfo?.GetSignature()?.SignatureAlgorithm ?? string.Empty);

        /// <summary>
        /// Builds a new list on each read, so changes to the returned list are not kept. Timestamps
        /// embedded in the signature are listed first and matched against GetTimestampsResult
        /// verifications; signature-timestamp verifications follow, matched against their own
        /// verification list.
        /// </summary>
        public IList<ITimeStampInfo> TimeStampInfos
        {
            get
            {
                List<ITimeStampInfo> list = new List<ITimeStampInfo>();

                // Without a validator there is nothing to enumerate, so callers get an empty list
                // rather than null.
                if (SignerInfo == null)
                {
                    return list;
                }

                foreach (TimestampResponse timestampInfo in SignerInfo.GetSignature().Timestamps())
                {
                    // Signer stays null when FindFirstMatch finds no signer certificate.
                    // Certificates holds every certificate the token's store returns for a null
                    // selector, each wrapped as X509Certificate.
                    TimestampInfo trustedPKInfo = new TimestampInfo
                    {
                        GenerationTime = timestampInfo.GetGenerationTime(),
                        Signer = timestampInfo.FindFirstMatch() != null ? new X509Certificate(timestampInfo.FindFirstMatch()) : null,
                        TimestampType = timestampInfo.GetTimestampType(),
                        TimestampToken = timestampInfo.GetTimeStampToken().GetEncoded(),
                        Certificates = timestampInfo.GetTimeStampToken().GetCertificates().EnumerateMatches(null).ToList().Select(l => new X509Certificate(l)).ToList()
                    };

                    // Adds the digest status, serial number, extra certificates and path result
                    // from any verification whose signer reference matches this token.
                    trustedPKInfo = ApplyMatchingTimestamp(timestampInfo, trustedPKInfo, SignerInfo.GetTimestampsResult().TimestampVerifications);

                    list.Add(trustedPKInfo);
                }

                // A missing or INVALID signature-timestamp result skips only this second group;
                // the embedded timestamps collected above are still returned.
                if (SignerInfo.GetSignatureTimestamps() == null || SignerInfo.GetSignatureTimestamps().Slot.Status == ResultStatus.INVALID)
                {
                    return list;
                }

                foreach (SignatureInfo item in SignerInfo.GetSignatureTimestamps().TimestampVerifications)
                {
                    TimestampInfo trustedPKInfo2 = new TimestampInfo
                    {
                        GenerationTime = item.GetTimestamp().GetGenerationTime(),
                        Signer = item.GetTimestamp().FindFirstMatch() != null ? new X509Certificate(item.GetTimestamp().FindFirstMatch()) : null,
                        TimestampType = item.GetTimestamp().GetTimestampType(),
                        TimestampToken = item.GetTimestamp().GetTimeStampToken().GetEncoded(),
                        Certificates = item.GetTimestamp().GetTimeStampToken().GetCertificates().EnumerateMatches(null).ToList().Select(l => new X509Certificate(l)).ToList()
                    };

                    // Matching here uses the signature-timestamp verifications, not the list used
                    // in the first loop.
                    list.Add(ApplyMatchingTimestamp(item.GetTimestamp(), trustedPKInfo2, SignerInfo.GetSignatureTimestamps().TimestampVerifications));
                }

                return list;
            }
        }

        /// <summary>
        /// Checks run from the most complete level down, and the first VALID slot wins. For
        /// example, a VALID signature-timestamp slot gives PAdES_LTA even if later slots are VALID
        /// too. The result is NONE for document timestamps, for a missing SignerInfo, or when no
        /// slot is VALID.
        /// </summary>
        public SignatureType SignatureType
        {
            get
            {
                SignatureType result = SignatureType.NONE;
                if (IsDocumentTimeStamp || SignerInfo == null)
                {
                    return result;
                }

                if (SignerInfo.GetSignatureTimestamps().Slot.Status == ResultStatus.VALID)
                {
                    result = SignatureType.PAdES_LTA;
                }
                else if (SignerInfo.GetValidationLevels().Slot().Status == ResultStatus.VALID)
                {
                    result = SignatureType.PAdES_LT;
                }
                else if (SignerInfo.GetTimestampsResult().Slot.Status == ResultStatus.VALID)
                {
                    result = SignatureType.PAdES_T;
                }
                else if (((SlotHolderBase)SignerInfo.GetPolicyResult()).Slot.Status == ResultStatus.VALID)
                {
                    result = SignatureType.PAdES_EPES;
                }
                else if (SignerInfo.GetSignerResult().Slot().Status == ResultStatus.VALID)
                {
                    result = SignatureType.PAdES_B;
                }

                return result;
            }
        }

        public X509Certificate SigningCertificate { get; internal set; }
        public IList<X509Certificate> Certificates { get; internal set; } = new List<X509Certificate>();

        /// <summary>
        /// Falls back to SignaturePolicyProfile.None when the validator, policy result or slot is
        /// missing.
        /// </summary>
        public SignaturePolicyProfile SignaturePolicyProfile => SignerInfo?.GetPolicyResult()?.Slot() ?? SignaturePolicyProfile.None;

        /// <summary>
        /// Gives the enum's default value when no policy reference is present.
        /// </summary>
        public SignaturePolicyType SignaturePolicyType => SignerInfo?.GetSignature()?.PolicyReference?.PolicyType ?? default(SignaturePolicyType);

        public ISigningContext SignatureDictionary { get; internal set; }
        public IEnumerable<ICertificateVerification> UsedCertsWithVerification { get; internal set; }
        public ICertPathRevocationAnalysis CertPathRevocationAnalysis { get; internal set; }
        /// <summary>
        /// First validation level; any missing link in the chain gives UNDETERMINED.
        /// </summary>
        public ResultStatus VerifiedCertificateValues => SignerInfo?.GetValidationLevels()?.Slot()?.Status ?? ResultStatus.UNDETERMINED;

        /// <summary>
        /// Second validation level, with the same UNDETERMINED fallback.
        /// </summary>
        public ResultStatus VerifiedRevocationValues => SignerInfo?.GetValidationLevels()?.GetSecondLevel()?.Status ?? ResultStatus.UNDETERMINED;

        public ReadonlyCertificateSlots ValidationData { get; internal set; }
        public CertificateSlots ValidationSummary { get; internal set; }

        public string SignatureId { get; internal set; }
        public FinalConclusions FinalConclusion { get; internal set; }
        public ICymeLorDocument SignedContent { get; set; }
        /// <summary>
        /// Built on every read from the signing certificate and the verified certificates.
        /// Certificates with the time-stamping extended key usage are left out of the candidate
        /// pool. Returns an empty list when there is no signing certificate or when
        /// UsedCertsWithVerification is null.
        /// </summary>
        public IList<X509Certificate> CertificateChain => SigningCertificate == null ? new List<X509Certificate>() : CertificateChainBuilder.BuildChain(SigningCertificate, (UsedCertsWithVerification?.Where(IsNotTimeStampCertificate).Select(l => l.Certificate)?.ToList()) ?? new List<X509Certificate>());

        public SignaturePackaging SignaturePackaging { get; set; }
        public IList<ICounterSignatureInfo> CounterSignatureInfos { get; set; }
        public ResultStatus VerifiedCertificateReferences { get; set; }
        public ResultStatus VerifiedRevocationReferences { get; set; }

        /// <summary>
        /// Starts as an empty array, not null, so readers can take its length without a null check.
        /// </summary>
        public byte[] RawContent { get; set; } = Array.Empty<byte>();

        public int RevisionNumber { get; internal set; }
        public bool SignatureCoversWholeDocument { get; internal set; }
        public string FilterSubtype { get; internal set; }
        public string SignerName { get; internal set; }
        public string AlternativeSignerName { get; internal set; }
        public string Location { get; internal set; }
        public string Reason { get; internal set; }
        public string ContactInfo { get; internal set; }
        public bool IsCertification { get; internal set; }
        public bool IsFieldsFillAllowed { get; internal set; }
        public bool IsAddingAnnotationsAllowed { get; internal set; }
        public IList<string> FieldsLocks { get; internal set; }
        public string SignatureName { get; internal set; }
        /// <summary>
        /// When true, SignatureType returns NONE without looking at SignerInfo.
        /// </summary>
        public bool IsDocumentTimeStamp { get; set; }

        internal ResultStatus DocumentStatus { get; set; }
        /// <summary>
        /// Source for most computed properties; leaving it null makes them return their defaults.
        /// </summary>
        internal SignatureValidator3 SignerInfo { get; set; }
        internal byte[] SignatureBytes { get; set; }
        internal DateTime CreationTime { get; set; }

        /// <summary>
        /// Filter used by CertificateChain so that time-stamping certificates are not offered as
        /// chain candidates.
        /// </summary>
        private bool IsNotTimeStampCertificate(ICertificateVerification verification)
        {
            return !IsTimeStampCertificate(verification.Certificate.GetCertificateRecord());
        }

        /// <summary>
        /// Compares each verification's signer reference, as a string, with the decimal string of
        /// the token signer's serial number. Each match sets SameDigest, SerialNumber and
        /// CertPathVerificationResult and appends its certificates, so with several matches the
        /// last one wins for the single fields while certificates build up. The same info object is
        /// returned, changed in place.
        /// </summary>
        private TimestampInfo ApplyMatchingTimestamp(TimestampResponse timestamp, TimestampInfo info, IList<SignatureInfo> timestamps)
        {
            foreach (SignatureInfo item in timestamps)
            {
                if (item.GetSignerReference().ToString().Equals(timestamp.GetTimeStampToken().SignerID.SerialNumber.ToString()))
                {
                    info.SameDigest = item.GetUnsignedAttributes().Status;
                    // The reference string has just compared equal to the serial number's string,
                    // so it parses as that number.
                    info.SerialNumber = BigInteger.Parse(item.GetSignerReference().ToString());
                    foreach (X509Certificate certificate in item.Attributes.Select(v => new X509Certificate(v.GetCertificateData())))
                    {
                        info.GetCertificateList().Add(certificate);
                    }

                    info.CertPathVerificationResult = item.ReadOnlyAttributes;
                }
            }

            return info;
        }

        private bool IsTimeStampCertificate(CertificateRecord certificate)
        {
            // A certificate without an extended key usage list is treated as not a time-stamping
            // certificate.
            return certificate.GetExtendedKeyUsage() != null && certificate.GetExtendedKeyUsage().Contains(Org.BouncyCastle.Asn1.X509.KeyPurposeID.id_kp_timeStamping);
        }

        /// <summary>
        /// Row and column start out as codes that the table below maps to a conclusion. Row -1 is
        /// left when there is no revocation data, or when ValidationData is null while revocation
        /// data with inner data is present; indexing with -1 throws and ends in UNDETERMINED.
        /// </summary>
        internal void ComputeFinalConclusion()
        {
            int row = -1;
            int column;
            SignatureInfoWrapper certPathVerificationResult = CertPathRevocationAnalysis?.RevocationData;
            // Rows 1 to 4 name the first VALID slot of ValidationData in order First to Fourth,
            // and row 0 means none is VALID. Example: First INVALID, Second VALID gives row 2.
            if (certPathVerificationResult != null && certPathVerificationResult.HasInner() && ValidationData != null)
            {
                ReadonlyCertificateSlots validationData = ValidationData;
                if (validationData.First?.Status == ResultStatus.VALID)
                {
                    row = 1;
                }
                else if (validationData.Second?.Status == ResultStatus.VALID)
                {
                    row = 2;
                }
                else if (validationData.Third?.Status == ResultStatus.VALID)
                {
                    row = 3;
                }
                else if (validationData.Fourth?.Status == ResultStatus.VALID)
                {
                    row = 4;
                }
                else
                {
                    row = 0;
                }
            }

            // Revocation data with no inner data gives row 5 and replaces SignatureId with a fixed
            // LookupTable string. A null RevocationData makes the comparison false, so row stays
            // as it was.
            if (CertPathRevocationAnalysis?.RevocationData?.HasInner() == false)
            {
                row = 5;
                SignatureId = LookupTable.GetCachedString848();
            }

            // Inner data that is not valid gives row 7 and overrides any row from 0 to 4 chosen
            // above, again replacing SignatureId.
            if (CertPathRevocationAnalysis?.RevocationData != null && CertPathRevocationAnalysis.RevocationData.HasInner() && !CertPathRevocationAnalysis.RevocationData.IsValid())
            {
                row = 7;
                SignatureId = LookupTable.GetCachedString849();
            }

            // Without a summary the column is 9, which gives AdES in every row.
            if (ValidationSummary == null)
            {
                column = 9;
            }
            else
            {
                bool thirdValid = ValidationSummary.Third.Status == ResultStatus.VALID;
                bool secondValid = ValidationSummary.Second.Status == ResultStatus.VALID;
                bool firstValid = ValidationSummary.First.Status == ResultStatus.VALID;
                bool fourthValid = ValidationSummary.Fourth.Status == ResultStatus.VALID;

                // The column encodes which ValidationSummary slots are VALID. Example: First
                // VALID, Second INVALID, Fourth VALID gives column 2, and row 1 then gives QES.
                // When First, Second and Third are all VALID, no column applies and the method
                // throws, whatever Fourth holds.
                if (!secondValid && !firstValid)
                {
                    if (thirdValid)
                    {
                        column = fourthValid ? 8 : 6;
                    }
                    else
                    {
                        column = fourthValid ? 7 : 3;
                    }
                }
                else if (!secondValid)
                {
                    column = fourthValid ? 2 : 1;
                }
                else if (!firstValid)
                {
                    column = fourthValid ? 5 : 4;
                }
                else if (!thirdValid)
                {
                    column = 6;
                }
                else
                {
                    // This exception is thrown outside the try below, so it reaches the caller
                    // instead of becoming UNDETERMINED.
                    throw new InvalidOperationException(LookupTable.GetCachedString850());
                }
            }

            string text = LookupTable.GetCachedString851();
            // Row and column are logged one-based, so row 0 and column 9 appear as 1 and 10.
            int position = row + 1;
            string text2 = position.ToString();
            string text3 = LookupTable.GetCachedString852();
            position = column + 1;
            Logger.Trace(text + text2 + text3 + position);
            // The catch handles only out-of-range indexes, such as row -1. Any valid pair gets its
            // value straight from the table.
            try
            {
                // Rows follow the row codes above and columns follow the column codes. Row 1 gives
                // QES except in columns 7 and 9, and row 2 gives AdES_QC except in those columns.
                // The other rows repeat one pattern: AdES_QC in columns 0, 1 and 6, AdES in 7 and
                // 9, and QES elsewhere.
                FinalConclusion = new FinalConclusions[8][]
                {
                    new FinalConclusions[10]
                    {
                        FinalConclusions.AdES_QC,
                        FinalConclusions.AdES_QC,
                        FinalConclusions.QES,
                        FinalConclusions.QES,
                        FinalConclusions.QES,
                        FinalConclusions.QES,
                        FinalConclusions.AdES_QC,
                        FinalConclusions.AdES,
                        FinalConclusions.QES,
                        FinalConclusions.AdES
                    },
                    new FinalConclusions[10]
                    {
                        FinalConclusions.QES,
                        FinalConclusions.QES,
                        FinalConclusions.QES,
                        FinalConclusions.QES,
                        FinalConclusions.QES,
                        FinalConclusions.QES,
                        FinalConclusions.QES,
                        FinalConclusions.AdES,
                        FinalConclusions.QES,
                        FinalConclusions.AdES
                    },
                    new FinalConclusions[10]
                    {
                        FinalConclusions.AdES_QC,
                        FinalConclusions.AdES_QC,
                        FinalConclusions.AdES_QC,
                        FinalConclusions.AdES_QC,
                        FinalConclusions.AdES_QC,
                        FinalConclusions.AdES_QC,
                        FinalConclusions.AdES_QC,
                        FinalConclusions.AdES,
                        FinalConclusions.AdES_QC,
                        FinalConclusions.AdES
                    },
                    new FinalConclusions[10]
                    {
                        FinalConclusions.AdES_QC,
                        FinalConclusions.AdES_QC,
                        FinalConclusions.QES,
                        FinalConclusions.QES,
                        FinalConclusions.QES,
                        FinalConclusions.QES,
                        FinalConclusions.AdES_QC,
                        FinalConclusions.AdES,
                        FinalConclusions.QES,
                        FinalConclusions.AdES
                    },
                    new FinalConclusions[10]
                    {
                        FinalConclusions.AdES_QC,
                        FinalConclusions.AdES_QC,
                        FinalConclusions.QES,
                        FinalConclusions.QES,
                        FinalConclusions.QES,
                        FinalConclusions.QES,
                        FinalConclusions.AdES_QC,
                        FinalConclusions.AdES,
                        FinalConclusions.QES,
                        FinalConclusions.AdES
                    },
                    new FinalConclusions[10]
                    {
                        FinalConclusions.AdES_QC,
                        FinalConclusions.AdES_QC,
                        FinalConclusions.QES,
                        FinalConclusions.QES,
                        FinalConclusions.QES,
                        FinalConclusions.QES,
                        FinalConclusions.AdES_QC,
                        FinalConclusions.AdES,
                        FinalConclusions.QES,
                        FinalConclusions.AdES
                    },
                    new FinalConclusions[10]
                    {
                        FinalConclusions.AdES_QC,
                        FinalConclusions.AdES_QC,
                        FinalConclusions.QES,
                        FinalConclusions.QES,
                        FinalConclusions.QES,
                        FinalConclusions.QES,
                        FinalConclusions.AdES_QC,
                        FinalConclusions.AdES,
                        FinalConclusions.QES,
                        FinalConclusions.AdES
                    },
                    new FinalConclusions[10]
                    {
                        FinalConclusions.AdES_QC,
                        FinalConclusions.AdES_QC,
                        FinalConclusions.QES,
                        FinalConclusions.QES,
                        FinalConclusions.QES,
                        FinalConclusions.QES,
                        FinalConclusions.AdES_QC,
                        FinalConclusions.AdES,
                        FinalConclusions.QES,
                        FinalConclusions.AdES
                    }
                }[row][column];
            }
            catch (IndexOutOfRangeException)
            {
                // Leaves SignatureId and any earlier changes as they are; only the conclusion
                // falls back.
                FinalConclusion = FinalConclusions.UNDETERMINED;
            }
        }

        /// <summary>
        /// Joins one text line per entry with Environment.NewLine. A null in a chain that uses ?.
        /// becomes empty text in the concatenation rather than an error. TimeStampInfos is rebuilt
        /// here, and DateTime.Now is read once per certificate line, so two calls can give
        /// different text.
        /// </summary>
        public string SimpleReport()
        {
            List<string> list = new List<string>
            {
                LookupTable.GetCachedString853()
            };
            // The invariant culture keeps date formats the same whatever the current culture is.
            list.Add(LookupTable.GetCachedString854() + SigningTime.ToString(CultureInfo.InvariantCulture));
            list.Add(LookupTable.GetCachedString855() + SignatureType.ToString());
            list.Add(LookupTable.GetCachedString856() + SignatureVerification?.SignatureVerificationResult.Status);
            list.Add(LookupTable.GetCachedString857() + DigestAlgorithm?.Name);
            list.Add(LookupTable.GetCachedString858() + SignatureAlgorithm.Name);
            list.Add(LookupTable.GetCachedString859() + SignaturePolicyProfile.SignaturePolicyDescription + LookupTable.GetCachedString860() + SignaturePolicyType.ToString());
            list.Add(LookupTable.GetCachedString861() + SignatureVerification?.SigningTime.ToString(CultureInfo.InvariantCulture));
            list.Add(LookupTable.GetCachedString864() + SignerInfo?.GetValidationLevels()?.Slot()?.Status.ToString());
            list.Add(LookupTable.GetCachedString865() + SignerInfo?.GetValidationLevels()?.GetSecondLevel()?.Status.ToString());
            list.Add(LookupTable.GetCachedString866() + FinalConclusion.ToString());
            list.Add(LookupTable.GetCachedString867());
            // Signing certificate line with the current time, current validity, subject and
            // issuer; all three parts are empty when there is no signing certificate.
            list.Add(LookupTable.GetCachedString868() + DateTime.Now.ToString(CultureInfo.InvariantCulture) + LookupTable.GetCachedString869() + SigningCertificate?.GetCertificateRecord().IsValidNow + LookupTable.GetCachedString870() + SigningCertificate?.GetCertificateRecord().SubjectDN + LookupTable.GetCachedString871() + SigningCertificate?.GetCertificateRecord().IssuerDN);
            list.Add(LookupTable.GetCachedString872());
            foreach (ITimeStampInfo timeStampInfo in TimeStampInfos)
            {
                // A timestamp without a resolved signer certificate shows the LookupTable.F() text
                // in place of an issuer.
                list.Add(LookupTable.GetCachedString873() + timeStampInfo.TimestampType.ToString() + LookupTable.GetCachedString874() + timeStampInfo.SameDigest + LookupTable.GetCachedString875() + timeStampInfo.GenerationTime.ToString(CultureInfo.InvariantCulture) + LookupTable.GetCachedString876() + ((timeStampInfo.Signer != null) ? timeStampInfo.Signer.GetCertificateRecord().IssuerDN.ToString() : LookupTable.F()));
            }

            list.Add(LookupTable.GetCachedString889());
            // Lists the Certificates property as stored, not the chain built by CertificateChain.
            foreach (X509Certificate certificate in Certificates)
            {
                list.Add(LookupTable.GetCachedString868() + DateTime.Now.ToString(CultureInfo.InvariantCulture) + LookupTable.GetCachedString869() + certificate.GetCertificateRecord().IsValidNow + LookupTable.GetCachedString870() + certificate.GetCertificateRecord().SubjectDN + LookupTable.GetCachedString871() + certificate.GetCertificateRecord().IssuerDN);
            }

            return string.Join(Environment.NewLine, list);
        }
    }
}
