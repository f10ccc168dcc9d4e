/*
 * Collects summary facts about a timestamp response: digest algorithm, token serial number,
 * generation time, a name string, the matching signing certificate and the response itself. The
 * constructor fills all of these once, from the response's signed data and token info, and the
 * setters let later code overwrite them. When the response or its signed data is missing, only an
 * empty attribute list and a fresh signed-attributes outcome are set.
 */
using App.Localization;
using App.TimeStamp.Settings;
using SignatureValidation;
using System;
using System.Collections.Generic;
// the timestamp token's serial number, which the signature informations compare with their timestamps' serials
using BigInteger = Org.BouncyCastle.Math.BigInteger;

namespace Validation
{
	internal class SignatureInfo
	{
		private readonly SignatureValidationOutcome _sertifikadanĪmzalıVeriCikarilirMi;

		private DorsaRio.Helpers.SignatureAlgorithm _algoritmaTipi;

		private readonly BigInteger _trustAnchors;

		private DateTime _hesaptakiZaman;

		private string _verifiedDocumentType;

		private CertificateRecord _imza;

		private readonly TimestampResponse _pdfSignatureVerifyResult;

		/// <summary>
		/// Stays null until SetUnsignedAttributes is called, because the constructor never assigns
		/// it.
		/// </summary>
		private SignatureValidationOutcome _altDegerlerinTekTek;

		public IList<VerificationResult> Attributes
		{
			get; set;
		}

		public SignatureValidationOutcome SignedAttributes
		{
			get { return this._sertifikadanĪmzalıVeriCikarilirMi; }
		}

		/// <summary>
		/// Returns the same object as SignedAttributes, so a change made through either property is
		/// seen through both.
		/// </summary>
		public SignatureValidationOutcome ReadOnlyAttributes
		{
			get { return this._sertifikadanĪmzalıVeriCikarilirMi; }
		}

		#region oluşturucular

		public SignatureInfo(TimestampResponse pdfSignatureVerifyResult)
		{
			this._sertifikadanĪmzalıVeriCikarilirMi = new SignatureValidationOutcome();

			this.Attributes = new List<VerificationResult>();
			if (pdfSignatureVerifyResult?.GetSignedData() == null)
			{
				// This early return leaves algorithm, serial number, signing time, name and signed
				// content at their defaults, and GetTimestamp returns null.
				return;
			}

			// Only the first digest algorithm in the signed data's set is read, and its OID
			// selects the SignatureAlgorithm.
			using var enumerator = pdfSignatureVerifyResult.GetSignedData().SignedData.DigestAlgorithms.Cast<Asn1Encodable>().Select(AlgorithmIdentifier.GetInstance).GetEnumerator();
			enumerator.MoveNext();
			this.SetAlgorithm(DorsaRio.Helpers.SignatureAlgorithm.GetByOids(enumerator.Current.Algorithm.Id));
			this._trustAnchors = pdfSignatureVerifyResult.GetTokenInfo().SerialNumber;
			this.SetSigningTime(pdfSignatureVerifyResult.GetTokenInfo().GenTime);
			X509Name failedCertificate = pdfSignatureVerifyResult.GetContent();
			// A missing name from GetContent is replaced by fallback text from LookupTable, so on
			// this path the stored name is never null.
			this.SetDigestName(failedCertificate != null ? failedCertificate.ToString() : LookupTable.GetFallbackText());
			this.SetSignedContent(pdfSignatureVerifyResult.FindFirstMatch());
			this._pdfSignatureVerifyResult = pdfSignatureVerifyResult;
		}

		#endregion


		#region get-set methodlar

		public DorsaRio.Helpers.SignatureAlgorithm GetAlgorithm()
		{
			return this._algoritmaTipi;
		}

		public void SetAlgorithm(DorsaRio.Helpers.SignatureAlgorithm value)
		{
			this._algoritmaTipi = value;
		}

		public BigInteger GetSignerReference()
		{
			return this._trustAnchors;
		}

		public DateTime GetSigningTime()
		{
			return this._hesaptakiZaman;
		}

		public void SetSigningTime(DateTime value)
		{
			this._hesaptakiZaman = value;
		}

		public string GetDigestName()
		{
			return this._verifiedDocumentType;
		}

		public void SetDigestName(string value)
		{
			this._verifiedDocumentType = value;
		}

		public CertificateRecord GetSignedContent()
		{
			return this._imza;
		}

		public void SetSignedContent(CertificateRecord value)
		{
			this._imza = value;
		}

		public TimestampResponse GetTimestamp()
		{
			return this._pdfSignatureVerifyResult;
		}

		public SignatureValidationOutcome GetUnsignedAttributes()
		{
			return this._altDegerlerinTekTek;
		}

		public void SetUnsignedAttributes(SignatureValidationOutcome value)
		{
			this._altDegerlerinTekTek = value;
		}

		#endregion
	}
}
