/*
 * Wraps an ICymeLorDocument as IContent and keeps a separate mutable SignedData buffer, which
 * IContent.Data reads and writes. Validate and ExtendSignature both require Factory.LicenseManager
 * to be set and its A check to pass for their feature, and then dispatch. Validate sniffs the
 * document bytes with DetectSignatureType to choose a ValidationFacade entry point.
 * ExtendSignature picks an applier from the base type of the requested signature type and returns
 * the Data bytes the applier produces.
 */
using System;
using System.Text;
using App.Localization;
using CymeLor.Globals;
using DorsaRio;
using DorsaRio.Enums;
using DorsaRio.Interfaces;
using Validation;


namespace Signing
{
    internal class SignableContent : IContent
    {
        #region Private Fields

        /// <summary>
        /// Starts as null, because the constructor never sets it.
        /// </summary>
        private byte[] signedData;
        private readonly ICymeLorDocument document;
        #endregion

        #region Constructor

        public SignableContent(ICymeLorDocument document)
        {
            // Rejecting null here means Document is never null for later reads.
            this.document = document ?? throw new ArgumentNullException(LookupTable.DocumentParameterName());
        }
        #endregion
        #region Public Properties

        public byte[] SignedData { get => signedData; set => signedData = value; }

        byte[] IContent.Data { get => SignedData; set => SignedData = value; }

        ICymeLorDocument IContent.GetDocument() => Document;

        /// <summary>
        /// Returns the same document as GetDocument.
        /// </summary>
        ICymeLorDocument IContent.GetSignedFile() => Document;

        public ICymeLorDocument Document { get => document; }
        #endregion

        #region Public Methods
        public IValidationResult Validate(ValidationParameters parameters = null)
        {
            if (Factory.LicenseManager == null)
            {
                throw new CymeLorException(LookupTable.CachedString580(), LookupTable.CachedString581(), CymeLorErrorCodes.LISANS_GEREKIYOR);
            }

            if (!Factory.LicenseManager.A(LicenseFeatures.Verify))
            {
                throw new CymeLorException(LookupTable.CachedString580(), $"{LookupTable.CachedString582()}{LicenseFeatures.Verify.GetVersion()}{LookupTable.NotLicensedSuffix()}", CymeLorErrorCodes.LISANS_YETKISI_DISINDA_ISLEM);
            }

            // Detection reads Document.Content, not SignedData.
            string signatureKind = DetectSignatureType(Document.Content);


            // The first and third kinds substitute a new ValidationParameters when none is given.
            // The second kind ignores parameters entirely.
            if (signatureKind == LookupTable.CachedString583())
            {
                return ValidationFacade.ValidateWithParameters(this, parameters ?? new ValidationParameters());
            }
            if (signatureKind == LookupTable.CachedString584())
            {
                return ValidationFacade.ValidateDefault(this);
            }
            if (signatureKind == LookupTable.CachedString585())
            {
                return ValidationFacade.Validate(this, parameters ?? new ValidationParameters());
            }
            // Any kind other than the three above ends here, such as the CachedString591 result
            // for null or short content, when that string differs from them.
            throw new CymeLorException(LookupTable.CachedString586(), LookupTable.CachedString587(), CymeLorErrorCodes.IMZA_TURU_TESPIT_EDILEMEDI);
        }

        public byte[] ExtendSignature(SignatureParameters parameters)
        {
            if (Factory.LicenseManager == null)
            {
                throw new CymeLorException(LookupTable.CachedString586(), LookupTable.CachedString581(), CymeLorErrorCodes.LISANS_GEREKIYOR);
            }

            if (!Factory.LicenseManager.A(LicenseFeatures.Extend))
            {
                throw new CymeLorException(LookupTable.CachedString586(), $"{LookupTable.CachedString588()}{LicenseFeatures.Verify.GetVersion()}{LookupTable.NotLicensedSuffix()}", CymeLorErrorCodes.LISANS_YETKISI_DISINDA_ISLEM);
            }
            ISignatureApplier applier;

            // CAdES, XAdES and PAdES each get their own applier. Any other base type throws with
            // the requested signature type appended to the message.
            BaseSignatureType baseType = SignatureTypeHelper.GetSignatureBaseType(parameters.SignatureType);
            switch (baseType)
            {
                case BaseSignatureType.CAdES: applier = new Signing2.SignatureProfileHandler(); break;
                case BaseSignatureType.XAdES: applier = new DocumentTimestamper(null); break;
                case BaseSignatureType.PAdES: applier = new Signing2.PadesSigner(); break;
                default: throw new CymeLorException(LookupTable.CachedString586(), $"{LookupTable.CachedString589()}{parameters.SignatureType}", CymeLorErrorCodes.IMZA_TURU_TESPIT_EDILEMEDI);
            }
            // The applier receives this content and returns a new IContent, and only its Data
            // bytes are handed back.
            IContent content = applier.ExtendSignature(this, parameters);

            // A null result is turned into UYGULAMA_IC_HATA, so callers never receive a null
            // array.
            if (content.Data == null)
            {
                throw new CymeLorException(LookupTable.CachedString586(), LookupTable.CachedString590(), CymeLorErrorCodes.UYGULAMA_IC_HATA);
            }
            return content.Data;
        }
        #endregion
        #region Private Methods
        private static string DetectSignatureType(byte[] content)
        {
            // Null input or fewer than five bytes returns CachedString591 without inspecting the
            // content.
            if (content == null || content.Length < 5)
            {
                return LookupTable.CachedString591();
            }


            // The first five bytes are decoded as ASCII, and any non-ASCII byte becomes '?'.
            string header = System.Text.Encoding.ASCII.GetString(content, 0, 5);

            if (header.Equals(LookupTable.CachedString592(), System.StringComparison.OrdinalIgnoreCase))
            {
                // The tail is the last 1024 bytes or fewer. With 300 bytes, the start is Max(0,
                // -724) = 0 and the length is 300, so the whole buffer is used. With 5000 bytes,
                // the start is 3976 and the length is 1024.
                string tail = System.Text.Encoding.ASCII.GetString(content, Math.Max(0, content.Length - 1024), Math.Min(1024, content.Length));
                // A matching header without this tail marker falls through to the second check.
                if (tail.Contains(LookupTable.CachedString593()))
                {
                    return LookupTable.CachedString584();
                }
            }


            // Leading whitespace is trimmed inside the five-byte window. Two leading spaces
            // therefore leave only three characters to match the prefix.
            if (System.Text.Encoding.ASCII.GetString(content, 0, Math.Min(5, content.Length)).TrimStart().StartsWith(LookupTable.CachedString594(), System.StringComparison.OrdinalIgnoreCase))
            {
                string ending = System.Text.Encoding.ASCII.GetString(content, Math.Max(0, content.Length - 1024), Math.Min(1024, content.Length));
                // Both markers must appear in the same tail window.
                if (ending.Contains(LookupTable.CachedString595()) && ending.Contains(LookupTable.CachedString596()))
                {
                    return LookupTable.CachedString583();
                }
            }
            // Everything else falls back to CachedString585, which Validate sends to
            // ValidationFacade.Validate.
            return LookupTable.CachedString585();
        }
        #endregion


    }
}
