/*
 * Pairs a request file id with raw bytes under MessagePack keys 0 and 1. Both start empty rather
 * than null.
 */
using MessagePack;

namespace CymeLor.Globals.PlugIns.RemoteSignPlugIn;

[MessagePackObject]
public class RemoteSigningFileData
{
    [System.Diagnostics.CodeAnalysis.SetsRequiredMembers]
    public RemoteSigningFileData() { }

    [Key(0)] public string RequestFileId { get; set; } = string.Empty;

    [Key(1)] public required byte[] FileData { get; set; } = Array.Empty<byte>();
}
