/*
 * Holds one remote signing request for MessagePack, which writes each property under its integer
 * Key. Both ends must agree on these numbers, so reordering or reusing a key breaks existing
 * peers.
 */
using MessagePack;

// ReSharper disable InconsistentNaming

namespace CymeLor.Globals.PlugIns.RemoteSignPlugIn;

[MessagePackObject]
public class RemoteSignRequest
{
    /// <summary>
    /// Lets the parameterless constructor satisfy the required RequestType. MessagePack and callers
    /// can then create an instance without setting it, which leaves the enum at its default value.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SetsRequiredMembers]
    public RemoteSignRequest() { }

    [Key(0)] public string RequestId { get; set; }
    [Key(1)] public string ClientUrl { get; set; }
    [Key(2)] public SignerDto Signer { get; set; }
    [Key(3)] public int SignatureType { get; set; }
    [Key(4)] public int SignatureDependence { get; set; }
    [Key(5)] public string? SignatureAlgorithm { get; set; }
    [Key(6)] public string? SignatureProfile { get; set; }
    [Key(7)] public int Packaging { get; set; }
    /// <summary>
    /// Starts as an empty string rather than null when it is not assigned.
    /// </summary>
    [Key(8)] public string? PadesAdditionBeforeSignature { get; set; } = string.Empty;
    [Key(9)] public bool PadesShowStandardSignAppearance { get; set; }
    [Key(10)] public double PadesShowStandardSignAppearanceX { get; set; }
    [Key(11)] public double PadesShowStandardSignAppearanceY { get; set; }
    [Key(12)] public int PAdESStandartSignAppearanceOpacity { get; set; }

    [Key(13)] public string? PAdESReason { get; set; }

    [Key(14)] public string? PAdESContact { get; set; }

    [Key(15)] public string? PAdESLocation { get; set; }

    [Key(16)] public string? PAdESTitle { get; set; }

	[Key(17)] public int PAdESCertificationLevel { get; set; }

    /// <summary>
    /// Starts as an empty list, so a new request holds no files until some are added.
    /// </summary>
    [Key(18)] public IList<RemoteSigningFileData> ToBeSigned { get; set; } = new List<RemoteSigningFileData>();

    [Key(19)] public string? EncryptedTimestampSettings { get; set; }

    [Key(20)] public string? EncryptedPin { get; set; }

    [Key(21)] public string? LicenseKey { get; set; }

    [Key(22)] public required RemoteRequestType RequestType { get; set; }

    [Key(23)] public string? AdditionalData { get; set; }

    [Key(24)] public string? StreamId { get; set; }

    [Key(25)] public long? StreamSize { get; set; }
}
