using System;
using System.Collections.Generic;
using DorsaRio.Enums;
using DorsaRio.Helpers;
using DorsaRio.Interfaces;

namespace DorsaRio.Interfaces;

/// <summary>
/// İmza bilgisi
/// </summary>
public interface ICounterSignatureInfo
{
    /// <summary>
    /// İmza özeti oluşturmak için kullanıcak algoritma
    /// </summary>
    DigestAlgorithm SignatureDigestAlgorithm
    {
        get;
    }

    /// <summary>
    /// İmzalayan
    /// </summary>
    X509Certificate SigningCertificate
    {
        get;
    }

    /// <summary>
    /// Gömülü Sertifikalar
    /// </summary>
    IList<X509Certificate> Certificates
    {
        get;
    }

    /// <summary>
    /// İmza ilkesi
    /// </summary>
    SignaturePolicyProfile SignaturePolicyProfile
    {
        get;
    }

    /// <summary>
    /// İmza ilkesi türü
    /// </summary>
    SignaturePolicyType SignaturePolicyType
    {
        get;
    }

    /// <summary>
    /// İmzalama zamanı
    /// </summary>
    DateTime SigningTime
    {
        get;
    }

    /// <summary>
    /// Zaman damgaları
    /// </summary>
    IList<ITimeStampInfo> TimeStampInfos
    {
        get;
    }

    /// <summary>
    /// İmza geçerliliği ilgili bilgi
    /// Bu bilgi doğrulama raporunda kullanılacaktır.
    /// </summary>
    ResultStatus SignatureVerificationResult { get; set; }

    /// <summary>
    /// İmza bilgisi
    /// </summary>
    ISignatureInformation SignatureInformation { get; }
}
