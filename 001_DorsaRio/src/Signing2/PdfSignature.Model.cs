using System;
using Signing;
using Validation;

namespace Signing2
{
	// IDocumentModel members that the validators call, under this class's own names.
	internal partial class PdfSignature
	{
		CertificateRecord IDocumentModel.SigningCertificate => FirstSignatureField;

		DateTime IDocumentModel.GetSigningTime() => SigningTime();

		SignaturePolicyReference IDocumentModel.PolicyReference => Timestamp;

		SignaturePolicyReference IDocumentModel.SignaturePolicy => Timestamp;

		AuthorityInfo IDocumentModel.CreateSignatureReader() => CreateUnsignedRange();

		IChainSource IDocumentModel.CreateSignatureBuilder() => CreateDictionaryReader();

		IResolver IDocumentModel.CreateSignatureFormatter() => CreateDictionaryWriter();
	}
}
