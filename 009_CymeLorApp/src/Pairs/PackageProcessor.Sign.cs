/*
 * Signs request data in three ways, plain, serial and parallel, through one shared routine. The
 * three entry points differ only in the signer call they pass and in whether a timestamp is
 * required. ImzalaAsync builds a signer and certificate, maps the request's fields onto
 * SignatureParameters, authenticates with the PIN, then runs the chosen operation and returns the
 * signature with an empty warning list. Unless instant listening is on, the signer is logged out
 * and disposed after each call. Errors other than CymeLorException are wrapped as IMZALAMA_HATASI.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using CymeLor.Globals;
using CymeLorApp;
using DorsaRio;
using DorsaRio.Enums;
using DorsaRio.Helpers;
using DorsaRio.Interfaces;

namespace Pairs
{
    internal sealed partial class PackageProcessor
    {
        // ISTEK_IMZALA: veri, karttaki (terminal) seçili sertifikayla (sertifika) imzalanır.
        public Task<Pair<byte[], List<string>>> SignBytesAsync(byte[] veri, Request r)
            => ImzalaAsync(veri, r, false, (signer, content, parameters) => signer.Sign(content, parameters));

        // ISTEK_SERI_IMZALA: var olan imzanın üzerine seri imza eklenir.
        public Task<Pair<byte[], List<string>>> SignBytesWithOptionsAsync(byte[] veri, Request r)
            => ImzalaAsync(veri, r, false, (signer, content, parameters) => signer.AddSerialSignature(content, parameters));

        // ISTEK_PARALEL_IMZALA: var olan imzanın yanına zaman damgalı paralel imza eklenir.
        public Task<Pair<byte[], List<string>>> SignBytesWithTimestampAsync(byte[] veri, Request r)
            => ImzalaAsync(veri, r, true, (signer, content, parameters) => signer.AddParalelSignature(content, parameters));

        /// <summary>
        /// zamanDamgasiGerekli is true only for the parallel signature; imzala is the signer
        /// operation to run.
        /// </summary>
        private async Task<Pair<byte[], List<string>>> ImzalaAsync(byte[] veri, Request r, bool zamanDamgasiGerekli,
            Func<ICymeLorSigner, IContent, SignatureParameters, byte[]> imzala)
        {
            try
            {
                // A signer is built for each call; the finally block below decides whether it is
                // closed.
                var (signer, certificate) = await Signers.BuildSignerAndCertificate(r.terminal, r.sertifika);
                try
                {
                    var iv = r.imzalanacakveri;
                    // The request's integer fields are cast directly to the enums.
                    var parameters = new SignatureParameters
                    {
                        SigningCertificate = certificate,
                        SignatureType = (SignatureType)iv.signaturetype,
                        SignaturePackaging = (SignaturePackaging)iv.signaturepackaging,
                        SignaturePolicyProfile = string.IsNullOrEmpty(iv.signatureprofile)
                            ? SignaturePolicyProfile.None
                            : SignaturePolicyProfile.GetSignatureProfileByOid(ImzaProfiliniBelirle(iv.signatureprofile)),
                    };
                    // Compared by identity, so only the None instance from an empty
                    // signatureprofile gives NO_POLICY; any profile found by OID gives EXPLICIT.
                    parameters.SignaturePolicyType = ReferenceEquals(parameters.SignaturePolicyProfile, SignaturePolicyProfile.None)
                        ? SignaturePolicyType.NO_POLICY
                        : SignaturePolicyType.EXPLICIT;

                    // When no algorithm is given, the SignatureParameters default is kept.
                    if (!string.IsNullOrEmpty(iv.signaturealgorithm))
                        parameters.SignatureAlgorithm = SignatureAlgorithm.GetByName(ImzaOzetAlgoritmasiniBelirle(iv.signaturealgorithm));

                    var zd = r.zamandamgasi;
                    if (zd is not null && !string.IsNullOrWhiteSpace(zd.url))
                        parameters.TimeStampSettings = Kesiftest(zd.url, zd.musterino, zd.musteriparola,
                            string.IsNullOrEmpty(zd.algoritma) ? DigestAlgorithm.Sha256 : DigestAlgorithm.GetByName(zd.algoritma));

                    // A parallel signature with no timestamp url fails here, before the PIN is
                    // used. The finally block still runs, and the first catch rethrows this error
                    // unchanged.
                    if (zamanDamgasiGerekli && parameters.TimeStampSettings is null)
                        throw new CymeLorException("Paralel imza", "Zaman damgası bilgisi (url, müşteri no, parola) eksik", CymeLorErrorCodes.EKSIK_PARAMETRE_DEGERI);

                    var pades = r.forpades;
                    // PAdES fields apply only when forpades is present and the signature type's
                    // base is PAdES; null text fields become empty strings.
                    if (pades is not null && parameters.SignatureType.GetSignatureBaseType() == BaseSignatureType.PAdES)
                    {
                        parameters.PAdESReason = pades.reason ?? string.Empty;
                        parameters.PAdESContact = pades.contact ?? string.Empty;
                        parameters.PAdESLocation = pades.location ?? string.Empty;
                        parameters.PAdESTitle = pades.title ?? string.Empty;
                        parameters.PAdESCertificationLevel = (CertificationLevel)pades.certificationlevel;
                        parameters.PAdESShowStandartSignAppearance = pades.padesshowstandartsignappearance;
                        parameters.PAdESStandartSignAppearanceOpacity = pades.padesstandartsignappearanceopacity;
                        parameters.PAdESStandartSignAppearanceX = pades.padesstandartsignappearancex;
                        parameters.PAdESStandartSignAppearanceY = pades.padesstandartsignappearancey;
                        parameters.PAdESAdditionsBeforeSignature = Utils.ParsePAdESTextBeforeSignJson(pades.padesadditionbeforesignature ?? string.Empty);
                    }

                    // Authentication comes after all parameters are built, so bad input fails
                    // before the PIN is sent to the card.
                    Signers.Authenticator(r.terminal, r.pin, signer);

                    var imza = imzala(signer, Factory.CreateContent(veri), parameters);
                    // The warning list is always empty on this path.
                    return new Pair<byte[], List<string>>(imza, new List<string>());
                }
                finally
                {
                    // With instant listening on, the signer stays logged in and open for later
                    // requests; otherwise it is closed even when signing failed.
                    if (!CymeLorConfigurations.UseInstantListening)
                    {
                        signer.Logout();
                        signer.Dispose();
                    }
                }
            }
            catch (CymeLorException)
            {
                // Rethrown as is, to keep its own place and error code.
                throw;
            }
            catch (Exception ex)
            {
                // The inner message is appended after a comma when present, so "A" with inner "B"
                // gives "A, B". The inner exception, if any, becomes the cause.
                throw new CymeLorException("İmzalama", ex.Message + (ex.InnerException is null ? string.Empty : ", " + ex.InnerException.Message), CymeLorErrorCodes.IMZALAMA_HATASI, ex.InnerException ?? ex);
            }
        }
    }
}
