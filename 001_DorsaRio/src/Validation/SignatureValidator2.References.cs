using System.Collections.Generic;
using SignatureValidation;
using Signing;

namespace Validation;

// The check of the complete-certificate-refs is the one XadesValidator makes: every certificate of the signer's chain
// (other than self-signed roots and the timestamp signers) has a reference whose digest is that certificate's digest.
internal partial class SignatureValidator2
{
    private static bool AreCertificatesReferencedForOfflineValidation(ISigningContext context, IList<SignedAttributeData> references, IList<TimestampResponse> timestamps)
        => XadesValidator.CertificateRefsMatch(context, references, timestamps);
}
