using DorsaRio.Interfaces;
using Validation;
using System.Collections.Generic;

namespace DorsaRio.Interfaces;

/// <summary>
/// Revocation reference analysis operasyonlarını belirten taablo
/// </summary>
public interface ICertPathRevocationAnalysis
{
    /// <summary>
    /// Analiz sonucu (DEZA Doğrulama Türü)
    /// </summary>
    ISignatureValidationResult Summary { get; }

    /// <summary>
    /// Sertifikaların doğrulanma sonucu
    /// </summary>
    IList<ICertificateVerification> CertificatePathVerification { get; }

    internal SignatureInfoWrapper RevocationData
    {
        get;
        set;
    }
}
