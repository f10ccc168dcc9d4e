namespace DorsaRio.Enums;

/// <summary>
/// Zaman Damgası Standart Versiyonu
/// </summary>
public enum TimeStampVersion
{
    /// <summary>
    /// RFC3161
    /// </summary>
    V1,
    /// <summary>
    /// RFC318
    /// </summary>
    V2,
    /// <summary>
    /// RFC5816
    /// </summary>
    V3
}
