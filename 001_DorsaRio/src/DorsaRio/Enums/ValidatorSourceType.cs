namespace DorsaRio.Enums;

public enum ValidatorSourceType
{
    /// <summary>
    /// CRL kaynağından kontrol sağlanıyorsa
    /// </summary>
    CRL,
    /// <summary>
    /// Ocsp kaynağından kontrol sağlanıyorsa
    /// </summary>
    OCSP,
    /// <summary>
    /// Güvenilir Sertifika Listesinden kontrol sağlanıyorsa
    /// </summary>
    TRUSTED_LIST,
    /// <summary>
    /// Self signed sertifikadan kontrol sağlanıyorsa
    /// </summary>
    SELF_SIGNED
}
