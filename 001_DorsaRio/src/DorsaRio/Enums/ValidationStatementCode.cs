using DorsaRio.Resources;
using System.ComponentModel.DataAnnotations;

namespace DorsaRio.Enums
{
    /// <summary>
    /// Stan walidacji
    /// </summary>
    public enum ValidationStatementCode
    {
        /// <summary>
        /// Podpis jest prawidlowy i spelnia politykę
        /// </summary>
        [Display(ResourceType = typeof(ResultResources), Name = "STANDARD_SIGNATURE_CORRECT_POLICY_SIGNATURE")]
        StandardSignatureCorrectPolicySignature,
        /// <summary>
        /// Niepoprawna złożenie podpisu
        /// </summary>
        [Display(ResourceType = typeof(ResultResources), Name = "INCORRECT_SIGNING_THE_SIGNATURE")]
        IncorrectSigningTheSignature,
        /// <summary>
        /// Podpis jest prawidlowy i nie spelnia polityki
        /// </summary>
        [Display(ResourceType = typeof(ResultResources), Name = "STANDARD_SIGNATURE_DOES_NOT_POLICY_SIGNATURE")]
        StandardSignatureDoesNotPolicySignature,
        /// <summary>
        /// Podpis nie błędny
        /// </summary>
        [Display(ResourceType = typeof(ResultResources), Name = "TOTAL_PASSED")]
        TotalPassed,
        /// <summary>
        /// Certyfikat jest nieprawidlowy
        /// </summary>
        [Display(ResourceType = typeof(ResultResources), Name = "CERTIFICATE_IS_NOT_VALID")]
        CertificateIsNotValid,
        /// <summary>
        /// Format podpisu nie wspierany
        /// </summary>
        [Display(ResourceType = typeof(ResultResources), Name = "UNSUPPORT_FORMAT")]
        UnsupportFormat,
        /// <summary>
        /// Nie mozna przetworzyc podpisu
        /// </summary>
        [Display(ResourceType = typeof(ResultResources), Name = "FAILED_TO_PROCESS_YOUR_DOCUMENT")]
        FailedToProcessYourDocument,
        /// <summary>
        /// Zoptymalizowana walidacja
        /// </summary>
        [Display(ResourceType = typeof(ResultResources), Name = "OPTIMIZED_VALIDATION")]
        OptimizedValidation,
        /// <summary>
        /// Certyfikat jest prawidłowy
        /// </summary>
        [Display(ResourceType = typeof(ResultResources), Name = "CERTIFICATE_IS_VALID")]
        CertificateIsValid,
        /// <summary>
        /// Certyfikat jest nieaktywny
        /// </summary>
        [Display(ResourceType = typeof(ResultResources), Name = "CERTIFICATE_NOT_YET_VALID")]
        CertificateNotYetValid,
        /// <summary>
        /// Certyfikat wygasl
        /// </summary>
        [Display(ResourceType = typeof(ResultResources), Name = "CERTIFICATE_EXPIRED")]
        CertificateExpired,
        /// <summary>
        /// Certyfikat unieważniony
        /// </summary>
        [Display(ResourceType = typeof(ResultResources), Name = "CERTIFICATE_REVOKED")]
        CertificateRevoked,
        /// <summary>
        /// Jakas akcja nie zostala wykonana
        /// </summary>
        [Display(ResourceType = typeof(ResultResources), Name = "ACTION_WAS_NOT_PERFORMED")]
        ActionWasNotPerformed,
        /// <summary>
        /// Nie określono statusu unieważnienia certyfikatu
        /// </summary>
        [Display(ResourceType = typeof(ResultResources), Name = "NOT_DETERMINED_REVOCATION_CERTIFICATE")]
        NotDeterminedRevocationCertificate,
        /// <summary>
        /// Nie znaleziono wystawcy certyfikatu
        /// </summary>
        [Display(ResourceType = typeof(ResultResources), Name = "CERTIFICATE_ISSUER_NOT_FOUND")]
        CertificateIssuerNotFound,
        /// <summary>
        /// Nie znaleziono źródło Danych o unieważnieniu
        /// </summary>
        [Display(ResourceType = typeof(ResultResources), Name = "REVOCATION_SOURCE_NOT_FOUND")]
        RevocationSourceNotFound,
        /// <summary>
        /// Podpis uzyskuje wiarygodność kryptograficzną, ale nie spełnia profilu polityki
        /// </summary>
        [Display(ResourceType = typeof(ResultResources), Name = "NOT_SATISFY_SIGNATURE_POLICY_PROFILE")]
        NotSatisfySignaturePolicyProfile,

        /// <summary>
        /// Brak danych unieważnienia certyfikatu
        /// </summary>
        [Display(ResourceType = typeof(ResultResources), Name = "NO_REVOCATION_DATA")]
        NoRevocationData,

        /// <summary>
        /// Nie mozna określić statusu unieważnienia certyfikatu
        /// </summary>
        [Display(ResourceType = typeof(ResultResources), Name = "REVOCATION_UNKNOWN")]
        RevocationUnknown,
        /// <summary>
        /// Ogólny błąd
        /// </summary>
        [Display(ResourceType = typeof(ResultResources), Name = "GENERAL_ERROR")]
        GeneralError,
        /// <summary>
        /// Ogólny błąd formatu
        /// </summary>
        [Display(ResourceType = typeof(ResultResources), Name = "GENERAL_FORMAT_ERROR")]
        GeneralFormatError,
        /// <summary>
        /// Podpis ma zmienioną wartość
        /// </summary>
        [Display(ResourceType = typeof(ResultResources), Name = "SIGNATURE_REFFERENCE_DATA_LEAST_ONE_WAS_NOT_INTACT")]
        SignatureReferenceDataLeastOneWasNotIntact,

        /// <summary>
        /// Brak wymaganego podpisu wewnetrznego podpisu CAdES
        /// </summary>
        [Display(ResourceType = typeof(ResultResources), Name = "NO_SIGNING_CERTIFICATE_ATTRIBUTE_PRESENT")]
        NoSigningCertificateAttributePresent,

        /// <summary>
        /// Brak atrybutu SigningTime w wewnetrznym podpisie CAdES
        /// </summary>
        [Display(ResourceType = typeof(ResultResources), Name = "NO_SIGNING_TIME_PRESENT")]
        NoSigningTimePresent,


        /// <summary>
        /// Brak requiredSignedAttributes atrybutu w wewnetrznym podpisie CAdES
        /// </summary>
        [Display(ResourceType = typeof(ResultResources), Name = "REQUIRED_SIGNED_ATTRIBUTE_PRESENT")]
        RequiredSignedAttributePresent,

        /// <summary>
        /// Brak signingCertificateRef w odczytywanym znaczniku czasu
        /// </summary>
        [Display(ResourceType = typeof(ResultResources), Name = "SIGNING_CERTIFICATE_REFERENCE")]
        SigningCertificateReference,
        /// <summary>
        /// SignerInfoDigestAlgorithmValue jest nieaktualny
        /// </summary>
        [Display(ResourceType = typeof(ResultResources), Name = "SIGNERINFO_DIGEST_ALGORITHM_NOT_CURRENT")]
        SignerInfoDigestAlgorithmValueNotCurrent,
        /// <summary>
        /// SignerInfoDigestAlgorithmValue jest nieodpowiedni
        /// </summary>
        [Display(ResourceType = typeof(ResultResources), Name = "SIGNERINFO_DIGEST_ALGORITHM_NOT_APPROPRIATE")]
        SignerInfoDigestAlgorithmValueNotAppropriate,
        /// <summary>
        /// SignerInfoDigestAlgorithmValue jest nieadekwatny
        /// </summary>
        [Display(ResourceType = typeof(ResultResources), Name = "SIGNERINFO_DIGEST_ALGORITHM_NOT_ADEQUATE")]
        SignerInfoDigestAlgorithmValueNotAdequate,

        /// <summary>
        /// CertDigestAlgorithmValue jest nieaktualny
        /// </summary>
        [Display(ResourceType = typeof(ResultResources), Name = "CERT_DIGEST_ALGORITHM_NOT_CURRENT")]
        CertDigestAlgorithmValueNotCurrent,
        /// <summary>
        /// CertDigestAlgorithmValue jest nieodpowiedni
        /// </summary>
        [Display(ResourceType = typeof(ResultResources), Name = "CERT_DIGEST_ALGORITHM_NOT_APPROPRIATE")]
        CertDigestAlgorithmValueNotAppropriate,
        /// <summary>
        /// CertDigestAlgorithmValue jest nieadekwatny
        /// </summary>
        [Display(ResourceType = typeof(ResultResources), Name = "CERT_DIGEST_ALGORITHM_NOT_ADEQUATE")]
        CertDigestAlgorithmValueNotAdequate,

        /// <summary>
        /// Nieprawidłowe hasło lub zabezpieczenie ochrony dostępu do urządzenia
        /// </summary>
        [Display(ResourceType = typeof(ResultResources), Name = "INCORRECT_PASSWORD_OR_PROTECTION_DEVICE")]
        IncorrectPasswordOrProtectionDevice,
        /// <summary>
        /// Nie znaleziono niektórych certyfikatów w zaufanej liście
        /// </summary>
        [Display(ResourceType = typeof(ResultResources), Name = "CHAIN_VERIFICATION_FAILED_NO_CERTIFICATE")]
        CertificateChainVerificationFailedMissingCertificate,
        /// <summary>
        /// Nie znaleziono certyfikatu w zaufanej liście
        /// </summary>
        [Display(ResourceType = typeof(ResultResources), Name = "CERTIFICATE_NOT_IN_TRUSTED_LIST")]
        CertificateUntrust,

        /// <summary>
        /// Nie znaleziono źródaeł weryfikacji CRL
        /// </summary>
        [Display(ResourceType = typeof(ResultResources), Name = "CRL_YOU_NEED_THIS_TO_VERIFY")]
        CrlYouNeedThisToVerify,

        /// <summary>
        /// Przekroczono czas walidacji czasu
        /// </summary>
        [Display(ResourceType = typeof(ResultResources), Name = "REQUEST_TIMESTAMP_VALIDATION_HAS_EXPIRED")]
        RequestTimestampTimestampValidationHasExpired,
        /// <summary>
        /// Nie znaleziono źródła zaufania
        /// </summary>
        [Display(ResourceType = typeof(ResultResources), Name = "CERTIFICATE_SIGNER_NOT_FOUND")]
        CertificateSignerNotFound,

        /// <summary>
        /// Nie znaleziono certyfikatu weryfikowanego
        /// </summary>
        [Display(ResourceType = typeof(ResultResources), Name = "CERTIFICATE_VERIFIED_NOT_FOUND")]
        CertificateVerifiedNotFound,

        /// <summary>
        /// Usługa zaufania nie znaleziona
        /// </summary>
        [Display(ResourceType = typeof(ResultResources), Name = "TRUSTED_LISTING_SERVICE_NOT_FOUND")]
        TrustedListingServiceNotFound,

        /// <summary>
        /// Nie można pobrać z sieci wystawcy certyfikatu
        /// </summary>
        [Display(ResourceType = typeof(ResultResources), Name = "ISSUER_CERTIFICATE_CANNOT_BE_RETRIEVED_FROM_NETWORK")]
        IssuerCertificateCannotBeRetrievedFromNetwork,
        /// <summary>
        /// Weryfikacja podpisu powiodła się natomiast weryfikacja znacznika czasu poprzedniego sygnatariusza nie
        /// </summary>
        SignatureVerificationOkayPreviousTimestampFailed,
        /// <summary>
        /// Podpis ma odpowiedni podpis wewnętrzny, natomiast weryfikacja wewnętrzenego podpisu filed
        /// </summary>
        [Display(ResourceType = typeof(ResultResources), Name = "REQUIRE_SIGNED_ATTRIBUTES_ARE_PRESENT")]
        RequireSignedAttributesArePresent,
        /// <summary>
        /// Podpis zostal złożony po ustalonym czasie
        /// </summary>
        [Display(ResourceType = typeof(ResultResources), Name = "SIGNATURE_CREATED_AFTER_SET_TIME")]
        SignatureCreatedAfterSetTime,

        /// <summary>
        /// Podpis jest poprawny. Wartość hashowa trzyma w pamięci sesji użytkownika
        /// </summary>
        [Display(ResourceType = typeof(ResultResources), Name = "SIGNATURE_INTEGRITY_CHECKED_LOCALY_HASH_PRESENT_CHECK_MEMORY_USERS_SESIION")]
        SignatureIntegrityCheckedLocaly,

        /// <summary>
        /// Brak certyfikatu
        /// </summary>
        [Display(ResourceType = typeof(ResultResources), Name = "CERTIFICATE_IS_NULL")]
        CertificateIsNull,

        /// <summary>
        /// Digest podpisania się nie zgadza z certyfikatem
        /// </summary>
        [Display(ResourceType = typeof(ResultResources), Name = "SIGNERINFO_DIGEST_WRONG")]
        SignerInfoDigestWrong

    }
}
