/*
 * Extension and static helpers that read CMS signer attributes and ASN.1 structures used in
 * signature and timestamp validation. Attribute readers take the first value of one attribute as a
 * sequence and map each element to a wrapper type. A null table or a missing or empty attribute
 * gives an empty list. Timestamp getters pull unsigned or signed timestamp attributes by OID.
 * Index helpers pick fields out of a timestamp sequence whose positions shift by one when it has
 * more than three elements, and encoding helpers build the byte inputs used to hash attributes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using App.Localization;
using App.TimeStamp.Settings;






using SignatureValidation;

using RevocationValues = Org.BouncyCastle.Asn1.Esf.RevocationValues;

using CymeLor.Globals;

using DorsaRio.Enums;
using DorsaRio.Helpers;

namespace Signing
{
    internal static partial class CmsExtensions
    {
        /// <summary>
        /// Round-trips the response through its encoding to get the ASN.1 BasicOcspResponse, then
        /// builds a new one from the same response data, algorithm, signature and certificates.
        /// </summary>
        public static BasicOcspResponse ToCertificateId(this BasicOcspResp p)
        {
            BasicOcspResponse content = BasicOcspResponse.GetInstance((Asn1Sequence)Asn1Object.FromByteArray(p.GetEncoded()));
            return new BasicOcspResponse(content.TbsResponseData, content.SignatureAlgorithm, content.Signature, content.Certs);
        }

        /// <summary>
        /// Two null IDs match and a single null does not. Hash algorithms match when equal
        /// outright, or when their OIDs agree and each parameter field is absent or DER NULL. After
        /// that the issuer name hash, the issuer key hash and the serial number must all be equal.
        /// </summary>
        public static bool IsSameCertificateId(this CertificateID p, CertificateID s)
        {
            CertID aa = p?.ToAsn1Object();
            CertID ab = s?.ToAsn1Object();
            if (aa == null)
            {
                return ab == null;
            }

            if (ab == null)
            {
                return false;
            }

            if (!object.Equals(aa.HashAlgorithm, ab.HashAlgorithm))
            {
                if (aa.HashAlgorithm == null)
                {
                    return false;
                }

                if (!(((Asn1Object)aa.HashAlgorithm.Algorithm)?.Equals(ab.HashAlgorithm.Algorithm) ?? false))
                {
                    return false;
                }

                if (!object.Equals(aa.HashAlgorithm.Parameters, ab.HashAlgorithm.Parameters))
                {
                    // Absent parameters and DER NULL parameters are treated as the same value.
                    if (aa.HashAlgorithm.Parameters != null && !aa.HashAlgorithm.Parameters.Equals(DerNull.Instance) || (ab.HashAlgorithm.Parameters != null && !ab.HashAlgorithm.Parameters.Equals(DerNull.Instance)))
                    {
                        return false;
                    }
                }
            }

            if (!(((Asn1Object)aa.IssuerNameHash)?.Equals(ab.IssuerNameHash) ?? false))
            {
                return false;
            }

            if (((Asn1Object)aa.IssuerKeyHash)?.Equals(ab.IssuerKeyHash) ?? false)
            {
                return ((Asn1Object)aa.SerialNumber)?.Equals(ab.SerialNumber) ?? false;
            }

            return false;
        }

        /// <summary>
        /// Reads the first value of the signing-certificates attribute as a sequence of certificate
        /// structures; duplicates are skipped through List.Contains, which depends on
        /// CertificateRecord equality.
        /// </summary>
        public static IList<CertificateRecord> GetSigningCertificates(this AttributeTable p)
        {
            List<CertificateRecord> list = new List<CertificateRecord>();
            if (p?[AttributeOids.SigningCertificates] == null)
            {
                return list;
            }

            foreach (Asn1Encodable item in (Asn1Sequence)p[AttributeOids.SigningCertificates].AttrValues[0])
            {
                CertificateRecord certificate = new CertificateRecord(X509CertificateStructure.GetInstance(item));
                if (!list.Contains(certificate))
                {
                    list.Add(certificate);
                }
            }

            return list;
        }

        /// <summary>
        /// Maps each OtherCertID in the complete-certificate-refs attribute to a
        /// SignedAttributeData: Name holds the hash algorithm OID and Value the hash, while Type
        /// and Oid hold the issuer and serial as strings when present.
        /// </summary>
        public static IList<SignedAttributeData> GetCompleteCertificateRefs(this AttributeTable p)
        {
            List<SignedAttributeData> list = new List<SignedAttributeData>();
            if (p == null)
            {
                return list;
            }

            if (!p.ToDictionary().ContainsKey(AttributeOids.CompleteCertificateRefs))
            {
                return list;
            }

            CmsAttribute attribute = p[AttributeOids.CompleteCertificateRefs];
            Asn1Set values = attribute?.AttrValues;
            if (values == null || values.Count <= 0)
            {
                return list;
            }

            foreach (Asn1Encodable item in (Asn1Sequence)attribute.AttrValues[0])
            {
                OtherCertID reference = OtherCertID.GetInstance(item);
                SignedAttributeData entry = new SignedAttributeData
                {
                    Name = reference.OtherCertHash.HashAlgorithm.Algorithm.Id,
                    Value = reference.OtherCertHash.GetHashValue()
                };
                if (reference.IssuerSerial != null)
                {
                    if (reference.IssuerSerial.Issuer != null)
                    {
                        entry.Type = reference.IssuerSerial.Issuer.ToString();
                    }

                    if (reference.IssuerSerial.Serial != null)
                    {
                        entry.Oid = reference.IssuerSerial.Serial.ToString();
                    }
                }

                list.Add(entry);
            }

            return list;
        }

        /// <summary>
        /// Collects only the CRL identifiers from each CrlOcspRef in the complete-revocation-refs
        /// attribute; entries without CRL IDs add nothing.
        /// </summary>
        public static IList<DigestInfo> GetCompleteRevocationRefs(this AttributeTable p)
        {
            List<DigestInfo> list = new List<DigestInfo>();
            if (p == null)
            {
                return list;
            }

            if (!p.ToDictionary().ContainsKey(AttributeOids.CompleteRevocationRefs))
            {
                return list;
            }

            CmsAttribute attribute = p[AttributeOids.CompleteRevocationRefs];
            Asn1Set values = attribute?.AttrValues;
            if (values == null || values.Count <= 0)
            {
                return list;
            }

            foreach (Asn1Encodable item in (Asn1Sequence)attribute.AttrValues[0])
            {
                CrlOcspRef reference = CrlOcspRef.GetInstance(item);
                if (reference.CrlIDs != null)
                {
                    list.AddRange(reference.CrlIDs.GetCrls().Select(crl => new DigestInfo(crl)));
                }
            }

            return list;
        }

        /// <summary>
        /// Reads the same complete-revocation-refs attribute as GetCompleteRevocationRefs but
        /// collects its OCSP identifiers, each wrapped with the flag set to true.
        /// </summary>
        public static IList<SignatureDigestInfo> GetRevocationValues(this AttributeTable p)
        {
            List<SignatureDigestInfo> list = new List<SignatureDigestInfo>();
            if (p == null)
            {
                return list;
            }

            if (!p.ToDictionary().ContainsKey(AttributeOids.CompleteRevocationRefs))
            {
                return list;
            }

            CmsAttribute attribute = p[AttributeOids.CompleteRevocationRefs];
            Asn1Set values = attribute?.AttrValues;
            if (values == null || values.Count <= 0)
            {
                return list;
            }

            foreach (Asn1Encodable item in (Asn1Sequence)attribute.AttrValues[0])
            {
                CrlOcspRef reference = CrlOcspRef.GetInstance(item);
                if (reference.OcspIDs != null)
                {
                    list.AddRange(reference.OcspIDs.GetOcspResponses().Select(ocsp => new SignatureDigestInfo(ocsp, true)));
                }
            }

            return list;
        }

        /// <summary>
        /// Parses each element of the certificate-values attribute into a certificate entry with a
        /// null second argument; a parse failure is logged, not thrown.
        /// </summary>
        public static IList<CertificateEntry> GetCertificateValues(this AttributeTable p)
        {
            List<CertificateEntry> list = new List<CertificateEntry>();
            if (p == null)
            {
                return list;
            }

            CmsAttribute attribute = p[AttributeOids.CertificateValues];
            Asn1Set values = attribute?.AttrValues;
            if (values == null || values.Count <= 0)
            {
                return list;
            }

            Asn1Sequence revocationValues = Asn1Sequence.GetInstance(attribute.AttrValues[0]);
            try
            {
                list.AddRange(revocationValues.Cast<Asn1Encodable>().Select(certificate => new CertificateEntry(new Validation.VerificationResult(new CertificateRecord(X509CertificateStructure.GetInstance(certificate))), null)));
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message, new CymeLorException(LookupTable.GetCertificateValuesErrorTitle(), LookupTable.GetDefaultMessage(), CymeLorErrorCodes.UYGULAMA_IC_HATA));
            }

            return list;
        }

        /// <summary>
        /// Takes only the OCSP values from the revocation-values attribute; a parse failure is
        /// logged, not thrown.
        /// </summary>
        public static IList<BasicOcspResp> GetOcspResponses(this AttributeTable p)
        {
            List<BasicOcspResp> list = new List<BasicOcspResp>();
            if (p == null)
            {
                return list;
            }

            CmsAttribute attribute = p[AttributeOids.RevocationValues];
            Asn1Set values = attribute?.AttrValues;
            if (values == null || values.Count <= 0)
            {
                return list;
            }

            RevocationValues revocationValues = RevocationValues.GetInstance(attribute.AttrValues[0]);
            try
            {
                list.AddRange(revocationValues.GetOcspVals().Select(response => new BasicOcspResp(response)));
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message, new CymeLorException(LookupTable.GetOcspValuesErrorTitle(), LookupTable.GetDefaultMessage(), CymeLorErrorCodes.UYGULAMA_IC_HATA));
            }

            return list;
        }

        /// <summary>
        /// Each timestamp getter falls back to an empty list, so callers never receive null.
        /// </summary>
        public static IList<TimestampResponse> GetSignatureTimestamps(this SignerInformation p)
        {
            return GetUnsignedTimestamps(p, new DerObjectIdentifier[] { AttributeOids.SignatureTimestamp }, TimestampType.SIGNATURE_TIMESTAMP) ?? new List<TimestampResponse>();
        }

        public static IList<TimestampResponse> GetValidationDataTimestamps(this SignerInformation p)
        {
            return GetUnsignedTimestamps(p, new DerObjectIdentifier[] { AttributeOids.ValidationDataTimestamp }, TimestampType.VALIDATION_DATA_TIMESTAMP) ?? new List<TimestampResponse>();
        }

        public static IList<TimestampResponse> GetRefsOnlyTimestamps(this SignerInformation p)
        {
            return GetUnsignedTimestamps(p, new DerObjectIdentifier[] { AttributeOids.RefsOnlyTimestamp }, TimestampType.VALIDATION_DATA_REFSONLY_TIMESTAMP) ?? new List<TimestampResponse>();
        }

        public static IList<TimestampResponse> GetArchiveTimestamps(this SignerInformation p)
        {
            // Archive timestamps are gathered under three attribute OIDs, and all of them are
            // tagged ARCHIVE_TIMESTAMP.
            return GetUnsignedTimestamps(p, new DerObjectIdentifier[] { AttributeOids.ArchiveTimestamp, AttributeOids.ArchiveTimestampV2, AttributeOids.ArchiveTimestampV3 }, TimestampType.ARCHIVE_TIMESTAMP) ?? new List<TimestampResponse>();
        }

        public static IList<TimestampResponse> GetContentTimestamps(this SignerInformation p)
        {
            // Content timestamps come from the signed attributes; the other kinds come from the
            // unsigned ones.
            return GetSignedTimestamps(p, new DerObjectIdentifier[] { AttributeOids.ContentTimestamp }, TimestampType.CONTENT_TIMESTAMP) ?? new List<TimestampResponse>();
        }

        /// <summary>
        /// Concatenates the five kinds in a fixed order: signature, validation data, refs-only,
        /// archive, then content.
        /// </summary>
        public static IList<TimestampResponse> GetAllTimestamps(this SignerInformation p)
        {
            List<TimestampResponse> list = new List<TimestampResponse>();
            IList<TimestampResponse> signatureTimestamps = GetSignatureTimestamps(p);
            if (signatureTimestamps != null)
            {
                list.AddRange(signatureTimestamps);
            }

            IList<TimestampResponse> validationDataTimestamps = GetValidationDataTimestamps(p);
            if (validationDataTimestamps != null)
            {
                list.AddRange(validationDataTimestamps);
            }

            IList<TimestampResponse> refsOnlyTimestamps = GetRefsOnlyTimestamps(p);
            if (refsOnlyTimestamps != null)
            {
                list.AddRange(refsOnlyTimestamps);
            }

            IList<TimestampResponse> archiveTimestamps = GetArchiveTimestamps(p);
            if (archiveTimestamps != null)
            {
                list.AddRange(archiveTimestamps);
            }

            IList<TimestampResponse> contentTimestamps = GetContentTimestamps(p);
            if (contentTimestamps != null)
            {
                list.AddRange(contentTimestamps);
            }

            return list;
        }

        /// <summary>
        /// Uses just enough fraction digits for the milliseconds. For 120 ms the text '120' trims
        /// to '12', giving two 'f' specifiers; 5 ms gives '005', which keeps all three; 0 ms adds
        /// no fraction at all. The format is then passed through WrapDiagnostic.
        /// </summary>
        public static string FormatWithMilliseconds(this DateTime p)
        {
            string format = ((p.Millisecond == 0) ? string.Empty : (LookupTable.GetFractionSeparator() + new string('f', p.Millisecond.ToString("D3").TrimEnd('0').Length)));
            return p.ToString(WrapDiagnostic(format));
        }

        /// <summary>
        /// Null gives an empty string; otherwise the labelled serial, subject, validity dates and
        /// issuer are joined on one line.
        /// </summary>
        public static string DescribeCertificate(this CertificateRecord cert)
        {
            if (cert == null)
            {
                return string.Empty;
            }

            return $"{LookupTable.GetSerialLabel()}{cert.SerialNumber}{LookupTable.GetSubjectLabel()}{cert.SubjectDN}{LookupTable.GetNotBeforeLabel()}{cert.NotBefore}{LookupTable.GetNotAfterLabel()}{cert.NotAfter}{LookupTable.GetIssuerLabel()}{cert.IssuerDN}";
        }

        /// <summary>
        /// Finds which timestamp-token attribute the table carries and returns its value, or null
        /// if none is found or it does not hold exactly one value.
        /// </summary>
        public static Asn1Sequence GetTimestampToken(AttributeTable p)
        {
            DerObjectIdentifier timestampType = FindTimestampType(p);
            return GetTimestampByOid(p, timestampType);
        }

        /// <summary>
        /// Returns the first attribute type that is one of the three timestamp-token OIDs and logs
        /// it at debug level; logs a warning and returns null when none match.
        /// </summary>
        public static DerObjectIdentifier FindTimestampType(AttributeTable p)
        {
            if (p == null)
            {
                return null;
            }

            foreach (CmsAttribute item in p.ToAsn1EncodableVector())
            {
                DerObjectIdentifier attrType = item.AttrType;
                if (AttributeOids.SignatureTimestampToken.Equals(attrType) || AttributeOids.ValidationTimestampToken.Equals(attrType) || AttributeOids.ArchiveTimestampToken.Equals(attrType))
                {
                    string formattedMessage = $"{LookupTable.GetTimestampTypePrefix()}{attrType}{LookupTable.GetTimestampTypeSuffix()}";
                    Logger.Debug(formattedMessage);
                    return attrType;
                }
            }

            Logger.Warning(LookupTable.GetTimestampTypeMissing());
            return null;
        }

        /// <summary>
        /// Returns a value only when the attribute has exactly one; zero or several values give
        /// null, as does a missing attribute.
        /// </summary>
        public static Asn1Sequence GetTimestampByOid(AttributeTable timestampUnsignedAttributes, DerObjectIdentifier p)
        {
            if (timestampUnsignedAttributes == null || p == null)
            {
                return null;
            }

            Asn1Set values = timestampUnsignedAttributes[p]?.AttrValues;
            if (values != null && values.Count == 1)
            {
                return (Asn1Sequence)values[0].ToAsn1Object();
            }

            return null;
        }

        /// <summary>
        /// A sequence with more than three elements has a leading item, read by
        /// GetSignerIdentifier, so this index moves from 0 to 1. The second and third helpers shift
        /// the same way, from 1 to 2 and from 2 to 3.
        /// </summary>
        public static Asn1Sequence GetInnerTimestamp(Asn1Sequence p)
        {
            if (p == null)
            {
                return null;
            }

            int num = 0;
            if (p.Count > 3)
            {
                num++;
            }

            return (Asn1Sequence)p[num].ToAsn1Object();
        }

        /// <summary>
        /// Keeps the tagged elements in their original order and skips untagged ones; null gives an
        /// empty list.
        /// </summary>
        public static List<Asn1TaggedObject> GetSignedDataItems(Asn1Sequence p)
        {
            List<Asn1TaggedObject> list = new List<Asn1TaggedObject>();
            if (p == null)
            {
                return list;
            }

            foreach (Asn1Encodable item in p)
            {
                if (item is Asn1TaggedObject taggedObject)
                {
                    list.Add(taggedObject);
                }
            }

            return list;
        }

        public static byte[] GetEncodedBytes(Asn1Encodable p)
        {
            return GetEncodedBytes(p, LookupTable.GetDerEncoding());
        }

        /// <summary>
        /// Encoding errors surface as a CymeLorException with the IOException as inner exception.
        /// </summary>
        private static byte[] GetEncodedBytes(Asn1Encodable p, string encoding)
        {
            try
            {
                return p.ToAsn1Object().GetEncoded(encoding);
            }
            catch (IOException ex)
            {
                throw new CymeLorException(LookupTable.GetEncodingErrorTitle(), LookupTable.GetEncodingErrorDetail(), CymeLorErrorCodes.UYGULAMA_IC_HATA, ex);
            }
        }

        public static Asn1Sequence GetSecondNestedTimestamp(Asn1Sequence p)
        {
            if (p == null)
            {
                return null;
            }

            int num = 1;
            if (p.Count > 3)
            {
                num++;
            }

            return (Asn1Sequence)p[num].ToAsn1Object();
        }

        public static Asn1Sequence GetThirdNestedTimestamp(Asn1Sequence p)
        {
            if (p == null)
            {
                return null;
            }

            int num = 2;
            if (p.Count > 3)
            {
                num++;
            }

            return (Asn1Sequence)p[num].ToAsn1Object();
        }

        /// <summary>
        /// Replaces null with an empty attribute table, so callers can index it without a null
        /// check.
        /// </summary>
        public static AttributeTable OrEmpty(AttributeTable p)
        {
            if (p != null)
            {
                return p;
            }

            return new AttributeTable(new Dictionary<DerObjectIdentifier, object>());
        }

        /// <summary>
        /// For any attribute other than the archive-timestamp token, the whole attribute's encoding
        /// is the single input; for that token there is one input per value.
        /// </summary>
        public static List<byte[]> GetHashInputs(CmsAttribute p, DerObjectIdentifier s)
        {
            if (!AttributeOids.ArchiveTimestampToken.Equals(s))
            {
                return new List<byte[]>
                {
                    GetEncodedBytes(p)
                };
            }

            return GetChainedHashInputs(p.AttrType, p.AttrValues);
        }

        /// <summary>
        /// Each input is the encoded attribute type followed by one encoded value, so a set of
        /// three values gives three byte arrays with the same leading bytes.
        /// </summary>
        public static List<byte[]> GetChainedHashInputs(DerObjectIdentifier p, Asn1Set s)
        {
            byte[] firstDigest = GetEncodedBytes(p);
            List<byte[]> list = new List<byte[]>();
            list.AddRange(s.Select(item => Concat(firstDigest, GetEncodedBytes(item))));
            return list;
        }

        private static byte[] Concat(params byte[][] byteArrays)
        {
            return byteArrays.SelectMany(bytes => bytes).ToArray();
        }

        /// <summary>
        /// Only a sequence with more than three elements has this leading item. It may be a full
        /// algorithm identifier or a bare OID; anything else gives null.
        /// </summary>
        public static AlgorithmIdentifier GetSignerIdentifier(Asn1Sequence p)
        {
            if (p == null || p.Count <= 3)
            {
                return null;
            }

            Asn1Encodable first = p[0];
            if (first is Asn1Sequence sequence)
            {
                return AlgorithmIdentifier.GetInstance(sequence);
            }

            if (first is DerObjectIdentifier)
            {
                return new AlgorithmIdentifier(DerObjectIdentifier.GetInstance(first));
            }

            return null;
        }

        /// <summary>
        /// Builds the identifier with explicit DER NULL parameters rather than leaving them absent.
        /// </summary>
        public static AlgorithmIdentifier CreateAlgorithmIdentifier(DigestAlgorithm p)
        {
            return new AlgorithmIdentifier(new DerObjectIdentifier(p.OID), DerNull.Instance);
        }

        /// <summary>
        /// Parse errors are wrapped with a prefixed message; a result of another ASN.1 type fails
        /// the cast with an InvalidCastException, which is not wrapped.
        /// </summary>
        public static T ParseAs<T>(byte[] p) where T : Asn1Object
        {
            try
            {
                return (T)Asn1Object.FromByteArray(p);
            }
            catch (IOException ex)
            {
                throw new Exception(LookupTable.GetParseErrorPrefix() + ex.Message, ex);
            }
        }

        /// <summary>
        /// Surrounds the text with the lookup table's diagnostic prefix and suffix;
        /// FormatWithMilliseconds passes its format through here.
        /// </summary>
        internal static string WrapDiagnostic(string p)
        {
            return LookupTable.GetDiagnosticPrefix() + p + LookupTable.GetDiagnosticSuffix();
        }
    }
}
