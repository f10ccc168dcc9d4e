/*
 * A fixed set of file type descriptors, each a static instance holding a MIME type string plus a
 * description and a type identifier. Every descriptor here gets the same LookupTable.F() value for
 * both of the latter. ToString yields the MIME type, so a descriptor can be written straight into
 * a string. Equality is by reference, so compare against the static fields rather than building
 * new instances.
 */
using App.Localization;

namespace DorsaRio.Enums;

public class FileTypes
{
    /// <summary>
    /// Text formats. Each field is initialized once, when the class is first used, and then shared
    /// by all callers.
    /// </summary>
    public static readonly FileTypes TEXT_PLAIN = new(LookupTable.CachedString455(), LookupTable.F(), LookupTable.F());
    public static readonly FileTypes TEXT_HTML = new(LookupTable.CachedString456(), LookupTable.F(), LookupTable.F());
    public static readonly FileTypes TEXT_CSS = new(LookupTable.CachedString457(), LookupTable.F(), LookupTable.F());
    public static readonly FileTypes TEXT_CSV = new(LookupTable.CachedString458(), LookupTable.F(), LookupTable.F());
    public static readonly FileTypes TEXT_XML = new(LookupTable.BM(), LookupTable.F(), LookupTable.F());
    public static readonly FileTypes TEXT_JAVASCRIPT = new(LookupTable.CachedString459(), LookupTable.F(), LookupTable.F());

    /// <summary>
    /// Image formats, built with the same LookupTable.F() values for description and type
    /// identifier.
    /// </summary>
    public static readonly FileTypes IMAGE_JPEG = new(LookupTable.CachedString460(), LookupTable.F(), LookupTable.F());
    public static readonly FileTypes IMAGE_PNG = new(LookupTable.CachedString461(), LookupTable.F(), LookupTable.F());
    public static readonly FileTypes IMAGE_GIF = new(LookupTable.CachedString462(), LookupTable.F(), LookupTable.F());
    public static readonly FileTypes IMAGE_SVG_XML = new(LookupTable.CachedString463(), LookupTable.F(), LookupTable.F());
    public static readonly FileTypes IMAGE_WEBP = new(LookupTable.CachedString464(), LookupTable.F(), LookupTable.F());

    /// <summary>
    /// Audio formats.
    /// </summary>
    public static readonly FileTypes AUDIO_MPEG = new(LookupTable.CachedString465(), LookupTable.F(), LookupTable.F());
    public static readonly FileTypes AUDIO_WAV = new(LookupTable.CachedString466(), LookupTable.F(), LookupTable.F());
    public static readonly FileTypes AUDIO_OGG = new(LookupTable.CachedString467(), LookupTable.F(), LookupTable.F());
    public static readonly FileTypes AUDIO_AAC = new(LookupTable.CachedString468(), LookupTable.F(), LookupTable.F());

    /// <summary>
    /// Video formats.
    /// </summary>
    public static readonly FileTypes VIDEO_MP4 = new(LookupTable.CachedString469(), LookupTable.F(), LookupTable.F());
    public static readonly FileTypes VIDEO_X_MSVIDEO = new(LookupTable.CachedString470(), LookupTable.F(), LookupTable.F());
    public static readonly FileTypes VIDEO_WEBM = new(LookupTable.CachedString471(), LookupTable.F(), LookupTable.F());
    public static readonly FileTypes VIDEO_MPEG = new(LookupTable.CachedString472(), LookupTable.F(), LookupTable.F());

    /// <summary>
    /// Application formats. APPLICATION_PDF and APPLICATION_OCTET_STREAM take their MIME strings
    /// from LookupTable.be() and LookupTable.Bn() rather than from numbered cached strings.
    /// </summary>
    public static readonly FileTypes APPLICATION_JSON = new(LookupTable.CachedString473(), LookupTable.F(), LookupTable.F());
    public static readonly FileTypes APPLICATION_XML = new(LookupTable.CachedString474(), LookupTable.F(), LookupTable.F());
    public static readonly FileTypes APPLICATION_PDF = new(LookupTable.be(), LookupTable.F(), LookupTable.F());
    public static readonly FileTypes APPLICATION_ZIP = new(LookupTable.CachedString475(), LookupTable.F(), LookupTable.F());
    public static readonly FileTypes APPLICATION_X_RAR_COMPRESSED = new(LookupTable.CachedString476(), LookupTable.F(), LookupTable.F());
    public static readonly FileTypes APPLICATION_X_WWW_FORM_URLENCODED = new(LookupTable.CachedString477(), LookupTable.F(), LookupTable.F());
    public static readonly FileTypes APPLICATION_OCTET_STREAM = new(LookupTable.Bn(), LookupTable.F(), LookupTable.F());
    public static readonly FileTypes APPLICATION_MSWORD = new(LookupTable.CachedString478(), LookupTable.F(), LookupTable.F());

    public static readonly FileTypes APPLICATION_VND_OPENXMLFORMATS_OFFICEDOCUMENT_WORDPROCESSINGML_DOCUMENT = new(
        LookupTable.CachedString479(), LookupTable.F(), LookupTable.F());

    public static readonly FileTypes APPLICATION_VND_MS_EXCEL = new(LookupTable.CachedString480(), LookupTable.F(), LookupTable.F());

    public static readonly FileTypes APPLICATION_VND_OPENXMLFORMATS_OFFICEDOCUMENT_SPREADSHEETML_SHEET = new(
        LookupTable.CachedString481(), LookupTable.F(), LookupTable.F());

    public static readonly FileTypes APPLICATION_VND_MS_POWERPOINT = new(LookupTable.CachedString482(), LookupTable.F(), LookupTable.F());

    public static readonly FileTypes
        APPLICATION_VND_OPENXMLFORMATS_OFFICEDOCUMENT_PRESENTATIONML_PRESENTATION =
            new(LookupTable.CachedString483(), LookupTable.F(), LookupTable.F());


    /// <summary>
    /// These setters are public on shared instances, so assigning MimeType, Description or
    /// TypeIdentifier changes the value for every caller holding that descriptor.
    /// </summary>
    public string MimeType { get; set; }

    public string Description { get; set; }

    public string TypeIdentifier { get; set; }

    /// <summary>
    /// The constructor is internal, so code outside the assembly can only use the predefined
    /// descriptors. Values are stored as given, without validation.
    /// </summary>
    internal FileTypes(string mimeType, string description, string typeIdentifier)
    {
        MimeType = mimeType;
        Description = description;
        TypeIdentifier = typeIdentifier;
    }

    /// <summary>
    /// Returns MimeType, which is what string formatting and interpolation show for a descriptor.
    /// </summary>
    public override string ToString()
    {
        return MimeType;
    }

}
