using System;
using System.Collections.Generic;
using System.Numerics;
using DorsaRio.Enums;
using DorsaRio.Interfaces;

namespace DorsaRio.Interfaces;

/// <summary>
/// Zaman damgası bilgisini belirten arayüz
/// </summary>
public interface ITimeStampInfo
{
    /// <summary>
    /// Zaman Damgası SignerInfo signer bilgisi
    /// </summary>
    X509Certificate Signer { get; }

    /// <summary>
    /// Zaman damgası
    /// </summary>
    byte[] TimestampToken { get; }

    /// <summary>
    /// Zaman damgasının imzalandığı/alındığı zaman
    /// </summary>
    DateTime GenerationTime { get; }

    /// <summary>
    /// İmzalayan sertifika
    /// </summary>
    TimestampType TimestampType { get; }

    /// <summary>
    /// Sıfırdan bütün yapılmış mı? Kriptografik bir doğrulama mı yapıldı? (ResultStatus.Valid) yada Kriptografik bir
    /// analiz yapıldı mı (ResultStatus.Undetermined)
    /// Bu alan, Zaman damgasının içindeki veri (eContent) digestinin ilgili belge içeriği üzerinde elde edilen
    /// digest'e eşit olmadığında INVALID değerini alır.
    /// </summary>
    ResultStatus SameDigest { get; }

    /// <summary>
    /// Zaman damgası analiz bilgisi
    /// </summary>
    IList<X509Certificate> Certificates
    { 
        get; 
    }

    /// <summary>
    /// Zaman Damgası token Serial Number bilgisi (Document ve Content Timestamp Attribute'u olmadığında)
    /// </summary>
    BigInteger SerialNumber
    { 
        get; 
        set; 
    }

    /// <summary>
    /// Sertifika yolunun doğrulanma durum bilgisi
    /// </summary>
    ISignatureValidationResult? CertPathVerificationResult
    {
        get;
    }

    /// <summary>
    /// Sertifika zinciri (Doğrulanan +n üzeri)
    /// </summary>
    IList<X509Certificate> CertificateChain
    {
        get;
    }
}
