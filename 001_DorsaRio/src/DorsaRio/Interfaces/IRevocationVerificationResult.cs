using System;
using DorsaRio.Enums;
using DorsaRio.Interfaces;

namespace DorsaRio.Interfaces;

/// <summary>
/// Sertifikanın revocation doğrulaması sırasında oluşacak durumunu belirten arayüz
/// </summary>
public interface IRevocationVerificationResult
{
    /// <summary>
    /// Durum bilgisi
    /// </summary>
    CertificateValidity Status { get; }

    /// <summary>
    /// Revocation Tarihi (varsa)
    /// </summary>
    DateTime RevocationDate { get; }

    /// <summary>
    /// Sertifikanın durum bilgisi
    /// </summary>
    ICertificateStatus CertificateStatus { get; }
}
