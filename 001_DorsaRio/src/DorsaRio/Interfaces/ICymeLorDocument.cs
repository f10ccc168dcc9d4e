using DorsaRio.Enums;
using DorsaRio.Helpers;

namespace DorsaRio.Interfaces;

/// <summary>
/// İmza atılan doküman bilgileri.
/// </summary>
public interface ICymeLorDocument
{
    /// <summary>
    /// İmzalanan doküman içeriği
    /// </summary>
    byte[]? Content { get; set; }

    byte[]? GetContent() => Content;

    System.IO.Stream? GetStream() => Content == null ? null : new System.IO.MemoryStream(Content);
}
