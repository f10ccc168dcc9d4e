using System;
using System.Collections.Generic;
using DorsaRio.Interfaces;

namespace DorsaRio.Interfaces;

/// <summary>
/// Doğrulama sonucunu belirten üzerindeaylan arayüz.
/// </summary>
public interface IValidationResult
{
    /// <summary>
    /// Doğrulama zamanı
    /// </summary>
    DateTime VerificationTime
    {
        get;
    }

    /// <summary>
    /// Analiz bilgisi
    /// </summary>
    IList<ISignatureInformation> SignatureInformationList
    {
        get;
    }

    /// <summary>
    /// Validasyon analiz bilgisi
    /// </summary>
    IValidationReport ValidationReport
    {
        get;
    }
}
