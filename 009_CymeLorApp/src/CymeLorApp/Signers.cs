/*
 * Provides two static helpers for PKCS#11 token signing: one logs a signer in with a PIN, the
 * other finds a signer and the certificate whose serial number matches. When
 * CymeLorConfigurations.UseInstantListening is on, both use the per-token slot sessions that
 * Bootstrapper keeps, keyed by token serial number, instead of opening the token again. Otherwise
 * BuildSignerAndCertificate creates and disposes its own PKCS#11 manager on every call.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Pairs;
using Resources.Strings;
using CymeLor.Globals;
using CymeLor.Globals.Enums;
using DorsaRio;
using DorsaRio.Interfaces;

namespace CymeLorApp
{
    public static class Signers
    {
        /// <summary>
        /// Token ve PKCS#11 driver'ı ile otomatik giriş yapar.
        /// </summary>
        /// <param name="tokenSerialNumber">Token seri numarası</param>
        /// <param name="pin">Token'a ait PIN numarası</param>
        /// <param name="signer">SLOT'a ait imza objesi</param>
        public static void Authenticator(string tokenSerialNumber, string pin, ICymeLorSigner signer)
        {
            if (CymeLorConfigurations.UseInstantListening)
            {
                // Logs in when the signer is not yet logged in or the session's login-attempt
                // count is -1; then it stores the PIN's hash code as the session's secure-PIN
                // flag.
                if (signer.LoginState == false || Bootstrapper.GetSlotSessions()[tokenSerialNumber].GetLoginAttempts() == -1)
                {
                    signer.Login(pin);
                    Bootstrapper.GetSlotSessions()[tokenSerialNumber].SetSecurePinFlag(pin.GetHashCode());
                }
                else
                {
                    // The PIN is masked as "****" in the log entry.
                    Bootstrapper.Log(LazyStringTable.GetString131(), LazyStringTable.GetString132() + "****" + LazyStringTable.GetString133() + tokenSerialNumber, LogTypes.Info, null);
                    // When already logged in, no new login happens; the given PIN is only checked
                    // against the session, and a mismatch raises HATALI_PIN.
                    if (!Bootstrapper.GetSlotSessions()[tokenSerialNumber].VerifySecurePin(pin))
                    {
                        throw new CymeLorException(LazyStringTable.GetString131(), LazyStringTable.GetString134(), CymeLorErrorCodes.HATALI_PIN, new Exception(LazyStringTable.GetString135()), null);
                    }
                }
            }
            else
            {
                // Without instant listening there is no session cache, so every call logs in
                // again.
                signer.Login(pin);
            }
        }

        public static async Task<(ICymeLorSigner signer, DorsaRio.X509Certificate certificate)> BuildSignerAndCertificate(string tokenSerialNumber, string sertifikaSeriNo)
        {
            if (CymeLorConfigurations.UseInstantListening)
            {
                // An empty session cache is filled once before lookup.
                if (Bootstrapper.GetSlotSessions().Count == 0)
                {
                    await Bootstrapper.RefreshCertificatesAsync(false);
                }

                // If the serial is still missing after any refresh, the card is reported as not
                // inserted.
                if (!Bootstrapper.GetSlotSessions().ContainsKey(tokenSerialNumber))
                {
                    throw new CymeLorException(LazyStringTable.GetString477(), LazyStringTable.GetString478(), CymeLorErrorCodes.SECILI_KART_TAKILI_DEGIL, null);
                }

                // Serial numbers are compared as strings, and the first matching certificate wins.
                DorsaRio.X509Certificate certificate = Bootstrapper.GetSlotSessions()[tokenSerialNumber].GetCertificates(false).FirstOrDefault((DorsaRio.X509Certificate x) => x.SerialNumber.ToString() == sertifikaSeriNo) ?? throw new CymeLorException(LazyStringTable.GetString476(), CymeLorErrorCodes.KARTTA_SERTIFIKA_YOK, null);
                // The existing signer is reused only if it exists and the session is logged in;
                // otherwise a new session is opened.
                ICymeLorSigner signer = ((Bootstrapper.GetSlotSessions()[tokenSerialNumber].GetTokenSigner().CurrentSigner != null && Bootstrapper.GetSlotSessions()[tokenSerialNumber].IsLoggedIn()) ? Bootstrapper.GetSlotSessions()[tokenSerialNumber].GetTokenSigner().CurrentSigner : Bootstrapper.GetSlotSessions()[tokenSerialNumber].GetTokenSigner().OpenSession());
                return (signer, cert: certificate);
            }
            IPkcs11Manager pkcs11Manager = DorsaRio.Factory.CreatePkcs11Manager();
            // The finally block disposes the manager both when the lookup succeeds and when it
            // throws.
            try
            {
                ICymeLorSigner signer = (pkcs11Manager.FindSlot(tokenSerialNumber) ?? throw new CymeLorException(LazyStringTable.GetString479(), CymeLorErrorCodes.KART_BULUNAMADI, null)).OpenSession();
                // With OnlySigningCertificates set, only signing certificates are searched. A null
                // certificate list gives the same KARTTA_SERTIFIKA_YOK error as a missing serial.
                DorsaRio.X509Certificate certificate = ((!CymeLorConfigurations.OnlySigningCertificates) ? (signer.Certificates(false)?.FirstOrDefault((DorsaRio.X509Certificate x) => x.SerialNumber.ToString() == sertifikaSeriNo) ?? throw new CymeLorException(LazyStringTable.GetString476(), CymeLorErrorCodes.KARTTA_SERTIFIKA_YOK, null)) : (signer.SigningCertificates(false)?.FirstOrDefault((DorsaRio.X509Certificate x) => x.SerialNumber.ToString() == sertifikaSeriNo) ?? throw new CymeLorException(LazyStringTable.GetString476(), CymeLorErrorCodes.KARTTA_SERTIFIKA_YOK, null)));
                return (signer, cert: certificate);
            }
            finally
            {
                ((IDisposable)pkcs11Manager)?.Dispose();
            }
        }
    }
}
