/*
 * Prepares a fresh softhsm2 token and writes one RSA key pair and two self-signed certificates
 * onto it through Pkcs11Interop. The constructor creates a temporary token folder and config,
 * points both the managed and the native environment at it, and initialises the token with
 * softhsm2-util. It then prepares the libdl link and the library manifest for Pkcs11SlotManager,
 * logs in, creates the objects and logs out. The environment has to be set before softhsm2-util
 * runs and before the library is loaded. Afterwards tests open their own access: raw Pkcs11Interop
 * handles through OpenKey, or the application's slot manager through OpenSigner.
 */
using System.Diagnostics;
using App.Localization;
using CymeLor.Globals;
using DorsaRio.Interfaces;
using Net.Pkcs11Interop.Common;
using Net.Pkcs11Interop.HighLevelAPI;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using Signing;
using Xunit;

namespace CymeLor.Tests.DorsaRioPart
{
    /// <summary>
    /// A SoftHSM2 token (label t1, user PIN 1234) in its own token folder, holding one RSA key and two certificates on it:
    /// one for signing (digitalSignature) and one for encryption only. 001 finds softhsm2's library through its library manifest.
    /// One token per test run: a test class that signs with it takes [Collection(SoftHsmToken.Collection)] and a SoftHsmToken constructor
    /// parameter, then signs through TokenSigner from OpenSigner() with SigningCertificate (self-signed, CN=Imzaci).
    /// </summary>
    public sealed class SoftHsmToken
    {
        /// <summary>
        /// The collection name shared by the CollectionDefinition below and by every test class
        /// that takes the token.
        /// </summary>
        public const string Collection = "SoftHsm";
        public const string Library = "/usr/lib/softhsm/libsofthsm2.so";
        public const string Pin = "1234";

        /// <summary>
        /// Read back from the token after initialisation and trimmed, because PKCS#11 token info
        /// fields are space-padded. OpenKey and OpenSigner find the slot by this value.
        /// </summary>
        public string Serial { get; }

        /// <summary>
        /// Set in the constructor by the first AddCertificate call. The null! initialiser only
        /// silences the nullable warning until then.
        /// </summary>
        public X509Certificate SigningCertificate { get; private set; } = null!;

        public SoftHsmToken()
        {
            // CreateTempSubdirectory gives a new folder on each construction, so tokens from an
            // earlier run are never seen.
            string folder = Directory.CreateTempSubdirectory("softhsm").FullName;
            Directory.CreateDirectory(Path.Combine(folder, "tokens"));
            File.WriteAllText(Path.Combine(folder, "softhsm2.conf"), $"directories.tokendir = {folder}/tokens\nobjectstore.backend = file\nlog.level = ERROR\n");
            // softhsm2 reads SOFTHSM2_CONF with getenv, so the process's native environment must have it too
            Environment.SetEnvironmentVariable("SOFTHSM2_CONF", Path.Combine(folder, "softhsm2.conf"));
            // The overwrite argument 1 replaces any value already in the native environment.
            setenv("SOFTHSM2_CONF", Path.Combine(folder, "softhsm2.conf"), 1);
            // The --free option takes the first free slot. Run asserts an exit code of 0 and
            // reports stderr on failure.
            Run("softhsm2-util", $"--init-token --free --label t1 --pin {Pin} --so-pin 5678");

            // Pkcs11Interop loads "libdl"; Debian 12 has only libdl.so.2
            string libdl = Path.Combine(AppContext.BaseDirectory, "libdl.so");
            // The link is made only when absent. Its target is the first of the two library paths
            // that exists, and First throws if neither does.
            if (!File.Exists(libdl))
                File.CreateSymbolicLink(libdl, new[] { "/usr/lib/x86_64-linux-gnu/libdl.so.2", "/usr/lib/aarch64-linux-gnu/libdl.so.2" }.First(File.Exists));

            // 001's library manifest (the JSON file Pkcs11SlotManager reads next to the program)
            File.WriteAllText(Path.Combine(AppContext.BaseDirectory, LookupTable.CachedString605()),
                $"{{\"Libraries\":[{{\"X64LinuxLibrary\":\"{Library}\",\"Arm64LinuxLibrary\":\"{Library}\"}}]}}");

            // This library handle and its session are disposed at the end of the constructor and
            // serve only to fill the token.
            var factories = new Pkcs11InteropFactories();
            using IPkcs11Library library = factories.Pkcs11LibraryFactory.LoadPkcs11Library(factories, Library, AppType.MultiThreaded);
            // The slot is chosen by its label, trimmed because token labels are space-padded.
            ISlot slot = library.GetSlotList(SlotsType.WithTokenPresent).First(s => s.GetTokenInfo().Label.Trim() == "t1");
            Serial = slot.GetTokenInfo().SerialNumber.Trim();
            using ISession session = slot.OpenSession(SessionType.ReadWrite);
            // Objects with CKA_PRIVATE true can only be created after a user login, so the login
            // comes before CreateObject.
            session.Login(CKU.CKU_USER, Pin);

            var generator = new RsaKeyPairGenerator();
            generator.Init(new KeyGenerationParameters(new SecureRandom(), 2048));
            AsymmetricCipherKeyPair keys = generator.GenerateKeyPair();
            // The CRT form supplies P, Q, DP, DQ and QInv, which the PKCS#11 RSA private key
            // template takes besides the modulus and exponents. ToByteArrayUnsigned drops the sign
            // byte a BigInteger may carry.
            var key = (RsaPrivateCrtKeyParameters)keys.Private;
            var attributes = factories.ObjectAttributeFactory;
            // CKA_ID 1 ties the private key, the public key and the signing certificate together.
            // The encryption certificate gets id 2, which no key object has.
            byte[] id = { 1 };
            // CKA_TOKEN true stores the key in the token folder rather than just for this session,
            // so later sessions and the slot manager find it. CKA_SIGN allows signing with it.
            session.CreateObject(new List<IObjectAttribute>
            {
                attributes.Create(CKA.CKA_CLASS, CKO.CKO_PRIVATE_KEY), attributes.Create(CKA.CKA_KEY_TYPE, CKK.CKK_RSA),
                attributes.Create(CKA.CKA_TOKEN, true), attributes.Create(CKA.CKA_PRIVATE, true), attributes.Create(CKA.CKA_SIGN, true),
                attributes.Create(CKA.CKA_ID, id), attributes.Create(CKA.CKA_MODULUS, key.Modulus.ToByteArrayUnsigned()),
                attributes.Create(CKA.CKA_PUBLIC_EXPONENT, key.PublicExponent.ToByteArrayUnsigned()),
                attributes.Create(CKA.CKA_PRIVATE_EXPONENT, key.Exponent.ToByteArrayUnsigned()),
                attributes.Create(CKA.CKA_PRIME_1, key.P.ToByteArrayUnsigned()), attributes.Create(CKA.CKA_PRIME_2, key.Q.ToByteArrayUnsigned()),
                attributes.Create(CKA.CKA_EXPONENT_1, key.DP.ToByteArrayUnsigned()), attributes.Create(CKA.CKA_EXPONENT_2, key.DQ.ToByteArrayUnsigned()),
                attributes.Create(CKA.CKA_COEFFICIENT, key.QInv.ToByteArrayUnsigned())
            });
            // The matching public key object, with the same id, modulus and exponent, marked for
            // verification.
            session.CreateObject(new List<IObjectAttribute>
            {
                attributes.Create(CKA.CKA_CLASS, CKO.CKO_PUBLIC_KEY), attributes.Create(CKA.CKA_KEY_TYPE, CKK.CKK_RSA),
                attributes.Create(CKA.CKA_TOKEN, true), attributes.Create(CKA.CKA_VERIFY, true), attributes.Create(CKA.CKA_ID, id),
                attributes.Create(CKA.CKA_MODULUS, key.Modulus.ToByteArrayUnsigned()),
                attributes.Create(CKA.CKA_PUBLIC_EXPONENT, key.PublicExponent.ToByteArrayUnsigned())
            });
            // Both certificates carry the same public key and differ only in id and key usage:
            // DigitalSignature with NonRepudiation for CN=Imzaci, KeyEncipherment for
            // CN=Sifreleme.
            SigningCertificate = AddCertificate(session, attributes, keys, id, "CN=Imzaci", KeyUsage.DigitalSignature | KeyUsage.NonRepudiation);
            AddCertificate(session, attributes, keys, new byte[] { 2 }, "CN=Sifreleme", KeyUsage.KeyEncipherment);
            session.Logout();
        }

        /// <summary>Logs a test's own session in; softhsm2 keeps one login per process, which another test class may hold already.</summary>
        internal static void LogIn(ISession session)
        {
            // CKR_USER_ALREADY_LOGGED_IN is swallowed so the session counts as logged in. Any
            // other Pkcs11Exception, such as a wrong PIN, still propagates.
            try { session.Login(CKU.CKU_USER, Pin); }
            catch (Pkcs11Exception e) when (e.RV == CKR.CKR_USER_ALREADY_LOGGED_IN) { }
        }

        /// <summary>A test's own library handle and logged-in session on the token with its private key (tests that sign behind the licence check).</summary>
        internal (IPkcs11Library Library, ISession Session, IObjectHandle Key) OpenKey()
        {
            // Each call loads a new library handle. The caller owns the returned library and
            // session and must dispose them, as XadesJobTests.Dispose does.
            var factories = new Pkcs11InteropFactories();
            IPkcs11Library library = factories.Pkcs11LibraryFactory.LoadPkcs11Library(factories, Library, AppType.MultiThreaded);
            // A read-only session is enough to find and use the key. The slot is picked by the
            // trimmed serial set in the constructor.
            ISession session = library.GetSlotList(SlotsType.WithTokenPresent).First(s => s.GetTokenInfo().SerialNumber.Trim() == Serial).OpenSession(SessionType.ReadOnly);
            LogIn(session);
            // Single throws unless exactly one private key object is visible; the constructor
            // writes one.
            return (library, session, session.FindAllObjects(new List<IObjectAttribute> { factories.ObjectAttributeFactory.Create(CKA.CKA_CLASS, CKO.CKO_PRIVATE_KEY) }).Single());
        }

        /// <summary>A logged-in session on the token through 001's own slot manager.</summary>
        internal ICymeLorSigner OpenSigner()
        {
            // FindSlot resolves the token through the manifest written in the constructor. The !
            // means a missing token surfaces as a NullReferenceException on the OpenSession call.
            using var manager = new Pkcs11SlotManager();
            ICymeLorSigner signer = manager.FindSlot(Serial)!.OpenSession();
            signer.Login(Pin);
            return signer;
        }

        private static X509Certificate AddCertificate(ISession session, Net.Pkcs11Interop.HighLevelAPI.Factories.IObjectAttributeFactory attributes,
            AsymmetricCipherKeyPair keys, byte[] id, string name, int keyUsage)
        {
            var generator = new X509V3CertificateGenerator();
            // The serial number is the first id byte, so the two certificates get serials 1 and 2.
            generator.SetSerialNumber(BigInteger.ValueOf(id[0]));
            generator.SetIssuerDN(new X509Name(name));
            generator.SetSubjectDN(new X509Name(name));
            generator.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            generator.SetNotAfter(DateTime.UtcNow.AddYears(1));
            generator.SetPublicKey(keys.Public);
            // The key usage extension is marked critical, and the flags passed in decide between
            // signing and encryption use.
            generator.AddExtension(X509Extensions.KeyUsage, true, new KeyUsage(keyUsage));
            // Self-signed: issuer and subject are the same name, and the same key pair whose
            // private half is on the token signs it.
            X509Certificate certificate = generator.Generate(new Asn1SignatureFactory("SHA256WITHRSA", keys.Private));
            // CKA_SUBJECT holds the DER subject name and CKA_VALUE the whole DER certificate,
            // under the same CKA_ID as its key.
            session.CreateObject(new List<IObjectAttribute>
            {
                attributes.Create(CKA.CKA_CLASS, CKO.CKO_CERTIFICATE), attributes.Create(CKA.CKA_CERTIFICATE_TYPE, CKC.CKC_X_509),
                attributes.Create(CKA.CKA_TOKEN, true), attributes.Create(CKA.CKA_ID, id),
                attributes.Create(CKA.CKA_SUBJECT, certificate.SubjectDN.GetDerEncoded()), attributes.Create(CKA.CKA_VALUE, certificate.GetEncoded())
            });
            return certificate;
        }

        [System.Runtime.InteropServices.DllImport("libc")]
        private static extern int setenv(string name, string value, int overwrite);

        private static void Run(string program, string arguments)
        {
            using Process process = Process.Start(new ProcessStartInfo(program, arguments) { RedirectStandardOutput = true, RedirectStandardError = true })!;
            // Waits up to 30 seconds. The exit code must then be 0, and stderr becomes the failure
            // message.
            process.WaitForExit(30000);
            Assert.True(process.ExitCode == 0, process.StandardError.ReadToEnd());
        }
    }

    /// <summary>
    /// Registers SoftHsmToken as an ICollectionFixture under the collection name. xUnit builds one
    /// instance for every class in the collection and passes it to their constructors.
    /// </summary>
    [CollectionDefinition(SoftHsmToken.Collection)]
    public class SoftHsmTokenCollection : ICollectionFixture<SoftHsmToken>
    {
    }
}
