using DorsaRio.Enums;

namespace DorsaRio.Interfaces;

/// <summary>
/// PDF'e gömülecek yazı & imaj
/// </summary>
/// <remarks>Yazı ekleme geliştirilmesi planlanıyor</remarks>
public interface IPdfTextAndImage
{
    /// <summary>
    /// PDF'e gömülecek yazı -> Geliştirilecek
    /// </summary>
    string? Text { get; set; }

    /// <summary>
    /// PDF'e gömülecek yazının ait olduğu font -> Geliştirilecek
    /// </summary>
    string? Fontfilename { get; set; }

    /// <summary>
    /// PDF'e gömülecek yazının font büyüklüğü -> Geliştirilecek
    /// </summary>
    float FontSize { get; set; }

    /// <summary>
    /// Gömülen yazının fontu için renk kodu (R) -> Geliştirilecek
    /// </summary>
    int FontColorR { get; set; }

    /// <summary>
    /// Gömülen yazının fontu için renk kodu (G) -> Geliştirilecek
    /// </summary>
    int FontColorG { get; set; }

    /// <summary>
    /// Gömülen yazının fontu için renk kodu (B) -> Geliştirilecek
    /// </summary>
    int FontColorB { get; set; }

    /// <summary>
    /// Bu yazı/imaj hangi sayfaya (First, Last, All ) gömülecek
    /// </summary>
    PdfPageNumber AddTo { get; set; }

    /// <summary>
    /// Gömülen yazı/imajın sol alt locasyonu (x ekseni)
    /// </summary>
    float LocationLeft { get; set; }

    /// <summary>
    /// Gömülen yazı/imajın puls alt locasyonu (y ekseni)
    /// </summary>
    float LocationBottom { get; set; }

    /// <summary>
    /// Gömülen yazı inajın opaklık oranı
    /// </summary>
    int Opacity { get; set; }

    /// <summary>
    /// PDF'e yazı gömmek yerine imaj gömmek için -base64 encoded olan veri.
    ///
    /// Veri, server tarafında production ortamında File.ReadAllText("./path/to/signeture.jpg")); ile okunup
    /// göndirlmelidir.
    /// </summary>
    string? Base64ImageData { get; set; }

    /// <summary>
    /// İmajın genişlik boyutu
    /// </summary>
    float ImageWidth { get; set; }

    /// <summary>
    /// İmajın yükseklik boyutu
    /// </summary>
    float ImageHeight { get; set; }
}
