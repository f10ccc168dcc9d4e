/*
 * A closed set of four string keys, created only through the private constructor. The implicit
 * conversion lets them be passed wherever a string key is expected.
 */
using App.Localization;

namespace DorsaRio.Enums;

public sealed class PdfDssKey
{
    private readonly string _key;

    private PdfDssKey(string key)
    {
        _key = key;
    }

    public override string ToString()
    {
        return _key;
    }

    /// <summary>
    /// Converting a null PdfDssKey throws NullReferenceException.
    /// </summary>
    public static implicit operator string(PdfDssKey key)
    {
        return key._key;
    }

    public static readonly PdfDssKey Certs = new(LookupTable.CachedString493());

    public static readonly PdfDssKey Crls = new(LookupTable.CachedString494());

    public static readonly PdfDssKey Ocsps = new(LookupTable.CachedString495());

    public static readonly PdfDssKey Vri = new(LookupTable.CachedString496());
}
