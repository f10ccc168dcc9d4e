/*
 * Defines validation messages as immutable objects that pair a text with a StatementType, plus a
 * shared set of predefined messages whose texts come from LookupTable. Callers attach one of these
 * instances to a result status, so the static fields serve as the list of known outcomes. The
 * class does not override Equals, so two statements are equal only when they are the same
 * instance. A check against a predefined field therefore compares identity, not text.
 */
using App.Localization;

namespace DorsaRio.Enums
{
    public class ValidationStatement
    {
        /// <summary>
        /// The backing fields are readonly, so once the constructor and any object initializer have
        /// run, neither the text nor the type can change.
        /// </summary>
        private readonly string statement;
        private readonly StatementType statementType;

        /// <summary>
        /// Leaves StatementType at its enum default value, which is what every predefined field
        /// below receives.
        /// </summary>
        public ValidationStatement(string statement)
        {
            Statement = statement;
        }

        /// <summary>
        /// Use this overload, or an object initializer on the init accessors, when a statement
        /// needs an explicit type.
        /// </summary>
        public ValidationStatement(string statement,
            StatementType statementType)
        {
            Statement = statement;
            StatementType = statementType;
        }

        public string Statement
        {
            get => statement;
            // The init accessor lets an object initializer replace the constructor's text: new
            // ValidationStatement(a) { Statement = b } ends with text b.
            init => statement = value;
        }

        public StatementType StatementType
        {
            get => statementType;
            init => statementType = value;
        }

        /// <summary>
        /// Static fields are initialised in textual order when the type is first used. Each
        /// LookupTable text is read once at that point and kept for the life of the process, so a
        /// text LookupTable returns later is not reflected here.
        /// </summary>
        public static readonly ValidationStatement None = new ValidationStatement(LookupTable.GetNoneText());
        public static readonly ValidationStatement NoSigningCertificate = new ValidationStatement(LookupTable.GetNoSigningCertificateText());
        /// <summary>
        /// The remaining texts come from numbered LookupTable getters. Each field is a separate
        /// instance, so callers should compare against the field itself rather than against its
        /// text.
        /// </summary>
        public static readonly ValidationStatement CertificateIsValid = new ValidationStatement(LookupTable.CachedString522());
        public static readonly ValidationStatement Unknown = new ValidationStatement(LookupTable.CachedString523());
        public static readonly ValidationStatement CertificateExpired = new ValidationStatement(LookupTable.CachedString524());
        public static readonly ValidationStatement CertificateIsNotValid = new ValidationStatement(LookupTable.CachedString525());
        public static readonly ValidationStatement CertificateNotYetValid = new ValidationStatement(LookupTable.CachedString526());
        public static readonly ValidationStatement CertificateRevoked = new ValidationStatement(LookupTable.CachedString527());
        public static readonly ValidationStatement RevocationUnknown = new ValidationStatement(LookupTable.CachedString528());
        public static readonly ValidationStatement NoRevocationData = new ValidationStatement(LookupTable.CachedString529());
        public static readonly ValidationStatement NoRevocationDataRefs = new ValidationStatement(LookupTable.CachedString530());
        public static readonly ValidationStatement AtLeastOneRef = new ValidationStatement(LookupTable.CachedString531());
        public static readonly ValidationStatement NoTimeStamp = new ValidationStatement(LookupTable.CachedString532());
        public static readonly ValidationStatement TrustedListingServiceNotFound = new ValidationStatement(LookupTable.CachedString533());
        public static readonly ValidationStatement TimestampDataDoesNotMatch = new ValidationStatement(LookupTable.CachedString534());
        public static readonly ValidationStatement TimestampDataIsValid = new ValidationStatement(LookupTable.CachedString534());
        public static readonly ValidationStatement OneTimestampDigestUndetermined = new ValidationStatement(LookupTable.CachedString535());
        public static readonly ValidationStatement ExceptionWhileVerifying = new ValidationStatement(LookupTable.CachedString536());
        public static readonly ValidationStatement NoCertificateRefs = new ValidationStatement(LookupTable.CachedString537());
        public static readonly ValidationStatement NoReferenceToAllCertificatesNeeded = new ValidationStatement(LookupTable.CachedString538());
        public static readonly ValidationStatement NoValuesToAllCertificatesNeeded = new ValidationStatement(LookupTable.CachedString539());
        public static readonly ValidationStatement NoReferenceToAllOCSPCertificatesNeeded = new ValidationStatement(LookupTable.CachedString540());
        public static readonly ValidationStatement NoValuesToAllOCSPCertificatesNeeded = new ValidationStatement(LookupTable.CachedString541());
        public static readonly ValidationStatement NoReferenceToAllCRLCertificatesNeeded = new ValidationStatement(LookupTable.CachedString542());
        public static readonly ValidationStatement NoValuesToAllCRLCertificatesNeeded = new ValidationStatement(LookupTable.CachedString543());
        public static readonly ValidationStatement NoCertificateValues = new ValidationStatement(LookupTable.CachedString544());
        public static readonly ValidationStatement LevelReachedInvalid = new ValidationStatement(LookupTable.CachedString545());
        public static readonly ValidationStatement PreviousLevelHasErrors = new ValidationStatement(LookupTable.CachedString546());
    }
}
