/*
 * Returns a remote signing result through MessagePack under fixed integer keys. It carries the
 * request id, success and error text, signed files, signer details, a token and the certificate
 * serial.
 */
using MessagePack;
using Platform;

namespace CymeLor.Globals.PlugIns.RemoteSignPlugIn;

[MessagePackObject]
public class RemoteSignResponse
{
    [System.Diagnostics.CodeAnalysis.SetsRequiredMembers]
    public RemoteSignResponse() { }

    /// <summary>
    /// Required but has no initializer, so the parameterless constructor leaves it null.
    /// </summary>
    [Key(0)] public required string RequestId { get; set; }

    [Key(1)] public bool IsSuccess { get; set; }

    [Key(2)] public string? ErrorMessage { get; set; }

    [Key(3)]
    public IList<RemoteSigningFileData> SignedFiles { get; set; } = new List<RemoteSigningFileData>();

    [Key(4)] public string? SignerId { get; set; }
    [Key(5)] public string? SignerName { get; set; }

    [Key(6)] public string? AuthToken { get; set; }

    [Key(7)] public required string CertificateSerial { get; set; } = StringTable.GetText0();
}
