using DorsaRio.Enums;

namespace DorsaRio.Interfaces;

/// <summary>
/// Geçerlilik durum analizi bilgisini belirten taablo
/// </summary>
public interface ISignatureValidationResult
{
    /// <summary>
    /// Son durum
    /// </summary>
    ResultStatus Status
    {
        get;
    }

    ValidationStatement ValidationStatement
    {
        get;
        internal set;
    }

    /// <summary>
    /// Son durumu ayarlar
    /// </summary>
    /// <param name="status">Durum</param>
    /// <param name="statement">Yazı</param>
    void SetStatus(ResultStatus status, ValidationStatement statement);

    /// <summary>
    /// SignatureValidationResult durumunu dize olarak verir.
    /// </summary>
    /// <returns></returns>
    new string ToString();
}
