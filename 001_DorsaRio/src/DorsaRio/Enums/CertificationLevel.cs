namespace DorsaRio.Enums;

/// <summary>
/// Certifying level of PDF
/// </summary>
public enum CertificationLevel
{
    NOT_CERTIFIED,
    CERTIFIED_NO_CHANGES_ALLOWED,
    CERTIFIED_FORM_FILLING,
    CERTIFIED_FORM_FILLING_AND_ANNOTATIONS
}
