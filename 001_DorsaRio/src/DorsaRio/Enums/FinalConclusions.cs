/*
 * Final verdict of a signature analysis; each member's Description gives its readable label, and
 * QES, as value 0, is the default.
 */
using System.ComponentModel;

namespace DorsaRio.Enums;

/// <summary>
/// İmza sonucu değerlendirmesi
/// </summary>
public enum FinalConclusions
{
    [Description("QES (Qualified Electronic Signature)")]
    QES,
    [Description("AdES/QC (Advanced Electronic Signature with a Qualified BaseCertificate)")]
    AdES_QC,
    [Description("AdES (Advanced Electronic Signature)")]
    AdES,
    [Description("UNDETERMINED")]
    UNDETERMINED
}
