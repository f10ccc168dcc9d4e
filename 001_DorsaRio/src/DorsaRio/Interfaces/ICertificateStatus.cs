using System;
using DorsaRio.Enums;

namespace DorsaRio.Interfaces;

public interface ICertificateStatus
{
    /// <summary>
    /// Durum bilgisi sağlanan sertifika
    /// </summary>
    public X509Certificate Certificate
    {
        get;
        set;
    }

    /// <summary>
    /// Sertifikanın yayıncısı
    /// </summary>
    public X509Certificate IssuerCertificate
    {
        get;
        set;
    }

    /// <summary>
    /// Sertifikanın geçerlilik durumu
    /// </summary>
    public CertificateValidity Validity
    {
        get;
        set;
    }

    /// <summary>
    /// Durumun alındığı kaynak
    /// </summary>
    public object? StatusSource
    {
        get;
        set;
    }

    /// <summary>
    /// Durumun alındığı kaynak türü
    /// </summary>
    public ValidatorSourceType StatusSourceType { get; }

    /// <summary>
    /// Durum bilgisinin üretilme zamanı
    /// </summary>
    public DateTime RevocationObjectIssuingTime { get; }

    /// <summary>
    /// İptal tarihi; REVOKED olma durumunda dolu geliyor
    /// </summary>
    public DateTime RevocationDate { get; }

    /// <summary>
    /// Doğrulama tarihi
    /// </summary>
    public DateTime ValidationDate { get; }

    /// <summary>
    /// Durum tarama sonucunu dize olarak döndürür.
    /// </summary>
    /// <returns>Durum tarama sonucu</returns>
    new string ToString();
}
