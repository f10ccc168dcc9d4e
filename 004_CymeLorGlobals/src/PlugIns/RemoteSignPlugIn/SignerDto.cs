/*
 * Carries a signer's certificate, token slot and host machine details as a MessagePack object,
 * with every property stored under a fixed integer key.
 */
using MessagePack;


namespace CymeLor.Globals.PlugIns.RemoteSignPlugIn;

[MessagePackObject]
public class SignerDto : Interfaces.ISigner
{
    /// <summary>
    /// The attribute lets the deserializer and callers use this empty constructor without setting
    /// every required property, so unset strings stay null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SetsRequiredMembers]
    public SignerDto() { }

    /// <summary>
    /// Integer keys give each value's position in the serialized array, so renumbering or reusing a
    /// key breaks data exchanged with existing peers.
    /// </summary>
    [Key(0)]
    public required string CommonName { get; set; }

    [Key(1)]
    public required string CommonSerial { get; set; }

    [Key(2)]
    public required string CertificateSerial { get; set; }

    [Key(3)]
    public required string CertificateStart { get; set; }

    [Key(4)]
    public required string CertificateEnd { get; set; }

    [Key(5)]
    public required string SlotSerial { get; set; }

    [Key(6)]
    public required string SlotLabel { get; set; }

    [Key(7)]
    public required string CertificateIssuer { get; set; }

    [Key(8)]
    public required string MacAddress { get; set; }

    [Key(9)]
    public required string IpAddress { get; set; }

    [Key(10)]
    public required string MachineName { get; set; }

    [Key(11)]
    public required string PublicKey { get; set; }

    /// <summary>
    /// This is the only property not marked required, so object initializers may omit it.
    /// </summary>
    [Key(12)]
    public string Description { get; set; }
}
