/*
 * Wraps a parsed certificate record and exposes read-only views of it: subject and issuer name
 * fields, validity dates, the serial number, and key-usage and extended-key-usage checks. Every
 * member reads through GetCertificateRecord, so the record given to or built by a constructor is
 * the only state. ToString joins the subject and issuer common names into a short label.
 */
using System;
using System.Numerics;
using System.Runtime.CompilerServices;
using App.Localization;
using DorsaRio;

namespace DorsaRio
{
    public class X509Certificate
    {
        private readonly CertificateRecord certificateRecord;
        /// <summary>
        /// True only when the extended key usage list contains the OID built from LookupTable.Bd().
        /// A record with no extended key usage makes the null-conditional yield null, which ??
        /// turns into false.
        /// </summary>
        public bool IsMaliMuhur() => this.GetCertificateRecord().GetExtendedKeyUsage()?.Contains(new DerObjectIdentifier(LookupTable.Bd())) ?? false;
        public bool IsSigningCertificate()
        {
            var x = this.GetCertificateRecord().GetKeyUsage();
            // A missing or empty key-usage array makes the method return false, and this check
            // also guards the x[0] read at the end.
            if (x == null || x.Length == 0)
            {
                global::CymeLor.Globals.Logger.Debug(LookupTable.BE());
                return false;
            }
            // Each log line checks the length before indexing, so a shorter array logs false for
            // absent positions instead of throwing; with three flags, indices 3 through 8 all log
            // false.
            global::CymeLor.Globals.Logger.Debug(LookupTable.Be() + (x.Length > 0 && x[0]));
            global::CymeLor.Globals.Logger.Debug(LookupTable.BF() + (x.Length > 1 && x[1]));
            global::CymeLor.Globals.Logger.Debug(LookupTable.Bf() + (x.Length > 2 && x[2]));
            global::CymeLor.Globals.Logger.Debug(LookupTable.BG() + (x.Length > 3 && x[3]));
            global::CymeLor.Globals.Logger.Debug(LookupTable.Bg() + (x.Length > 4 && x[4]));
            global::CymeLor.Globals.Logger.Debug(LookupTable.BH() + (x.Length > 5 && x[5]));
            global::CymeLor.Globals.Logger.Debug(LookupTable.Bh() + (x.Length > 6 && x[6]));
            global::CymeLor.Globals.Logger.Debug(LookupTable.BI() + (x.Length > 7 && x[7]));
            global::CymeLor.Globals.Logger.Debug(LookupTable.Bi() + (x.Length > 8 && x[8]));
            return x[0];
        }
        [SpecialName]
        internal CertificateRecord GetCertificateRecord() => this.certificateRecord;
        public bool IsValidNow => this.GetCertificateRecord().IsValidNow;
        public string SDNCommonName => this.GetCertificateRecord().SubjectDN.FirstValue(X509Name.CN);
        public string SDNSerialNumber => this.GetCertificateRecord().SubjectDN.FirstValue(X509Name.SerialNumber);
        public string SDNLocalityName => this.GetCertificateRecord().SubjectDN.FirstValue(X509Name.L);
        public string SDNCountryName => this.GetCertificateRecord().SubjectDN.FirstValue(X509Name.C);
        public string IDNOrganizationName => this.GetCertificateRecord().IssuerDN.FirstValue(X509Name.O);
        public string IDNOrganizationUnitName => this.GetCertificateRecord().IssuerDN.FirstValue(X509Name.OU);
        public string IDNLocalitiyName => this.GetCertificateRecord().IssuerDN.FirstValue(X509Name.L);
        public string IDNCountryName => this.GetCertificateRecord().IssuerDN.FirstValue(X509Name.C);
        public string IDNCommonName => this.GetCertificateRecord().IssuerDN.FirstValue(X509Name.CN);
        public virtual DateTime NotBefore => this.GetCertificateRecord().NotBefore;
        public virtual DateTime NotAfter => this.GetCertificateRecord().NotAfter;
        /// <summary>
        /// Converts through the record serial's string form, which BigInteger.Parse with its
        /// default style accepts only as an optional sign followed by decimal digits.
        /// </summary>
        public virtual BigInteger SerialNumber => BigInteger.Parse(this.GetCertificateRecord().SerialNumber.ToString());

        /// <summary>
        /// With no issuer common name, the label is just the subject name. Otherwise an issuer name
        /// longer than 15 characters is cut to its first 15 and followed by the Bj() suffix, so a
        /// 20-character issuer name shows only 15 of its characters.
        /// </summary>
        public override string ToString() => this.IDNCommonName is null 
            ? this.SDNCommonName 
            : this.SDNCommonName + LookupTable.BJ() + (this.IDNCommonName.Length <= 15 ? this.IDNCommonName : this.IDNCommonName.AsSpan(0, 15).ToString() + LookupTable.Bj()) + LookupTable.K();

        internal X509Certificate(CertificateRecord record) => this.certificateRecord = record;
        /// <summary>
        /// Builds a new record from the raw bytes, so any parsing failure surfaces here at
        /// construction.
        /// </summary>
        public X509Certificate(byte[] CertificateData) => this.certificateRecord = new CertificateRecord(CertificateData);
    }
}
