/*
 * Produces a CMS signature for DevExpress's IExternalSigner, with the private key reached through
 * a PKCS#11 session and object handle. The constructor fixes the digest algorithm, the signature
 * OID, the key handle and the certificate chain, which is built and then reversed; it also defers
 * CRL fetching in a Lazy. BuildCms gathers revocation data, encodes the signed attributes, has the
 * token sign them and optionally timestamps that signature. It then nests the signer info, digest
 * algorithm set, certificate set and content type into DER structures inside a final BER wrapper.
 * GetSignatureSize estimates the room needed from the same chain, clients and CRLs.
 */
namespace Validation;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using App.Localization;
using DevExpress.Office.DigitalSignatures;
using DevExpress.Office.Tsp;
using DevExpress.Pdf;
using DevExpress.Pdf.Native;
using Net.Pkcs11Interop.HighLevelAPI;
using Signing;
using CymeLor.Globals;
using DorsaRio;

internal class PkcsExternalSigner : IExternalSigner
{
 /// <summary>
 /// Set through SetEncodedCrls. The constructor supplies a Lazy over LoadCrlsOrEmpty, so CRLs are
 /// fetched at most once, on first use, with whatever CrlClient holds at that moment.
 /// </summary>
 private Lazy<IList<byte[]>> encodedCrls;

 private readonly IDigestCalculator digestCalculator;

 private readonly string signatureAlgorithmOid;

 private readonly IList<X509Certificate2> chainCertificates;

 private readonly ISession session;

 /// <summary>
 /// Null when the parameters carry no signing certificate; BuildCms rejects that case before doing
 /// any work.
 /// </summary>
 private readonly CertificateRecord? signingCertificate;

 private readonly IMechanism mechanism;

 private readonly IObjectHandle signerHandle;

 private readonly SignatureParameters signatureParameters;

 public PkcsExternalSigner(SignatureParameters parameters, ISession session, IMechanism mechanism, ITsaClient tsaClient, IOcspClient ocspClient, ICrlClient crlClient)
 {
 signatureParameters = parameters;
 this.session = session;
 signingCertificate = parameters.SigningCertificate?.GetCertificateRecord();
 this.mechanism = mechanism;
 signerHandle = parameters.GetSignerHandle();
 digestCalculator = new DigestCalculator(GetHashAlgorithmType(parameters));
 signatureAlgorithmOid = parameters.SignatureAlgorithm.ObjectIdentifier().Id;
 TimeStampClient = tsaClient;
 OcspClient = ocspClient;
 CrlClient = crlClient;
 // The chain from CertificateChainBuilder is reversed before conversion, and
 // BuildRevocationInfoArchival pairs each entry with the next one in this reversed order.
 IEnumerable<DorsaRio.X509Certificate> chain = Enumerable.Reverse<DorsaRio.X509Certificate>(CertificateChainBuilder.BuildChain(parameters.SigningCertificate, Factory.TrustedCertificates));
 chainCertificates = chain.Select((DorsaRio.X509Certificate certificate) => new X509Certificate2(certificate.GetCertificateRecord().GetEncoded())).ToList();
 SetEncodedCrls(new Lazy<IList<byte[]>>(LoadCrlsOrEmpty));
 }

 public ITsaClient? TimeStampClient { get; set; }

 public IOcspClient? OcspClient { get; set; }

 public ICrlClient? CrlClient { get; set; }

 public Lazy<IList<byte[]>> GetEncodedCrls() {
 return encodedCrls;
 }

 public void SetEncodedCrls(Lazy<IList<byte[]>> value) {
 encodedCrls = value;
 }

 public string Type
 {
 get
 {
 // Always null.
 return null;
 }
 }

 public virtual string Filter
 {
 get
{
 return LookupTable.cH();
}
 }

 public virtual string SubFilter
 {
 get
 {
 return LookupTable.CT();
 }
 }

 public IDigestCalculator GetDigestCalculator() {
 return digestCalculator;
 }

 public string GetSignatureAlgorithmOid() {
 return signatureAlgorithmOid;
 }

 public IList<X509Certificate2> GetChainCertificates() => chainCertificates;

 private IList<byte[]> GetEncodedCrlValues() {
 return GetEncodedCrls().Value;
 }

 /// <summary>
 /// Digests the stream with the class's own calculator and passes that calculator's OID, so the
 /// digest and its declared algorithm match.
 /// </summary>
 public byte[] BuildSignature(Stream stream) => BuildCms(GetDigestCalculator().ComputeDigest(stream), GetDigestCalculator().AlgorithmOid);

 public byte[]? BuildSignature(byte[] digest, string digestAlgorithmOid)
 {
 return BuildCms(digest, digestAlgorithmOid);
 }

 /// <summary>
 /// Reserves 4192 bytes plus the encoded certificate set, another 4192 for each of the timestamp
 /// and OCSP clients, and the total CRL length. For example, a 3000-byte certificate set with TSA
 /// and OCSP clients and no CRL client gives 4192 + 3000 + 4192 + 4192 = 15576.
 /// </summary>
 public virtual int GetSignatureSize()
 {
 int num = 4192 + BuildCertificateSet().Length;
 if (TimeStampClient != null)
 {
 num += 4192;
 }
 if (OcspClient != null)
 {
 num += 4192;
 }
 if (CrlClient != null)
 {
 // Reading the CRLs here forces the Lazy, so the first size estimate may already contact the CRL
 // client.
 IList<byte[]> crls = GetEncodedCrlValues();
 num += crls == null ? 0 : crls.Sum((byte[] crl) => crl.Length);
 }
 return num;
 }

 public byte[]? SignPkcs11Digest(byte[] signedAttributes) {
 // DigestHelper turns the DER signed attributes into the bytes to sign according to the signature
 // parameters. The token then signs them with the configured mechanism and key handle.
 byte[] data = DigestHelper.GetDataToSign(signedAttributes, signatureParameters);
 return session.Sign(mechanism, signerHandle, data);
 }

 /// <summary>
 /// Sends the raw signature bytes to the timestamp client and wraps the returned token as an
 /// unsigned attribute. That attribute is a [1]-tagged set holding one sequence of the
 /// LookupTable.ch OID and a set with the token. Returns null when there is no client or no token,
 /// and BuildCms then leaves the attribute out.
 /// </summary>
 private byte[]? BuildTimeStampAttributes(byte[] signature) {
 if (TimeStampClient != null) {
 byte[] array = TimeStampClient.GenerateTimeStamp(new MemoryStream(signature));
 if (array == null) {
 return null;
 }
 global::System.Formats.Asn1.AsnWriter asnWriter = new global::System.Formats.Asn1.AsnWriter(global::System.Formats.Asn1.AsnEncodingRules.DER);
 using (asnWriter.PushSetOf(new global::System.Formats.Asn1.Asn1Tag?(new global::System.Formats.Asn1.Asn1Tag(global::System.Formats.Asn1.TagClass.ContextSpecific, 1, false)))) {
 global::System.Formats.Asn1.AsnWriter asnWriter2 = new global::System.Formats.Asn1.AsnWriter(global::System.Formats.Asn1.AsnEncodingRules.DER);
 using (asnWriter2.PushSetOf(null)) {
 asnWriter2.WriteEncodedValue(array);
 }
 using (asnWriter.PushSequence(null)) {
 asnWriter.WriteObjectIdentifier(LookupTable.ch(), null);
 asnWriter.WriteEncodedValue(asnWriter2.Encode());
 }
 }
 return asnWriter.Encode();
 }
 return null;
 }

 /// <summary>
 /// Writes three or four attributes: the LookupTable.n content type, the message digest, the
 /// revocation archive when present, and a LookupTable.ci structure. That last structure holds the
 /// signing certificate's hash plus its issuer and serial number. The optional tag replaces the
 /// universal SET tag on the outer set.
 /// </summary>
 private byte[] BuildSignedAttributes(byte[] digest, byte[]? revocationInfoArchival, X509Certificate2 certificate, global::System.Formats.Asn1.Asn1Tag? tag = default(global::System.Formats.Asn1.Asn1Tag?)) {
 global::System.Formats.Asn1.AsnWriter asnWriter = new global::System.Formats.Asn1.AsnWriter(global::System.Formats.Asn1.AsnEncodingRules.DER);
 using (asnWriter.PushSetOf(tag)) {
 using (asnWriter.PushSequence(null)) {
 asnWriter.WriteObjectIdentifier(LookupTable.k(), null);
 using (asnWriter.PushSetOf(null)) {
 asnWriter.WriteObjectIdentifier(LookupTable.n(), null);
 }
 }
 using (asnWriter.PushSequence(null))
 {
 asnWriter.WriteObjectIdentifier(LookupTable.L(), null);
 using (asnWriter.PushSetOf(null))
 {
 asnWriter.WriteOctetString(digest, null);
 }
 }
 // Left out when neither OCSP responses nor CRLs were collected.
 if (revocationInfoArchival != null)
 {
 using (asnWriter.PushSequence(null))
 {
 asnWriter.WriteObjectIdentifier(LookupTable.cI(), null);
 using (asnWriter.PushSetOf(null))
 {
 asnWriter.WriteEncodedValue(revocationInfoArchival);
 }
 }
 }
 global::System.Formats.Asn1.AsnWriter asnWriter2 = new global::System.Formats.Asn1.AsnWriter(global::System.Formats.Asn1.AsnEncodingRules.DER);
 using (asnWriter2.PushSetOf(new global::System.Formats.Asn1.Asn1Tag?(global::System.Formats.Asn1.Asn1Tag.SetOf)))
 {
 using (asnWriter2.PushSequence(new global::System.Formats.Asn1.Asn1Tag?(global::System.Formats.Asn1.Asn1Tag.Sequence)))
 {
 using (asnWriter2.PushSequence(null))
 {
 using (asnWriter2.PushSequence(new global::System.Formats.Asn1.Asn1Tag?(global::System.Formats.Asn1.Asn1Tag.Sequence)))
 {
 asnWriter2.WriteAlgorithmIdentifier(GetDigestCalculator().AlgorithmOid);
 // Hashes the DER certificate with the class's calculator, whose OID is written just before it.
 asnWriter2.WriteOctetString(GetDigestCalculator().ComputeDigest(certificate.RawData), null);
 using (asnWriter2.PushSequence(null))
 {
 using (asnWriter2.PushSequence(null))
 {
 // The issuer name sits inside an explicit [4] tag, and the serial number follows that sequence.
 using (asnWriter2.PushSequence(new global::System.Formats.Asn1.Asn1Tag?(new global::System.Formats.Asn1.Asn1Tag(global::System.Formats.Asn1.TagClass.ContextSpecific, 4, false))))
 {
 asnWriter2.WriteEncodedValue(certificate.IssuerName.RawData);
 }
 }
 asnWriter2.WriteInteger(certificate.GetSerialNumberInBigEndian(), null);
 }
 }
 }
 }
 }
 using (asnWriter.PushSequence(null))
 {
 asnWriter.WriteObjectIdentifier(LookupTable.ci(), null);
 asnWriter.WriteEncodedValue(asnWriter2.Encode());
 }
 }
 return asnWriter.Encode();
 }

 private byte[] BuildCms(byte[] digest, string digestAlgorithmOid)
 {
 // Throws before any network or token work when no signing certificate was supplied.
 CymeLorArgumentNullException.ThrowIfNullOrEmpty(signingCertificate, LookupTable.cJ(), LookupTable.cj());
 byte[]? array = BuildRevocationInfoArchival();
 X509Certificate2 x509Certificate = new X509Certificate2(signingCertificate.GetEncoded());
 // These untagged attributes are what the token signs. The same attributes are written again below
 // under an implicit [0] tag, because CMS signs the SET encoding while the signer info stores them
 // as [0].
 byte[] array2 = BuildSignedAttributes(digest, array, x509Certificate, null);
 byte[]? array3 = SignPkcs11Digest(array2);
 byte[]? array4 = BuildTimeStampAttributes(array3);
 global::System.Formats.Asn1.AsnWriter asnWriter = new global::System.Formats.Asn1.AsnWriter(global::System.Formats.Asn1.AsnEncodingRules.DER);
 using (asnWriter.PushSequence(null))
 {
 // Signer info version 1, identified by issuer and serial. It is followed by the digest algorithm,
 // tagged signed attributes, signature algorithm, signature value and any unsigned attributes.
 asnWriter.WriteInteger(1L, null);
 asnWriter.WriteEncodedValue(BuildIssuerAndSerialNumber(x509Certificate));
 asnWriter.WriteAlgorithmIdentifier(digestAlgorithmOid);
 asnWriter.WriteEncodedValue(BuildSignedAttributes(digest, array, x509Certificate, new global::System.Formats.Asn1.Asn1Tag?(new global::System.Formats.Asn1.Asn1Tag(global::System.Formats.Asn1.TagClass.ContextSpecific, 0, false))));
 asnWriter.WriteAlgorithmIdentifier(GetSignatureAlgorithmOid());
 asnWriter.WriteOctetString(array3, null);
 if (array4 != null)
 {
 asnWriter.WriteEncodedValue(array4);
 }
 }
 byte[] data = asnWriter.Encode();
 // Version 1, a set with the digest algorithm, a content-info sequence holding only the
 // LookupTable.n OID with no content, the certificate set, and a set with the single signer info.
 global::System.Formats.Asn1.AsnWriter asnWriter2 = new global::System.Formats.Asn1.AsnWriter(global::System.Formats.Asn1.AsnEncodingRules.DER);
 using (asnWriter2.PushSequence(null))
 {
 asnWriter2.WriteInteger(1L, null);
 using (asnWriter2.PushSetOf(null))
 {
 asnWriter2.WriteAlgorithmIdentifier(digestAlgorithmOid);
 }
 using (asnWriter2.PushSequence(null))
 {
 asnWriter2.WriteObjectIdentifier(LookupTable.n(), null);
 }
 asnWriter2.WriteEncodedValue(BuildCertificateSet());
 using (asnWriter2.PushSetOf(null))
 {
 asnWriter2.WriteEncodedValue(data);
 }
 }
 // Pairs the LookupTable.O OID with the inner structure inside an explicit [0]. This outer writer
 // uses BER rules, while the inner parts stay DER.
 global::System.Formats.Asn1.AsnWriter asnWriter3 = new global::System.Formats.Asn1.AsnWriter(global::System.Formats.Asn1.AsnEncodingRules.BER);
 using (asnWriter3.PushSequence(null))
 {
 asnWriter3.WriteObjectIdentifier(LookupTable.O(), null);
 using (asnWriter3.PushSequence(new global::System.Formats.Asn1.Asn1Tag?(new global::System.Formats.Asn1.Asn1Tag(global::System.Formats.Asn1.TagClass.ContextSpecific, 0, false))))
 {
 asnWriter3.WriteEncodedValue(asnWriter2.Encode());
 }
 }
 return asnWriter3.Encode();
 }

 /// <summary>
 /// Writes every chain certificate into a [0]-tagged set; GetSignatureSize measures this same
 /// encoding.
 /// </summary>
 private byte[] BuildCertificateSet()
 {
 global::System.Formats.Asn1.AsnWriter asnWriter = new global::System.Formats.Asn1.AsnWriter(global::System.Formats.Asn1.AsnEncodingRules.DER);
 using (asnWriter.PushSetOf(new global::System.Formats.Asn1.Asn1Tag?(new global::System.Formats.Asn1.Asn1Tag(global::System.Formats.Asn1.TagClass.ContextSpecific, 0, false))))
 {
 foreach (X509Certificate2 certificate in GetChainCertificates())
 {
 asnWriter.WriteEncodedValue(certificate.RawData);
 }
 }
 return asnWriter.Encode();
 }

 private byte[] BuildIssuerAndSerialNumber(X509Certificate2 certificate)
 {
 global::System.Formats.Asn1.AsnWriter asnWriter = new global::System.Formats.Asn1.AsnWriter(global::System.Formats.Asn1.AsnEncodingRules.DER);
 using (asnWriter.PushSequence(null))
 {
 asnWriter.WriteEncodedValue(certificate.IssuerName.RawData);
 asnWriter.WriteInteger(certificate.GetSerialNumberInBigEndian(), null);
 }
 return asnWriter.Encode();
 }

 /// <summary>
 /// Queries OCSP for each adjacent pair, passing an entry and the one after it. A chain of three
 /// yields up to two responses; a chain of one or none yields none. Each non-null response goes
 /// through OCSPRevocationChecker.CheckRevocation before it is kept.
 /// </summary>
 private byte[]? BuildRevocationInfoArchival()
 {
 List<byte[]> list = new List<byte[]>();
 IList<X509Certificate2> list2 = GetChainCertificates();
 if (OcspClient != null)
 {
 for (int i = 0; i < list2.Count - 1; i++)
 {
 byte[] array = OcspClient.GetEncoded(list2[i].RawData, list2[i + 1].RawData);
 if (array != null)
 {
 OCSPRevocationChecker.CheckRevocation(array);
 list.Add(array);
 }
 }
 }
 // An empty or null CRL list counts as none.
 IList<byte[]>? list3 = GetEncodedCrlValues() is { Count: > 0 } crls ? crls : null;
 // CRLs go under [0] and OCSP responses under [1] of one sequence. With neither, null is returned
 // and no archive attribute is written.
 if (list.Count > 0 || list3 != null)
 {
 global::System.Formats.Asn1.AsnWriter asnWriter = new global::System.Formats.Asn1.AsnWriter(global::System.Formats.Asn1.AsnEncodingRules.DER);
 using (asnWriter.PushSequence(null))
 {
 if (list3 != null)
 {
 using (asnWriter.PushSequence(new global::System.Formats.Asn1.Asn1Tag?(new global::System.Formats.Asn1.Asn1Tag(global::System.Formats.Asn1.TagClass.ContextSpecific, 0, false))))
 {
 using (asnWriter.PushSequence(null))
 {
 foreach (byte[] value in list3)
 {
 asnWriter.WriteEncodedValue(value);
 }
 }
 }
 }
 if (list.Count > 0)
 {
 using (asnWriter.PushSequence(new global::System.Formats.Asn1.Asn1Tag?(new global::System.Formats.Asn1.Asn1Tag(global::System.Formats.Asn1.TagClass.ContextSpecific, 1, false))))
 {
 using (asnWriter.PushSequence(null))
 {
 using (List<byte[]>.Enumerator enumerator2 = list.GetEnumerator())
 {
 while (enumerator2.MoveNext())
 {
 byte[] value2 = enumerator2.Current;
 asnWriter.WriteEncodedValue(value2);
 }
 }
 }
 }
 }
 }
 return asnWriter.Encode();
 }
 return null;
 }

 /// <summary>
 /// Returns null when no CRL client is set, when the client returns null or an empty result, or
 /// when anything throws. A CRL failure therefore never stops signing.
 /// </summary>
 private IList<byte[]>? LoadCrls()
 {
 try
 {
 List<byte[]>? list;
 ICrlClient? crlClient = CrlClient;
 if (crlClient == null)
 {
 list = null;
 }
 else
 {
 IEnumerable<byte[]> enumerable = crlClient.GetEncoded(GetChainCertificates().Select((X509Certificate2 certificate) => certificate.RawData).ToList<byte[]>());
 list = ((enumerable != null) ? enumerable.ToList<byte[]>() : null);
 }
 List<byte[]>? list2 = list;
 if (list2 != null && list2.Count <= 0)
 {
 return null;
 }
 return list2;
 }
 catch (Exception)
 {
 return null;
 }
 }

 /// <summary>
 /// Compares the digest name with four LookupTable names in turn, mapping them to SHA1, SHA256,
 /// SHA384 and SHA512. Any other name falls back to SHA256.
 /// </summary>
 private HashAlgorithmType GetHashAlgorithmType(SignatureParameters parameters)
 {
 string name = parameters.Digest.Name;
 HashAlgorithmType result;
 if (!(name == LookupTable.x()))
 {
 if (!(name == LookupTable.y()))
 {
 if (!(name == LookupTable.Z()))
 {
 if (!(name == LookupTable.z()))
 {
 result = HashAlgorithmType.SHA256;
 }
 else
 {
 result = HashAlgorithmType.SHA512;
 }
 }
 else
 {
 result = HashAlgorithmType.SHA384;
 }
 }
 else
 {
 result = HashAlgorithmType.SHA256;
 }
 }
 else
 {
 result = HashAlgorithmType.SHA1;
 }
 return result;
 }

 /// <summary>
 /// Replaces null with an empty list. GetSignatureSize and BuildRevocationInfoArchival still handle
 /// a null list, because SetEncodedCrls accepts any Lazy.
 /// </summary>
 private IList<byte[]> LoadCrlsOrEmpty()
 {
 return LoadCrls() ?? new List<byte[]>();
 }
}
