using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;

sealed class PdfRenderer : IRenderer
{
    readonly XGraphics _graphics;
    readonly XFont _font;
    readonly XBrush _brush;

    public PdfRenderer(XGraphics graphics)
    {
        _graphics = graphics;
        // The Core build of PDFsharp looks up Verdana in the Windows fonts only when told to.
        GlobalFontSettings.UseWindowsFontsUnderWindows = true;
        // Unicode encoding lets the PDF show text outside the single-byte range.
        var options = new XPdfFontOptions(PdfFontEncoding.Unicode, PdfFontEmbedding.TryComputeSubset);
        // Measuring and drawing share this one font, so measured sizes match the drawn text.
        _font = new XFont("Verdana", 10, XFontStyleEx.Regular, options);
        _brush = XBrushes.Black;
    }

    public Size MeasureText(string text) {
        XSize size = _graphics.MeasureString(text, _font);
        return new Size(size.Width, size.Height);
    }
    
    public void DrawText(double x, double y, string text) {
        _graphics.DrawString(text, _font, _brush, x, y, XStringFormats.TopLeft);
    }

    public void DrawImage(BitmapSource image, double x, double y, double width, double height) {
        // The Core build reads images from a stream, so the bitmap goes through PNG.
        var encoder = new PngBitmapEncoder();
        encoder.Frames.Add(BitmapFrame.Create(image));
        var stream = new MemoryStream();
        encoder.Save(stream);
        // The image's data goes into the PDF when it is drawn, so the image can go right after.
        using (var img = XImage.FromStream(stream)) {
            _graphics.DrawImage(img, x, y, width, height);
        }
    }
}
