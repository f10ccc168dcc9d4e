/*
 * Carries two arrays of entries beside the base outcome given to SlotHolderBase: Slot() returns
 * the crlValues array and CounterSignatureTimestamps() returns the ocspValues array. The three
 * constructors differ only in how those arrays are filled: left null, taken as given, or copied
 * from lists.
 */
using System.Collections.Generic;
using App.Localization;
using Validation;
using DorsaRio.Enums;

namespace SignatureValidation
{
    internal class SignatureTimestampSets : SlotHolderBase
    {
        private readonly SignatureInfo[] ocspValues;

        private readonly SignatureInfo[] crlValues;

        /// <summary>
        /// Both arrays stay null here, so both accessors return null.
        /// </summary>
        public SignatureTimestampSets(SignatureValidationOutcome baseVerificationResult)
            : base(baseVerificationResult)
        {
        }

        /// <summary>
        /// The arrays are stored by reference without null checks.
        /// </summary>
        public SignatureTimestampSets(SignatureValidationOutcome baseVerificationResult, SignatureInfo[] crlValues, SignatureInfo[] ocspValues)
            : base(baseVerificationResult)
        {
            this.crlValues = crlValues;
            this.ocspValues = ocspValues;
        }

        public SignatureTimestampSets(SignatureValidationOutcome baseVerificationResult, List<SignatureInfo> crlValues, List<SignatureInfo> ocspValues)
            : base(baseVerificationResult)
        {
            if (crlValues == null)
            {
                throw new System.ArgumentNullException(LookupTable.GetCachedString890());
            }

            if (ocspValues == null)
            {
                throw new System.ArgumentNullException(LookupTable.GetCachedString891());
            }

            // The null checks above run first, so a null list throws ArgumentNullException.
            // ToArray copies each list, so later changes to the caller's lists do not reach this
            // object.
            this.crlValues = crlValues.ToArray();
            this.ocspValues = ocspValues.ToArray();
        }

        public virtual SignatureInfo[] Slot()
        {
            return this.crlValues;
        }

        public virtual SignatureInfo[] CounterSignatureTimestamps()
        {
            return this.ocspValues;
        }
    }
}
