/*
 * Determines a certificate's revocation status at a given time from an OCSP response supplied by
 * an injected resolver. Validate skips certificates carrying the OCSP no-check extension and asks
 * the resolver for a basic response. It then finds the single response whose certificate ID
 * matches the certificate and issuer, and maps its status onto a ValidationResult. A null return
 * means no verdict: no-check, no resolver, no response, no matching entry, or an I/O failure. OCSP
 * exceptions are logged and rethrown.
 */
using System;
using DorsaRio;
using DorsaRio.Enums;

namespace SignatureValidation
{

    class OcspValidator : Validation.IValidationProvider
    {
        /// <summary>
        /// May be null; Validate then logs a warning and returns null instead of failing.
        /// </summary>
        private readonly Validation.IResolver responseResolver;
        public OcspValidator(Validation.IResolver resolver)
        {
            responseResolver = resolver;
        }
        public virtual Validation.ValidationResult Validate(CertificateRecord certificate, CertificateRecord issuer, DateTime validationTime, ValidationParameters parameters)
        {
            // A certificate carrying the OCSP no-check extension is exempt from OCSP lookup, so
            // null is returned before a result is built or the resolver is consulted.
            if (certificate.GetExtensionValue(OcspOids.PkixOcspNocheck) != null)
            {
                CymeLor.Globals.Logger.Trace(App.Localization.LookupTable.GetCachedString753());
                return null;
            }
            // The result is prepared before the resolver check and is dropped on every early
            // return. Its status fields are filled in only when a matching single response is
            // found.
            Validation.ValidationResult status = new Validation.ValidationResult() { Certificate = new DorsaRio.X509Certificate(certificate), ValidationDate = validationTime, IssuerCertificate = new DorsaRio.X509Certificate(issuer) };
            if (responseResolver == null)
            {
                CymeLor.Globals.Logger.Warning(App.Localization.LookupTable.GetCachedString754());
                return null;
            }
            try
            {
                // The resolver is expected to return a basic response containing an entry for this
                // certificate and issuer pair, or null when it has none.
                BasicOcspResp response = responseResolver.Resolve(certificate, issuer);
                if (response == null)
                {
                    CymeLor.Globals.Logger.Trace(App.Localization.LookupTable.GetCachedString755());
                    return null;
                }
                // Naturally, this will search through all single responses and check the ones that match the certificate.
                foreach (var singleResponse in response.Responses)
                {
                    CertificateID responseId = singleResponse.GetCertID();
                    // The expected ID is rebuilt from the issuer and serial number using the hash
                    // algorithm taken from the response entry itself. This way the comparison is
                    // made with the same algorithm the responder used.
                    if (Signing.CmsExtensions.IsSameCertificateId(new CertificateID(responseId.HashAlgOid, issuer, certificate.SerialNumber), responseId))
                    {
                        DateTime thisUpdate = singleResponse.ThisUpdate;
                        CymeLor.Globals.Logger.Trace(App.Localization.LookupTable.GetCachedString756() + thisUpdate.ToString());
                        CymeLor.Globals.Logger.Trace(App.Localization.LookupTable.GetCachedString757() + singleResponse.NextUpdate.ToString());
                        status.StatusSourceType = ValidatorSourceType.OCSP;
                        // The whole basic response, not just the matching entry, is recorded as
                        // the status source, with its producedAt time as the issuing time.
                        status.StatusSource = response;
                        status.RevocationObjectIssuingTime = response.ProducedAt;
                        // BouncyCastle reports a good status as a null status object, so null maps
                        // to VALID.
                        if (singleResponse.GetCertStatus() == null)
                        {
                            CymeLor.Globals.Logger.Trace(App.Localization.LookupTable.GetCachedString758() + (certificate.SubjectDN)?.ToString());
                            status.Validity = CertificateValidity.VALID;
                        }
                        else
                        {
                            CymeLor.Globals.Logger.Trace(App.Localization.LookupTable.GetCachedString759() + (singleResponse.GetCertStatus()).GetType().FullName);
                            if (singleResponse.GetCertStatus() is RevokedStatus)
                            {
                                var revokeStatus = singleResponse.GetCertStatus() as RevokedStatus;
                                CymeLor.Globals.Logger.Trace(App.Localization.LookupTable.GetCachedString760());
                                // A revocation dated after the validation time still counts as
                                // valid for that time. For example, validating one day before the
                                // revocation time yields VALID. Validating at or after that time
                                // yields REVOKED, with the revocation date copied.
                                if (validationTime.CompareTo(revokeStatus.RevocationTime) < 0)
                                {
                                    CymeLor.Globals.Logger.Trace(App.Localization.LookupTable.GetCachedString761() + validationTime.ToString());
                                    status.Validity = CertificateValidity.VALID;
                                }
                                else
                                {
                                    status.RevocationDate = revokeStatus.RevocationTime;
                                    status.Validity = CertificateValidity.REVOKED;
                                }
                            }
                            else if (singleResponse.GetCertStatus() is UnknownStatus)
                            {
                                CymeLor.Globals.Logger.Trace(App.Localization.LookupTable.GetCachedString762());
                                status.Validity = CertificateValidity.UNKNOWN;
                            }
                        }

                        // Only the first matching entry is evaluated; any later entries for the
                        // same certificate are ignored.
                        return status;
                    }
                }
                // Reached when the response has no entry for this certificate, which also yields
                // no verdict.
                CymeLor.Globals.Logger.Trace(App.Localization.LookupTable.GetCachedString763());
                return null;
            }
            catch (System.IO.IOException ex)
            {
                // An I/O failure while resolving is logged and treated as no verdict.
                CymeLor.Globals.Logger.Error(App.Localization.LookupTable.GetCachedString764(), new CymeLor.Globals.CymeLorException(App.Localization.LookupTable.GetCachedString765(), ex.Message, CymeLor.Globals.CymeLorErrorCodes.UYGULAMA_IC_HATA, ex, null));
                return null;
            }
            catch (OcspException ex)
            {
                CymeLor.Globals.Logger.Error(App.Localization.LookupTable.GetCachedString764(), new CymeLor.Globals.CymeLorException(App.Localization.LookupTable.GetCachedString765(), ex.Message, CymeLor.Globals.CymeLorErrorCodes.UYGULAMA_IC_HATA, ex, null));
                // OCSP processing errors are logged with the same messages as I/O failures, but
                // unlike them are rethrown to the caller.
                throw;
            }
        }
    }
}
