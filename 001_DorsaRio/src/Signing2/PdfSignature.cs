/*
 * Wraps one signer of a CMS signed-data structure together with the PDF signature dictionary it
 * came from, and reads signer details, attributes, timestamps and embedded validation data from
 * them. The signer is fixed at construction, either the first in the structure or one passed in,
 * and every accessor reads it through SignatureObject. Certificate sources are built from the CMS
 * data, while CRL and OCSP readers are built from the dictionary. The collectors of unsigned
 * attributes merge entries from the signer with entries from every timestamp token attached to it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using App.TimeStamp.Settings;
using ArchivalProfiles;
using SignatureValidation;
using Signing;
using DorsaRio;
using DorsaRio.Interfaces;
using Validation;
using CertificateSource = ArchivalProfiles.CertificateSource;
using SignaturePolicyIdentifier = Org.BouncyCastle.Asn1.Esf.SignaturePolicyId;
using CertificateException = Org.BouncyCastle.Security.Certificates.CertificateException;

namespace Signing2
{
	internal partial class PdfSignature : IDocumentModel
	{
		/// <summary>
		/// Decodes the raw CMS bytes and defers to the private constructor, which picks the signer.
		/// </summary>
		public PdfSignature(byte[] encoded, DevExpress.Pdf.Native.DocumentSigning.PdfDictionaryPrimitive signatureDictionary) : this(new CmsSignedData(encoded), signatureDictionary)
		{
		}

		private PdfSignature(CmsSignedData signedData, DevExpress.Pdf.Native.DocumentSigning.PdfDictionaryPrimitive signatureDictionary)
		{
			// Both lists start empty, so SignatureItems and Certificates return a list before any
			// setter runs.
			this.signatureItems = new List<TimestampResponse>();
			this.certificates = new List<TimestampResponse>();
			using (IEnumerator<SignerInformation> enumerator = signedData.GetSignerInfos().GetSigners().GetEnumerator())
			{
				// The MoveNext result is not checked, and only the first signer is wrapped;
				// further signers in the same structure are ignored here.
				enumerator.MoveNext();
				this.signedData = signedData;
				this.signatureDictionary = signatureDictionary;
				this.SetSignatureObject(enumerator.Current);
			}
		}

		public PdfSignature(CmsSignedData signedData, SignerInformation signerInformation, DevExpress.Pdf.Native.DocumentSigning.PdfDictionaryPrimitive signatureDictionary)
		{
			this.signatureItems = new List<TimestampResponse>();
			this.certificates = new List<TimestampResponse>();
			this.signedData = signedData;
			this.signatureDictionary = signatureDictionary;
			this.SetSignatureObject(signerInformation);
		}

		public SignerInformation SignatureObject()
		{
			return this.signatureObject;
		}

		public void SetSignatureObject(SignerInformation signerInformation)
		{
			this.signatureObject = signerInformation;
		}

		/// <summary>
		/// Both ranges are built from the same signed data and signer ID; they differ only in the
		/// boolean flag passed to CertificateSource.
		/// </summary>
		public AuthorityInfo CreateSignedRange()
		{
			return new CertificateSource(this.signedData, this.SignatureObject().SignerID, true);
		}

		public AuthorityInfo CreateUnsignedRange()
		{
			return new CertificateSource(this.signedData, this.SignatureObject().SignerID, false);
		}

		public IChainSource CreateDictionaryReader()
		{
			return new CrlExtractor(this.signatureDictionary);
		}

		public IResolver CreateDictionaryWriter()
		{
			return new OcspExtractor(this.signatureDictionary);
		}

		public CmsSignedData Root()
		{
			return this.signedData;
		}

		public CertificateRecord FirstSignatureField
		{
			get
			{
				// Yields null when no certificate passes IsSignerCertificate, and Verify then
				// returns false.
				return this.GetSignerCertificates().FirstOrDefault(this.IsSignerCertificate);
			}
		}

		public SignaturePolicyReference Timestamp
		{
			get
			{
				// Gives null when the signed attribute is absent and an empty reference when its
				// value is ASN.1 NULL, the implied-policy form. An explicit identifier is parsed,
				// falling back to an empty reference if parsing yields null.
				CmsAttribute attribute = this.SignatureObject().SignedAttributes?[AttributeOids.SignaturePolicyId];
				bool flag = attribute == null;
				SignaturePolicyReference result;
				if (flag)
				{
					result = null;
				}
				else
				{
					if (attribute.AttrValues[0] is Asn1Null)
					{
						result = new SignaturePolicyReference();
					}
					else
					{
						SignaturePolicyIdentifier policyIdentifier = SignaturePolicyIdentifier.GetInstance(attribute.AttrValues[0]);
						result = ((policyIdentifier != null) ? new SignaturePolicyReference(policyIdentifier) : new SignaturePolicyReference());
					}
				}
				return result;
			}
		}

		public DateTime SigningTime()
		{
			// Falls back to the current local time when the attribute is missing, has an
			// unexpected type or fails to convert. A found UTC value is shifted to local time, so
			// 10:00 UTC becomes 13:00 in a UTC+3 zone.
			bool flag = this.SignatureObject().SignedAttributes?[AttributeOids.SigningTime] == null;
			DateTime result;
			if (flag)
			{
				result = DateTime.Now;
			}
			else
			{
				Asn1Set values = this.SignatureObject().SignedAttributes[AttributeOids.SigningTime].AttrValues;
				try
				{
					object value = values[0];
					Asn1UtcTime utcTime = value as Asn1UtcTime;
					if (utcTime != null)
					{
						return TimeZoneInfo.ConvertTimeFromUtc(utcTime.ToDateTime(), TimeZoneInfo.Local);
					}
					Asn1GeneralizedTime generalizedTime = value as Asn1GeneralizedTime;
					if (generalizedTime != null)
					{
						return TimeZoneInfo.ConvertTimeFromUtc(generalizedTime.ToDateTime(), TimeZoneInfo.Local);
					}
					Asn1UtcTime time = value as Asn1UtcTime;
					if (time != null)
					{
						return TimeZoneInfo.ConvertTimeFromUtc(time.ToDateTime(), TimeZoneInfo.Local);
					}
				}
				catch
				{
					result = DateTime.Now;
					return result;
				}
				result = DateTime.Now;
			}
			return result;
		}

		public string Contact
		{
			get
			{
				return null;
			}
		}

		public string[] Names
		{
			get
			{
				// UTF-8 claimed attributes are decoded from their octets, other types use
				// ToString, and null entries become empty strings. The result is null when the
				// attribute is missing or does not parse.
				CmsAttribute attribute = this.SignatureObject().SignedAttributes?[AttributeOids.SignerAttributes];
				bool flag = attribute == null;
				string[] result;
				if (flag)
				{
					result = null;
				}
				else
				{
					SignerAttribute signerAttribute = SignerAttribute.GetInstance(attribute.AttrValues[0]);
					if (signerAttribute == null)
					{
						result = null;
					}
					else
					{
						string[] array = new string[signerAttribute.ClaimedAttributes.Count];
						for (int i = 0; i < signerAttribute.ClaimedAttributes.Count; i++)
						{
							DerUtf8String utf8String = signerAttribute.ClaimedAttributes[i] as DerUtf8String;
							array[i] = ((utf8String == null) ? (signerAttribute.ClaimedAttributes[i]?.ToString() ?? string.Empty) : Encoding.UTF8.GetString(utf8String.GetOctets()));
						}
						result = array;
					}
				}
				return result;
			}
		}

		/// <summary>
		/// Each timestamp accessor is a direct lookup of one timestamp category on the current
		/// signer.
		/// </summary>
		public IList<TimestampResponse> Signatures()
		{
			return CmsExtensions.GetSignatureTimestamps(this.SignatureObject());
		}

		public IList<TimestampResponse> CertificateItems()
		{
			return CmsExtensions.GetContentTimestamps(this.SignatureObject());
		}

		public IList<TimestampResponse> Timestamps()
		{
			return CmsExtensions.GetValidationDataTimestamps(this.SignatureObject());
		}

		public IList<TimestampResponse> Revisions()
		{
			return CmsExtensions.GetRefsOnlyTimestamps(this.SignatureObject());
		}

		public IList<TimestampResponse> RevisionItems()
		{
			return CmsExtensions.GetArchiveTimestamps(this.SignatureObject());
		}

		public string GetFilter()
		{
			return this.SignatureObject().EncryptionAlgOid;
		}

		public bool Verify(ICymeLorDocument document)
		{
			bool result;
			try
			{
				SignerInformation signerInformation;
				if (document.GetContent() != null)
				{
					// For detached content the document bytes are supplied as the signed content
					// and drained first. The parser computes digests only while content is read,
					// and the signer is then re-resolved by ID from this parser.
					CmsSignedDataParser parser = new CmsSignedDataParser(new Org.BouncyCastle.Cms.CmsTypedStream(new MemoryStream(document.GetContent())), this.signedData.GetEncoded());
					parser.GetSignedContent().Drain();
					signerInformation = AlgorithmResolver.ResolveSigner(parser, this.SignatureObject().SignerID);
				}
				else
				{
					signerInformation = this.SignatureObject();
				}
				// Certificate, CMS and I/O errors count as a failed verification; other exception
				// types propagate to the caller.
				result = (this.FirstSignatureField != null && signerInformation.Verify(this.FirstSignatureField));
			}
			catch (CertificateException)
			{
				result = false;
			}
			catch (CmsException)
			{
				result = false;
			}
			catch (IOException)
			{
				result = false;
			}
			return result;
		}

		public string Identifier()
		{
			return this.SignatureObject().SignerID.ToString();
		}

		/// <summary>
		/// Each countersigner is wrapped as a new SignatureEnvelope sharing the same signed data;
		/// the list is empty when there are none.
		/// </summary>
		public IList<IDocumentModel> Children()
		{
			IList<IDocumentModel> list = new List<IDocumentModel>();
			foreach (SignerInformation counterSignature in this.SignatureObject().GetCounterSignatures().GetSigners())
			{
				SignatureEnvelope signatureEnvelope = new SignatureEnvelope(this.signedData, counterSignature);
				list.Add(signatureEnvelope);
			}
			return list;
		}

		public IList<SignedAttributeData> Annotations()
		{
			List<SignedAttributeData> list = new List<SignedAttributeData>();
			// Starts with the signer's own certificate references, then appends those of each
			// timestamp token. Tokens without unsigned attributes add nothing.
			list.AddRange(CmsExtensions.GetCompleteCertificateRefs(this.SignatureObject().UnsignedAttributes));
			foreach (TimestampResponse timestamp in this.Fields())
			{
				var attributes = timestamp.GetToken().UnsignedAttributes;
				list.AddRange(((attributes != null) ? CmsExtensions.GetCompleteCertificateRefs(attributes) : null) ?? new List<SignedAttributeData>());
			}
			return list;
		}

		public IList<DigestInfo> AnnotationItems()
		{
			List<DigestInfo> list = new List<DigestInfo>();
			list.AddRange(CmsExtensions.GetCompleteRevocationRefs(this.SignatureObject().UnsignedAttributes));
			foreach (TimestampResponse timestamp in this.Fields())
			{
				var attributes = timestamp.GetToken().UnsignedAttributes;
				list.AddRange(((attributes != null) ? CmsExtensions.GetCompleteRevocationRefs(attributes) : null) ?? new List<DigestInfo>());
			}
			return list;
		}

		public IList<SignatureDigestInfo> Attachments()
		{
			List<SignatureDigestInfo> list = new List<SignatureDigestInfo>();
			list.AddRange(CmsExtensions.GetRevocationValues(this.SignatureObject().UnsignedAttributes));
			foreach (TimestampResponse timestamp in this.Fields())
			{
				var attributes = timestamp.GetToken().UnsignedAttributes;
				list.AddRange(((attributes != null) ? CmsExtensions.GetRevocationValues(attributes) : null) ?? new List<SignatureDigestInfo>());
			}
			return list;
		}

		public IList<X509Crl> ReferencedObjects()
		{
			// Depends on CreateDictionaryReader returning an EmbeddedDataSource; any other type
			// makes the cast throw.
			return ((EmbeddedDataSource)this.CreateDictionaryReader()).GetSingleResponses();
		}

		public IList<BasicOcspResp> Links()
		{
			return ((OcspResponseSource)this.CreateDictionaryWriter()).GetResponses();
		}

		public byte[] Digest()
		{
			return this.SignatureObject().GetSignature();
		}

		/// <summary>
		/// Concatenates the signature value, then the type and values of the signature timestamp
		/// attribute if present, then the reference bytes from GetOptionalBytes. The order fixes
		/// the resulting bytes, so anything hashing them depends on it.
		/// </summary>
		public byte[] GetSignedBytes()
		{
			MemoryStream memoryStream = new MemoryStream();
			memoryStream.Write(this.SignatureObject().GetSignature());
			if (this.SignatureObject().UnsignedAttributes != null)
			{
				CmsAttribute attribute;
				if ((attribute = this.SignatureObject().UnsignedAttributes[AttributeOids.SignatureTimeStampToken]) != null)
				{
					memoryStream.Write(attribute.AttrType.GetEncoded());
					memoryStream.Write(attribute.AttrValues.GetEncoded());
				}
			}
			memoryStream.Write(this.GetOptionalBytes());
			return memoryStream.ToArray();
		}

		public byte[] GetOptionalBytes()
		{
			MemoryStream memoryStream = new MemoryStream();
			if (this.SignatureObject().UnsignedAttributes != null)
			{
				// Certificate references are written before revocation references; an absent
				// attribute just contributes no bytes.
				IDictionary<DerObjectIdentifier, object> attributeMap = this.SignatureObject().UnsignedAttributes.ToDictionary();
				if (attributeMap.ContainsKey(AttributeOids.CompleteCertificateRefs))
				{
					CmsAttribute certificateRefs = this.SignatureObject().UnsignedAttributes[AttributeOids.CompleteCertificateRefs];
					if (certificateRefs != null)
					{
						memoryStream.Write(certificateRefs.AttrType.GetEncoded());
						memoryStream.Write(certificateRefs.AttrValues.GetEncoded());
					}
				}
				if (attributeMap.ContainsKey(AttributeOids.CompleteRevocationRefs))
				{
					CmsAttribute revocationRefs = this.SignatureObject().UnsignedAttributes[AttributeOids.CompleteRevocationRefs];
					if (revocationRefs != null)
					{
						memoryStream.Write(revocationRefs.AttrType.GetEncoded());
						memoryStream.Write(revocationRefs.AttrValues.GetEncoded());
					}
				}
			}
			return memoryStream.ToArray();
		}

		public IList<TimestampResponse> Fields()
		{
			return CmsExtensions.GetAllTimestamps(this.SignatureObject());
		}

		public IList<TimestampResponse> SignatureItems()
		{
			return this.signatureItems;
		}

		/// <summary>
		/// Replaces the stored list reference rather than copying items, so the caller and this
		/// object share one list.
		/// </summary>
		public void SetPrimaryFields(IList<TimestampResponse> items)
		{
			this.signatureItems = items;
		}

		public IList<TimestampResponse> Certificates()
		{
			return this.certificates;
		}

		public void SetSecondaryFields(IList<TimestampResponse> items)
		{
			this.certificates = items;
		}

		public ICymeLorDocument Document
		{
			get
			{
				// Detached signatures carry no encapsulated content and yield null; otherwise the
				// content bytes are copied into a ByteDocument.
				bool flag = this.signedData.SignedContent == null;
				ICymeLorDocument result;
				if (flag)
				{
					result = null;
				}
				else
				{
					MemoryStream memoryStream = new MemoryStream();
					this.signedData.SignedContent.Write(memoryStream);
					result = new ByteDocument(memoryStream.ToArray());
				}
				return result;
			}
		}

		private readonly CmsSignedData signedData;

		private readonly DevExpress.Pdf.Native.DocumentSigning.PdfDictionaryPrimitive signatureDictionary;

		/// <summary>
		/// Changeable through SetSignatureObject, and every accessor follows the current value.
		/// </summary>
		private SignerInformation signatureObject;

		private IList<TimestampResponse> signatureItems;

		private IList<TimestampResponse> certificates;
	}
}
