/*
 * Caches signing contexts produced by a supplied factory, so that one context is reused for each
 * pair of root certificate and signing time. Build rejects a null certificate with an application
 * error. It then scans the cached list for a context whose RootCertificate equals the certificate
 * and whose SigningTime() equals the timestamp. On a miss it calls the factory, stores the result
 * and returns it.
 */
using App.Localization;
using Signing;
using System;
using System.Collections.Generic;
using System.Linq;
using CymeLor.Globals;
using Validation;

namespace SignatureValidation
{
	internal class SignatureFactoryCache : IReportBuilder
	{
		private readonly Func<CertificateRecord, DateTime, ILogWriter, ISigningContext> _factory;

		private readonly List<ISigningContext> _contexts;

		public SignatureFactoryCache(Func<CertificateRecord, DateTime, ILogWriter, ISigningContext> factory)
		{
			this._factory = factory;
			this._contexts = new List<ISigningContext>();
		}


		/// <summary>
		/// Peek
		/// </summary>
		/// <param name="karsi">Timestamp signerın</param>
		/// <param name="timestamp">Belgede belirtilen bu zamanda imzayı doğrula</param>
		/// <returns></returns>
		public ISigningContext Build(CertificateRecord karsi, DateTime timestamp, ILogWriter cadesLogger = null)
		{
			var timestampCertificate = karsi;
			var tmp = timestamp;
			if (timestampCertificate == null)
			{
				throw new CymeLorException(LookupTable.GetCachedString772(), LookupTable.GetCachedString773(), CymeLorErrorCodes.UYGULAMA_IC_HATA, null);
			}
			var cached = this._contexts.FirstOrDefault(context => context.RootCertificate.Equals(timestampCertificate) && context.SigningTime() == tmp);
			if (cached != null)
			{
				return cached;
			}
			// The logger reaches the factory only on a miss. A cached hit is returned as it was
			// first built, whatever logger a later call passes.
			var created = this._factory(timestampCertificate, tmp, cadesLogger);
			this._contexts.Add(created);
			return created;
		}
	}
}
