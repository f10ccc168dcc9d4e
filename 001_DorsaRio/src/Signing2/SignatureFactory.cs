/*
 * Validates every signature of a document through one SignatureValidator that creates its helpers
 * on demand. For each log it makes a new MessageLog. For each certificate and validation time it
 * makes a ChainValidator with OCSP, timestamp and certificate sources built from the enveloping
 * settings, and a revocation check that combines OCSP and CRL. Each source gets its own
 * HttpDataLoader, and all loaders share one FlagState.
 */
using System;
using App.TimeStamp.Settings;
using SignatureValidation;
using Signing;
using DorsaRio.Interfaces;
using Validation;

namespace Signing2
{
    /// <summary>
    /// PAdES counterpart of CadesSigner and XadesSigner: validates a PDF's signatures with the chain, OCSP and CRL sources of the enveloping settings.
    /// </summary>
    internal class SignatureFactory
    {
        private readonly IEnvelopingPackaging packaging;
        /// <summary>
        /// One FlagState per factory, handed to every HttpDataLoader that CreateLoader makes.
        /// </summary>
        private readonly FlagState flag = new FlagState();
        private readonly SignatureValidator validator;

        public SignatureFactory(IEnvelopingPackaging settings)
        {
            packaging = settings;
            // Method groups are passed, so the validator creates logs and chain validators each
            // time it needs one rather than once here.
            validator = new SignatureValidator(CreateMessageLog, CreateChainValidator);
        }

        public IValidationResult Process(ICymeLorDocument document)
        {
            return validator.ValidateSignatures(document);
        }

        private static ILogWriter CreateMessageLog()
        {
            return new MessageLog();
        }

        private ISigningContext CreateChainValidator(CertificateRecord certificate, DateTime validationTime, ILogWriter log)
        {
            return new ChainValidator(certificate, validationTime, log,
                new OcspSource(packaging, CreateLoader),
                new TimeStampSourceProvider(packaging, CreateLoader),
                new SignatureFormatCertificateSource(packaging),
                CreateValidationProvider,
                CreateCertificateEntry);
        }

        private static IValidationProvider CreateValidationProvider(IResolver resolver, IChainSource chainSource)
        {
            // The OCSP checker uses the resolver and the CRL checker uses the chain source;
            // CompositeRevocationChecker combines the two.
            return new CompositeRevocationChecker(new OcspValidator(resolver), new CrlRevocationChecker(chainSource));
        }

        private CertificateEntry CreateCertificateEntry(VerificationResult result)
        {
            return new CertificateEntry(result, new TimeStampRequestFactory(CreateLoader));
        }

        private ISettingsStore CreateLoader()
        {
            // Returns a new loader on each call, so sources do not share loader instances.
            return new HttpDataLoader(flag);
        }
    }
}
