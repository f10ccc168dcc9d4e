/*
 * Keeps a replaceable list of signing contexts and finds one by root certificate and signing time.
 */
using System.Collections.Generic;
using System.Linq;

namespace Validation
{

    class RevocationRecords
    {
        public IList<Signing.ISigningContext> Records
        {
            get
            {
                return records;
            }
            set
            {
                records = value;
            }
        }
        /// <summary>
        /// Returns the first record whose root certificate equals the given one and whose
        /// SigningTime() equals date exactly, or null if none does. DateTime equality compares
        /// ticks and ignores Kind.
        /// </summary>
        public Signing.ISigningContext FindRecord(CertificateRecord certificate, System.DateTime date)
        {
            return this.Records.FirstOrDefault(record =>
            {
                if (record.RootCertificate.Equals(certificate))
                {
                    return record.SigningTime().Equals(date);
                }
                return false;
            });
        }
        /// <summary>
        /// Starts empty. The Records setter can replace the list, and a null list makes FindRecord
        /// throw ArgumentNullException.
        /// </summary>
        private IList<Signing.ISigningContext> records = new List<Signing.ISigningContext>();
    }
}
