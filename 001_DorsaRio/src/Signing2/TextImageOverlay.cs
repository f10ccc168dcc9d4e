/*
 * Holds the text, font, colour, position, opacity and image settings of one overlay for a PDF
 * page, and turns its image string into raw bytes. The copy constructor passes every value of
 * another IPdfTextAndImage to a private constructor. That constructor trims the image string once,
 * and the Base64ImageData setter trims it again at a comma. GetImageBytes then decodes what is
 * left, so callers get either the decoded image or null.
 */
using System;
using System.Runtime.CompilerServices;
using App.Localization;
using CymeLor.Globals;
using DorsaRio.Enums;
using DorsaRio.Interfaces;

namespace Signing2
{
    internal class TextImageOverlay : IPdfTextAndImage
    {
        private string base64ImageData;

        /// <summary>
        /// A new overlay starts fully opaque (100); every other value keeps its type default until
        /// it is set.
        /// </summary>
        public TextImageOverlay()
        {
            this.Opacity = 100;
        }

        private TextImageOverlay(string text, string fontFileName, float fontSize, int fontColorR, int fontColorG, int fontColorB, PdfPageNumber addTo, float locationLeft, float locationBottom, int opacity, string base64Image, float imageWidth, float imageHeight)
        {
            if (text != null)
            {
                this.Text = text;
            }
            this.Fontfilename = fontFileName;
            this.FontSize = fontSize;
            this.FontColorR = fontColorR;
            this.FontColorG = fontColorG;
            this.FontColorB = fontColorB;
            this.AddTo = addTo;
            this.LocationLeft = locationLeft;
            this.LocationBottom = locationBottom;
            this.Opacity = opacity;
            // On a fresh object Base64ImageData is still null here, so any non-null image is
            // taken. When the marker from LookupTable.GetCachedString940 occurs, only the text
            // after its first occurrence is kept, up to a second occurrence if there is one.
            if (base64Image != null && this.Base64ImageData == null)
            {
                string imageText = (base64Image.IndexOf(LookupTable.GetCachedString940(), StringComparison.Ordinal) > -1) ? base64Image.Split(LookupTable.GetCachedString940(), StringSplitOptions.None)[1] : base64Image;
                this.Base64ImageData = imageText;
            }
            this.ImageWidth = imageWidth;
            this.ImageHeight = imageHeight;
        }

        public TextImageOverlay(IPdfTextAndImage source) : this(source.Text, source.Fontfilename, source.FontSize, source.FontColorR, source.FontColorG, source.FontColorB, source.AddTo, source.LocationLeft, source.LocationBottom, source.Opacity, source.Base64ImageData, source.ImageWidth, source.ImageHeight)
        {
        }

        public string Text { get; set; }

        public string Fontfilename { get; set; }

        public float FontSize { get; set; }

        public int FontColorR { get; set; }

        public int FontColorG { get; set; }

        public int FontColorB { get; set; }

        public PdfPageNumber AddTo { get; set; }

        public float LocationLeft { get; set; }

        public float LocationBottom { get; set; }

        public int Opacity { get; set; }

        public string Base64ImageData
        {
            get
            {
                return this.base64ImageData;
            }
            // Keeps only the text after the first comma, and before a second comma if there is
            // one. For example, "a,b" is stored as "b", a string with no comma is stored
            // unchanged, and null stays null.
            set
            {
                this.base64ImageData = (value?.IndexOf(',', StringComparison.Ordinal) > -1) ? value.Split(',', StringSplitOptions.None)[1] : value;
            }
        }

        public byte[] GetImageBytes()
        {
            byte[] bytes;
            // Null, empty or whitespace-only data gives null without decoding. Text that is not
            // valid Base64 is logged and also gives null, so callers must handle a null result
            // rather than an exception.
            if (this.Base64ImageData?.Trim().Length > 0)
            {
                try
                {
                    bytes = Convert.FromBase64String(this.Base64ImageData);
                }
                catch (Exception ex)
                {
                    Logger.Error(LookupTable.GetCachedString941(), new CymeLorException(LookupTable.GetCachedString942(), ex.Message, CymeLorErrorCodes.BEKLENMEYEN_HATA_OLUSTU, null));
                    bytes = null;
                }
            }
            else
            {
                bytes = null;
            }
            return bytes;
        }

        public float ImageWidth { get; set; }

        public float ImageHeight { get; set; }
    }
}
