/*
 * Builds an RSA test CA, leaf certificates, CRLs and a local OCSP responder with BouncyCastle. It
 * checks how the project's certificate class, CRL checker and OCSP validator read them. CaKeys and
 * Ca are static and built once per run. MakeLeaf always signs with CaKeys, and both MakeLeaf and
 * MakeCrl name Ca's subject as issuer, so every leaf and CRL belongs to that one CA unless a
 * different CRL signing key is passed. All times are offsets from Now, which is cut to whole
 * seconds, so dates read back from encoded certificates and CRLs compare exactly with the values
 * set.
 */
using DorsaRio.Enums;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using StandIns;
using Xunit;
using BcCertificate = Org.BouncyCastle.X509.X509Certificate;

namespace CymeLor.Tests.DorsaRioPart
{
    // Certificates, CRLs and OCSP answers made here with BouncyCastle, read through 001's own classes (CadesTests takes the same CA).
    public class CertificateRevocationTests
    {
        /// <summary>
        /// Certificate and CRL times are encoded to the second, so ticks are truncated; e.g.
        /// 12:00:05.734 becomes 12:00:05, and NotBefore read back equals Now.AddDays(-1) exactly.
        /// </summary>
        private static readonly DateTime Now = new DateTime(DateTime.UtcNow.Ticks / TimeSpan.TicksPerSecond * TimeSpan.TicksPerSecond, DateTimeKind.Utc);
        /// <summary>
        /// Static initializers run in text order, so Now and CaKeys exist before MakeCa and
        /// MakeLeaf use them.
        /// </summary>
        internal static readonly AsymmetricCipherKeyPair CaKeys = NewKeys();
        internal static readonly BcCertificate Ca = MakeCa(CaKeys);

        internal static AsymmetricCipherKeyPair NewKeys()
        {
            var keyGen = new RsaKeyPairGenerator();
            // Each call makes a new 2048-bit pair from a fresh SecureRandom; tests use these for
            // unrelated leaf keys and for the forged CRL signer.
            keyGen.Init(new KeyGenerationParameters(new SecureRandom(), 2048));
            return keyGen.GenerateKeyPair();
        }

        private static BcCertificate MakeCa(AsymmetricCipherKeyPair keys)
        {
            var gen = new X509V3CertificateGenerator();
            // Issuer and subject are the same name, so the CA is self-signed; the
            // certificate-field test expects these issuer parts.
            var name = new X509Name("CN=Test CA,OU=Test Unit,O=Stand-in,L=Ankara,C=TR");
            gen.SetSerialNumber(BigInteger.One);
            gen.SetIssuerDN(name);
            gen.SetSubjectDN(name);
            gen.SetNotBefore(Now.AddDays(-10));
            gen.SetNotAfter(Now.AddYears(5));
            gen.SetPublicKey(keys.Public);
            // Both extensions are critical: basic constraints mark a CA, and key usage allows
            // certificate and CRL signing, which RFC 5280 asks of a CRL issuer.
            gen.AddExtension(X509Extensions.BasicConstraints, true, new BasicConstraints(true));
            gen.AddExtension(X509Extensions.KeyUsage, true, new KeyUsage(KeyUsage.KeyCertSign | KeyUsage.CrlSign));
            return gen.Generate(new Asn1SignatureFactory("SHA256WITHRSA", keys.Private));
        }

        /// <summary>
        /// With ocspUrl set, the leaf carries an authority-information-access entry naming that
        /// responder; the OCSP test relies on it to reach its local server.
        /// </summary>
        internal static BcCertificate MakeLeaf(long serial, AsymmetricKeyParameter publicKey, string ocspUrl = null)
        {
            var gen = new X509V3CertificateGenerator();
            gen.SetSerialNumber(BigInteger.ValueOf(serial));
            gen.SetIssuerDN(Ca.SubjectDN);
            gen.SetSubjectDN(new X509Name("CN=Ali Veli,SERIALNUMBER=12345678901,L=Istanbul,C=TR"));
            gen.SetNotBefore(Now.AddDays(-1));
            gen.SetNotAfter(Now.AddYears(1));
            gen.SetPublicKey(publicKey);
            // Digital signature plus non-repudiation is the key usage that the field test expects
            // IsSigningCertificate to accept.
            gen.AddExtension(X509Extensions.KeyUsage, true, new KeyUsage(KeyUsage.DigitalSignature | KeyUsage.NonRepudiation));
            if (ocspUrl != null)
            {
                gen.AddExtension(X509Extensions.AuthorityInfoAccess, false, new AuthorityInformationAccess(
                    new AccessDescription(AccessDescription.IdADOcsp, new GeneralName(GeneralName.UniformResourceIdentifier, ocspUrl))));
            }
            // Always signed with the CA's private key, whatever public key the leaf carries.
            return gen.Generate(new Asn1SignatureFactory("SHA256WITHRSA", CaKeys.Private));
        }

        /// <summary>
        /// Because signingKey is a parameter, a CRL can name the CA as issuer while being signed by
        /// another key; thisUpdate is one hour back.
        /// </summary>
        internal static X509Crl MakeCrl(AsymmetricKeyParameter signingKey, DateTime nextUpdate, params long[] revoked)
        {
            var gen = new X509V2CrlGenerator();
            gen.SetIssuerDN(Ca.SubjectDN);
            gen.SetThisUpdate(Now.AddHours(-1));
            gen.SetNextUpdate(nextUpdate);
            foreach (long serial in revoked)
            {
                // Every listed serial gets the same revocation time, two hours back, with reason
                // key compromise.
                gen.AddCrlEntry(BigInteger.ValueOf(serial), Now.AddHours(-2), CrlReason.KeyCompromise);
            }
            return gen.Generate(new Asn1SignatureFactory("SHA256WITHRSA", signingKey));
        }

        [Fact]
        public void CertificateGivesSubjectIssuerSerialValidityKeyUsageAndKey()
        {
            var keys = NewKeys();
            var certificate = new DorsaRio.X509Certificate(MakeLeaf(4242, keys.Public).GetEncoded());

            // The subject and issuer values come from the names set in MakeLeaf and MakeCa.
            Assert.Equal("Ali Veli", certificate.SDNCommonName);
            Assert.Equal("12345678901", certificate.SDNSerialNumber);
            Assert.Equal("Istanbul", certificate.SDNLocalityName);
            Assert.Equal("TR", certificate.SDNCountryName);
            Assert.Equal("Test CA", certificate.IDNCommonName);
            Assert.Equal("Stand-in", certificate.IDNOrganizationName);
            Assert.Equal("Test Unit", certificate.IDNOrganizationUnitName);
            Assert.Equal("Ankara", certificate.IDNLocalitiyName);
            Assert.Equal(new System.Numerics.BigInteger(4242), certificate.SerialNumber);
            // Exact equality holds only because Now has no sub-second part.
            Assert.Equal(Now.AddDays(-1), certificate.NotBefore);
            Assert.Equal(Now.AddYears(1), certificate.NotAfter);
            Assert.True(certificate.IsValidNow);
            Assert.True(certificate.IsSigningCertificate());
            // The public key read from the record must equal the generated one after the round
            // trip through encoding.
            Assert.Equal(keys.Public, certificate.GetCertificateRecord().GetPublicKey());
        }

        [Fact]
        public void CrlFindsRevokedSerialAndPassesAnother()
        {
            var crl = MakeCrl(CaKeys.Private, Now.AddDays(7), 4242);
            // CrlListSource hands the checker the given list of CRLs.
            var checker = new Signing.CrlRevocationChecker(new App.TimeStamp.Settings.CrlListSource(new List<X509Crl> { crl }));

            // At Now, the revocation at Now-2h has already happened, so 4242 reads as revoked;
            // 4343 is not listed and reads as valid.
            var revoked = checker.Validate(MakeLeaf(4242, NewKeys().Public), Ca, Now, null);
            var good = checker.Validate(MakeLeaf(4343, NewKeys().Public), Ca, Now, null);

            Assert.Equal(CertificateValidity.REVOKED, revoked.Validity);
            Assert.Equal(Now.AddHours(-2), revoked.RevocationDate);
            Assert.Equal(ValidatorSourceType.CRL, revoked.StatusSourceType);
            Assert.Equal(CertificateValidity.VALID, good.Validity);
        }

        [Fact]
        public void CrlRevokedOnlyAfterTheValidationTimeCountsAsValid()
        {
            var crl = MakeCrl(CaKeys.Private, Now.AddDays(7), 4242);
            var checker = new Signing.CrlRevocationChecker(new App.TimeStamp.Settings.CrlListSource(new List<X509Crl> { crl }));

            // At Now-3h the revocation dated Now-2h lies in the future, so the listed serial must
            // still count as valid.
            var result = checker.Validate(MakeLeaf(4242, NewKeys().Public), Ca, Now.AddHours(-3), null);

            Assert.Equal(CertificateValidity.VALID, result.Validity);
        }

        [Fact]
        public void CrlSignedByAnotherKeyOrExpiredIsNotUsed()
        {
            var leaf = MakeLeaf(4242, NewKeys().Public);
            // The forged CRL names the CA as issuer but is signed by an unrelated key; the expired
            // one's nextUpdate is one minute in the past.
            var forged = new Signing.CrlRevocationChecker(new App.TimeStamp.Settings.CrlListSource(new List<X509Crl> { MakeCrl(NewKeys().Private, Now.AddDays(7), 4242) }));
            var expired = new Signing.CrlRevocationChecker(new App.TimeStamp.Settings.CrlListSource(new List<X509Crl> { MakeCrl(CaKeys.Private, Now.AddMinutes(-1), 4242) }));

            // A null result, rather than VALID or REVOKED, means the checker drew no answer from
            // that CRL.
            Assert.Null(forged.Validate(leaf, Ca, Now, null));
            Assert.Null(expired.Validate(leaf, Ca, Now, null));
        }

        [Fact]
        public void OcspRequestForCertificateAndIssuerReadsGoodAndRevoked()
        {
            // Local responder signing its answers with the CA key; its Revoked map marks serial
            // 4242 as revoked two hours back.
            using var server = new OcspServer(TestPorts.Free(), Ca, CaKeys.Private);
            server.Revoked[BigInteger.ValueOf(4242)] = Now.AddHours(-2);
            Signing2.HttpDataLoader loader = null;
            // loader is assigned only inside the factory lambda, so the property assignments below
            // work only if OcspSource calls it while being constructed; otherwise loader is still
            // null.
            var source = new Signing2.OcspSource((Signing2.IDetachedPackaging)null, () => loader = new Signing2.HttpDataLoader(new Signing.FlagState()));
            // The request method and content type are hidden strings of the project (LookupTable 909/910); give their values here.
            loader.RequestMethod = "POST";
            loader.ContentType = "application/ocsp-request";
            var validator = new SignatureValidation.OcspValidator(source);

            // Each leaf carries server.Url as its OCSP address, so the validator queries the local
            // responder.
            var revoked = validator.Validate(MakeLeaf(4242, NewKeys().Public, server.Url), Ca, Now, null);
            var good = validator.Validate(MakeLeaf(4343, NewKeys().Public, server.Url), Ca, Now, null);

            Assert.Equal(CertificateValidity.REVOKED, revoked.Validity);
            Assert.Equal(Now.AddHours(-2), revoked.RevocationDate);
            Assert.Equal(ValidatorSourceType.OCSP, revoked.StatusSourceType);
            Assert.Equal(CertificateValidity.VALID, good.Validity);
        }
    }
}
