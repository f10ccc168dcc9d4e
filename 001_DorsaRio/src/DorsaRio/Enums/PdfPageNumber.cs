namespace DorsaRio.Enums;

/// <summary>
/// Hangi sayfaya yazı veya görsel gömüleceği bilgisi
/// </summary>
public enum PdfPageNumber
{
    FIRST_PAGE,
    LAST_PAGE,
    ALL_PAGE
}
