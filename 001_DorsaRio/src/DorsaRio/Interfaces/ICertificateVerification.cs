using DorsaRio.Interfaces;

namespace DorsaRio.Interfaces;

public interface ICertificateVerification
{
    /// <summary>
    /// Sertifika doğrulama analiz sonucu
    /// </summary>
    ISignatureValidationResult Summary { get; }

    /// <summary>
    /// Doğrulama yapılan sertifika
    /// </summary>
    X509Certificate Certificate { get; }
}
