using System.Collections.Generic;
using System.Linq;
using App.Localization;
using SignatureValidation;
using Signing;
using Logger = CymeLor.Globals.Logger;

namespace Validation;

// The check of the complete-certificate-refs: every certificate of the signer's chain (other than self-signed roots and
// the timestamp signers, whose tokens carry their own) has a reference whose digest is that certificate's digest.
// The signing certificate itself needs none (CAdES-C leaves it out: the signing-certificate attribute covers it).
internal partial class SignatureValidator2
{
    private static bool AreCertificatesReferencedForOfflineValidation(ISigningContext context, IList<SignedAttributeData> references, IList<TimestampResponse> timestamps)
    {
        foreach (var chainElement in context.Certificates())
        {
            var certificate = chainElement.GetCertificateData();
            if (certificate is null || certificate.SubjectDN.Equivalent(certificate.IssuerDN) ||
                timestamps.Any(timestamp => timestamp.IsSigningCertificate(certificate)))
            {
                continue;
            }

            Logger.Info(LookupTable.StartControlForCertificateRef() + chainElement);
            var isChainElementFound = references.Any(reference => BcXades.DigestMatches(reference.Name, reference.Value, certificate.GetEncoded()));
            Logger.Info(LookupTable.IsChainElementFound() + (isChainElementFound ? LookupTable.TrueText() : LookupTable.FalseText()));
            if (!isChainElementFound && !certificate.Equals(context.RootCertificate))
            {
                return false;
            }
        }

        return true;
    }
}
