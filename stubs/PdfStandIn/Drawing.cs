// Stand-in for the font and brush types of the commercial PDF library that 001 uses (DevExpress.Drawing):
// only what 001's PadesSigner calls; PdfGraphics hands them on to PDFsharp's XFont and XSolidBrush.
namespace DevExpress.Drawing
{
    public class DXFont : IDisposable
    {
        public DXFont(string name, float size)
        {
            Name = name;
            Size = size;
        }

        /// <summary>A font family name, or the name or path of a font file.</summary>
        public string Name { get; }

        public float Size { get; }

        public void Dispose()
        {
        }
    }

    public class DXSolidBrush : IDisposable
    {
        public DXSolidBrush(System.Drawing.Color color)
        {
            Color = color;
        }

        public System.Drawing.Color Color { get; }

        public void Dispose()
        {
        }
    }
}
