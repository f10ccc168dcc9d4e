/*
 * Extends CAdES signatures to a requested level and validates documents. ExtendSignature either
 * assumes CAdES_BES or, when updating, finds the current level by running a validation and reading
 * result slots from the highest level down. CreateFormat then picks a format object for the
 * requested level, or none when nothing has to be added, and hands it the time-stamp provider and
 * report builder. One flag object is created per instance and passed to every HTTP loader. It is
 * switched on when an extension returns any non-null context and off when level detection fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Localization;
using App.TimeStamp.Settings;
using ArchivalProfiles;
using SignatureValidation;
using Signing;
using CymeLor.Globals;
using DorsaRio;
using DorsaRio.Enums;
using DorsaRio.Interfaces;
using Validation;

namespace Signing2
{
    internal class CadesSigner : ISignatureService
    {
        private readonly IAttachedPackaging packaging;
        private readonly FlagState flag;
        private readonly SignatureValidator2 validator;
        private readonly IReportBuilder reportBuilder;
        private ITimeStampProvider sink;

        public CadesSigner(IAttachedPackaging options)
        {
            packaging = options;
            FlagState state = new FlagState();
            state.Enabled = false;
            flag = state;
            // The time-stamp provider is only created when the options expose trusted
            // certificates; otherwise Sink stays null until set through the property.
            if (packaging.TrustedCertificates != null)
            {
                Sink = new TimeStampSettingsAdapter(options, null);
            }

            // The report builder and validator both build chain validators through
            // CreateChainValidator, so both use sources drawn from these options.
            reportBuilder = new SignatureFactoryCache((certificate,
                       time,
                       log) => CreateChainValidator(certificate,
                                   time,
                                   log));
            validator = new SignatureValidator2(reportBuilder,
                       () => CreateMessageLog(),
                       (certificate,
                       time,
                       log) => CreateChainValidator(certificate,
                                   time,
                                   log));
        }

        /// <summary>
        /// Each factory is handed this signer's flag object. The options field is not assigned in
        /// this constructor.
        /// </summary>
        public CadesSigner(Func<IToggle, ITimeStampProvider> createSink,
            Func<IToggle, IReportBuilder> createReportBuilder,
            Func<IToggle, SignatureValidator2> createValidator)
        {
            FlagState state = new FlagState();
            state.Enabled = false;
            flag = state;

            Sink = createSink(flag);
            reportBuilder = createReportBuilder(flag);
            validator = createValidator(flag);
        }

        /// <summary>
        /// Works like the constructor above but builds no time-stamp provider, so Sink stays null
        /// unless assigned.
        /// </summary>
        public CadesSigner(Func<IToggle, IReportBuilder> createReportBuilder,
            Func<IToggle, SignatureValidator2> createValidator)
        {
            FlagState state = new FlagState();
            state.Enabled = false;
            flag = state;

            reportBuilder = createReportBuilder(flag);
            validator = createValidator(flag);
        }

        /// <summary>
        /// Belgeye imza oluşturur.
        /// </summary>
        /// <param name="document">İmzalanacak belge verisi</param>
        /// <param name="parameters">İmza parametreleri</param>
        /// <param name="originalDocument">
        /// <para>İmza parametresinde istenen imzalama seviyesi belge seviyesi ile aynı.</para>
        /// <para>CAdES_EPES ve üzeri seviyede imzalama yapılacak ise orijinal belge verilmeli,</para>
        /// <para>diğer seviyelerde belge verisinden farklı bir belge verilmeli (genelde <c>document</c> ile aynı verilir).</para>
        /// </param>
        /// <param name="update">Belgedeki imzaların güncellenmesi halinde değer <c>true</c> olmalıdır.</param>
        /// <returns>İmzalanmış belge</returns>
        public (ICymeLorDocument,
            SignatureValidationResult3)
            ExtendSignature(ICymeLorDocument document,
                SignatureParameters parameters,
                ICymeLorDocument originalDocument,
                bool update = false)
        {
            if (parameters == null)
            {
                throw new ArgumentNullException(LookupTable.GetParametersName());
            }

            // Without update, the document is taken to be CAdES_BES without inspecting it.
            SignatureType currentType = update ? DetectSignatureType(document) : SignatureType.CAdES_BES;

            // The format is chosen before the level check, so an exception from CreateFormat, such
            // as BES or EPES requested on a CAdES_A document, comes first.
            SignatureFormatBase format = CreateFormat(parameters,
                currentType);

            // The comparison uses SignatureType's underlying values, so it depends on the enum's
            // declaration order. A current level above the requested one ends in the exception
            // below.
            if (currentType <= parameters.SignatureType)
            {
                ICymeLorDocument signedDocument;
                ICollection<ISigningContext> contexts;

                if (format != null)
                {
                    (signedDocument, contexts) = format.ExtendDocument(document,
                        originalDocument,
                        parameters,
                        currentType,
                        update);
                }
                else
                {
                    // No format means nothing needs adding, so the input document is returned
                    // unchanged.
                    signedDocument = document;
                    contexts = null;
                }

                if (contexts != null)
                {
                    // The flag is switched on only if at least one returned context is non-null. A
                    // null or all-null collection leaves it as it was.
                    if (!contexts.All(context => context == null))
                    {
                        flag.Enabled = true;
                    }
                }

                // The validation slot of the returned tuple is null on this path.
                return (signedDocument,
                    null);
            }

            throw new Exception($"{LookupTable.GetCachedString945()}{currentType.ToString()}");
        }

        /// <summary>
        /// Belge verilen doğrulama parametrelerine göre doğrulanır.
        /// </summary>
        /// <param name="document">Doğrulanacak belge</param>
        /// <param name="parameters">Doğrulama parametreleri</param>
        /// <returns>Doğrulama sonucu</returns>

        public SignatureValidationResult3 Validate(ICymeLorDocument document, ValidationParameters parameters)
        {
            return validator.ValidateDocument(document,
                parameters);
        }

        private static MessageLog CreateMessageLog()
        {
            return new MessageLog();
        }

        /// <summary>
        /// Wires a chain validator for one certificate and time from three option-based sources: an
        /// OCSP source with the OCSP loader, a time-stamp source provider with the CRL loader, and
        /// a certificate source. Factories for revocation checking and certificate entries are
        /// added.
        /// </summary>
        private ChainValidator CreateChainValidator(CertificateRecord certificate,
            DateTime validationTime,
            ILogWriter log)
        {
            return new ChainValidator(certificate,
                validationTime,
                log,
                new OcspSource(packaging, CreateOcspLoader),
                new TimeStampSourceProvider(packaging, CreateCrlLoader),
                new SignatureFormatCertificateSource(packaging),
                CreateValidationProvider,
                CreateCertificateEntry);
        }

        private static IValidationProvider CreateValidationProvider(IResolver resolver,
            IChainSource chainSource)
        {
            // Revocation is checked by a composite of an OCSP validator over the resolver and a
            // CRL checker over the chain source.
            return new CompositeRevocationChecker(new OcspValidator(resolver),
                new CrlRevocationChecker(chainSource));
        }

        private CertificateEntry CreateCertificateEntry(VerificationResult result)
        {
            return new CertificateEntry(result,
                new TimeStampRequestFactory(CreateTimeStampLoader));
        }

        private SignatureFormatBase CreateFormat(SignatureParameters parameters,
            SignatureType currentType)
        {
            SignatureType requested = parameters.SignatureType;
            // Returns null when the requested level is BES, EPES or equal to the current level,
            // unless the document is already CAdES_A, which falls through to the switch. Example:
            // BES to EPES gives null; CAdES_A to CAdES_A gives the archive formatter at level 1;
            // BES to T gives a CadesT.
            if (requested == SignatureType.CAdES_BES || requested == SignatureType.CAdES_EPES ||
               requested == currentType)
            {
                if (currentType != SignatureType.CAdES_A)
                {
                    return null;
                }
            }

            switch (requested)
            {
                case SignatureType.CAdES_T:
                    return new CadesT() { Parameters = Sink };
                case SignatureType.CAdES_C:
                    // The cast reaches the base-class Parameters member, which takes the
                    // time-stamp provider. The derived class's own Parameters member then takes
                    // the report builder. The same pair of assignments repeats for the levels
                    // below.
                    CadesC cadesC = new CadesC();
                    ((SignatureFormatBase)cadesC).Parameters = Sink;
                    cadesC.Parameters = reportBuilder;
                    return cadesC;
                case SignatureType.CAdES_XType1 or SignatureType.CAdES_XType2:
                    CadesX cadesX = new CadesX();
                    ((SignatureFormatBase)cadesX).Parameters = Sink;
                    cadesX.Parameters = reportBuilder;
                    // Type1 maps to level 1 and Type2 to level 2; plain CAdES_XL uses level 3 and
                    // CAdES_A level 1.
                    return cadesX.ApplyLevel(requested == SignatureType.CAdES_XType1 ? 1 : 2);
                case SignatureType.CAdES_XL:
                    CadesXL cadesXL = new CadesXL();
                    ((SignatureFormatBase)cadesXL).Parameters = Sink;
                    cadesXL.Parameters = reportBuilder;
                    return cadesXL.ApplyLevel(3);
                case SignatureType.CAdES_XLType1 or SignatureType.CAdES_XLType2:
                    CadesXL cadesXLType = new CadesXL();
                    ((SignatureFormatBase)cadesXLType).Parameters = Sink;
                    cadesXLType.Parameters = reportBuilder;
                    return cadesXLType.ApplyLevel(requested == SignatureType.CAdES_XLType1 ? 1 : 2);
                case SignatureType.CAdES_A:
                    CadesASignatureFormatter cadesA = new CadesASignatureFormatter();
                    ((SignatureFormatBase)cadesA).Parameters = Sink;
                    cadesA.Parameters = reportBuilder;
                    return cadesA.ApplyLevel(1);
                // Reached for any level without a case, including BES or EPES requested on a
                // CAdES_A document.
                default:
                    throw new CymeLor.Globals.CymeLorException(LookupTable.GetCachedString947(),
                        LookupTable.GetCachedString948(),
                        CymeLorErrorCodes.UYGULAMA_IC_HATA);
            }
        }

        private SignatureType DetectSignatureType(ICymeLorDocument document)
        {
            try
            {
                SignatureVerifier verifier = Validate(document,
                    new ValidationParameters(false)).GetCertificateChecks()[0].GetDocumentValidation();
                // Slots are checked from the highest level down, and the first VALID one decides.
                // For example, a valid archive time-stamp gives CAdES_A even if lower slots
                // failed. A null slot counts as not valid.
                if (((SlotHolderBase)verifier.ArchiveTimestamps()).Slot?.Status == ResultStatus.VALID)
                {
                    return SignatureType.CAdES_A;
                }

                if (((SlotHolderBase)verifier.RevocationChains()).Slot?.Status == ResultStatus.VALID)
                {
                    return SignatureType.CAdES_XL;
                }

                if (((SlotHolderBase)verifier.CertificateChain()).Slot?.Status == ResultStatus.VALID)
                {
                    return SignatureType.CAdES_C;
                }

                if (((SlotHolderBase)verifier.TimestampVerification()).Slot?.Status == ResultStatus.VALID)
                {
                    return SignatureType.CAdES_T;
                }

                if (((SlotHolderBase)verifier.SignerVerification()).Slot?.Status == ResultStatus.VALID)
                {
                    return SignatureType.CAdES_EPES;
                }

                if (((SlotHolderBase)verifier.SignatureVerification()).Slot?.Status == ResultStatus.VALID)
                {
                    return SignatureType.CAdES_BES;
                }
            }
            catch
            {
                // Any failure here, such as an empty certificate-check list or a failed cast,
                // switches the flag off and falls back to CAdES_BES, as does finding no VALID
                // slot.
                flag.Enabled = false;
            }

            return SignatureType.CAdES_BES;
        }

        private static SignedAttributesBuilder CreateAttributesBuilder(SignatureParameters parameters)
        {
            // Only CAdES_BES gets the plain attributes builder; every other requested type gets
            // the policy builder.
            if (parameters.SignatureType.Equals(SignatureType.CAdES_BES))
            {
                return new SignedAttributesBuilder();
            }

            return new SignaturePolicyBuilder();
        }

        public ITimeStampProvider Sink
        {
            get => sink;
            set => sink = value;
        }

        private ISettingsStore CreateOcspLoader()
        {
            // Each loader factory returns a new HttpDataLoader bound to this signer's flag.
            return new HttpDataLoader(flag);
        }

        private ISettingsStore CreateCrlLoader()
        {
            return new HttpDataLoader(flag);
        }

        private ISettingsStore CreateTimeStampLoader()
        {
            return new HttpDataLoader(flag);
        }
    }
}
