/*
 * Signs content with a key held on a PKCS#11 token, reached through an already opened session, and
 * lists the token's X.509 certificates. Each signing entry point checks its parameters and the
 * licence held by Factory._instance for the requested signature family. It then reuses or
 * re-resolves the private key handle and passes session, key handle and mechanism to a
 * format-specific handler, returning the handler's Data. The key handle, its key-type tag, and the
 * certificate, signature algorithm and digest it was resolved for are cached in fields.
 * LoginRequired forces a new resolution after Logout, or after LoginState finds no user session. A
 * TimeStamp request skips the key entirely.
 */
using App.TimeStamp.Settings;
using Net.Pkcs11Interop.Common;
using Net.Pkcs11Interop.HighLevelAPI;
using Net.Pkcs11Interop.HighLevelAPI41;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X9;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Signing2;
using System.Text;
using CymeLor.Globals;
using DorsaRio;
using DorsaRio.Enums;
using DorsaRio.Helpers;
using DorsaRio.Interfaces;
using Validation;

namespace Signing
{
    /// <summary>
    /// Every member works on the single session held by the instance. The cached key fields are
    /// shared by Sign, AddParalelSignature and AddSerialSignature, and no locking is done around
    /// them.
    /// </summary>
    internal sealed class TokenSigner : ICymeLorSigner
    {
        /// <summary>
        /// Gets whether the user is logged in on the session.
        /// <para>If the state can not be read, false is returned.</para>
        /// </summary>
        /// <value>Boolean (default) false. </value>
        public bool LoginState
        {
            // The session state is read from the token on every access. Only the two user-function
            // states, read-only and read/write, count as logged in.
            get
            {
                bool state = false;
                try
                {
                    // A null session is thrown only so that the catch below logs it and the
                    // property reports false.
                    if (session == null)
                    {
                        throw new CymeLorException(Resource.CymeLorSignerPKCS11, Resource.LoginTest, CymeLorErrorCodes.SLOT_OTURUM_ACMA_HATASI);
                    }
                    ISessionInfo? slotSessionInfo = session.GetSessionInfo();


                    if (slotSessionInfo.State == CKS.CKS_RO_USER_FUNCTIONS || slotSessionInfo.State == CKS.CKS_RW_USER_FUNCTIONS)
                    {
                        state = true;
                    }
                    else
                    {
                        // Any state without a logged-in user marks the cached key handle as stale,
                        // so the next signing call searches the token again.
                        state = false;
                        LoginRequired = true;
                    }
                }
                catch (Exception ex)
                {
                    // Every exception here, including PKCS#11 errors from GetSessionInfo, is
                    // logged as a warning and swallowed, and state keeps its false default.
                    Logger.Warning(ex.Message);
                }

                return state;
            }
        }


        /// <summary>
        /// Gets the factories for PKCS#11 objects.
        /// </summary>
        private static readonly Pkcs11InteropFactories Pkcs11InteropFactories = new Pkcs11InteropFactories();

        /// <summary>
        /// The session comes from the creator and is closed and disposed by Dispose. When it is
        /// null, Login and Logout return early and the signing paths throw.
        /// </summary>
        ISession? session;

        /// <summary>
        /// This is the private key chosen by GetPrivateKeyPairHandle. Together with the next three
        /// fields it forms the cache that ConfigDegisiklikKontrol compares new parameters against.
        /// </summary>
        IObjectHandle? selectedPrivateKeyHandle;
        SignatureAlgorithm? LastSignatureAlgorithm;
        DigestAlgorithm? LastDigestAlgorithm;
        CertificateRecord? SelectedCertificateToSign;
        /// <summary>
        /// This is the key-type tag from Resource, written while keys are scanned.
        /// SetSignatureMechanism and both public-key readers branch on it, and
        /// Resource.CKO_PRIVATE_KEY is the tag given to EC keys.
        /// </summary>
        string? selectedKeyType;

        /// <summary>
        /// Gets the session id, or null when there is no session.
        /// </summary>
        public ulong? SessionId => session?.SessionId;

        /// <summary>
        /// Logout and LoginState set this flag. While it is true, the next signing call re-resolves
        /// the key even with unchanged parameters, then clears the flag.
        /// </summary>
        bool LoginRequired = false;
        /// <summary>
        /// Lets Dispose run its body only once.
        /// </summary>
        bool disposed;

        readonly string? handledTokenSerialNumber;
        public string? HandledTokenSerialNumber { get => handledTokenSerialNumber; init => handledTokenSerialNumber = value; }

        /// <summary>
        /// Takes an existing session without opening it or logging in. The serial number is only
        /// stored and exposed through HandledTokenSerialNumber.
        /// </summary>
        public TokenSigner(ISession? session, string? serialNumber)
        {
            this.session = session;
            this.handledTokenSerialNumber = serialNumber;

        }

        /// <summary>
        /// Logs in as the normal user only when LoginState reports no user session, so calling it
        /// on an already logged-in session sends nothing to the token. The PIN is sent as its ASCII
        /// bytes.
        /// </summary>
        public void Login(string pin)
        {
            // With no session the call returns silently instead of throwing.
            if (session == null)
            {
                
                return;
            }

            try
            {
                // Check if user is already logged in
                if (!LoginState)
                    session.Login(CKU.CKU_USER, Encoding.ASCII.GetBytes(pin));
            }
            catch (Pkcs11Exception ex)
            {
                // PKCS#11 failures are translated by return value. A wrong PIN, an invalid session
                // handle and a locked PIN each get their own error code, and every other return
                // value maps to the generic unexpected-error code. The original exception is kept
                // as the inner exception.
                CymeLorException exception = ex.RV switch
                {
                    CKR.CKR_PIN_INCORRECT => new(Resource.CymeLorSignerPKCS11, Resource.Login, CymeLorErrorCodes.HATALI_PIN, ex),
                    CKR.CKR_SESSION_HANDLE_INVALID => new(Resource.CymeLorSignerPKCS11, Resource.Login, CymeLorErrorCodes.KART_BULUNAMADI, ex),
                    CKR.CKR_PIN_LOCKED => new(Resource.CymeLorSignerPKCS11, Resource.Login, CymeLorErrorCodes.PIN_BLOKE, ex),
                    _ => new(Resource.CymeLorSignerPKCS11, Resource.Login, CymeLorErrorCodes.BEKLENMEYEN_HATA_OLUSTU, ex),
                };
                throw exception;
            }
        }

        /// <summary>
        /// Ends the user session without closing the session itself. Exceptions from the token
        /// propagate to the caller.
        /// </summary>
        public void Logout()
        {
            if (session == null)
            {
                return;
            }

            session.Logout();
            // Forces the next signing call to search for the key again rather than reuse a handle
            // from the old login.
            LoginRequired = true;
        }



        /// <summary>
        /// Finds every X.509 certificate object on the token and reads only its CKA_VALUE, which is
        /// the DER encoding. Each certificate becomes one wrapper. With validCertificatesOnly, only
        /// certificates whose record reports IsValidNow are kept.
        /// </summary>
        public List<X509Certificate> Certificates(bool validCertificatesOnly)
        {
            List<IObjectAttribute> searchTemplate = new()
            {
                Pkcs11InteropFactories.ObjectAttributeFactory.Create(CKA.CKA_CLASS, CKO.CKO_CERTIFICATE),
                Pkcs11InteropFactories.ObjectAttributeFactory.Create(CKA.CKA_CERTIFICATE_TYPE, CKC.CKC_X_509)
            };

            List<CKA> attributeTypes = new()
            {
               CKA.CKA_VALUE
            };

            // Index 0 is safe because exactly one attribute is requested per object. Each handle
            // costs one GetAttributeValue call, made while ToList enumerates.
            return session?.FindAllObjects(searchTemplate)
                .Select(objectHandle => new X509Certificate(new CertificateRecord(session.GetAttributeValue(objectHandle, attributeTypes)[0].GetValueAsByteArray())))
                    .Where(x509Certificate => !validCertificatesOnly || x509Certificate.GetCertificateRecord().IsValidNow)
                .ToList();

        }
        /// <summary>
        /// Uses the same search and validity filter as Certificates, plus one more filter: only
        /// certificates whose IsSigningCertificate returns true remain. The validity filter runs
        /// first, so with validCertificatesOnly an expired signing certificate never reaches
        /// IsSigningCertificate.
        /// </summary>
        public List<X509Certificate> SigningCertificates(bool validCertificatesOnly)
        {
            List<IObjectAttribute> searchTemplate = new()
            {
                Pkcs11InteropFactories.ObjectAttributeFactory.Create(CKA.CKA_CLASS, CKO.CKO_CERTIFICATE),
                Pkcs11InteropFactories.ObjectAttributeFactory.Create(CKA.CKA_CERTIFICATE_TYPE, CKC.CKC_X_509)
            };

            List<CKA> attributeTypes = new()
            {
               CKA.CKA_VALUE
            };

            return session?.FindAllObjects(searchTemplate)
                .Select(objectHandle => new X509Certificate(new CertificateRecord(session.GetAttributeValue(objectHandle, attributeTypes)[0].GetValueAsByteArray())))
                    .Where(x509Certificate => !validCertificatesOnly || x509Certificate.GetCertificateRecord().IsValidNow)
                .Where(cymeLorX509Certificate => cymeLorX509Certificate.IsSigningCertificate())
                .ToList();


        }



        /// <summary>
        /// Checks run in a fixed order before any token work. They are signature type, licence
        /// instance, licence permission for the type's family, timestamp settings, and then
        /// certificate and key resolution. The result is the Data of the content the chosen handler
        /// returns.
        /// </summary>
        public byte[] Sign(IContent content, SignatureParameters parameters)
        {
            #region Parameter Validations
            // A missing signature type is rejected before the licence is consulted.
            if (parameters.SignatureType is SignatureType.UNSPECIFIED)
                throw new CymeLorException(Resource.CymeLorSignerPKCS11, Resource.Eksik_Imza_Turu, CymeLorErrorCodes.EKSIK_PARAMETRE_DEGERI);
            #endregion



            #region Lisans Kontrolü 
            // A missing licence instance fails every signing call. Each permission check below
            // fires only for its own base type, and its message appends the modules the licence
            // does grant, joined by the default separator.
            if (DorsaRio.Factory._instance == null)
                throw new CymeLorException(Resource.CymeLorSignerPKCS11, Resource.Sign, CymeLorErrorCodes.LISANS_HATASI);


            if (parameters.SignatureType.GetSignatureBaseType() == BaseSignatureType.CAdES && !Factory._instance.HasPermission(ValuePair.CAdES))
            {
                throw new CymeLorException(Resource.CymeLorSignerPKCS11, Resource.Lisans_Yetkisi_Disinda_Islem + string.Join(Resource.DefaultSeperator, Factory._instance.Modules()), CymeLorErrorCodes.LISANS_YETKISI_DISINDA_ISLEM);
            }
            if (parameters.SignatureType.GetSignatureBaseType() == BaseSignatureType.PAdES && !Factory._instance.HasPermission(ValuePair.PAdES))
                throw new CymeLorException(Resource.CymeLorSignerPKCS11, Resource.Lisans_Yetkisi_Disinda_Islem + string.Join(Resource.DefaultSeperator, Factory._instance.Modules()), CymeLorErrorCodes.LISANS_YETKISI_DISINDA_ISLEM);

            if (parameters.SignatureType.GetSignatureBaseType() == BaseSignatureType.XAdES && !Factory._instance.HasPermission(ValuePair.XAdES))
                throw new CymeLorException(Resource.CymeLorSignerPKCS11, Resource.Lisans_Yetkisi_Disinda_Islem + string.Join(Resource.DefaultSeperator, Factory._instance.Modules()), CymeLorErrorCodes.LISANS_YETKISI_DISINDA_ISLEM);

            if (parameters.SignatureType.GetSignatureBaseType() == BaseSignatureType.TimeStamp && !Factory._instance.HasPermission(ValuePair.TimeStamp))
                throw new CymeLorException(Resource.CymeLorSignerPKCS11, Resource.Lisans_Yetkisi_Disinda_Islem + string.Join(Resource.DefaultSeperator, Factory._instance.Modules()), CymeLorErrorCodes.LISANS_YETKISI_DISINDA_ISLEM);

            #endregion

            #region Mekanizma Seçimi ve Parametre Düzeni    
            // This default mechanism survives only on the TimeStamp path, which does not use it.
            // Every other type replaces it through SetSignatureMechanism.
            IMechanism? signingMechanism = new Mechanism(CKM.CKM_RSA_PKCS);
            // Only CAdES_BES, PAdES_B and XAdES_BES may omit TimeStampSettings. Any other level
            // without settings fails here, before the token is touched.
            if (parameters.TimeStampSettings is null && !(parameters.SignatureType == SignatureType.CAdES_BES || parameters.SignatureType == SignatureType.PAdES_B || parameters.SignatureType == SignatureType.XAdES_BES))
                throw new CymeLorException(Resource.CymeLorSignerPKCS11, Resource.Eksik_Zaman_Damgasi_Parametresi, CymeLorErrorCodes.EKSIK_PARAMETRE_DEGERI);

            #endregion

            #region Parameter configuration

            // TimeStamp requests need neither a certificate nor a private key, so this whole block
            // is skipped for them.
            if (parameters.SignatureType.GetSignatureBaseType() != BaseSignatureType.TimeStamp)
            {
                if (parameters.SigningCertificate == null)
                    throw new CymeLorException(Resource.CymeLorSignerPKCS11, Resource.EksikSertifikaParametreDegeri, CymeLorErrorCodes.EKSIK_PARAMETRE_DEGERI);

                // An explicit policy with no profile is downgraded to NO_POLICY on the parameters
                // object before the handlers see it.
                if (parameters.SignaturePolicyType == SignaturePolicyType.EXPLICIT && parameters.SignaturePolicyProfile == SignaturePolicyProfile.None)
                    parameters.SignaturePolicyType = SignaturePolicyType.NO_POLICY;



                // The cached key handle is reused only when LoginRequired is clear and
                // ConfigDegisiklikKontrol finds the same certificate, signature algorithm and
                // digest as the previous resolution. Otherwise the cache is refilled and the token
                // searched again. For example, two calls with the same certificate, first with
                // SHA-256 and then SHA-512, search the token twice.
                if (LoginRequired || ConfigDegisiklikKontrol(parameters))
                {
                    SelectedCertificateToSign = parameters.SigningCertificate.GetCertificateRecord();
                    LastSignatureAlgorithm = parameters.SignatureAlgorithm;
                    LastDigestAlgorithm = parameters.Digest;
                    selectedPrivateKeyHandle
                    = GetPrivateKeyPairHandle(parameters.SignatureAlgorithm,
                    parameters.SigningCertificate.GetCertificateRecord());
                    Logger.Debug(Resource.BuKisimKullaniciConfigDegisikligiNedeniyleOturumAyarlanmistir);
                    LoginRequired = false;
                }

                // This must follow the block above, because it reads selectedKeyType, which is
                // written during key resolution.
                signingMechanism = SetSignatureMechanism(parameters);


                // Guards the handlers below against running without a key handle.
                if (selectedPrivateKeyHandle is null)
                    throw new CymeLorException(Resource.CymeLorSignerPKCS11, Resource.GeciciPrivateKeyHanleNull, CymeLorErrorCodes.UYGULAMA_IC_HATA);

            }
            #endregion

            IContent? yeniImzalanmisBilgi = null;

            // The base family picks the handler. Each non-timestamp branch first rejects a null
            // session.
            switch (parameters.SignatureType.GetSignatureBaseType())
            {
                case BaseSignatureType.CAdES:
                    CymeLorArgumentNullException.ThrowIfNullOrEmpty(session, Resource.CymeLorSignerPKCS11, Resource.SessionNullDondu);
                    yeniImzalanmisBilgi = new SignatureProfileHandler().Sign(content, selectedPrivateKeyHandle, session, signingMechanism, parameters);
                    break;
                case BaseSignatureType.PAdES:
                    CymeLorArgumentNullException.ThrowIfNullOrEmpty(session, Resource.CymeLorSignerPKCS11, Resource.SessionNullDondu);
                    yeniImzalanmisBilgi = new PadesSigner().Sign(content, selectedPrivateKeyHandle, session, signingMechanism, parameters);
                    break;
                case BaseSignatureType.XAdES:
                    CymeLorArgumentNullException.ThrowIfNullOrEmpty(session, Resource.CymeLorSignerPKCS11, Resource.SessionNullDondu);
                    yeniImzalanmisBilgi = new DocumentTimestamper(null).Sign(content, selectedPrivateKeyHandle, session, signingMechanism, parameters);
                    break;
                case BaseSignatureType.TimeStamp:
                    // The TimeStamp family passed the earlier settings check without needing the
                    // three basic levels, so its settings are checked again here with a
                    // signing-error code.
                    if (parameters.TimeStampSettings == null)
                        throw new CymeLorException(Resource.CymeLorSignerPKCS11, Resource.Eksik_Zaman_Damgasi_Parametresi, CymeLorErrorCodes.IMZALAMA_HATASI);

                    TimeStampSettingsAdapter timeStampAPI = new(parameters.TimeStampSettings, null);

                    // The signed file's bytes are hashed with the timestamp settings' own digest
                    // algorithm, not with parameters.Digest.
                    byte[] digestedContent = DigestHelper.ComputeHash(content.GetSignedFile().Content, parameters.TimeStampSettings.DigestAlgorithm);

                    // The DER encoding of the returned token replaces content.Data, so the
                    // caller's content object carries the token afterwards as well.
                    content.Data = timeStampAPI.GetTimeStamp(digestedContent).GetToken().GetEncoded();
                    yeniImzalanmisBilgi = content;
                    break;
                default:
                    throw new CymeLorException(Resource.CymeLorSignerPKCS11, Resource.Desteklenmeyen_Imzalama_Turu, CymeLorErrorCodes.IMZALAMA_HATASI);
            }


            // A handler result without Data is reported as a signing error instead of returning
            // null.
            if (yeniImzalanmisBilgi.Data is null)
                throw new CymeLorException(Resource.CymeLorSignerPKCS11, Resource.Sign, CymeLorErrorCodes.IMZALAMA_HATASI);

            return yeniImzalanmisBilgi.Data;


        }
        /// <summary>
        /// Adds an independent signature beside existing ones. It follows Sign's order of checks
        /// but rejects a null session up front and refuses TimeStamp outright. Licence messages
        /// carry the parallel suffix.
        /// </summary>
        public byte[] AddParalelSignature(IContent content, SignatureParameters parameters)
        {
            #region Parameter Validations
            if (session == null)
            {
                throw new CymeLorException(Resource.CymeLorSignerPKCS11, Resource.AddParalelSignature, CymeLorErrorCodes.SLOT_OTURUM_ACMA_HATASI);
            }
            if (parameters.SignatureType is SignatureType.UNSPECIFIED)
                throw new CymeLorException(Resource.CymeLorSignerPKCS11, Resource.Eksik_Imza_Turu, CymeLorErrorCodes.EKSIK_PARAMETRE_DEGERI);
           

            #endregion

            #region Lisans Kontrolü 
            if (DorsaRio.Factory._instance == null)
                throw new CymeLorException(Resource.CymeLorSignerPKCS11, Resource.AddParalelSignature, CymeLorErrorCodes.LISANS_HATASI);

            // TimeStamp has no parallel form and is refused before any permission check.
            if (parameters.SignatureType.GetSignatureBaseType() == BaseSignatureType.TimeStamp)
            {
                throw new CymeLorException(Resource.CymeLorSignerPKCS11, Resource.Paralel_Imza_Zaman_Damgasi_Ile_Hatali, CymeLorErrorCodes.YANLIS_PARAMETRE_DEGERI);
            }

          
            
            if (parameters.SignatureType.GetSignatureBaseType() == BaseSignatureType.CAdES && !Factory._instance.HasPermission(ValuePair.CAdES))
                throw new CymeLorException(Resource.CymeLorSignerPKCS11, Resource.Cades_Ve_Lisans_Yetkisi_Disinda_Islem+ string.Join(Resource.DefaultSeperator, Factory._instance.Modules()) + Resource.Paralel, CymeLorErrorCodes.LISANS_YETKISI_DISINDA_ISLEM);

            if (parameters.SignatureType.GetSignatureBaseType() == BaseSignatureType.PAdES && !Factory._instance.HasPermission(ValuePair.PAdES))
                throw new CymeLorException(Resource.CymeLorSignerPKCS11, Resource.Pades_Ve_Lisans_Yetkisi_Disinda_Islem + string.Join(Resource.DefaultSeperator, Factory._instance.Modules()) + Resource.Paralel, CymeLorErrorCodes.LISANS_YETKISI_DISINDA_ISLEM);

            if (parameters.SignatureType.GetSignatureBaseType() == BaseSignatureType.XAdES && !Factory._instance.HasPermission(ValuePair.XAdES))
                throw new CymeLorException(Resource.CymeLorSignerPKCS11, Resource.Xades_Ve_Lisans_Yetkisi_Disinda_Islem + string.Join(Resource.DefaultSeperator, Factory._instance.Modules()) + Resource.Paralel, CymeLorErrorCodes.LISANS_YETKISI_DISINDA_ISLEM);

            #endregion



            #region Parameter configuration
            // A certificate is required for every type that reaches this point, because TimeStamp
            // was already refused above.
            if (parameters.SigningCertificate == null)
                throw new CymeLorException(Resource.CymeLorSignerPKCS11, Resource.EksikSertifikaParametreDegeri, CymeLorErrorCodes.EKSIK_PARAMETRE_DEGERI);
            


            if (parameters.SignaturePolicyType == SignaturePolicyType.EXPLICIT && parameters.SignaturePolicyProfile == SignaturePolicyProfile.None)
                parameters.SignaturePolicyType = SignaturePolicyType.NO_POLICY;


            if (parameters.TimeStampSettings is null && !(parameters.SignatureType == SignatureType.CAdES_BES || parameters.SignatureType == SignatureType.PAdES_B || parameters.SignatureType == SignatureType.XAdES_BES))
                throw new CymeLorException(Resource.CymeLorSignerPKCS11, Resource.Eksik_Zaman_Damgasi_Parametresi, CymeLorErrorCodes.EKSIK_PARAMETRE_DEGERI);

            // This applies the same cache rule as Sign. Because the fields are shared, a key
            // resolved here is reused by a later Sign with an identical certificate, algorithm and
            // digest.
            if (LoginRequired || ConfigDegisiklikKontrol(parameters))
            {
                SelectedCertificateToSign = parameters.SigningCertificate.GetCertificateRecord();
                LastSignatureAlgorithm = parameters.SignatureAlgorithm;
                LastDigestAlgorithm = parameters.Digest;
                selectedPrivateKeyHandle
                = GetPrivateKeyPairHandle(parameters.SignatureAlgorithm,
                parameters.SigningCertificate.GetCertificateRecord());
                Logger.Debug(Resource.BuKisimKullaniciConfigDegisikligiNedeniyleOturumAyarlanmistir);
                LoginRequired = false;
            }

            IMechanism signingMechanism = SetSignatureMechanism(parameters);


            if (selectedPrivateKeyHandle is null)
                throw new CymeLorException(Resource.CymeLorSignerPKCS11, Resource.GeciciPrivateKeyHanleNull, CymeLorErrorCodes.UYGULAMA_IC_HATA);

            IContent? yeniImzalanmisBilgi;
            // Only CAdES, PAdES and XAdES can reach this switch. The default branch covers any
            // other base type.
            switch (parameters.SignatureType.GetSignatureBaseType())
            {

                case BaseSignatureType.CAdES:
                    yeniImzalanmisBilgi = new SignatureProfileHandler().SignInParallel(content, selectedPrivateKeyHandle, session, signingMechanism, parameters);
                    break;
                case BaseSignatureType.PAdES:
                    yeniImzalanmisBilgi = new PadesSigner().SignInParallel(content, selectedPrivateKeyHandle, session, signingMechanism, parameters);
                    break;
                case BaseSignatureType.XAdES:
                    yeniImzalanmisBilgi = new DocumentTimestamper(null).SignInParallel(content, selectedPrivateKeyHandle, session, signingMechanism, parameters);
                    break;
                default:
                    throw new CymeLorException(Resource.CymeLorSignerPKCS11, Resource.Desteklenmeyen_Imzalama_Turu, CymeLorErrorCodes.IMZALAMA_HATASI);
            }


            if (yeniImzalanmisBilgi.Data is null)
                throw new CymeLorException(Resource.CymeLorSignerPKCS11, Resource.AddParalelSignature, CymeLorErrorCodes.IMZALAMA_HATASI);

            return yeniImzalanmisBilgi.Data;
            #endregion


        }
        /// <summary>
        /// Adds a counter signature over existing content. The checks match AddParalelSignature,
        /// and licence messages carry the serial suffix. Only CAdES and XAdES reach a handler.
        /// </summary>
        public byte[] AddSerialSignature(IContent content, SignatureParameters parameters)
        {
            #region Parameter Validations
            if (session == null)
            {
                throw new CymeLorException(Resource.CymeLorSignerPKCS11, Resource.AddSerialSignature, CymeLorErrorCodes.SLOT_OTURUM_ACMA_HATASI);
            }
            if (parameters.SignatureType is SignatureType.UNSPECIFIED)
                throw new CymeLorException(Resource.CymeLorSignerPKCS11, Resource.Eksik_Imza_Turu, CymeLorErrorCodes.EKSIK_PARAMETRE_DEGERI);


            #endregion

            #region Lisans Kontrolü 
            if (DorsaRio.Factory._instance == null)
                throw new CymeLorException(Resource.CymeLorSignerPKCS11, Resource.AddSerialSignature, CymeLorErrorCodes.LISANS_HATASI);

            // TimeStamp is refused here with the same message resource used for the parallel case.
            if (parameters.SignatureType.GetSignatureBaseType() == BaseSignatureType.TimeStamp)
            {
                throw new CymeLorException(Resource.CymeLorSignerPKCS11, Resource.Paralel_Imza_Zaman_Damgasi_Ile_Hatali, CymeLorErrorCodes.YANLIS_PARAMETRE_DEGERI);
            }

            if (parameters.SignatureType.GetSignatureBaseType() == BaseSignatureType.CAdES && !Factory._instance.HasPermission(ValuePair.CAdES))
                throw new CymeLorException(Resource.CymeLorSignerPKCS11, Resource.Cades_Ve_Lisans_Yetkisi_Disinda_Islem + string.Join(Resource.DefaultSeperator, Factory._instance.Modules()) + Resource.Seri, CymeLorErrorCodes.LISANS_YETKISI_DISINDA_ISLEM);

            if (parameters.SignatureType.GetSignatureBaseType() == BaseSignatureType.PAdES && !Factory._instance.HasPermission(ValuePair.PAdES))
                throw new CymeLorException(Resource.CymeLorSignerPKCS11, Resource.Pades_Ve_Lisans_Yetkisi_Disinda_Islem + string.Join(Resource.DefaultSeperator, Factory._instance.Modules()) + Resource.Seri, CymeLorErrorCodes.LISANS_YETKISI_DISINDA_ISLEM);

            if (parameters.SignatureType.GetSignatureBaseType() == BaseSignatureType.XAdES && !Factory._instance.HasPermission(ValuePair.XAdES))
                throw new CymeLorException(Resource.CymeLorSignerPKCS11, Resource.Xades_Ve_Lisans_Yetkisi_Disinda_Islem + string.Join(Resource.DefaultSeperator, Factory._instance.Modules()) + Resource.Seri, CymeLorErrorCodes.LISANS_YETKISI_DISINDA_ISLEM);
            #endregion

            #region Parameter configuration
            if (parameters.SigningCertificate == null)
                throw new CymeLorException(Resource.CymeLorSignerPKCS11, Resource.EksikSertifikaParametreDegeri, CymeLorErrorCodes.EKSIK_PARAMETRE_DEGERI);
           

            if (parameters.SignaturePolicyType == SignaturePolicyType.EXPLICIT && parameters.SignaturePolicyProfile == SignaturePolicyProfile.None)
                parameters.SignaturePolicyType = SignaturePolicyType.NO_POLICY;


            if (parameters.TimeStampSettings is null && !(parameters.SignatureType == SignatureType.CAdES_BES || parameters.SignatureType == SignatureType.PAdES_B || parameters.SignatureType == SignatureType.XAdES_BES))
                throw new CymeLorException(Resource.CymeLorSignerPKCS11, Resource.Eksik_Zaman_Damgasi_Parametresi, CymeLorErrorCodes.EKSIK_PARAMETRE_DEGERI);

            if (LoginRequired || ConfigDegisiklikKontrol(parameters))
            {
                SelectedCertificateToSign = parameters.SigningCertificate.GetCertificateRecord();
                LastSignatureAlgorithm = parameters.SignatureAlgorithm;
                LastDigestAlgorithm = parameters.Digest;
                selectedPrivateKeyHandle
                = GetPrivateKeyPairHandle(parameters.SignatureAlgorithm,
                parameters.SigningCertificate.GetCertificateRecord());
                Logger.Debug(Resource.BuKisimKullaniciConfigDegisikligiNedeniyleOturumAyarlanmistir);
                LoginRequired = false;
            }
            // As in the other entry points, this must follow key resolution because it depends on
            // selectedKeyType.
            IMechanism signingMechanism = SetSignatureMechanism(parameters);


            if (selectedPrivateKeyHandle is null)
                throw new CymeLorException(Resource.CymeLorSignerPKCS11, Resource.GeciciPrivateKeyHanleNull, CymeLorErrorCodes.UYGULAMA_IC_HATA);

            IContent? yeniImzalanmisBilgi;
            switch (parameters.SignatureType.GetSignatureBaseType())
            {

                case BaseSignatureType.CAdES:
                    yeniImzalanmisBilgi = new SignatureProfileHandler().SignInSerial(content, selectedPrivateKeyHandle, session, signingMechanism, parameters);
                    break;
                case BaseSignatureType.PAdES:
                    // PAdES is refused only after the key has been resolved, with an
                    // unsupported-operation code.
                    throw new CymeLorException(Resource.CymeLorSignerPKCS11, Resource.Pades_Seri_Imza, CymeLorErrorCodes.DESTEKLENMEYEN_ISLEM);
                case BaseSignatureType.XAdES:
                    yeniImzalanmisBilgi = new DocumentTimestamper(null).SignInSerial(content, selectedPrivateKeyHandle, session, signingMechanism, parameters);
                    break;
                default:
                    throw new CymeLorException(Resource.CymeLorSignerPKCS11, Resource.Desteklenmeyen_Imzalama_Turu, CymeLorErrorCodes.IMZALAMA_HATASI);
            }


            if (yeniImzalanmisBilgi.Data is null)
                throw new CymeLorException(Resource.CymeLorSignerPKCS11, Resource.AddSerialSignature, CymeLorErrorCodes.IMZALAMA_HATASI);

            return yeniImzalanmisBilgi.Data;
            #endregion


        }
        /// <summary>
        /// Lists every private key on the token and tags each by key type. With several keys, it
        /// keeps the first one whose paired public key equals the certificate's public key. With
        /// exactly one key, no comparison with the certificate is made. The chosen key's tag must
        /// equal the tag derived from the requested algorithm, otherwise
        /// ALGORITMAYA_UYGUN_ANAHTAR_BULUNAMADI is thrown.
        /// </summary>
        private IObjectHandle? GetPrivateKeyPairHandle(SignatureAlgorithm signatureAlgorithmToSign, CertificateRecord signingCertificate)
        {
            if (session == null)
            {
                throw new CymeLorException(Resource.CymeLorSignerPKCS11,Resource.GetPrivateKeyPairHandle,CymeLorErrorCodes.SLOT_OTURUM_ACMA_HATASI);
            }

            #region Token uzeründeki tüm anahtar çiftleri bulunuyor. 

            List<IObjectHandle>? signingKeyPairList;
            List<IObjectAttribute> searchTemplate = new()
                    {
                        Pkcs11InteropFactories.ObjectAttributeFactory.Create(CKA.CKA_CLASS, CKO.CKO_PRIVATE_KEY)
                    };


            signingKeyPairList = session.FindAllObjects(searchTemplate);

            // A token with no visible private key fails before the loop.
            if (signingKeyPairList.Count == 0)
                throw new CymeLorException(Resource.CymeLorSignerPKCS11,Resource.Token_Uzerinde_Private_Key_Bulunamadi,CymeLorErrorCodes.UYGULAMA_IC_HATA);


            #endregion

            #region Token uzerindeki bulunan private keyler deneniyor
            List<CKA> getAttributeList;
            List<IObjectAttribute> attributes;

            foreach (var item in signingKeyPairList)
            {

                ulong keytype;
                string tokenheksaKeyParamValue;
                //Private key parametreleri okunuyor
                getAttributeList = new()
                                {
                                    CKA.CKA_KEY_TYPE,
                                    CKA.CKA_LABEL,
                                    CKA.CKA_ID,
                                };

                // Attributes come back in the requested order: index 0 is CKA_KEY_TYPE and index 2
                // is CKA_ID. CKA_ID is the value used to find the paired public-key object.
                attributes = session.GetAttributeValue(item, getAttributeList);
                keytype = attributes[0].GetValueAsUlong();
                byte[] attributesArray = attributes[2].GetValueAsByteArray();

                // Maps the PKCS#11 key type to a Resource tag, which is later compared with
                // HexaAlgorithmConverter's output and read by SetSignatureMechanism. A key type
                // outside these five cases ends the whole search with an exception.
                switch (keytype)
                {
                    case (ulong)CKK.CKK_RSA:
                        tokenheksaKeyParamValue = Resource.CKO_DATA;
                        break;
                    case (ulong)CKK.CKK_DSA:
                        tokenheksaKeyParamValue = Resource.CKO_CERTIFICATE;
                        break;
                    case (ulong)CKK.CKK_EC:
                        tokenheksaKeyParamValue = Resource.CKO_PRIVATE_KEY;
                        break;
                    case (ulong)CKK.CKK_AES:
                        tokenheksaKeyParamValue = Resource.CKO_KG_PARAMETERS;
                        break;
                    case (ulong)CKK.CKK_GOSTR3410:
                        tokenheksaKeyParamValue = Resource.CKO_HW_FEATURE;
                        break;
                    default:
                        throw new CymeLorException(Resource.CymeLorSignerPKCS11,Resource.GetPrivateKeyPairHandle,CymeLorErrorCodes.BEKLENMEYEN_HATA_OLUSTU);
                }

                // This is written for every key examined, so when the method returns it holds the
                // tag of the returned key.
                selectedKeyType = tokenheksaKeyParamValue;

                if (signingKeyPairList.Count > 1)
                {
                    AsymmetricKeyParameter? publicKey = GetPublicKeyFromTokenByKeyPairID(item, attributesArray);


                    // Keys whose public key cannot be read, or differs from the certificate's
                    // under BouncyCastle key equality, are skipped.
                    if (publicKey == null)
                        continue;

                    if (!publicKey.Equals(signingCertificate.GetPublicKey()))
                        continue;


                }
                // The expected tag comes from the key type of the signature algorithm's OID,
                // converted by HexaAlgorithmConverter. A mismatch on the matched key throws at
                // once rather than moving on to the next key.
                string? hexaParamFromParams = HexaAlgorithmConverter.GetKeyTypeHexa(signatureAlgorithmToSign.ObjectIdentifier().GetKeyType());

                if (tokenheksaKeyParamValue != hexaParamFromParams)
                    throw new CymeLorException(Resource.CymeLorSignerPKCS11,Resource.GetPrivateKeyPairHandle,CymeLorErrorCodes.ALGORITMAYA_UYGUN_ANAHTAR_BULUNAMADI);

                return item;
            }
            #endregion

            // This is reached only when several keys exist and none matches the certificate. A
            // single key always either returns or throws inside the loop.
            throw new CymeLorException(Resource.CymeLorSignerPKCS11,Resource.GetPrivateKeyPairHandle,CymeLorErrorCodes.DESTEKLENMEYEN_ISLEM);
        }
        /// <summary>
        /// Picks the raw mechanism from the tag left by key resolution. CKO_CERTIFICATE gives
        /// CKM_DSA, CKO_PRIVATE_KEY gives CKM_ECDSA and CKO_DATA gives CKM_RSA_PKCS. The AES and
        /// GOST tags fall through to an ArgumentException rather than a CymeLorException.
        /// </summary>
        private IMechanism SetSignatureMechanism(SignatureParameters parameters)
        {
            if (selectedKeyType == Resource.CKO_CERTIFICATE)
                return SetSigningMechanism(CKM.CKM_DSA, parameters);
            if (selectedKeyType == Resource.CKO_PRIVATE_KEY)
                return SetSigningMechanism(CKM.CKM_ECDSA, parameters);
            if (selectedKeyType == Resource.CKO_DATA)
                return SetSigningMechanism(CKM.CKM_RSA_PKCS, parameters);

            throw new ArgumentException(Resource.Desteklenmeyen_Text_Algoritmasi + parameters.Digest.Name + Resource.Text_tp_Mekanizma + selectedKeyType);
        }
        /// <summary>
        /// The digest's XmlId only decides whether the request is accepted. MD5, SHA-1, SHA-256,
        /// SHA-384 and SHA-512 all yield the same bare mechanism with no hash attached. Any other
        /// digest throws ArgumentException.
        /// </summary>
        private IMechanism SetSigningMechanism(CKM mechanismType, SignatureParameters parameters)
        {
            //Burada imzalamada kullanılacak algoritma set ediliyor

            switch (parameters.Digest.XmlId)
            {
                case DigestAlgorithm.URIMD5:
                case DigestAlgorithm.URISHA1:
                case DigestAlgorithm.URISHA256:
                case DigestAlgorithm.URISHA384:
                case DigestAlgorithm.URISHA512:
                    return Pkcs11InteropFactories.MechanismFactory.Create(mechanismType);

                default:
                    throw new ArgumentException(Resource.Desteklenmeyen_Text_Algoritmasi + parameters.Digest.Name + Resource.Text_tp_Mekanizma + selectedKeyType);
            }

        }
        /// <summary>
        /// Finds the public key paired with a private key. It first decodes the first public-key
        /// object carrying the same CKA_ID. If there is none, or decoding fails, non-EC keys fall
        /// back to the modulus and exponent stored on the private key. Null means neither route
        /// produced a key, and the caller then skips this private key.
        /// </summary>
        private AsymmetricKeyParameter? GetPublicKeyFromTokenByKeyPairID(IObjectHandle privateKeyHandle, byte[] keyPairID)
        {
            if (session == null)
            {
                throw new CymeLorException(Resource.CymeLorSignerPKCS11, Resource.GetCertificateFromTokenByKeyPairID, CymeLorErrorCodes.SLOT_OTURUM_ACMA_HATASI);
            }

            try
            {
                List<IObjectAttribute> searchTemplate = new()
                {
                      Pkcs11InteropFactories.ObjectAttributeFactory.Create(CKA.CKA_CLASS, CKO.CKO_PUBLIC_KEY),
                      Pkcs11InteropFactories.ObjectAttributeFactory.Create(CKA.CKA_ID, keyPairID)
                };

                List<IObjectHandle>? publicKeyList = session.FindAllObjects(searchTemplate);


                // A decoding failure of any exception type is logged and leads on to the fallback
                // below.
                if (publicKeyList.Count != 0)
                {
                    Logger.Debug(Resource.Client);
                    try
                    {
                        return GetPublicKeyFromToken(publicKeyList.FirstOrDefault());
                    }
                    catch (Exception ex)
                    {
                        Logger.Debug(Resource.Ucuncu_Taraf + ex.Message + Resource.Token_Sertifika);
                    }
                }



                Logger.Debug(Resource.Mtls_Sertifika_Over);
                try
                {

                    // Only non-EC keys take the fallback. An EC key without a matching public-key
                    // object ends with null.
                    if (selectedKeyType != Resource.CKO_PRIVATE_KEY)
                    {
                        Logger.Debug(Resource.Ecc_Algoritmasi);

                        List<CKA>? getAttributeList = new()
                        {
                            CKA.CKA_MODULUS,
                            CKA.CKA_PUBLIC_EXPONENT,
                        };

                        // Both values are unsigned big-endian byte strings, hence the sign of 1
                        // given to BigInteger. The false flag builds a public, not private, RSA
                        // key.
                        var privateKeyAttributeArrayList = session.GetAttributeValue(privateKeyHandle, getAttributeList);

                        return new RsaKeyParameters(false, new BigInteger(1, privateKeyAttributeArrayList[0].GetValueAsByteArray()), new BigInteger(1, privateKeyAttributeArrayList[1].GetValueAsByteArray()));
                    }

                }
                catch (AttributeValueException ex1)
                {
                    // An unreadable modulus or exponent is logged, and the method then returns
                    // null.
                    Logger.Debug(Resource.Private_Key_Modulus + ex1.Message);

                }



            }
            catch (AttributeValueException ex)
            {
                // An AttributeValueException escaping the inner handlers also yields null. Other
                // exception types, for example from the search, propagate to the caller.
                Logger.Debug(Resource.Private_Key_Exponent + ex.Message);
                return null;
            }

            return null;

        }
        /// <summary>
        /// Decodes a token public-key object into a BouncyCastle key. The result is RSA, from
        /// modulus and exponent, for any tag except the EC one. It is EC, from the curve named in
        /// CKA_EC_PARAMS and the point in CKA_EC_POINT, for the EC tag.
        /// </summary>
        private AsymmetricKeyParameter GetPublicKeyFromToken(IObjectHandle publicKeyHandle)
        {
            if (session == null)
            {
                throw new CymeLorException(Resource.CymeLorSignerPKCS11, Resource.GetPublicKeyFromToken, CymeLorErrorCodes.SLOT_OTURUM_ACMA_HATASI);
            }

            if (selectedKeyType != Resource.CKO_PRIVATE_KEY)
            {
                List<IObjectAttribute> rsaAttributes = session.GetAttributeValue(publicKeyHandle, new List<CKA>() { CKA.CKA_MODULUS, CKA.CKA_PUBLIC_EXPONENT });
                return new RsaKeyParameters(false, new BigInteger(1, rsaAttributes[0].GetValueAsByteArray()), new BigInteger(1, rsaAttributes[1].GetValueAsByteArray()));
            }

            Logger.Debug(Resource.Ecc_Acik_Anahtar_Okunuyor);
            List<IObjectAttribute> ecAttributes = session.GetAttributeValue(publicKeyHandle, new List<CKA>() { CKA.CKA_EC_PARAMS, CKA.CKA_EC_POINT });
            byte[] ecParams = ecAttributes[0].GetValueAsByteArray();
            byte[] ecPoint = ecAttributes[1].GetValueAsByteArray();

            // CKA_EC_PARAMS is DER. When it holds something other than a named-curve OID, the
            // default curve OID from Resource is used instead.
            DerObjectIdentifier? curveOid = Asn1Object.FromByteArray(ecParams) as DerObjectIdentifier;
            if (curveOid == null)
                curveOid = new DerObjectIdentifier(Resource.Varsayilan_Egri_Oid);

            // GetByOid returns null for an unknown OID, which makes the next line throw.
            // GetPublicKeyFromTokenByKeyPairID catches that and tries its fallback.
            X9ECParameters curveParameters = ECNamedCurveTable.GetByOid(curveOid);
            ECDomainParameters domainParameters = new(curveParameters);
            // CKA_EC_POINT is read as a DER OCTET STRING wrapping the encoded point, so it is
            // unwrapped before DecodePoint.
            Asn1OctetString encodedPoint = (Asn1OctetString)Asn1Object.FromByteArray(ecPoint);
            ECPublicKeyParameters publicKey = new(curveParameters.Curve.DecodePoint(encodedPoint.GetOctets()), domainParameters);
            Logger.Debug(Resource.Ecc_Acik_Anahtar_Olusturuldu);
            return publicKey;
        }
        /// <summary>
        /// Returns true whenever the cached key must be resolved again: a cached field is still
        /// empty, no certificate was given, or the signature algorithm, digest or certificate
        /// record differs from the cached one. Only a full match on all three returns false. On the
        /// first call the handle is null, so the result is always true.
        /// </summary>
        private bool ConfigDegisiklikKontrol(SignatureParameters parameters)
        {
            if (selectedPrivateKeyHandle != null
                && parameters.SigningCertificate != null
                && LastSignatureAlgorithm is not null
                && LastSignatureAlgorithm == parameters.SignatureAlgorithm
                && LastDigestAlgorithm is not null
                && LastDigestAlgorithm.Equals(parameters.Digest)
                && SelectedCertificateToSign is not null
                && SelectedCertificateToSign.Equals(parameters.SigningCertificate.GetCertificateRecord()))
                return false;

            return true;
        }

        /// <summary>
        /// Closes and then disposes the session once. Later calls return immediately.
        /// </summary>
        public void Dispose()
        {
            if (disposed)
                return;

            session?.CloseSession();
            session?.Dispose();
            disposed = true;
        }
    }

}
