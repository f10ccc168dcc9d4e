/*
 * Signs and extends PDF documents. Sign stores the parameters and wraps the token session in a
 * PKCS#7 external signer, adding a timestamp client when TimeStampSettings is set, then applies
 * pre-signature additions and saves the PDF with a new signature. ExtendSignature first gathers
 * certificates and CRLs from the existing signatures into the DSS, then adds a document timestamp
 * over that result. TimeStampClient fetches the token, and DocumentTimeStampSigner places it in
 * the signature field.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Org.BouncyCastle.Cms;
using App.TimeStamp.Settings;
using DevExpress.Office.Tsp;
using DevExpress.Pdf;
using DorsaRio;
using DorsaRio.Interfaces;
using Net.Pkcs11Interop.HighLevelAPI;
using Signing;
using Validation;

namespace Signing2
{
	/// <summary>
	/// PAdES imzası: PkcsExternalSigner ile kartta imzalanan PKCS#7 belgeye yeni bir imza olarak eklenir; genişletme belge zaman damgası ekler.
	/// </summary>
	internal partial class PadesSigner
	{
		public IContent Sign(IContent content, IObjectHandle signerHandle, ISession session, IMechanism mechanism, SignatureParameters parameters)
		{
			signatureParameters = parameters;
			// The key handle reaches the external signer only through parameters, since no handle
			// argument is passed to it.
			parameters.SetSignerHandle(signerHandle);
			PkcsExternalSigner externalSigner = new PkcsExternalSigner(parameters, session, mechanism,
				parameters.TimeStampSettings == null ? null : new TimeStampClient(parameters.TimeStampSettings), null, null);
			PdfSignatureBuilder builder = new PdfSignatureBuilder(externalSigner)
			{
				Name = parameters.SigningCertificate?.SDNCommonName,
				Location = parameters.PAdESLocation,
				Reason = parameters.PAdESReason,
				ContactInfo = parameters.PAdESContact
			};
			content.Data = Save(ApplyAdditionsBeforeSignature(content.GetDocument().ToStream(), parameters), builder);
			return content;
		}

		public IContent ExtendSignature(IContent content, SignatureParameters parameters)
		{
			signatureParameters = parameters;
			// TimeStampSettings must be set here, because the timestamp client reads its
			// DigestAlgorithm when the token is requested.
			content.Data = Save(new MemoryStream(AddValidationData(content.GetDocument().ToStream())), new PdfSignatureBuilder(new DocumentTimeStampSigner(new TimeStampClient(parameters.TimeStampSettings))));
			return content;
		}

		/// <summary>
		/// Uzun dönem (LT): belgedeki imzaların ve imza zaman damgalarının taşıdığı sertifikalar ve CRL'ler belge güvenlik
		/// deposuna (/DSS) artımlı güncellemeyle yazılır; belge zaman damgası bunların üstüne gelir.
		/// </summary>
		private static byte[] AddValidationData(Stream input)
		{
			byte[] data;
			// The whole input is copied into memory and the input stream is disposed, so the
			// caller cannot reuse that stream afterwards.
			using (input)
			using (MemoryStream buffer = new MemoryStream())
			{
				input.CopyTo(buffer);
				data = buffer.ToArray();
			}
			using (PdfDocumentSigner signer = new PdfDocumentSigner(data))
			{
				List<byte[]> certificates = new List<byte[]>();
				List<byte[]> crls = new List<byte[]>();
				// Collect recurses into the token in each signer's signature-timestamp attribute,
				// which is itself CMS signed data, so the certificates and CRLs carried by
				// timestamps are gathered as well. Only the first value of that attribute is read.
				void Collect(CmsSignedData signed)
				{
					certificates.AddRange(signed.GetCertificates().EnumerateMatches(null).Select(certificate => certificate.GetEncoded()));
					crls.AddRange(signed.GetCrls().EnumerateMatches(null).Select(crl => crl.GetEncoded()));
					foreach (SignerInformation signerInformation in signed.GetSignerInfos().GetSigners())
					{
						CmsAttribute timestamp = signerInformation.UnsignedAttributes?[Org.BouncyCastle.Asn1.Pkcs.PkcsObjectIdentifiers.IdAASignatureTimeStampToken];
						if (timestamp != null)
						{
							Collect(new CmsSignedData(timestamp.AttrValues[0].ToAsn1Object().GetEncoded()));
						}
					}
				}
				foreach (PdfSignatureInfo info in signer.GetSignatureInfo())
				{
					// Signature fields with null or empty Contents are skipped.
					if (info.Contents != null && info.Contents.Length > 0)
					{
						Collect(new CmsSignedData(info.Contents));
					}
				}
				if (certificates.Count == 0 && crls.Count == 0)
				{
					// With nothing collected, the original bytes come back unchanged and no update
					// is written.
					return data;
				}
				// Duplicates are removed by comparing the hex text of the encoded bytes, so a
				// certificate found in two signatures is added once.
				signer.AddToDss(certificates.DistinctBy(Convert.ToHexString), crls.DistinctBy(Convert.ToHexString), null);
				using (MemoryStream output = new MemoryStream())
				{
					signer.SaveDocument(output);
					return output.ToArray();
				}
			}
		}

		private static byte[] Save(Stream input, PdfSignatureBuilder builder)
		{
			// The input stream and the signer are both disposed after saving.
			using (input)
			using (PdfDocumentSigner signer = new PdfDocumentSigner(input))
			using (MemoryStream output = new MemoryStream())
			{
				signer.SaveDocument(output, builder);
				return output.ToArray();
			}
		}

		/// <summary>Zaman damgası sunucusundan (TimeStampSettings) veri özetine RFC 3161 jetonu alır.</summary>
		private sealed class TimeStampClient : ITsaClient
		{
			private readonly ITimeStampSettings settings;

			public TimeStampClient(ITimeStampSettings settings)
			{
				this.settings = settings;
			}

			public byte[] GenerateTimeStamp(Stream stream)
			{
				using MemoryStream data = new MemoryStream();
				stream.CopyTo(data);
				// The stream is buffered whole, hashed with the settings' digest algorithm and
				// sent through TimeStampSettingsAdapter; the encoded token is returned as the
				// field contents.
				byte[] digest = DigestHelper.ComputeHash(data.ToArray(), settings.DigestAlgorithm);
				return new TimeStampSettingsAdapter(settings, null).GetTimeStamp(digest).GetToken().GetEncoded();
			}
		}

		/// <summary>Belge zaman damgası (DocTimeStamp): imza yerine imzalanan aralığın zaman damgası jetonu yazılır.</summary>
		private sealed class DocumentTimeStampSigner : IExternalSigner
		{
			private readonly ITsaClient client;

			public DocumentTimeStampSigner(ITsaClient client)
			{
				this.client = client;
			}

			/// <summary>
			/// Type, Filter and SubFilter mark the field as a document timestamp, with ETSI.RFC3161
			/// as the subfilter for a bare RFC 3161 token.
			/// </summary>
			public string Type => "DocTimeStamp";

			public string Filter => "Adobe.PPKLite";

			public string SubFilter => "ETSI.RFC3161";

			/// <summary>
			/// The space reserved in the document for the token's bytes.
			/// </summary>
			public int GetSignatureSize() => 16384;

			public byte[] BuildSignature(Stream stream) => client.GenerateTimeStamp(stream);
		}
	}
}
