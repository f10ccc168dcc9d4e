/*
 * Status of a signature at signing time; each member's Description holds its Turkish label, and
 * VALID is value 0 and the default.
 */
using System.ComponentModel;

namespace DorsaRio.Enums;

/// <summary>
/// İmza Zamanındaki Durum
/// </summary>
public enum ResultStatus
{
    [Description("GECERLİ")]
    VALID,
    [Description("ŞARTLI_GEÇERLİ")]
    CONDITIANALLY_VALID,
    [Description("GECERSİZ")]
    INVALID,
    [Description("DEĞERLENDiRiLMEDi")]
    UNDETERMINED
}
