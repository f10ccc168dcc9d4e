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
        public bool IsMaliMuhur() => this.GetCertificateRecord().q()?.Contains(new DerObjectIdentifier(LookupTable.Bd())) ?? false;
        public bool IsSigningCertificate()
        {
            var x = this.GetCertificateRecord().Q();
            if (x == null || x.Length == 0)
            {
                global::CymeLor.Globals.Logger.Debug(LookupTable.BE());
                return false;
            }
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
        public bool IsValidNow => this.GetCertificateRecord().c();
        public string SDNCommonName => this.GetCertificateRecord().F();
        public string SDNSerialNumber => this.GetCertificateRecord().f();
        public string SDNLocalityName => this.GetCertificateRecord().G();
        public string SDNCountryName => this.GetCertificateRecord().g();
        public string IDNOrganizationName => this.GetCertificateRecord().H();
        public string IDNOrganizationUnitName => this.GetCertificateRecord().h();
        public string IDNLocalitiyName => this.GetCertificateRecord().I();
        public string IDNCountryName => this.GetCertificateRecord().i();
        public string IDNCommonName => this.GetCertificateRecord().J();
        public virtual DateTime NotBefore => this.GetCertificateRecord().j();
        public virtual DateTime NotAfter => this.GetCertificateRecord().K();
        public virtual BigInteger SerialNumber => BigInteger.Parse(this.GetCertificateRecord().d().ToString());

        public override string ToString() => this.IDNCommonName is null 
            ? this.SDNCommonName 
            : this.SDNCommonName + LookupTable.BJ() + (this.IDNCommonName.Length <= 15 ? this.IDNCommonName : this.IDNCommonName.AsSpan(0, 15).ToString() + LookupTable.Bj()) + LookupTable.K();

        internal X509Certificate(CertificateRecord record) => this.certificateRecord = record;
        public X509Certificate(byte[] CertificateData) => this.certificateRecord = new CertificateRecord(CertificateData);
    }
}
