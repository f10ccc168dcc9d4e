/*
 * Holds a parsed timestamp's signer, token bytes, generation time, type and certificates, and
 * builds the signer's chain from them. Certificates come from two separate lists: the Certificates
 * property and the private list behind GetCertificateList/SetCertificateList. CertificateChain
 * merges both, drops duplicates with a record-based comparer, and hands the resulting set with the
 * signer to the chain builder.
 */
using Signing;
using System;
using System.Collections.Generic;
using DorsaRio;
using DorsaRio.Enums;
using DorsaRio.Interfaces;

namespace SignatureValidation
{
	internal class TimestampInfo : ITimeStampInfo
	{
		public X509Certificate Signer { get; set; }

		public required byte[] TimestampToken { get; set; }

		public DateTime GenerationTime { get; set; }

		public TimestampType TimestampType { get; set; }

		public ResultStatus SameDigest { get; internal set; }

		public IList<X509Certificate> Certificates { get; internal set; }

		#region Private fields
		/// <summary>
		/// Starts empty, but SetCertificateList can replace it with null, which is why
		/// CertificateChain checks it before enumerating.
		/// </summary>
		private IList<X509Certificate> _certificates = new List<X509Certificate>();
		#endregion

		public System.Numerics.BigInteger SerialNumber { get; set; }

		public IList<X509Certificate> GetCertificateList()
		{
			return this._certificates;
		}

		public void SetCertificateList(IList<X509Certificate> value)
		{
			this._certificates = value;
		}

		public ISignatureValidationResult CertPathVerificationResult { get; set; }

		public IList<X509Certificate> CertificateChain
		{
			get
			{

				// With no signer there is nothing to build from, so an empty list is returned and
				// the chain builder is never called.
				if (this.Signer == null)
				{
					return new List<X509Certificate>();
				}
				var allCerts = new HashSet<X509Certificate>(new CertificateEqualityComparer());
				if (this.Certificates != null)
				{
					foreach (var cert in this.Certificates)
					{
						allCerts.Add(cert);
					}
				}

				if (this.GetCertificateList() != null)
				{
					foreach (var cert in this.GetCertificateList())
					{
						allCerts.Add(cert);
					}
				}
				return CertificateChainBuilder.BuildChain(Signer, new List<X509Certificate>(allCerts));
			}
		}

		private class CertificateEqualityComparer : IEqualityComparer<X509Certificate>
		{
			public bool Equals(X509Certificate x, X509Certificate y)
			{
				if (x == null && y == null) return true;
				if (x == null || y == null) return false;

				return x.GetCertificateRecord().Equals(y.GetCertificateRecord());
			}

			public int GetHashCode(X509Certificate obj)
			{
				// Only the serial number is hashed, so certificates with equal serials land in the
				// same bucket and are then told apart by comparing their records in Equals.
				return obj.SerialNumber.GetHashCode();
			}
		}
	}
}
