/*
 * Describes a counter-signature. The constructor validates it once and keeps the resulting
 * signature information, while the other properties read the document model's signer data on each
 * access. Each of the two constructors serves a different validator. Both run validation with no
 * policy, fresh revocation records and the current time, then attach entries read from a newly
 * invoked provider. The verification status is not set here and stays at its default until a
 * caller assigns it.
 */
using System.Linq;
using DorsaRio.Enums;
using DorsaRio.Interfaces;
using SignatureValidation;
using Validation;
using DigestAlgorithm = DorsaRio.Helpers.DigestAlgorithm;

namespace Signing
{
    internal class CounterSignatureInfo : ICounterSignatureInfo
    {
        private readonly IDocumentModel _authorPk;
        private ResultStatus _resultStatus;
        private readonly ISignatureInformation _signatureDetails;

        public CounterSignatureInfo(IDocumentModel p, SignatureValidator2 s, IDocumentModel aa)
        {
            IEnumerator<ISigningContext> t = null;
            _authorPk = p;

            var extra = new RevocationRecords();
            // ContextProvider is invoked again below to read the entries, rather than reusing the
            // object from this call.
            var si = s.ValidateSignature(_authorPk, (t != null) ? t.Current : null, s.ContextProvider.Invoke(), extra, new DorsaRio.ValidationParameters(null, SignaturePolicyType.NO_POLICY, null, true),
                DateTime.Now, aa);

            if (si != null)
            {
                // A null result from validation means no entries are attached and
                // SignatureInformation is null.
                si.SetTimeStampTokens(s.ContextProvider.Invoke().ReadEntries());
            }

            _signatureDetails = si;
        }

        public CounterSignatureInfo(IDocumentModel p, XadesValidator s, IDocumentModel aa)
        {
            IEnumerator<ISigningContext> t = null;
            _authorPk = p;

            var extra = new RevocationRecords();

            var si = s.ValidateSignature(_authorPk, (t != null) ? t.Current : null,
                s.SignerFactory.Invoke(), extra,
                new DorsaRio.ValidationParameters(null, SignaturePolicyType.NO_POLICY, null, true),
                DateTime.Now, aa);

            if (si != null)
            {
                // Unlike the other constructor, this one stores the entries as certificate entries
                // rather than timestamp tokens.
                si.SetCertificateEntries(s.SignerFactory.Invoke().ReadEntries());
            }

            _signatureDetails = si;
        }

        /// <summary>
        /// Returns null when the model has no digest algorithm OID.
        /// </summary>
        public DigestAlgorithm SignatureDigestAlgorithm => _authorPk.DigestAlgorithm == null ? null : DigestAlgorithm.GetByOid(_authorPk.DigestAlgorithm);
        public DorsaRio.X509Certificate SigningCertificate => (_authorPk.SigningCertificate == null) ? null : new DorsaRio.X509Certificate(_authorPk.SigningCertificate);

        /// <summary>
        /// A new wrapped list is built on each read, so changes to it do not reach the model.
        /// </summary>
        public IList<DorsaRio.X509Certificate> Certificates => _authorPk.GetCertificates().Select((x) => new DorsaRio.X509Certificate(x)).ToList();

        /// <summary>
        /// Falls back to SignaturePolicyProfile.None when there is no policy reference.
        /// </summary>
        public DorsaRio.Enums.SignaturePolicyProfile SignaturePolicyProfile =>
            _authorPk.PolicyReference != null ? DorsaRio.Enums.SignaturePolicyProfile.GetSignatureProfileByOid(_authorPk.PolicyReference.PolicyId) : DorsaRio.Enums.SignaturePolicyProfile.None;

        public DorsaRio.Enums.SignaturePolicyType SignaturePolicyType => _authorPk.PolicyReference?.PolicyType ?? DorsaRio.Enums.SignaturePolicyType.NO_POLICY;

        public DateTime SigningTime => _authorPk.GetSigningTime();

        public IList<ITimeStampInfo> TimeStampInfos
        {
            get
            {
                // A new list is built on each read, with one entry per field and its capacity
                // taken from the field count.
                var style = new List<ITimeStampInfo>(_authorPk.Fields().Count);

                foreach (var tss in _authorPk.Fields())
                {
                    // Signer is null when FindFirstMatch finds no certificate.
                    var signerCert = tss.FindFirstMatch();

                    style.Add(new TimestampInfo
                    {
                        GenerationTime = tss.GetGenerationTime(),
                        Signer = signerCert == null ? null : new DorsaRio.X509Certificate(signerCert),
                        TimestampType = tss.GetTimestampType(),
                        TimestampToken = tss.GetToken().GetEncoded()
                    });
                }
                return style;
            }
        }

        public ResultStatus SignatureVerificationResult { get => _resultStatus; set => _resultStatus = value; }
        public ISignatureInformation SignatureInformation => _signatureDetails;
    }
}
