/*
 * Wraps one SignerInformation inside its CmsSignedData and exposes it as an IDocumentModel. Most
 * getters recompute on each call. Policy, signing time and roles come from signed attributes, and
 * timestamp lists and reference data come from unsigned attributes through CmsExtensions.
 * Certificates, CRLs and OCSP responses come from sources built over Root and the SignerID.
 * Counter-signatures become child envelopes sharing the same Root, and Verify checks the signature
 * against the matching embedded certificate.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using App.Localization;
using ArchivalProfiles;
using SignatureValidation;
using Signing;
using DorsaRio.Interfaces;
using Validation;
using CertificateSource = ArchivalProfiles.CertificateSource;
using Org.BouncyCastle.Asn1.Pkcs;

namespace Signing2;

internal partial class SignatureEnvelope : IDocumentModel
{
	private readonly SignerInformation signature;

	private readonly CmsSignedData signedData;

	/// <summary>
	/// signatureItems and certificates start empty and are replaced only through the
	/// ChildSignatures and SiblingSignatures setters.
	/// </summary>
	private IList<TimestampResponse> signatureItems;

	private IList<TimestampResponse> certificates;

	public SignerInformation Signature
	{
		get
		{
			return signature;
		}
		init
		{
			signature = value;
		}
	}

	public SignatureEnvelope(CmsSignedData o, SignerInformation r)
	{
		signatureItems = new List<TimestampResponse>();
		certificates = new List<TimestampResponse>();
		signedData = o;
		Signature = r;
	}

	public SignatureEnvelope(CmsSignedData o, SignerID r)
	{
		signatureItems = new List<TimestampResponse>();
		certificates = new List<TimestampResponse>();
		signedData = o;
		// This constructor looks the signer up by ID in the signed data instead of taking it
		// directly.
		Signature = AlgorithmResolver.ResolveSigner(o, r);
	}

	public CmsSignedData Root
	{
		get
		{
			return signedData;
		}
	}

	/// <summary>
	/// Each of the three Create methods returns a fresh source over Root, limited to this signer's
	/// SignerID.
	/// </summary>
	public AuthorityInfo CreateSignedDataEncoder()
	{
		return new CertificateSource(Root, Signature.SignerID, false);
	}

	public IChainSource CreateContentEncoder()
	{
		return new EmbeddedDataSource(Root, Signature.SignerID);
	}

	public IResolver CreateSignerEncoder()
	{
		return new OcspResponseSource(Root, Signature.SignerID);
	}

	public CertificateRecord PrimarySignerInfo
	{
		get
		{
			// Returns the first certificate in Root that matches the SignerID, or null when none
			// is embedded.
			return Root.GetCertificates().EnumerateMatches(null).FirstOrDefault(Signature.SignerID.Match);
		}
	}

	public ICymeLorDocument SerializedDocument
	{
		get
		{
			// Detached signatures have no SignedContent, so no document is produced.
			if (Root.SignedContent == null)
			{
				return null;
			}
			MemoryStream memoryStream = new MemoryStream();
			Root.SignedContent.Write(memoryStream);
			return new ByteDocument(memoryStream.ToArray());
		}
	}

	public SignaturePolicyReference SignaturePolicy
	{
		get
		{
			// A missing attribute gives null, a DerNull value gives an implicit reference, and
			// anything parsed as a SignaturePolicyId gives an explicit one.
			CmsAttribute attribute = Signature.SignedAttributes[PkcsObjectIdentifiers.IdAAEtsSigPolicyID];
			if (attribute == null)
			{
				return null;
			}
			if (attribute.AttrValues[0] is DerNull)
			{
				return new SignaturePolicyReference();
			}
			Org.BouncyCastle.Asn1.Esf.SignaturePolicyId policyId;
			if ((policyId = Org.BouncyCastle.Asn1.Esf.SignaturePolicyId.GetInstance(attribute.AttrValues[0])) != null)
			{
				return new SignaturePolicyReference(policyId);
			}
			return new SignaturePolicyReference();
		}
	}

	public DateTime GetSigningTime()
	{
		// Every failure path returns DateTime.MinValue: a missing attribute, an unrecognized value
		// type, or an exception during conversion.
		if (Signature.SignedAttributes[PkcsObjectIdentifiers.Pkcs9AtSigningTime] == null)
		{
			return DateTime.MinValue;
		}
		Asn1Set x = Signature.SignedAttributes[PkcsObjectIdentifiers.Pkcs9AtSigningTime].AttrValues;
		try
		{
			object obj = x[0];
			if (obj is Org.BouncyCastle.Asn1.DerUtcTime v)
			{
				// The stored value is treated as UTC and converted to the machine's local time
				// zone.
				return TimeZoneInfo.ConvertTimeFromUtc(v.ToDateTime(), TimeZoneInfo.Local);
			}
			if (obj is Org.BouncyCastle.Asn1.Cms.Time time)
			{
				return TimeZoneInfo.ConvertTimeFromUtc(time.ToDateTime(), TimeZoneInfo.Local);
			}
			if (obj is Asn1UtcTime y)
			{
				return TimeZoneInfo.ConvertTimeFromUtc(y.ToDateTime(), TimeZoneInfo.Local);
			}
			return DateTime.MinValue;
		}
		catch (Exception)
		{
			return DateTime.MinValue;
		}
	}

	public string Location
	{
		get
		{
			return null;
		}
	}

	public string[] SignerRoles
	{
		get
		{
			if (Signature.SignedAttributes[PkcsObjectIdentifiers.IdAAEtsSignerAttr] == null)
			{
				return null;
			}
			CmsAttribute attribute = Signature.SignedAttributes[PkcsObjectIdentifiers.IdAAEtsSignerAttr];
			if (attribute == null)
			{
				return null;
			}
			SignerAttribute roleAttribute = SignerAttribute.GetInstance(attribute.AttrValues[0]);
			if (roleAttribute == null)
			{
				return null;
			}
			// Each claimed attribute becomes one string. Octet strings decode as UTF-8, matching
			// how SignedAttributesBuilder stores the name; other values use ToString.
			string[] array = new string[roleAttribute.ClaimedAttributes.Count];
			for (int i = 0; i < roleAttribute.ClaimedAttributes.Count; i++)
			{
				array[i] = ((!(roleAttribute.ClaimedAttributes[i] is DerOctetString s)) ? (roleAttribute.ClaimedAttributes[i].ToString() ?? string.Empty) : System.Text.Encoding.UTF8.GetString(s.GetOctets()));
			}
			return array;
		}
	}

	/// <summary>
	/// These five getters split the signer's timestamps by kind through CmsExtensions and are read
	/// fresh on each call.
	/// </summary>
	public IList<TimestampResponse> Signatures
	{
		get
		{
			return CmsExtensions.GetSignatureTimestamps(Signature);
		}
	}

	public IList<TimestampResponse> CertificateItems
	{
		get
		{
			return CmsExtensions.GetContentTimestamps(Signature);
		}
	}

	public IList<TimestampResponse> Timestamps
	{
		get
		{
			return CmsExtensions.GetValidationDataTimestamps(Signature);
		}
	}

	public IList<TimestampResponse> Revisions
	{
		get
		{
			return CmsExtensions.GetRefsOnlyTimestamps(Signature);
		}
	}

	public IList<TimestampResponse> RevisionItems
	{
		get
		{
			return CmsExtensions.GetArchiveTimestamps(Signature);
		}
	}

	public string Identifier2
	{
		get
		{
			return Signature.EncryptionAlgOid;
		}
	}

	public string Identifier
	{
		get
		{
			// A missing SignerID yields the LookupTable fallback string.
			if (Signature.SignerID == null)
			{
				return LookupTable.F();
			}
			return Signature.SignerID.ToString();
		}
	}

	public IList<IDocumentModel> Children
	{
		get
		{
			IList<IDocumentModel> list = new List<IDocumentModel>();
			// Each counter-signer becomes a new envelope over the same Root, so children draw on
			// the parent's certificates and CRLs.
			foreach (SignerInformation item in Signature.GetCounterSignatures().GetSigners())
			{
				SignatureEnvelope value = new SignatureEnvelope(Root, item);
				list.Add(value);
			}
			return list;
		}
	}

	public IList<SignedAttributeData> Annotations
	{
		get
		{
			// Certificate references are collected from the signer's own unsigned attributes
			// first, then from every timestamp token in Fields. AnnotationItems and Attachments do
			// the same for revocation references and revocation values.
			List<SignedAttributeData> list = new List<SignedAttributeData>();
			list.AddRange(CmsExtensions.GetCompleteCertificateRefs(Signature.UnsignedAttributes));
			foreach (TimestampResponse item in Fields)
			{
				list.AddRange(CmsExtensions.GetCompleteCertificateRefs(item.GetTimeStampToken().UnsignedAttributes));
			}
			return list;
		}
	}

	public IList<DigestInfo> AnnotationItems
	{
		get
		{
			List<DigestInfo> list = new List<DigestInfo>();
			list.AddRange(CmsExtensions.GetCompleteRevocationRefs(Signature.UnsignedAttributes));
			foreach (TimestampResponse item in Fields)
			{
				list.AddRange(CmsExtensions.GetCompleteRevocationRefs(item.GetTimeStampToken().UnsignedAttributes));
			}
			return list;
		}
	}

	public IList<SignatureDigestInfo> Attachments
	{
		get
		{
			List<SignatureDigestInfo> list = new List<SignatureDigestInfo>();
			list.AddRange(CmsExtensions.GetRevocationValues(Signature.UnsignedAttributes));
			foreach (TimestampResponse item in Fields)
			{
				list.AddRange(CmsExtensions.GetRevocationValues(item.GetTimeStampToken().UnsignedAttributes));
			}
			return list;
		}
	}

	public IList<X509Crl> ReferencedObjects
	{
		get
		{
			// These casts hold because CreateContentEncoder and CreateSignerEncoder construct
			// exactly these types.
			return ((EmbeddedDataSource)CreateContentEncoder()).GetSingleResponses();
		}
	}

	public IList<BasicOcspResp> Links
	{
		get
		{
			return ((OcspResponseSource)CreateSignerEncoder()).GetResponses();
		}
	}

	public byte[] Digest
	{
		get
		{
			return Signature.GetSignature();
		}
	}

	public byte[] EncodedSignedAttributes
	{
		get
		{
			// The layout is the signature value bytes, then the signature timestamp attribute's
			// type and value-set DER if present, then UnsignedAttributesBytes. Any change to this
			// order changes the resulting bytes.
			MemoryStream memoryStream = new MemoryStream();
			memoryStream.Write(Signature.GetSignature());
			if (Signature.UnsignedAttributes != null && Signature.UnsignedAttributes[PkcsObjectIdentifiers.IdAASignatureTimeStampToken] is CmsAttribute attribute)
			{
				memoryStream.Write(attribute.AttrType.GetEncoded());
				memoryStream.Write(attribute.AttrValues.GetEncoded());
			}
			memoryStream.Write(UnsignedAttributesBytes);
			return memoryStream.ToArray();
		}
	}

	public byte[] UnsignedAttributesBytes
	{
		get
		{
			MemoryStream buffer = new MemoryStream();
			if (Signature.UnsignedAttributes == null)
			{
				return buffer.ToArray();
			}
			// Certificate refs come before revocation refs. Each present attribute contributes its
			// OID encoding followed by its value set, so with neither present the result is an
			// empty array.
			AppendAttribute(PkcsObjectIdentifiers.IdAAEtsCertificateRefs);
			AppendAttribute(PkcsObjectIdentifiers.IdAAEtsRevocationRefs);
			return buffer.ToArray();

			void AppendAttribute(DerObjectIdentifier oid)
			{
				CmsAttribute attribute = Signature.UnsignedAttributes[oid];
				if (attribute != null)
				{
					buffer.Write(attribute.AttrType.GetEncoded());
					buffer.Write(attribute.AttrValues.GetEncoded());
				}
			}
		}
	}

	public IList<TimestampResponse> Fields
	{
		get
		{
			return CmsExtensions.GetAllTimestamps(Signature);
		}
	}

	public bool Verify(ICymeLorDocument o)
	{
		try
		{
			SignerInformation signer;
			// When content is supplied, the signature is re-parsed against that content as
			// detached data, so verification uses those bytes. Otherwise the stored signer is
			// checked as is.
			if (o.GetContent() != null)
			{
				CmsSignedData document = new CmsSignedData(new CmsProcessableByteArray(o.GetContent()), Root.GetEncoded());
				document.GetSignerInfos().GetSigners();
				signer = AlgorithmResolver.ResolveSigner(document, Signature.SignerID);
			}
			else
			{
				signer = Signature;
			}
			// No matching embedded certificate means false. Certificate, CMS and IO exceptions
			// also end in false rather than propagating.
			if (PrimarySignerInfo != null)
			{
				return signer.Verify(PrimarySignerInfo);
			}
			return false;
		}
		catch (Org.BouncyCastle.Security.Certificates.CertificateException)
		{
			return false;
		}
		catch (CmsException)
		{
			return false;
		}
		catch (IOException)
		{
			return false;
		}
	}

	public IList<TimestampResponse> SignatureItems
	{
		get
		{
			return signatureItems;
		}
	}

	public IList<TimestampResponse> ChildSignatures
	{
		set
		{
			signatureItems = value;
		}
	}

	public IList<TimestampResponse> Certificates
	{
		get
		{
			return certificates;
		}
	}

	public IList<TimestampResponse> SiblingSignatures
	{
		set
		{
			certificates = value;
		}
	}

	/// <summary>
	/// Assembles a SignerInfo DER sequence in this order: version, signer ID and digest algorithm
	/// from o; this envelope's signed attributes as implicit [0]; signature algorithm and value
	/// from o; and r as implicit [1] when given.
	/// </summary>
	private DerSequence BuildSignerInfoSequence(Org.BouncyCastle.Asn1.Cms.SignerInfo o, Asn1Encodable r)
	{
		Asn1EncodableVector builder = new Asn1EncodableVector();
		builder.Add(o.Version);
		builder.Add(o.SignerID);
		builder.Add(o.DigestAlgorithm);
		Asn1EncodableVector sequence = builder;
		byte[] array = Signature.GetEncodedSignedAttributes();
		if (array != null)
		{
			Asn1InputStream input = new Asn1InputStream(array);
			Asn1Object signedAttributes = input.ReadObject();
			// The encoded signed attributes must be exactly one ASN.1 object; any leftover bytes
			// raise an IOException.
			if (input.Length - input.Position != 0L)
			{
				throw new IOException(LookupTable.GetCachedString951());
			}
			DerTaggedObject value = new DerTaggedObject(false, 0, signedAttributes);
			sequence.Add(value);
		}
		sequence.Add(o.DigestEncryptionAlgorithm);
		sequence.Add(o.EncryptedDigest);
		if (r != null)
		{
			sequence.Add(new DerTaggedObject(false, 1, r));
		}
		return new DerSequence(sequence);
	}
}
