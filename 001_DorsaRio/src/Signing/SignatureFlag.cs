/*
 * Describes the key usage flags, each with a name, a position index and a bit weight, and exposes
 * them in index order through GetAll.
 */
using System.Collections.Generic;
using App.Localization;

namespace Signing
{
    internal class SignatureFlag
    {
        private string _name;

        private int _index;

        private int _bits;

        public SignatureFlag(string name, int index, int bit)
        {
            _name = name;
            _index = index;
            _bits = bit;
        }

        /// <summary>
        /// Returns the shared list itself, so a change made by one caller is seen by all.
        /// </summary>
        public static IList<SignatureFlag> GetAll => values;

        public string GetName() => _name;

        public int GetIndex() => _index;

        public int GetBits() => _bits;

        /// <summary>
        /// Indexes 0 to 7 carry weights 128 down to 1, so a usage byte of 192 holds
        /// DigitalSignature (128) and NonRepudiation (64). DecipherOnly, at index 8, carries 32768.
        /// </summary>
        private static SignatureFlag DigitalSignature =
            new SignatureFlag(LookupTable.CachedString484(), 0, 128);

        private static SignatureFlag NonRepudiation =
            new SignatureFlag(LookupTable.CachedString485(), 1, 64);

        private static SignatureFlag KeyEncipherment =
            new SignatureFlag(LookupTable.CachedString486(), 2, 32);

        private static SignatureFlag DataEncipherment =
            new SignatureFlag(LookupTable.CachedString487(), 3, 16);

        private static SignatureFlag KeyAgreement =
            new SignatureFlag(LookupTable.CachedString488(), 4, 8);

        private static SignatureFlag KeyCertSign =
            new SignatureFlag(LookupTable.CachedString489(), 5, 4);

        private static SignatureFlag CrlSign =
            new SignatureFlag(LookupTable.CachedString490(), 6, 2);

        private static SignatureFlag EncipherOnly =
            new SignatureFlag(LookupTable.CachedString491(), 7, 1);

        private static SignatureFlag DecipherOnly =
            new SignatureFlag(LookupTable.CachedString492(), 8, 32768);

        /// <summary>
        /// Static initializers run in textual order, so this list must stay below the flag fields;
        /// placed above them, it would be filled with nulls.
        /// </summary>
        private static readonly IList<SignatureFlag> values =
            new List<SignatureFlag>(new[]
            {
                DigitalSignature,
                NonRepudiation,
                KeyEncipherment,
                DataEncipherment,
                KeyAgreement,
                KeyCertSign,
                CrlSign,
                EncipherOnly,
                DecipherOnly,
            });
    }
}
