using System;

namespace DorsaRio.Interfaces;

/// <summary>
/// İmza geçerlilik bilgisini elde etmek için gerekli Tablo
/// </summary>
public interface ISignatureVerification
{
    /// <summary>
    /// Geçerlilik/Doğrulama bilgisi
    /// </summary>
    ISignatureValidationResult SignatureVerificationResult
    {
        get;
    }

    /// <summary>
    /// Kullanılan hash algoritması
    /// </summary>
    string SignatureAlgorithm
    {
        get;
    }

    /// <summary>
    /// İmzalama Zamanı
    /// </summary>
    DateTime SigningTime
    {
        get;
    }

    /// <summary>
    /// SigningTime allanı NULL olmamalı. İmza özelliklerinde bulunmalı
    /// </summary>
    bool IsIncludeSigningTime
    {
        get;
    }
}
