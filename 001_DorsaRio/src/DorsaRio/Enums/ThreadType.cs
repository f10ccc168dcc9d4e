namespace DorsaRio.Enums;

/// <summary>
/// Token kütüphanesinin thread bilgisi
/// </summary>
public enum ThreadType
{
    MultiThread,
    SignleThread,
    None
}
