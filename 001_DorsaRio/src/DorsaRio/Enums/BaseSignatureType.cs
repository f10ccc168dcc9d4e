namespace DorsaRio.Enums;

/// <summary>
/// İmza türü
/// </summary>
public enum BaseSignatureType
{
    CAdES,
    PAdES,
    XAdES,
    TimeStamp
}
