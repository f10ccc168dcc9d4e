/*
 * Validates a PDF document timestamp by wrapping the signature bytes as a DOCUMENT_TIMESTAMP token
 * and running the shared timestamp validation against the pkcs7 signature and context. The
 * per-timestamp results are then folded into one outcome. Any exception along the way gives
 * INVALID with ExceptionWhileVerifying and an empty list.
 */
using System;
using System.Collections.Generic;
using DevExpress.Pdf;
using DorsaRio;
using DorsaRio.Enums;
using SignatureValidation;
using Signing;
using Org.BouncyCastle.Tsp;

namespace Validation;

// A document timestamp (/ETSI.RFC3161): its token is the signature itself, checked against the signed byte range
// (pkcs7.VerifySignature) and its signer's chain, like the timestamps of a signature.
internal partial class SignatureValidator
{
    private static SignatureTimestampsResult GetCertificateRevocationValidation(IDocumentModel signature, SignatureInformation2 signVerificationResult,
        ISigningContext context, ValidationParameters validationParameters, PdfPkcs7Signature pkcs7)
    {
        try
        {
            // The bytes are parsed as CMS and then as a TimeStampToken; bytes that do not hold a
            // timestamp token throw here and land in the catch.
            IList<TimestampResponse> documentTimestamps = new List<TimestampResponse>
            {
                new TimestampResponse(new TimeStampToken(new CmsSignedData(signVerificationResult.SignatureBytes)), TimestampType.DOCUMENT_TIMESTAMP)
            };
            List<SignatureInfo> verifications = GetTimestampsAndValidations(signature, context, documentTimestamps, pkcs7, validationParameters);
            // The outcome starts from a fresh SignatureValidationOutcome, and the same
            // verifications list is returned with it.
            return new SignatureTimestampsResult(IsTimeStampMatchesCertificateData(verifications, new SignatureValidationOutcome()), verifications);
        }
        catch (Exception)
        {
            return new SignatureTimestampsResult(new SignatureValidationOutcome(ResultStatus.INVALID, ValidationStatement.ExceptionWhileVerifying), new List<SignatureInfo>());
        }
    }
}
