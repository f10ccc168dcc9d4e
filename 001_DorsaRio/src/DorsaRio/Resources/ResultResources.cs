/*
 * Gives each validation result code an English display text as a read-only property returning a
 * literal. Every text is the property name with underscores turned into spaces and only the first
 * letter kept upper case, so CERTIFICATE_EXPIRED yields "Certificate expired", and any spelling in
 * a name carries straight into its text. Unlike the other resource classes this one is public, and
 * its members are listed in ordinal order of their names.
 */
namespace DorsaRio.Resources
{
    /// <summary>
    /// ValidationStatementCode'un [Display] adları (resx sınıfı).
    /// </summary>
    public static class ResultResources
    {
        public static string ACTION_WAS_NOT_PERFORMED => "Action was not performed";
        /// <summary>
        /// CERTIFICATE_IS_NULL here is English, while VerificationResourceHelper has a property of
        /// the same name with a Turkish text. The class a caller names decides which text appears.
        /// </summary>
        public static string CERTIFICATE_EXPIRED => "Certificate expired";
        public static string CERTIFICATE_ISSUER_NOT_FOUND => "Certificate issuer not found";
        public static string CERTIFICATE_IS_NOT_VALID => "Certificate is not valid";
        public static string CERTIFICATE_IS_NULL => "Certificate is null";
        public static string CERTIFICATE_IS_VALID => "Certificate is valid";
        public static string CERTIFICATE_NOT_IN_TRUSTED_LIST => "Certificate not in trusted list";
        public static string CERTIFICATE_NOT_YET_VALID => "Certificate not yet valid";
        public static string CERTIFICATE_REVOKED => "Certificate revoked";
        public static string CERTIFICATE_SIGNER_NOT_FOUND => "Certificate signer not found";
        public static string CERTIFICATE_VERIFIED_NOT_FOUND => "Certificate verified not found";
        /// <summary>
        /// These three suffixes, NOT_ADEQUATE, NOT_APPROPRIATE and NOT_CURRENT, recur in the
        /// SIGNERINFO_DIGEST_ALGORITHM_* set, so each level has both a certificate-digest text and
        /// a signer-info text.
        /// </summary>
        public static string CERT_DIGEST_ALGORITHM_NOT_ADEQUATE => "Cert digest algorithm not adequate";
        public static string CERT_DIGEST_ALGORITHM_NOT_APPROPRIATE => "Cert digest algorithm not appropriate";
        public static string CERT_DIGEST_ALGORITHM_NOT_CURRENT => "Cert digest algorithm not current";
        public static string CHAIN_VERIFICATION_FAILED_NO_CERTIFICATE => "Chain verification failed no certificate";
        public static string CRL_YOU_NEED_THIS_TO_VERIFY => "Crl you need this to verify";
        public static string FAILED_TO_PROCESS_YOUR_DOCUMENT => "Failed to process your document";
        /// <summary>
        /// GENERAL_ERROR and GENERAL_FORMAT_ERROR are separate keys with separate texts, so a
        /// lookup must use the exact name.
        /// </summary>
        public static string GENERAL_ERROR => "General error";
        public static string GENERAL_FORMAT_ERROR => "General format error";
        public static string INCORRECT_PASSWORD_OR_PROTECTION_DEVICE => "Incorrect password or protection device";
        public static string INCORRECT_SIGNING_THE_SIGNATURE => "Incorrect signing the signature";
        public static string ISSUER_CERTIFICATE_CANNOT_BE_RETRIEVED_FROM_NETWORK => "Issuer certificate cannot be retrieved from network";
        public static string NOT_DETERMINED_REVOCATION_CERTIFICATE => "Not determined revocation certificate";
        public static string NOT_SATISFY_SIGNATURE_POLICY_PROFILE => "Not satisfy signature policy profile";
        public static string NO_REVOCATION_DATA => "No revocation data";
        public static string NO_SIGNING_CERTIFICATE_ATTRIBUTE_PRESENT => "No signing certificate attribute present";
        public static string NO_SIGNING_TIME_PRESENT => "No signing time present";
        public static string OPTIMIZED_VALIDATION => "Optimized validation";
        public static string REQUEST_TIMESTAMP_VALIDATION_HAS_EXPIRED => "Request timestamp validation has expired";
        /// <summary>
        /// REQUIRED_SIGNED_ATTRIBUTE_PRESENT and REQUIRE_SIGNED_ATTRIBUTES_ARE_PRESENT are distinct
        /// keys whose texts differ only in wording. The ordinal sort puts the one with "D" before
        /// the one with "_".
        /// </summary>
        public static string REQUIRED_SIGNED_ATTRIBUTE_PRESENT => "Required signed attribute present";
        public static string REQUIRE_SIGNED_ATTRIBUTES_ARE_PRESENT => "Require signed attributes are present";
        /// <summary>
        /// REVOCATION_SOURCE_NOT_FOUND, REVOCATION_UNKNOWN, NO_REVOCATION_DATA and
        /// NOT_DETERMINED_REVOCATION_CERTIFICATE are four separate revocation texts. The name sort
        /// spreads them over the list rather than grouping them.
        /// </summary>
        public static string REVOCATION_SOURCE_NOT_FOUND => "Revocation source not found";
        public static string REVOCATION_UNKNOWN => "Revocation unknown";
        public static string SIGNATURE_CREATED_AFTER_SET_TIME => "Signature created after set time";
        /// <summary>
        /// The longest name; its text repeats the name word for word, with the same spelling, as
        /// every other entry does.
        /// </summary>
        public static string SIGNATURE_INTEGRITY_CHECKED_LOCALY_HASH_PRESENT_CHECK_MEMORY_USERS_SESIION => "Signature integrity checked localy hash present check memory users sesiion";
        public static string SIGNATURE_REFFERENCE_DATA_LEAST_ONE_WAS_NOT_INTACT => "Signature refference data least one was not intact";
        /// <summary>
        /// SIGNERINFO is one word in these names, so the texts read "Signerinfo" and not "Signer
        /// info".
        /// </summary>
        public static string SIGNERINFO_DIGEST_ALGORITHM_NOT_ADEQUATE => "Signerinfo digest algorithm not adequate";
        public static string SIGNERINFO_DIGEST_ALGORITHM_NOT_APPROPRIATE => "Signerinfo digest algorithm not appropriate";
        public static string SIGNERINFO_DIGEST_ALGORITHM_NOT_CURRENT => "Signerinfo digest algorithm not current";
        public static string SIGNERINFO_DIGEST_WRONG => "Signerinfo digest wrong";
        public static string SIGNING_CERTIFICATE_REFERENCE => "Signing certificate reference";
        public static string STANDARD_SIGNATURE_CORRECT_POLICY_SIGNATURE => "Standard signature correct policy signature";
        public static string STANDARD_SIGNATURE_DOES_NOT_POLICY_SIGNATURE => "Standard signature does not policy signature";
        public static string TOTAL_PASSED => "Total passed";
        public static string TRUSTED_LISTING_SERVICE_NOT_FOUND => "Trusted listing service not found";
        /// <summary>
        /// DorsaRioResources also has UNSUPPORT_FORMAT with a Turkish text. The two classes live in
        /// different namespaces, so the text shown depends on which class the code references.
        /// </summary>
        public static string UNSUPPORT_FORMAT => "Unsupport format";
    }
}
