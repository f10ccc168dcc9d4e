/*
 * Collects the certificates that belong to one signer of a CMS SignedData: those in the SignedData
 * certificate store that match the signer ID, followed by any read from the signer's unsigned
 * attributes. The one-argument constructor picks the first signer the SignedData lists. The
 * three-argument constructor takes the signer ID directly and can skip the store lookup.
 */
namespace ArchivalProfiles
{
    using System.Collections.Generic;

    using App.Localization;
    using App.TimeStamp.Settings;



    using Signing;

    using CymeLor.Globals;

    internal class CertificateSource : EntryMatcherBase
    {
        private readonly CmsSignedData _signedData;

        private readonly bool _skipCertificateStore;

        private readonly SignerID _signerId;

        public CertificateSource(CmsSignedData signedData)
        {
            CymeLorArgumentNullException.ThrowIfNullOrEmpty(signedData, LookupTable.GetCachedString1013(), LookupTable.GetCachedString1014());
            // Only the first signer in enumeration order is used. Its ID becomes the key for every
            // later lookup.
            using (var signers = signedData.GetSignerInfos().GetSigners().GetEnumerator())
            {
                signers.MoveNext();
                this._signedData = signedData;
                this._signerId = signers.Current.SignerID;
                this._skipCertificateStore = false;
            }
        }

        public CertificateSource(CmsSignedData signedData, SignerID signerId, bool skipCertificateStore)
        {
            this._signedData = signedData;
            this._signerId = signerId;
            this._skipCertificateStore = skipCertificateStore;
        }

        public override IList<CertificateRecord> GetCertificates()
        {
            List<CertificateRecord> certificates = new List<CertificateRecord>();
            if (!this._skipCertificateStore)
            {
                // Store certificates matching the signer ID are added behind a Contains check, so
                // a certificate repeated in the store appears once in the result.
                foreach (CertificateRecord certificate in this._signedData.GetCertificates().EnumerateMatches(this._signerId).ToList())
                {
                    if (!certificates.Contains(certificate))
                    {
                        certificates.Add(certificate);
                    }
                }
            }

            // The signer is resolved again from the stored ID. When it is null or has no unsigned
            // attributes, the result holds only the store certificates.
            var signer = AlgorithmResolver.ResolveSigner(this._signedData, this._signerId);
            IList<CertificateRecord> signerCertificates = null;
            if (signer is not null)
            {
                var attributes = signer.UnsignedAttributes;
                if (attributes is not null)
                {
                    signerCertificates = CmsExtensions.GetSigningCertificates(attributes);
                }
            }

            // This append does not use the Contains check applied to the store certificates above.
            certificates.AddRange(signerCertificates ?? new List<CertificateRecord>());
            return certificates;
        }
    }
}
