/*
 * Lets a PDFsharp page serve as an element layout: its size is the page size in points, and
 * drawing goes to a renderer over that page's graphics.
 */
using System.Windows;
using PdfSharp.Pdf;
using PdfSharp.Drawing;

internal sealed class PdfPageAdapter : IElementLayout
{
    private PdfPage pdfPage;

    public PdfPageAdapter(PdfPage page)
    {
        pdfPage = page;
    }

    #region IElementLayout Members

    public Size ComputeSize()
    {
        return new Size(pdfPage.Width.Point, pdfPage.Height.Point);
    }

    public IRenderer GetRenderer()
    {
        return new PdfRenderer(XGraphics.FromPdfPage(pdfPage));
    }

    #endregion
}
