/*
 * Presents the certificates embedded in an OCSP basic response as a certificate source for
 * signature validation. It also declares three empty abstract bases that only rename the entry,
 * response and chain bases from the SignatureValidation namespace.
 */
namespace App.TimeStamp.Settings
{

    class ResponseCertificateProvider : SignatureValidation.EntryFilterBase
    {
        private readonly BasicOcspResp response;
        public ResponseCertificateProvider(BasicOcspResp source)
        {
            response = source;
        }
        public override System.Collections.Generic.IList<CertificateRecord> GetCertificates()
        {
            System.Collections.Generic.IList<CertificateRecord> certificates = new System.Collections.Generic.List<CertificateRecord>();
            // Each embedded certificate is traced with its subject, issuer and serial and copied
            // into a new list. Every call therefore rebuilds and re-logs the list, in the
            // response's own order.
            foreach (var certificate in response.GetCerts())
            {
                CymeLor.Globals.Logger.Trace(certificate.SubjectDN + " issued by " + certificate.IssuerDN + " " + " for " + certificate.SerialNumber);
                certificates.Add(certificate);
            }
            return certificates;
        }
    }

    abstract class EntryMatcherBase : SignatureValidation.EntryFilterBase
    {
    }

    abstract class ResponseMatcherBase : SignatureValidation.ResponseFilterBase
    {
    }

    abstract class ChainMatcherBase : SignatureValidation.ChainValidatorBase
    {
    }
}
