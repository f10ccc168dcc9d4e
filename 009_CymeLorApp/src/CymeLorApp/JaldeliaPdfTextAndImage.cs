/*
 * Holds the text, font, RGB colour, page, position, opacity and Base64 image of one addition drawn
 * onto a PDF before PAdES signing. It is a plain settable object implementing IPdfTextAndImage.
 */
using DorsaRio.Enums;
using DorsaRio.Interfaces;

namespace CymeLorApp;

/// <summary>
/// PAdES imzası öncesi PDF'e gömülecek yazı/imaj; istekteki JSON'dan okunur.
/// </summary>
public class JaldeliaPdfTextAndImage : IPdfTextAndImage
{
    public string? Text { get; set; }
    public string? Fontfilename { get; set; }
    public float FontSize { get; set; }
    public int FontColorR { get; set; }
    public int FontColorG { get; set; }
    public int FontColorB { get; set; }
    public PdfPageNumber AddTo { get; set; }
    public float LocationLeft { get; set; }
    public float LocationBottom { get; set; }
    public int Opacity { get; set; }
    public string? Base64ImageData { get; set; }
    public float ImageWidth { get; set; }
    public float ImageHeight { get; set; }
}
