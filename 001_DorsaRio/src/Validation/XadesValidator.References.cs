using System.Collections.Generic;
using System.Linq;
using App.Localization;
using SignatureValidation;
using Signing;
using Logger = CymeLor.Globals.Logger;

namespace Validation;

// The check of CompleteCertificateRefs: every certificate of the signer's chain (other than the signing certificate
// itself, the self-signed roots and the timestamp signers, whose tokens carry their own) has a reference whose
// digest is the digest of that certificate.
internal partial class XadesValidator
{
    internal static bool CertificateRefsMatch(ISigningContext validationContext, IList<SignedAttributeData> references,
        IList<TimestampResponse> timestamps)
    {
        foreach (var certificate in validationContext.Certificates())
        {
            var certificateData = certificate.GetCertificateData();
            if (certificateData == null || certificateData.SubjectDN.Equivalent(certificateData.IssuerDN) ||
                timestamps.Any(timestamp => timestamp.IsSigningCertificate(certificateData)))
            {
                continue;
            }

            var isGood = references.Any(reference => BcXades.DigestMatches(reference.Name, reference.Value, certificateData.GetEncoded()));
            Logger.Info(LookupTable.CertificateLogPrefix() + certificate + (isGood ? LookupTable.FoundText() : LookupTable.NotFoundText()));
            if (!isGood && !certificateData.Equals(validationContext.RootCertificate))
            {
                return false;
            }
        }

        return true;
    }
}
