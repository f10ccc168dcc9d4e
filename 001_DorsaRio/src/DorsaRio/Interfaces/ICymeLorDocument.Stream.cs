using System;
using System.IO;

namespace DorsaRio.Interfaces;

internal static class CymeLorDocumentExtensions
{
    /// <summary>Belgenin içeriğini okunacak bir akış olarak verir.</summary>
    public static Stream ToStream(this ICymeLorDocument document)
    {
        return new MemoryStream(document.Content ?? Array.Empty<byte>());
    }
}
