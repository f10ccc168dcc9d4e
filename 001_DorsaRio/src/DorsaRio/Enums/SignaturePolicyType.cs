namespace DorsaRio.Enums;

/// <summary>
/// İmza ilkesi türü
/// </summary>
public enum SignaturePolicyType
{
    NO_POLICY,
    IMPLICIT,
    EXPLICIT
}
