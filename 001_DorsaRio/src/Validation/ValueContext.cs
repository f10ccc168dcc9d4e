/*
 * Holds a cached value tied to an entry record and formats both for logs. When the record is a
 * Signing.CertificateEntry, the setter accepts only ResultCode, BasicOcspResp or X509Crl values.
 * With any other record, or none, any value is stored.
 */
namespace Validation
{
    using CymeLor.Globals;
    using DorsaRio.Enums;
    internal class ValueContext
    {
        private readonly IEntryRecord entryRecord;
        private object content;
        /// <summary>
        /// Leaves entryRecord null, so the Value setter accepts anything.
        /// </summary>
        public ValueContext()
        {
        }
        public ValueContext(IEntryRecord record) {
            entryRecord = record;
        }

        public object Value
        {
            get
            {
                return content;
            }
            set
            {
                // A null value fails every type test, so for a CertificateEntry record setting
                // null also throws, with an empty type name in the message.
                if (entryRecord is Signing.CertificateEntry && !(value is ResultCode || value is BasicOcspResp || value is X509Crl))
                {
                    throw new System.ArgumentException($"{entryRecord} does not contains objects with a type of {value?.GetType().Name}.");
                }

                content = value;
            }
        }

        public override string ToString()
        {
            string text;
            X509Crl crl;
            BasicOcspResp response;
            CertificateRecord certificate;
            var current = this.Value;
            // Picks an identifying name by type: the CRL issuer, the OCSP responder name, or the
            // certificate subject. Null shows as empty quotes, and anything else uses its own
            // ToString without quotes.
            if ((crl = current as X509Crl) is not null)
            {
                text = "'" + (crl.IssuerDN)?.ToString() + "', ";
            }
            else if ((response = current as BasicOcspResp) is not null)
            {
                // The responder name is null for key-hash responder IDs, which gives empty quotes.
                text = "'" + (response.ResponderId.ToAsn1Object().Name)?.ToString() + "', ";
            }
            else if ((certificate = current as CertificateRecord) is not null)
            {
                text = "'" + (certificate.SubjectDN)?.ToString() + "', ";
            }
            else if (current is null)
            {
                text = "'', ";
            }
            else
            {
                text = this.Value.ToString();
            }

            var description = text;
            return "Cache entry is: " + entryRecord?.ToString() + ". [Last Updated: " + description + "]";
        }
    }
}
