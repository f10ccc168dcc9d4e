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
		Signature = AlgorithmResolver.ResolveSigner(o, r);
	}

	public CmsSignedData Root
	{
		get
		{
			return signedData;
		}
	}

	public AuthorityInfo CreateSignedDataEncoder()
	{
		return new CertificateSource(Root, Signature.B(), false);
	}

	public IChainSource CreateContentEncoder()
	{
		return new EmbeddedDataSource(Root, Signature.B());
	}

	public IResolver CreateSignerEncoder()
	{
		return new OcspResponseSource(Root, Signature.B());
	}

	public CertificateRecord PrimarySignerInfo
	{
		get
		{
			return ((IEnumerable<CertificateRecord>)Root.GetCertificates().EnumerateMatches(null)).FirstOrDefault(Signature.SignerID.Match);
		}
	}

	public ICymeLorDocument SerializedDocument
	{
		get
		{
			if (Root.B() == null)
			{
				return null;
			}
			MemoryStream memoryStream = new MemoryStream();
			Root.B().A(memoryStream);
			return new ByteDocument(memoryStream.ToArray());
		}
	}

	public SignaturePolicyReference SignaturePolicy
	{
		get
		{
			CmsAttribute attribute = Signature.F().A(PkcsObjectIdentifiers.IdAAEtsSigPolicyID);
			if (attribute == null)
			{
				return null;
			}
			if (attribute.I().B(0) is DerNull)
			{
				return new SignaturePolicyReference();
			}
			Org.BouncyCastle.Asn1.Esf.SignaturePolicyId policyId;
			if ((policyId = Org.BouncyCastle.Asn1.Esf.SignaturePolicyId.A(attribute.I().B(0))) != null)
			{
				return new SignaturePolicyReference(policyId);
			}
			return new SignaturePolicyReference();
		}
	}

	public DateTime GetSigningTime()
	{
		if (Signature.F().A(PkcsObjectIdentifiers.Pkcs9AtSigningTime) == null)
		{
			return DateTime.MinValue;
		}
		Asn1Set x = Signature.F().A(PkcsObjectIdentifiers.Pkcs9AtSigningTime).I();
		try
		{
			object obj = x.B(0);
			if (obj is Org.BouncyCastle.Asn1.DerUtcTime v)
			{
				return TimeZoneInfo.ConvertTimeFromUtc(((Asn1UtcTime)v).k(), TimeZoneInfo.Local);
			}
			if (obj is Org.BouncyCastle.Asn1.Cms.Time time)
			{
				return TimeZoneInfo.ConvertTimeFromUtc(time.h(), TimeZoneInfo.Local);
			}
			if (obj is Asn1UtcTime y)
			{
				return TimeZoneInfo.ConvertTimeFromUtc(y.k(), TimeZoneInfo.Local);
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
			if (Signature.F().A(PkcsObjectIdentifiers.IdAAEtsSignerAttr) == null)
			{
				return null;
			}
			CmsAttribute attribute = Signature.F().A(PkcsObjectIdentifiers.IdAAEtsSignerAttr);
			if (attribute == null)
			{
				return null;
			}
			SignerAttribute roleAttribute = SignerAttribute.A(attribute.I().B(0));
			if (roleAttribute == null)
			{
				return null;
			}
			string[] array = new string[roleAttribute.h().K()];
			for (int i = 0; i < roleAttribute.h().K(); i++)
			{
				array[i] = ((!(roleAttribute.h().B(i) is DerOctetString s)) ? (roleAttribute.h().B(i).ToString() ?? string.Empty) : System.Text.Encoding.UTF8.GetString(((Asn1OctetString)s).I()));
			}
			return array;
		}
	}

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
			return Signature.E();
		}
	}

	public string Identifier
	{
		get
		{
			if (Signature.a() == null)
			{
				return LookupTable.F();
			}
			return Signature.a().ToString();
		}
	}

	public IList<IDocumentModel> Children
	{
		get
		{
			IList<IDocumentModel> list = new List<IDocumentModel>();
			foreach (SignerInformation item in Signature.H().B())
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
			List<SignedAttributeData> list = new List<SignedAttributeData>();
			list.AddRange(CmsExtensions.GetCompleteCertificateRefs(Signature.f()));
			foreach (TimestampResponse item in Fields)
			{
				list.AddRange(CmsExtensions.GetCompleteCertificateRefs(item.d().b()));
			}
			return list;
		}
	}

	public IList<DigestInfo> AnnotationItems
	{
		get
		{
			List<DigestInfo> list = new List<DigestInfo>();
			list.AddRange(CmsExtensions.GetCompleteRevocationRefs(Signature.f()));
			foreach (TimestampResponse item in Fields)
			{
				list.AddRange(CmsExtensions.GetCompleteRevocationRefs(item.d().b()));
			}
			return list;
		}
	}

	public IList<SignatureDigestInfo> Attachments
	{
		get
		{
			List<SignatureDigestInfo> list = new List<SignatureDigestInfo>();
			list.AddRange(CmsExtensions.GetRevocationValues(Signature.f()));
			foreach (TimestampResponse item in Fields)
			{
				list.AddRange(CmsExtensions.GetRevocationValues(item.d().b()));
			}
			return list;
		}
	}

	public IList<X509Crl> ReferencedObjects
	{
		get
		{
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
			return Signature.g();
		}
	}

	public byte[] EncodedSignedAttributes
	{
		get
		{
			MemoryStream memoryStream = new MemoryStream();
			memoryStream.Write(Signature.g());
			if (Signature.f() != null && Signature.f().A(PkcsObjectIdentifiers.IdAASignatureTimeStampToken) is CmsAttribute attribute)
			{
				memoryStream.Write(((Asn1Encodable)attribute.h()).d());
				memoryStream.Write(((Asn1Encodable)attribute.I()).d());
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
			if (Signature.f() == null)
			{
				return buffer.ToArray();
			}
			AppendAttribute(PkcsObjectIdentifiers.IdAAEtsCertificateRefs);
			AppendAttribute(PkcsObjectIdentifiers.IdAAEtsRevocationRefs);
			return buffer.ToArray();

			void AppendAttribute(DerObjectIdentifier oid)
			{
				CmsAttribute attribute = Signature.f().A(oid);
				if (attribute != null)
				{
					buffer.Write(((Asn1Encodable)attribute.h()).d());
					buffer.Write(((Asn1Encodable)attribute.I()).d());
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
			if (o.GetContent() != null)
			{
				CmsSignedData document = new CmsSignedData(new CmsProcessableByteArray(o.GetContent()), Root.e());
				document.E().B();
				signer = AlgorithmResolver.ResolveSigner(document, Signature.B());
			}
			else
			{
				signer = Signature;
			}
			if (PrimarySignerInfo != null)
			{
				return signer.A(PrimarySignerInfo);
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

	private DerSequence BuildSignerInfoSequence(Org.BouncyCastle.Asn1.Cms.SignerInfo o, Asn1Encodable r)
	{
		Asn1EncodableVector builder = new Asn1EncodableVector();
		builder.A(o.h());
		builder.A(o.I());
		builder.A(o.J());
		Asn1EncodableVector sequence = builder;
		byte[] array = Signature.h();
		if (array != null)
		{
			Asn1InputStream input = new Asn1InputStream(array);
			Asn1Object signedAttributes = input.a();
			if (input.Length - input.Position != 0L)
			{
				throw new IOException(LookupTable.GetCachedString951());
			}
			DerTaggedObject value = new DerTaggedObject(false, 0, signedAttributes);
			sequence.A(value);
		}
		sequence.A(o.K());
		sequence.A(o.j());
		if (r != null)
		{
			sequence.A(new DerTaggedObject(false, 1, r));
		}
		return new DerSequence(sequence);
	}
}
