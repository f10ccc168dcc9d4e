using DorsaRio.Helpers;

namespace DorsaRio.Interfaces;

/// <summary>
///Zaman damgası alma, doğrulama operasyonlarını yapan servis bilgilerini belirten arayüz
/// </summary>
public interface ITimeStampSettings
{
    /// <summary>
    /// Zaman damgası servisi adresi
    /// </summary>
    string HostUrl
    {
        get;
        set;
    }

    /// <summary>
    /// Kullanıcı adı
    /// </summary>
    string? LoginId
    {
        get;
        set;
    }

    /// <summary>
    /// Şifre
    /// </summary>
    string? Password
    {
        get;
        set;
    }

    /// <summary>
    /// Zaman damgası talebi için kullanılan özet algoritması
    /// </summary>
    DigestAlgorithm DigestAlgorithm
    {
        get;
        set;
    }
}
