namespace DorsaRio.Enums;

/// <summary>
/// Zaman damgası türü
/// </summary>
public enum TimestampType
{
    /// <summary>
    /// İmza içindeki signed data üzerine zaman damgası alındı ise
    /// </summary>
    CONTENT_TIMESTAMP,
    /// <summary>
    /// İmza içe gömülü dokümanlarından biri (association) üzerine alındıysa
    /// </summary>
    INDIVIDUAL_CONTENT_TIMESTAMP,
    /// <summary>
    /// Signer bilgisi üzerine alındıysa
    /// </summary>
    SIGNATURE_TIMESTAMP,
    /// <summary>
    /// Imza validasyon verisi üzerine alındıysa
    /// </summary>
    VALIDATION_DATA_REFSONLY_TIMESTAMP,
    /// <summary>
    /// Referans ve değerler biraradayken alındıysa
    /// </summary>
    VALIDATION_DATA_TIMESTAMP,
    /// <summary>
    /// Archive Zaman Damgası alındıysa
    /// </summary>
    ARCHIVE_TIMESTAMP,
    /// <summary>
    /// PAdES'e özel document timestamp'ı alındıysa
    /// </summary>
    DOCUMENT_TIMESTAMP
}
