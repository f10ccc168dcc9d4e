/*
 * Orders certificates from root to signer by repeatedly looking up each certificate's issuer in
 * the supplied collection.
 */
using System.Collections.Generic;
using System.Linq;
using App.Localization;
using CymeLor.Globals;
using DorsaRio;

namespace Signing
{
    internal static class CertificateChainBuilder
    {
        public static IList<X509Certificate> BuildChain(X509Certificate signingCert,
            IList<X509Certificate> certsFound)
        {
            CymeLorArgumentNullException.ThrowIfNullOrEmpty(signingCert, LookupTable.CachedString449(), LookupTable.CachedString450());

            var certPath = new List<X509Certificate> { signingCert };

            // Each pass takes the first candidate whose record e() equals the current record's
            // E(). The walk ends when none matches or when the match is the current certificate
            // itself, as with a self-signed root.
            while (true)
            {
                var foundIssuerCert = certsFound.FirstOrDefault(p =>
                    p.GetCertificateRecord().SubjectDN.Equals(signingCert.GetCertificateRecord().IssuerDN)
                );
                if (foundIssuerCert == null
                    ||
                    signingCert.Equals(foundIssuerCert)
                   )
                {
                    break;
                }

                certPath.Add(foundIssuerCert);

                signingCert = foundIssuerCert;
            }

            // Example: signer, intermediate and root are collected in that order, then reversed to
            // root, intermediate, signer.
            certPath.Reverse();

            return certPath;
        }
    }
}
