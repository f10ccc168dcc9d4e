/*
 * Exposes a timestamp token as an entry record: it validates the token against a certificate,
 * reads the token's generation time and version, and collects the certificates carried in the
 * token's CMS signed data. FindFirstMatch builds that certificate source through GetRecord and
 * picks the first certificate that IsSigningCertificate accepts.
 */
using ArchivalProfiles;
using Signing;
using System;
using System.Collections.Generic;
using System.Linq;
using DorsaRio.Enums;
using Validation;

namespace SignatureValidation
{
	internal partial class TimestampResponse : IEntryRecord
	{
		#region Private fields
		private readonly TimestampType _timestampType;
		private TimeStampVersion _timestampVersion;
		private readonly List<object> _tempValueAlmak;
		#endregion

		#region Public Methods
		/// <summary>
		/// Timestamp'i oluşturan Timestamp versiyonu
		/// </summary>
		public TimeStampVersion GetVersion()
		{
			return this._timestampVersion;
		}

		public void SetVersion(TimeStampVersion value)
		{
			this._timestampVersion = value;
		}

		public List<object> Entries
		{
			get
			{
				return this._tempValueAlmak;
			}
		}
		#endregion

		/// <summary>
		/// The interface check is routed to TryValidate, so callers going through IEntryRecord get
		/// a boolean for the listed failures rather than an exception.
		/// </summary>
		bool IEntryRecord.IsValidFor(CertificateRecord certificate) => TryValidate(certificate);

		public bool TryValidate(CertificateRecord certificate)
		{
			try
			{
				this.GetTimestampToken().Validate(certificate);

				return true;
			}
			catch (CertificateExpiredException)
			{
				return false;
			}
			catch (CertificateNotYetValidException)
			{
				return false;
			}
			catch (TspValidationException)
			{
				return false;
			}
			catch (TspException)
			{
				return false;
			}
		}

		public AuthorityInfo GetRecord()
		{
			return new ArchivalProfiles.CertificateSource(this.GetTimestampToken().ToCmsSignedData());
		}

		public CertificateRecord FindFirstMatch()
		{
			// Returns null when no certificate carried in the token satisfies
			// IsSigningCertificate.
			return ((ArchivalProfiles.CertificateSource)this.GetRecord()).GetCertificates().FirstOrDefault(this.IsSigningCertificate);
		}

		public TimestampType GetTimestampType()
		{
			return _timestampType;
		}

		/// <summary>
		/// Zamay Damgasının Üretildiği Zaman
		/// </summary>
		public DateTime GetGenerationTime()
		{
			return this.GetTimestampToken().TimeStampInfo.GenTime;
		}
	}
}
