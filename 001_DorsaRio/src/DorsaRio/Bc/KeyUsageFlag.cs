// The key-usage bits of RFC 5280 (BouncyCastle's X509Certificate.GetKeyUsage() array order), as the callers list and test them.
internal sealed class KeyUsageFlag
{
    /// <summary>
    /// The code is the index into the key-usage bool array, e.g. KeyCertSign reads usage[5].
    /// </summary>
    public static readonly KeyUsageFlag DigitalSignature = new KeyUsageFlag(0);
    public static readonly KeyUsageFlag NonRepudiation = new KeyUsageFlag(1);
    public static readonly KeyUsageFlag KeyEncipherment = new KeyUsageFlag(2);
    public static readonly KeyUsageFlag DataEncipherment = new KeyUsageFlag(3);
    public static readonly KeyUsageFlag KeyAgreement = new KeyUsageFlag(4);
    public static readonly KeyUsageFlag KeyCertSign = new KeyUsageFlag(5);
    public static readonly KeyUsageFlag CrlSign = new KeyUsageFlag(6);
    public static readonly KeyUsageFlag EncipherOnly = new KeyUsageFlag(7);
    public static readonly KeyUsageFlag DecipherOnly = new KeyUsageFlag(8);

    private readonly int code;

    /// <summary>
    /// The private constructor means only these nine instances ever exist, so flags compare by
    /// reference.
    /// </summary>
    private KeyUsageFlag(int code) => this.code = code;

    public int GetCode() => code;

    /// <summary>
    /// A new array each call, ordered by code 0 through 8, so callers cannot alter a shared list.
    /// </summary>
    public static KeyUsageFlag[] GetAll() => new[] { DigitalSignature, NonRepudiation, KeyEncipherment, DataEncipherment, KeyAgreement, KeyCertSign, CrlSign, EncipherOnly, DecipherOnly };
}
