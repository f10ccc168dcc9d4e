/*
 * Wraps a timestamp request. The constructor stores the server host, customer id, password and
 * digest algorithm name. TimeStampResponse turns these into TSSettings for a new TSClient and
 * returns the encoded response bytes.
 */
using System;
using Strings;
using tr.gov.tubitak.uekae.esya.api.infra.tsclient;

namespace CymeLor.TSWrapper
{
    public class TimeStamp
    {
        private string host;
        private int customerId;
        private string customerPassword;
        private string digestAlgorithmName;

        /// <summary>
        /// Host and password are checked for null here, but the digest name is not. A null or
        /// unknown name fails only later, when TimeStampResponse calls GetByName, which throws a
        /// plain Exception.
        /// </summary>
        public TimeStamp(string host, int customerId, string customerPassword, string digestAlgorithmName)
        {
            Host = host ?? throw new ArgumentNullException(StringTable.GetHostArgumentName());
            CustomerId = customerId;
            CustomerPassword = customerPassword ?? throw new ArgumentNullException(StringTable.GetCustomerPasswordArgumentName());
            DigestAlgorithm = digestAlgorithmName;
        }

        private string Host
        {
            get { return host; }
            set { host = value; }
        }
        private int CustomerId
        {
            get { return customerId; }
            set { customerId = value; }
        }
        private string CustomerPassword
        {
            get { return customerPassword; }
            set { customerPassword = value; }
        }
        private string DigestAlgorithm
        {
            get { return digestAlgorithmName; }
            set { digestAlgorithmName = value; }
        }

        public byte[] TimeStampResponse(byte[] SignableData)
        {
            var tSClient = new TSClient();
            // The type is written fully qualified because inside this class the simple name
            // DigestAlgorithm resolves to the private string property.
            var settings = new TSSettings(Host, CustomerId, CustomerPassword, CymeLor.TSWrapper.DigestAlgorithm.GetByName(DigestAlgorithm).GetMa3Algorithm());
            return tSClient.timestamp(SignableData, settings).getEncoded();
        }
    }
}
