/*
 * Supplies pages for layout: each GetMeasurer call appends a new A4 portrait page to the PDF
 * document and returns it wrapped in a PdfPageAdapter.
 */
using PdfSharp.Pdf;
using PdfSharp;

internal sealed class PdfPageSource : ILayoutMeasurerProvider
{
    private PdfDocument doc;

    public PdfPageSource(PdfDocument document)
    {
        doc = document;
    }

    public IElementLayout GetMeasurer()
    {
        PdfPage pdfPage = doc.AddPage();
        pdfPage.Size = PageSize.A4;
        pdfPage.Orientation = PageOrientation.Portrait;
        return new PdfPageAdapter(pdfPage);
    }

    public void Save(string path)
    {
        doc.Save(path);
    }
}
