/*
 * Gathers the CRLs carried by a CMS signature: every CRL in the SignedData CRL store, plus those
 * inside the chosen signer's revocation-values unsigned attribute.
 */
namespace ArchivalProfiles
{
    using App.TimeStamp.Settings;


    internal class EmbeddedDataSource : ResponseMatcherBase
    {
        private CmsSignedData _signedData;

        private SignerID _signerId;

        public EmbeddedDataSource(CmsSignedData signedData, SignerID signerId)
        {
            this._signedData = signedData;
            this._signerId = signerId;
        }

        /// <summary>İmzanın taşıdığı SİL'ler: SignedData'daki ve imzacının revocation-values özniteliğindeki.</summary>
        public override System.Collections.Generic.IList<X509Crl> GetSingleResponses()
        {
            // A null selector takes every CRL in the store, whichever signer it relates to.
            var crls = new System.Collections.Generic.List<X509Crl>(this._signedData.GetCrls().EnumerateMatches(null));
            // The null-conditional chain gives null when the signer or its unsigned attributes are
            // missing. In that case the store CRLs are the whole result.
            CmsAttribute values = this._signedData.GetSignerInfos().GetFirstSigner(this._signerId)?.UnsignedAttributes?[Org.BouncyCastle.Asn1.Pkcs.PkcsObjectIdentifiers.IdAAEtsRevocationValues];
            if (values != null)
            {
                // Only the first attribute value is parsed. A null CRL list is treated as empty.
                foreach (Org.BouncyCastle.Asn1.X509.CertificateList crl in Org.BouncyCastle.Asn1.Esf.RevocationValues.GetInstance(values.AttrValues[0]).GetCrlVals() ?? System.Array.Empty<Org.BouncyCastle.Asn1.X509.CertificateList>())
                {
                    crls.Add(new X509Crl(crl));
                }
            }
            return crls;
        }
    }
}
