/*
 * Exercises Pkcs11SlotManager against the shared softhsm2 token, which xUnit hands in through the
 * collection fixture. The first test lists slots and looks them up by serial, by id, by both
 * together and through the library path. The second test runs a session through a wrong and a
 * right PIN, lists certificates, and logs out. The fixture's serial is the key that every lookup
 * starts from.
 */
using CymeLor.Globals;
using DorsaRio.Interfaces;
using ISlotInfo = DorsaRio.Interfaces.ISlotInfo;
using Signing;
using Xunit;

namespace CymeLor.Tests.DorsaRioPart
{
    [Collection(SoftHsmToken.Collection)]
    public class Pkcs11Tests
    {
        private readonly SoftHsmToken token;

        public Pkcs11Tests(SoftHsmToken token)
        {
            this.token = token;
        }

        [Fact]
        public void SlotsAreListedAndFoundBySerialAndIdAndByLibraryPath()
        {
            using var manager = new Pkcs11SlotManager();

            // Assert.Single with a predicate fails when no slot, or more than one, carries the
            // fixture's serial. The matched slot's id then anchors the lookups below.
            ISlotInfo slot = Assert.Single(manager.Slots(), s => s.TokenSerialNumber == token.Serial);

            Assert.Equal(slot.SlotId, manager.FindSlot(token.Serial)!.SlotId);
            Assert.Equal(token.Serial, manager.FindSlot(slot.SlotId)!.TokenSerialNumber);
            Assert.Equal(token.Serial, manager.FindSlot(slot.SlotId, token.Serial)!.TokenSerialNumber);
            // An unknown serial, or ulong.MaxValue as the slot id, must give null rather than
            // throw. A right id with a wrong serial also gives null, so both values have to match.
            Assert.Null(manager.FindSlot("yok"));
            Assert.Null(manager.FindSlot(ulong.MaxValue));
            Assert.Null(manager.FindSlot(slot.SlotId, "yok"));
            Assert.Contains(manager.LoadLibrary(SoftHsmToken.Library), s => s.SlotId == slot.SlotId);
        }

        [Fact]
        public void SessionLogsInListsCertificatesAndLogsOut()
        {
            using var manager = new Pkcs11SlotManager();
            ISlotInfo slot = manager.FindSlot(token.Serial)!;
            ICymeLorSigner signer = slot.OpenSession();

            // A wrong PIN must raise CymeLorException with HATALI_PIN and leave LoginState false
            // before the right PIN is tried.
            CymeLorException wrongPin = Assert.Throws<CymeLorException>(() => signer.Login("0000"));
            Assert.Equal(CymeLorErrorCodes.HATALI_PIN, wrongPin.CymeLorErrorCode);
            Assert.False(signer.LoginState);

            signer.Login(SoftHsmToken.Pin);
            Assert.True(signer.LoginState);
            // Certificates(true) must return both certificates the fixture wrote, sorted so that
            // token order does not matter. SigningCertificates must yield only CN=Imzaci, the only
            // one given DigitalSignature and NonRepudiation key usage.
            Assert.Equal(new[] { "CN=Imzaci", "CN=Sifreleme" }, signer.Certificates(true).Select(c => c.GetCertificateRecord().SubjectDN.ToString()).OrderBy(n => n));
            Assert.Equal("CN=Imzaci", Assert.Single(signer.SigningCertificates(true)).GetCertificateRecord().SubjectDN.ToString());

            signer.Logout();
            Assert.False(signer.LoginState);
            slot.CloseSession();
        }
    }
}
