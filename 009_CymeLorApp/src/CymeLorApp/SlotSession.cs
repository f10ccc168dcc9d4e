using System.Collections.Generic;
using System.Linq;
using DorsaRio.Interfaces;
using X509Certificate = DorsaRio.X509Certificate;

namespace CymeLorApp
{
    /// <summary>
    /// Bir slotun (token) açık oturumu: slot bilgisi, okunan sertifikaları ve anlık dinlemede PIN'in bir kez doğrulanmış olduğu.
    /// </summary>
    public class SlotSession
    {
        private readonly ISlotInfo _slotInfo;
        private readonly List<X509Certificate> _certificates;
        private int _loginAttempts;
        private int _securePinFlag;

        public SlotSession(ISlotInfo slotInfo, List<X509Certificate> certificates, int loginAttempts = -1)
        {
            _slotInfo = slotInfo;
            _certificates = certificates ?? new List<X509Certificate>();
            _loginAttempts = loginAttempts;
        }

        public ISlotInfo GetSlotInfo() => _slotInfo;

        // Oturumu açan ve imzalayan nesneyi (CurrentSigner / OpenSession) veren slot.
        public ISlotInfo GetTokenSigner() => _slotInfo;

        public List<X509Certificate> GetCertificates(bool validCertificatesOnly)
            => validCertificatesOnly ? _certificates.Where(c => c.IsValidNow).ToList() : _certificates;

        // -1: bu oturumda henüz PIN ile giriş yapılmadı.
        public int GetLoginAttempts() => _loginAttempts;

        public void SetSecurePinFlag(int pinHash)
        {
            _securePinFlag = pinHash;
            _loginAttempts = 0;
        }

        public bool VerifySecurePin(string pin)
        {
            if (_loginAttempts >= 0 && pin != null && pin.GetHashCode() == _securePinFlag)
            {
                _loginAttempts = 0;
                return true;
            }
            _loginAttempts++;
            return false;
        }

        public bool IsLoggedIn() => _loginAttempts >= 0 && _slotInfo.CurrentSigner is { LoginState: true };
    }
}
