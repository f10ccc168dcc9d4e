/*
 * Carries the options for validating a signature: optional external content bytes, a signature
 * policy type and profile, an integrity-check flag, and an internal collection of signing
 * contexts. The constructors fill the first four. Policy type and profile can still be changed
 * afterwards. External content and the integrity flag are init-only properties over readonly
 * fields, so they are fixed once object initialization completes.
 */
using System.Collections.Generic;
using DorsaRio.Enums;

namespace DorsaRio
{
    public class ValidationParameters
    {
        private SignaturePolicyType signaturePolicyType;
        private SignaturePolicyProfile signaturePolicyProfile;
        private readonly byte[] externalContent;
        private readonly bool checkIntegrity;
        private ICollection<Signing.ISigningContext> contentReferences;

        public SignaturePolicyType SignaturePolicyType
        {
            get
            {
                return this.signaturePolicyType;
            }
            set
            {
                this.signaturePolicyType = value;
            }
        }

        public SignaturePolicyProfile SignaturePolicyProfile
        {
            get
            {
                return this.signaturePolicyProfile;
            }
            set
            {
                this.signaturePolicyProfile = value;
            }
        }

        public byte[] ExternalContent
        {
            get
            {
                byte[] result = this.externalContent;
                return result;
            }
            init
            {
                this.externalContent = value;
            }
        }

        public bool CheckIntegrity
        {
            get
            {
                bool result = this.checkIntegrity;
                return result;
            }
            init
            {
                this.checkIntegrity = value;
            }
        }

        /// <summary>
        /// Every argument is optional, so new ValidationParameters() gives no external content,
        /// NO_POLICY, no profile and integrity checking switched on.
        /// </summary>
        public ValidationParameters(byte[] externalContent = null, SignaturePolicyType signaturePolicyType = SignaturePolicyType.NO_POLICY, SignaturePolicyProfile signaturePolicyProfile = null, bool checkIntegrity = true)
        {
            this.signaturePolicyType = signaturePolicyType;
            this.signaturePolicyProfile = signaturePolicyProfile;
            this.externalContent = externalContent;
            this.checkIntegrity = checkIntegrity;
        }

        /// <summary>
        /// Keeps every other default of the main constructor and changes only the integrity flag;
        /// for example, ValidationParameters(false) gives NO_POLICY with no content or profile.
        /// </summary>
        public ValidationParameters(bool checkIntegrity)
            : this(null, SignaturePolicyType.NO_POLICY, null, checkIntegrity)
        {
        }

        /// <summary>
        /// Neither constructor sets this, so it stays null until internal code assigns a
        /// collection.
        /// </summary>
        internal ICollection<Signing.ISigningContext> ContentReferences
        {
            get
            {
                ICollection<Signing.ISigningContext> result = this.contentReferences;
                return result;
            }
            set
            {
                this.contentReferences = value;
            }
        }
    }
}
