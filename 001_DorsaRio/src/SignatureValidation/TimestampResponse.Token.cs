/*
 * Wraps a BouncyCastle TimeStampToken together with its timestamp type. It exposes the token, its
 * info, its CMS form and the signer identity to callers.
 */
using System.Collections.Generic;
using DorsaRio.Enums;
using Org.BouncyCastle.Tsp;

namespace SignatureValidation
{
	// The other piece of TimestampResponse: the BouncyCastle TimeStampToken it wraps and the accessors its callers use.
	internal partial class TimestampResponse
	{
		private readonly TimeStampToken _token;

		public TimestampResponse(TimeStampToken token, TimestampType timestampType)
		{
			_token = token;
			_timestampType = timestampType;
			_tempValueAlmak = new List<object>();
		}

		/// <summary>
		/// GetTimeStampToken, GetTimestampToken and GetToken all return the same stored token.
		/// </summary>
		public TimeStampToken GetTimeStampToken() => _token;

		public TimeStampToken GetTimestampToken() => _token;

		public TimeStampToken GetToken() => _token;

		public TimeStampTokenInfo GetTokenInfo() => _token.TimeStampInfo;

		public CmsSignedData GetSignedData() => _token.ToCmsSignedData();

		public X509Name GetContent() => _token.SignerID.Issuer;

		/// <summary>
		/// A null certificate yields false instead of being passed to the signer-ID match.
		/// </summary>
		public bool IsSigningCertificate(CertificateRecord certificate) => certificate != null && _token.SignerID.Match(certificate);
	}
}
