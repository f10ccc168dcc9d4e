using System.ComponentModel;

namespace DorsaRio.Enums;

/// <summary>
/// Doğrulama raporu uyarı türün açıklaması
/// </summary>
public enum StatementType
{
    [Description("BELİRTİLMEMİŞ")]
    UNDETERMINED,
    [Description("BİLGİ")]
    INFO,
    [Description("UYARI")]
    WARNING,
    [Description("RED")]
    DENIED
}
