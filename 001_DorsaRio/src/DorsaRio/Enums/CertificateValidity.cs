namespace DorsaRio.Enums;

/// <summary>
/// Sertifika Durumu
/// </summary>
public enum CertificateValidity
{
    VALID,
    REVOKED,
    UNKNOWN
}
