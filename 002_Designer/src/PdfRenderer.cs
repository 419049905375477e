using PdfSharp.Drawing;
using PdfSharp.Pdf;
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
        // Unicode encoding lets the PDF show text outside the single-byte range.
        var options = new XPdfFontOptions(PdfFontEncoding.Unicode, PdfFontEmbedding.Default);
        // Measuring and drawing share this one font, so measured sizes match the drawn text.
        _font = new XFont("Verdana", 10, XFontStyle.Regular, options);
        _brush = XBrushes.Black;
    }

    public Size MeasureText(string result) {
        return _graphics.MeasureString(result, _font).ToSize();
    }
    
    public void DrawText(double x, double y, string txt) {
        _graphics.DrawString(txt, _font, _brush, x, y, XStringFormats.TopLeft);
    }

    public void DrawImage(BitmapSource image, double x, double y, double width, double height) {
        var img = XImage.FromBitmapSource(image);
        _graphics.DrawImage(img, x, y, width, height);
    }
}
